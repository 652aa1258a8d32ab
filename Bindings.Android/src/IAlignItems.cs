using Android.Runtime;

namespace Google.Android.Flexbox
{
    /// <summary>
    /// Bound to the Java AlignItems annotation; the constants are the int values an item container
    /// takes for cross-axis alignment, the same as the obsolete AlignItems holder.
    /// </summary>
    [Register("com/google/android/flexbox/AlignItems", "", "Google.Android.Flexbox.IAlignItemsInvoker")]
    public interface IAlignItems :
        global::Java.Lang.Annotation.IAnnotation,
        global::Android.Runtime.IJavaObject,
        global::Java.Interop.IJavaPeerable,
        global::System.IDisposable
    {
        [Register("FLEX_START")]
        public const int FlexStart = 0;

        [Register("FLEX_END")]
        public const int FlexEnd = 1;

        [Register("CENTER")]
        public const int Center = 2;

        [Register("BASELINE")]
        public const int Baseline = 3;

        [Register("STRETCH")]
        public const int Stretch = 4;
    }
}
