// Stand-in for Java.Lang.Throwable and its subclasses in Mono.Android: managed exceptions that carry a Java peer.
using System;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
    /// <summary>
    /// Base of Java exceptions; like Java.Lang.Object it keeps a handle and reaches no Java VM.
    /// </summary>
    public class Throwable : System.Exception, IJavaObject, IJavaPeerable
    {
        IntPtr handle;

        public Throwable()
        {
        }

        /// <summary>
        /// No Java object is made here, so Handle stays zero; the public class creates a Java peer
        /// carrying the message.
        /// </summary>
        public Throwable(string message) : base(message)
        {
        }

        /// <summary>
        /// The transfer argument is ignored and the handle kept as given, whereas the public class
        /// acts on the ownership it names.
        /// </summary>
        public Throwable(IntPtr handle, JniHandleOwnership transfer)
        {
            this.handle = handle;
        }

        public IntPtr Handle
        {
            get { return handle; }
        }

        public JniObjectReference PeerReference
        {
            get { return new JniObjectReference(handle); }
        }

        public virtual JniPeerMembers JniPeerMembers
        {
            get { return null; }
        }

        protected virtual IntPtr ThresholdClass
        {
            get { return IntPtr.Zero; }
        }

        protected virtual Type ThresholdType
        {
            get { return GetType(); }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            handle = IntPtr.Zero;
        }
    }

    public class Exception : Throwable
    {
        public Exception()
        {
        }

        public Exception(string message) : base(message)
        {
        }

        public Exception(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }
    }

    public class Error : Throwable
    {
        public Error()
        {
        }

        public Error(string message) : base(message)
        {
        }
    }

    public class VirtualMachineError : Error
    {
        public VirtualMachineError()
        {
        }

        public VirtualMachineError(string message) : base(message)
        {
        }
    }

    public class OutOfMemoryError : VirtualMachineError
    {
        public OutOfMemoryError()
        {
        }

        public OutOfMemoryError(string message) : base(message)
        {
        }
    }
}
