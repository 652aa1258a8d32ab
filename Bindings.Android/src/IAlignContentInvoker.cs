/*
 * Lets managed code call a Java object that implements the AlignContent annotation through
 * IAlignContent. The constructor checks the object's class and keeps a global reference to its
 * runtime class. Each public method looks up its Java method ID against that class on first use,
 * caches it, and calls it through JNI. The static n_ callbacks run the other way, turning a Java
 * call on a managed implementation into a managed call.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Google.Android.Flexbox
{
    [Register ("com/google/android/flexbox/AlignContent", DoNotGenerateAcw = true)]
    internal class IAlignContentInvoker : Java.Lang.Object, IAlignContent
    {
        /// <summary>
        /// Peer table for the AlignContent Java type, shared by all instances; Validate checks
        /// handles against the class it holds.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/google/android/flexbox/AlignContent", typeof (IAlignContentInvoker));

        static Delegate cb_annotationType;
        static Delegate cb_equals_Ljava_lang_Object_;
        static Delegate cb_hashCode;
        static Delegate cb_toString;

        /// <summary>
        /// Global reference to the wrapped object's own runtime class, made in the constructor and
        /// freed in Dispose; the id_ fields cache method IDs looked up against it.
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

        public static IAlignContent GetObject (IntPtr handle, JniHandleOwnership transfer)
        {
            return Java.Lang.Object.GetObject<IAlignContent> (handle, transfer);
        }

        /// <summary>
        /// Runs before the base constructor, so a handle of the wrong class is rejected before any
        /// wrapper exists; the exception names the Java class actually found.
        /// </summary>
        static IntPtr Validate (IntPtr handle)
        {
            if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
                throw new InvalidCastException ("Unable to convert instance of type '" + JNIEnv.GetClassNameFromInstance (handle) + "' to type 'com.google.android.flexbox.AlignContent'.");
            return handle;
        }

        /// <summary>
        /// The field is zeroed after the delete, so a repeated Dispose skips the delete instead of
        /// freeing the reference twice.
        /// </summary>
        protected override void Dispose (bool disposing)
        {
            if (class_ref != IntPtr.Zero)
                JNIEnv.DeleteGlobalRef (class_ref);
            class_ref = IntPtr.Zero;
            base.Dispose (disposing);
        }

        public IAlignContentInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
        {
            // GetObjectClass returns a local reference that is valid only in the current JNI
            // frame, so it is promoted to a global one for later method lookups and then freed.
            IntPtr localClass = JNIEnv.GetObjectClass (Handle);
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
            // The managed implementation is fetched as IAlignContent and cast to the annotation
            // interface; its Class is handed back to Java as a new local handle.
            var self = (Java.Lang.Annotation.IAnnotation) Java.Lang.Object.GetObject<IAlignContent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (self.AnnotationType ());
        }

        public Java.Lang.Class AnnotationType ()
        {
            if (id_annotationType == IntPtr.Zero)
                id_annotationType = JNIEnv.GetMethodID (class_ref, "annotationType", "()Ljava/lang/Class;");
            // TransferLocalRef lets the returned wrapper own and free the local reference that
            // CallObjectMethod produced.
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
            var self = (Java.Lang.Annotation.IAnnotation) Java.Lang.Object.GetObject<IAlignContent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var other = Java.Lang.Object.GetObject<Java.Lang.Object> (native_obj, JniHandleOwnership.DoNotTransfer);
            return self.Equals (other);
        }

        /// <summary>
        /// Declared with new, so a call through a base-typed reference does not reach this method;
        /// only calls typed as this class forward to the Java equals.
        /// </summary>
        public new unsafe bool Equals (Java.Lang.Object obj)
        {
            if (id_equals_Ljava_lang_Object_ == IntPtr.Zero)
                id_equals_Ljava_lang_Object_ = JNIEnv.GetMethodID (class_ref, "equals", "(Ljava/lang/Object;)Z");
            JValue* args = stackalloc JValue [1];
            // A null argument reaches Java as a null reference via IntPtr.Zero; the single JValue
            // is stack space for this call only.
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
            var self = (Java.Lang.Annotation.IAnnotation) Java.Lang.Object.GetObject<IAlignContent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return self.GetHashCode ();
        }

        /// <summary>
        /// Also declared with new, so only calls typed as this class reach the Java hashCode.
        /// </summary>
        public new int GetHashCode ()
        {
            if (id_hashCode == IntPtr.Zero)
                id_hashCode = JNIEnv.GetMethodID (class_ref, "hashCode", "()I");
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
            var self = (Java.Lang.Annotation.IAnnotation) Java.Lang.Object.GetObject<IAlignContent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.NewString (self.ToString ());
        }

        public new string ToString ()
        {
            if (id_toString == IntPtr.Zero)
                id_toString = JNIEnv.GetMethodID (class_ref, "toString", "()Ljava/lang/String;");
            // GetString turns the Java result into a managed string and, through TransferLocalRef,
            // releases the local reference.
            return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_toString), JniHandleOwnership.TransferLocalRef);
        }
    }
}
