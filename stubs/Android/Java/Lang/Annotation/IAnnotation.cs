// Stand-in for Java.Lang.Annotation.IAnnotation of Mono.Android.
using Android.Runtime;

namespace Java.Lang.Annotation
{
    /// <summary>
    /// A Java annotation; the binding's annotation interfaces derive from it.
    /// </summary>
    public interface IAnnotation : IJavaObject
    {
        Class AnnotationType();
    }
}
