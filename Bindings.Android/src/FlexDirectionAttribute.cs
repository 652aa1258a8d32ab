/*
 * Empty managed attribute mapped to the Java FlexDirection annotation.
 */
using System;
using Android.Runtime;

namespace Google.Android.Flexbox
{
    [Annotation ("com.google.android.flexbox.FlexDirection")]
    public class FlexDirectionAttribute : Attribute
    {
    }
}
