/*
 * Wraps a Java object implementing the AlignItems annotation so it can be used as IAlignItems.
 * Construction validates the handle, then pins the object's runtime class with a global reference.
 * AnnotationType, Equals, GetHashCode and ToString each resolve their Java method ID from that
 * class lazily and invoke it over JNI. In the opposite direction, the Get...Handler methods supply
 * delegates to n_ callbacks that forward Java calls on a managed implementation to its members.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Google.Android.Flexbox
{
    [Register ("com/google/android/flexbox/AlignItems", DoNotGenerateAcw = true)]
    internal class IAlignItemsInvoker : Java.Lang.Object, IAlignItems
    {
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/google/android/flexbox/AlignItems", typeof (IAlignItemsInvoker));

        /// <summary>
        /// Static callback delegates shared by every instance, each created by its handler the
        /// first time the runtime asks for it.
        /// </summary>
        static Delegate cb_annotationType;
        static Delegate cb_equals_Ljava_lang_Object_;
        static Delegate cb_hashCode;
        static Delegate cb_toString;

        /// <summary>
        /// Per-instance state: class_ref is the global class reference released in Dispose, and
        /// each id_ field stays zero until its method first runs.
        /// </summary>
        IntPtr class_ref;
        IntPtr id_annotationType;
        IntPtr id_equals_Ljava_lang_Object_;
        IntPtr id_hashCode;
        IntPtr id_toString;

        static IntPtr java_class_ref => _members.JniPeerType.PeerReference.Handle;

        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        [EditorBrowsable (EditorBrowsableState.Never)]
        public override JniPeerMembers JniPeerMembers => _members;

        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        [EditorBrowsable (EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass => class_ref;

        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        [EditorBrowsable (EditorBrowsableState.Never)]
        protected override Type ThresholdType => _members.ManagedPeerType;

        /// <summary>
        /// Gives a managed IAlignItems for a raw handle, with transfer deciding whether the result
        /// takes ownership of the reference.
        /// </summary>
        public static IAlignItems GetObject (IntPtr handle, JniHandleOwnership transfer)
        {
            return Java.Lang.Object.GetObject<IAlignItems> (handle, transfer);
        }

        static IntPtr Validate (IntPtr handle)
        {
            // IsInstanceOf checks against the AlignItems class from the peer table, so any
            // implementation passes, while other objects throw InvalidCastException.
            if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
                throw new InvalidCastException ("Unable to convert instance of type '" + JNIEnv.GetClassNameFromInstance (handle) + "' to type 'com.google.android.flexbox.AlignItems'.");
            return handle;
        }

        protected override void Dispose (bool disposing)
        {
            if (class_ref != IntPtr.Zero)
                JNIEnv.DeleteGlobalRef (class_ref);
            class_ref = IntPtr.Zero;
            // The class reference is released before the base dispose, which deals with the object
            // reference itself.
            base.Dispose (disposing);
        }

        public IAlignItemsInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
        {
            IntPtr localClass = JNIEnv.GetObjectClass (Handle);
            // The class is taken from Handle, which the base constructor has already set, so it
            // reflects the object's concrete class rather than the annotation type.
            class_ref = JNIEnv.NewGlobalRef (localClass);
            JNIEnv.DeleteLocalRef (localClass);
        }

        static Delegate GetAnnotationTypeHandler ()
        {
            if (cb_annotationType == null)
                cb_annotationType = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_AnnotationType));
            return cb_annotationType;
        }

        static IntPtr n_AnnotationType (IntPtr jnienv, IntPtr native__this)
        {
            var self = (Java.Lang.Annotation.IAnnotation) Java.Lang.Object.GetObject<IAlignItems> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // ToLocalJniHandle gives the JNI caller a local reference to the Class returned by the
            // managed implementation.
            return JNIEnv.ToLocalJniHandle (self.AnnotationType ());
        }

        public Java.Lang.Class AnnotationType ()
        {
            if (id_annotationType == IntPtr.Zero)
                id_annotationType = JNIEnv.GetMethodID (class_ref, "annotationType", "()Ljava/lang/Class;");
            return Java.Lang.Object.GetObject<Java.Lang.Class> (JNIEnv.CallObjectMethod (Handle, id_annotationType), JniHandleOwnership.TransferLocalRef);
        }

        static Delegate GetEquals_Ljava_lang_Object_Handler ()
        {
            if (cb_equals_Ljava_lang_Object_ == null)
                cb_equals_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_Z (n_Equals_Ljava_lang_Object_));
            return cb_equals_Ljava_lang_Object_;
        }

        static bool n_Equals_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_obj)
        {
            // Both objects are resolved with DoNotTransfer because the Java caller keeps ownership
            // of native__this and native_obj.
            var self = (Java.Lang.Annotation.IAnnotation) Java.Lang.Object.GetObject<IAlignItems> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var other = Java.Lang.Object.GetObject<Java.Lang.Object> (native_obj, JniHandleOwnership.DoNotTransfer);
            return self.Equals (other);
        }

        public new unsafe bool Equals (Java.Lang.Object obj)
        {
            if (id_equals_Ljava_lang_Object_ == IntPtr.Zero)
                id_equals_Ljava_lang_Object_ = JNIEnv.GetMethodID (class_ref, "equals", "(Ljava/lang/Object;)Z");
            JValue* args = stackalloc JValue [1];
            // obj.Handle passes the Java object behind the wrapper, and a null obj becomes a Java
            // null through IntPtr.Zero.
            args [0] = new JValue (obj == null ? IntPtr.Zero : obj.Handle);
            return JNIEnv.CallBooleanMethod (Handle, id_equals_Ljava_lang_Object_, args);
        }

        static Delegate GetGetHashCodeHandler ()
        {
            if (cb_hashCode == null)
                cb_hashCode = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_I (n_GetHashCode));
            return cb_hashCode;
        }

        static int n_GetHashCode (IntPtr jnienv, IntPtr native__this)
        {
            var self = (Java.Lang.Annotation.IAnnotation) Java.Lang.Object.GetObject<IAlignItems> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return self.GetHashCode ();
        }

        public new int GetHashCode ()
        {
            if (id_hashCode == IntPtr.Zero)
                id_hashCode = JNIEnv.GetMethodID (class_ref, "hashCode", "()I");
            // Declared with new like Equals and ToString, so only calls typed as this class
            // forward to the Java hashCode.
            return JNIEnv.CallIntMethod (Handle, id_hashCode);
        }

        static Delegate GetToStringHandler ()
        {
            if (cb_toString == null)
                cb_toString = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_ToString));
            return cb_toString;
        }

        static IntPtr n_ToString (IntPtr jnienv, IntPtr native__this)
        {
            var self = (Java.Lang.Annotation.IAnnotation) Java.Lang.Object.GetObject<IAlignItems> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // JNIEnv.NewString turns the managed result into a Java string to return to the
            // caller.
            return JNIEnv.NewString (self.ToString ());
        }

        public new string ToString ()
        {
            if (id_toString == IntPtr.Zero)
                id_toString = JNIEnv.GetMethodID (class_ref, "toString", "()Ljava/lang/String;");
            // GetString releases the local reference from CallObjectMethod through
            // TransferLocalRef once the text is copied.
            return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_toString), JniHandleOwnership.TransferLocalRef);
        }
    }
}
