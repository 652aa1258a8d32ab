/*
 * Empty managed attribute mapped to the Java FlexWrap annotation.
 */
using System;
using Android.Runtime;

namespace Google.Android.Flexbox
{
    [Annotation ("com.google.android.flexbox.FlexWrap")]
    public class FlexWrapAttribute : Attribute
    {
    }
}
