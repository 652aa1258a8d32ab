using Android.Runtime;

namespace Google.Android.Flexbox
{
    /// <summary>
    /// Bound to the Java AlignContent annotation; the constants are the int values for aligning
    /// flex lines, the same as the obsolete AlignContent holder.
    /// </summary>
    [Register("com/google/android/flexbox/AlignContent", "", "Google.Android.Flexbox.IAlignContentInvoker")]
    public interface IAlignContent :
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

        [Register("SPACE_BETWEEN")]
        public const int SpaceBetween = 3;

        [Register("SPACE_AROUND")]
        public const int SpaceAround = 4;

        [Register("STRETCH")]
        public const int Stretch = 5;
    }
}
