// Stand-in for Java.Interop.JniObjectReference: a JNI reference, here only its handle value.
using System;

namespace Java.Interop
{
    public struct JniObjectReference
    {
        public JniObjectReference(IntPtr handle)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; }

        public bool IsValid
        {
            get { return Handle != IntPtr.Zero; }
        }
    }
}
