/*
 * Holds the three wrap modes of a Java annotation as int constants 0 to 2, each registered against
 * its Java field name; there is nothing to implement.
 */
using Android.Runtime;

namespace Google.Android.Flexbox
{
    [Register("com/google/android/flexbox/FlexWrap", "", "Google.Android.Flexbox.IFlexWrapInvoker")]
    public interface IFlexWrap :
        global::Java.Lang.Annotation.IAnnotation,
        global::Android.Runtime.IJavaObject,
        global::Java.Interop.IJavaPeerable,
        global::System.IDisposable
    {
        [Register("NOWRAP")]
        public const int Nowrap = 0;

        [Register("WRAP")]
        public const int Wrap = 1;

        [Register("WRAP_REVERSE")]
        public const int WrapReverse = 2;
    }
}
