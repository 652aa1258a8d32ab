/*
 * Holds six justification values of a Java annotation as int constants, each tied by Register to
 * its Java field. They are declared in name order, not value order: FlexStart is 0 and SpaceEvenly
 * is 5.
 */
using Android.Runtime;

namespace Google.Android.Flexbox
{
    [Register("com/google/android/flexbox/JustifyContent", "", "Google.Android.Flexbox.IJustifyContentInvoker")]
    public interface IJustifyContent :
        global::Java.Lang.Annotation.IAnnotation,
        global::Android.Runtime.IJavaObject,
        global::Java.Interop.IJavaPeerable,
        global::System.IDisposable
    {
        [Register("CENTER")]
        public const int Center = 2;

        [Register("FLEX_END")]
        public const int FlexEnd = 1;

        [Register("FLEX_START")]
        public const int FlexStart = 0;

        [Register("SPACE_AROUND")]
        public const int SpaceAround = 4;

        [Register("SPACE_BETWEEN")]
        public const int SpaceBetween = 3;

        [Register("SPACE_EVENLY")]
        public const int SpaceEvenly = 5;
    }
}
