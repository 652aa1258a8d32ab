/*
 * Exposes the four direction values of a Java annotation type as int constants. There are no
 * members to implement; callers use the constants, compiled in as literals, for int settings.
 */
namespace Google.Android.Flexbox
{
    [global::Android.Runtime.Register("com/google/android/flexbox/FlexDirection", "", "Google.Android.Flexbox.IFlexDirectionInvoker")]
    public interface IFlexDirection :
        global::Java.Lang.Annotation.IAnnotation,
        global::Android.Runtime.IJavaObject,
        global::Java.Interop.IJavaPeerable,
        global::System.IDisposable
    {
        [global::Android.Runtime.Register("COLUMN")]
        public const int Column = 2;

        [global::Android.Runtime.Register("COLUMN_REVERSE")]
        public const int ColumnReverse = 3;

        [global::Android.Runtime.Register("ROW")]
        public const int Row = 0;

        [global::Android.Runtime.Register("ROW_REVERSE")]
        public const int RowReverse = 1;
    }
}
