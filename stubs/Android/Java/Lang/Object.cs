// Stand-in for Java.Lang.Object of Mono.Android: the managed peer of a Java object. No Java VM is reached; a peer made here has no Java handle.
using System;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
    /// <summary>
    /// Base of every Java peer. Keeps the handle it is given; GetObject finds no Java object and answers null.
    /// </summary>
    [Register("java/lang/Object", DoNotGenerateAcw = true)]
    public class Object : IDisposable, IJavaObject, IJavaPeerable
    {
        IntPtr handle;

        public Object()
        {
        }

        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
            SetHandle(handle, transfer);
        }

        /// <summary>
        /// The JNI handle of the Java object; zero here, since no Java object is made.
        /// </summary>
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

        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            handle = value;
        }

        /// <summary>
        /// Returns the managed peer of a JNI handle; with no Java VM there is none, so the answer is null.
        /// </summary>
        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class
        {
            return null;
        }

        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class
        {
            return GetObject<T>(handle, transfer);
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

        /// <summary>
        /// A .NET string passed where Java takes an object becomes a java.lang.String.
        /// </summary>
        public static implicit operator Object(string value)
        {
            return value == null ? null : new String(value);
        }

        /// <summary>
        /// An array of peers passed where Java takes an object becomes a Java array.
        /// </summary>
        public static implicit operator Object(Object[] value)
        {
            return value == null ? null : new ObjectArray(value);
        }

        /// <summary>
        /// A Java array read back as .NET strings, each element by its ToString.
        /// </summary>
        public static explicit operator string[](Object value)
        {
            if (value == null)
            {
                return null;
            }
            return Array.ConvertAll(((ObjectArray)value).Items, item => item?.ToString());
        }

        /// <summary>
        /// A Java array of objects.
        /// </summary>
        sealed class ObjectArray : Object
        {
            public ObjectArray(Object[] items)
            {
                Items = items;
            }

            public Object[] Items { get; }
        }
    }
}
