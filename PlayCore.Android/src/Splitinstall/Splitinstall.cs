/*
 * Connects managed code to the Java split-install classes through JNI. Each class keeps a static
 * peer-members table keyed by its JNI class name. Managed calls pack arguments into
 * stack-allocated arrays, invoke the Java method by a "name.signature" string, and wrap any
 * returned local reference as a managed peer that takes over that reference. The static n_ methods
 * and their lazily cached delegates carry calls the other way, so a Java call on an object backed
 * by a managed subclass reaches the managed override. A request is built by calling NewBuilder,
 * then AddModule and AddLanguage on the Builder, then Build.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Google.Android.Play.Core.Splitinstall
{
    /// <summary>
    /// Wraps a Java object that managed code knows only through the listener interface.
    /// DoNotGenerateAcw means no Java callable wrapper is produced for this type. It implements
    /// both the split-install listener and the generic state listener, so a caller holding either
    /// interface can reach OnStateUpdate.
    /// </summary>
    [global::Android.Runtime.RegisterAttribute("com/google/android/play/core/splitinstall/SplitInstallStateUpdatedListener", DoNotGenerateAcw = true)]
    internal class ISplitInstallStateUpdatedListenerInvoker
        : Java.Lang.Object,
            ISplitInstallStateUpdatedListener,
            Com.Google.Android.Play.Core.Listener.IStateUpdatedListener
    {
        /// <summary>
        /// Global reference to the wrapped object's concrete Java class, not to the interface. The
        /// constructor sets it and Dispose releases it, and OnStateUpdate looks up its method ID
        /// against it.
        /// </summary>
        private nint class_ref;

        /// <summary>
        /// Handle of the interface class itself, taken from the shared peer-members table; Validate
        /// uses it only for the instance-of test.
        /// </summary>
        private static nint java_class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override unsafe global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            // Returns the static table shared by every invoker instance; it is never a per-object
            // table.
            get { return _members; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override IntPtr ThresholdClass
        {
            // Unlike the other classes here, this returns the wrapped object's own class reference
            // rather than the static class handle from the members table.
            get { return class_ref; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override global::System.Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Hides the base GetObject so a caller gets the result typed as the split-install
        /// listener. The transfer value decides whether the wrapper takes ownership of the handle,
        /// and the result may be null.
        /// </summary>
        public static new global::Com.Google.Android.Play.Core.Splitinstall.ISplitInstallStateUpdatedListener? GetObject(nint handle, global::Android.Runtime.JniHandleOwnership transfer)
        {
            return global::Java.Lang.Object.GetObject<global::Com.Google.Android.Play.Core.Splitinstall.ISplitInstallStateUpdatedListener>(handle, transfer);
        }

        /// <summary>
        /// Runs inside the base-constructor argument, so a handle of the wrong Java type throws
        /// InvalidCastException before any peer state exists. The message names both the actual
        /// Java class and the expected interface.
        /// </summary>
        static IntPtr Validate(IntPtr handle)
        {
            if (!JNIEnv.IsInstanceOf(handle, java_class_ref))
                throw new InvalidCastException(string.Format("Unable to convert instance of type '{0}' to type '{1}'.",
                        JNIEnv.GetClassNameFromInstance(handle), "com.google.android.play.core.splitinstall.SplitInstallStateUpdatedListener"));
            return handle;
        }

        /// <summary>
        /// Deletes the global class reference only while it is set, and zeroes it so a second
        /// Dispose skips the delete. The base Dispose runs last, after the class reference is
        /// already gone.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (this.class_ref != IntPtr.Zero)
                JNIEnv.DeleteGlobalRef(this.class_ref);
            this.class_ref = IntPtr.Zero;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Validate has already checked the handle. GetObjectClass returns a local reference that
        /// is valid only in the current JNI frame, so it is promoted to a global reference kept in
        /// class_ref. The local reference is then deleted at once so local references do not pile
        /// up.
        /// </summary>
        public ISplitInstallStateUpdatedListenerInvoker(nint handle, global::Android.Runtime.JniHandleOwnership transfer) : base(Validate(handle), transfer)
        {
            var androidClass = JNIEnv.GetObjectClass(this.Handle);
            this.class_ref = JNIEnv.NewGlobalRef(androidClass);
            JNIEnv.DeleteLocalRef(androidClass);
        }

        /// <summary>
        /// Delegate cache for the Java-to-managed callback; it stays null until the handler getter
        /// first runs, then holds that delegate.
        /// </summary>
        static global::System.Delegate? cb_onStateUpdate_Ljava_lang_Object_;
#pragma warning disable CS0618 // Type or member is obsolete
        /// <summary>
        /// Builds the delegate on the first request by wrapping n_OnStateUpdate_Ljava_lang_Object_
        /// with JNINativeWrapper.CreateDelegate. Later calls return the cached instance.
        /// </summary>
        static global::System.Delegate GetOnStateUpdate_Ljava_lang_Object_Handler()
        {
            if (cb_onStateUpdate_Ljava_lang_Object_ == null)
                cb_onStateUpdate_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPL_V)n_OnStateUpdate_Ljava_lang_Object_);
            return cb_onStateUpdate_Ljava_lang_Object_;
        }

        /// <summary>
        /// Entry point when Java invokes onStateUpdate. Both handles belong to the JNI caller, so
        /// the peers are looked up with DoNotTransfer. The argument is wrapped only as a generic
        /// Java.Lang.Object, and the call is dispatched through the IStateUpdatedListener cast.
        /// </summary>
        static void n_OnStateUpdate_Ljava_lang_Object_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Google.Android.Play.Core.Splitinstall.ISplitInstallStateUpdatedListener __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Play.Core.Splitinstall.ISplitInstallStateUpdatedListener>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Java.Lang.Object? p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object>(native_p0, JniHandleOwnership.DoNotTransfer);
            ((global::Com.Google.Android.Play.Core.Listener.IStateUpdatedListener)__this).OnStateUpdate(p0);
        }
#pragma warning restore CS0618

        /// <summary>
        /// Per-instance method ID; it is zero until the first OnStateUpdate call resolves it.
        /// </summary>
        IntPtr id_onStateUpdate_Ljava_lang_Object_;

        /// <summary>
        /// Resolves the method ID once against the concrete class in class_ref, then reuses it. The
        /// argument goes into a one-slot JValue array, and the call is a void JNI call on this
        /// object's handle, so nothing comes back to wrap.
        /// </summary>
        public unsafe void OnStateUpdate(global::Java.Lang.Object? p0)
        {
            if (id_onStateUpdate_Ljava_lang_Object_ == IntPtr.Zero)
                id_onStateUpdate_Ljava_lang_Object_ = JNIEnv.GetMethodID(class_ref, "onStateUpdate", "(Ljava/lang/Object;)V");
            JValue* __args = stackalloc JValue[1];
            __args[0] = new JValue(p0);
            JNIEnv.CallVoidMethod(((global::Java.Lang.Object)this).Handle, id_onStateUpdate_Ljava_lang_Object_, __args);
        }

        /// <summary>
        /// Names the Java interface; java_class_ref and ThresholdType both read from this table.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("com/google/android/play/core/splitinstall/SplitInstallStateUpdatedListener", typeof(ISplitInstallStateUpdatedListenerInvoker));
    }

    /// <summary>
    /// Wraps the Java exception class as an ordinary Java.Lang.Object peer, not as a managed
    /// Exception. It offers construction from an int and read access to ErrorCode.
    /// </summary>
    [global::Android.Runtime.RegisterAttribute("com/google/android/play/core/splitinstall/SplitInstallException", DoNotGenerateAcw = true)]
    public class SplitInstallException : global::Java.Lang.Object
    {
        /// <summary>
        /// Hides the base member with the static Java class handle from this type's members table.
        /// </summary>
        internal static new IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override global::System.Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Used when an existing Java reference is wrapped; transfer decides whether this peer
        /// takes ownership of javaReference.
        /// </summary>
        protected SplitInstallException(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// The base call passes a zero handle, so no Java object exists yet when the body starts.
        /// StartCreateInstance creates the Java object for the runtime type, passing p0 as the
        /// single int argument. SetHandle binds the result and takes over its local reference.
        /// FinishCreateInstance then completes construction, by which point this peer already owns
        /// the handle.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute(".ctor", "(I)V", "")]
        public unsafe SplitInstallException(int p0) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A nonzero handle here means a peer was already bound before this body ran, so
            // creating a second Java object is skipped.
            if (((global::Java.Lang.Object)this).Handle != IntPtr.Zero)
                return;

            JniArgumentValue* __args = stackalloc JniArgumentValue[1];
            __args[0] = new JniArgumentValue(p0);
            var __r = _members.InstanceMethods.StartCreateInstance("(I)V", this.GetType(), __args);
            SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance("(I)V", this, __args);
        }

        /// <summary>
        /// Cached delegate for Java calls to getErrorCode; it stays null until
        /// GetGetErrorCodeHandler runs.
        /// </summary>
        static global::System.Delegate? cb_getErrorCode;
#pragma warning disable CS0618 // Type or member is obsolete
        /// <summary>
        /// The name of this method matches the connector string in the Register attribute on
        /// ErrorCode's getter, which is how the runtime finds it.
        /// </summary>
        static global::System.Delegate GetGetErrorCodeHandler()
        {
            if (cb_getErrorCode == null)
                cb_getErrorCode = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_I)n_GetErrorCode);
            return cb_getErrorCode;
        }

        /// <summary>
        /// Java calls to getErrorCode on an object backed by a managed subclass land here. The call
        /// returns the managed ErrorCode, so a managed override supplies the Java result.
        /// </summary>
        static int n_GetErrorCode(IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Google.Android.Play.Core.Splitinstall.SplitInstallException __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Play.Core.Splitinstall.SplitInstallException>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return __this.ErrorCode;
        }
#pragma warning restore CS0618

        /// <summary>
        /// No value is cached: every read makes a virtual JNI call through InvokeVirtualInt32Method
        /// with the "getErrorCode.()I" id, so a caller needing the code several times should keep
        /// it in a local.
        /// </summary>
        public virtual unsafe int ErrorCode
        {
            [global::Android.Runtime.Register("getErrorCode", "()I", "GetGetErrorCodeHandler")]
            get
            {
                const string __id = "getErrorCode.()I";
                return _members.InstanceMethods.InvokeVirtualInt32Method(__id, this, null);
            }
        }

        /// <summary>
        /// Members table for the exception class; class_ref, ThresholdClass and the ErrorCode call
        /// all depend on it.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("com/google/android/play/core/splitinstall/SplitInstallException", typeof(SplitInstallException));
    }

    /// <summary>
    /// Exposes only static calls plus a protected wrapping constructor; managed code has no public
    /// way to create an instance.
    /// </summary>
    [global::Android.Runtime.RegisterAttribute("com/google/android/play/core/splitinstall/SplitInstallHelper", DoNotGenerateAcw = true)]
    public class SplitInstallHelper : global::Java.Lang.Object
    {
        internal static new IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override global::System.Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        protected SplitInstallHelper(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// The string becomes a Java local string reference that the finally block deletes, even
        /// when the Java call throws. Only the context's handle goes into the argument array, so
        /// GC.KeepAlive keeps the managed peer, and with it the handle, alive until the call
        /// returns. For example, LoadLibrary(ctx, "x") creates one local string, passes two
        /// arguments and frees that string afterwards.
        /// </summary>
        [global::Android.Runtime.Register("loadLibrary", "(Landroid/content/Context;Ljava/lang/String;)V", "")]
        public static unsafe void LoadLibrary(global::Android.Content.Context? p0, string? p1)
        {
            IntPtr native_p1 = JNIEnv.NewString(p1);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                __args[0] = new JniArgumentValue(p0);
                __args[1] = new JniArgumentValue(native_p1);
                _members.StaticMethods.InvokeVoidMethod("loadLibrary.(Landroid/content/Context;Ljava/lang/String;)V", __args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_p1);
                global::System.GC.KeepAlive(p0);
            }
        }

        /// <summary>
        /// Same pattern as LoadLibrary with one argument and no string to free; the finally block
        /// only keeps the context peer alive through the call.
        /// </summary>
        [global::Android.Runtime.Register("updateAppInfo", "(Landroid/content/Context;)V", "")]
        public static unsafe void UpdateAppInfo(global::Android.Content.Context? p0)
        {
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(p0);
                _members.StaticMethods.InvokeVoidMethod("updateAppInfo.(Landroid/content/Context;)V", __args);
            }
            finally
            {
                global::System.GC.KeepAlive(p0);
            }
        }

        static readonly JniPeerMembers _members = new XAPeerMembers("com/google/android/play/core/splitinstall/SplitInstallHelper", typeof(SplitInstallHelper));
    }

    /// <summary>
    /// Has a public no-argument constructor and a static Create that returns the manager interface.
    /// </summary>
    [global::Android.Runtime.RegisterAttribute("com/google/android/play/core/splitinstall/SplitInstallManagerFactory", DoNotGenerateAcw = true)]
    public class SplitInstallManagerFactory : global::Java.Lang.Object
    {
        internal static new IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override global::System.Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        protected SplitInstallManagerFactory(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// Follows the same steps as the exception's int constructor, but with the "()V" signature
        /// and a null argument pointer because the constructor takes no arguments.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute(".ctor", "()V", "")]
        public unsafe SplitInstallManagerFactory() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            if (((global::Java.Lang.Object)this).Handle != IntPtr.Zero)
                return;

            var __r = _members.InstanceMethods.StartCreateInstance("()V", this.GetType(), null);
            SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance("()V", this, null);
        }

        /// <summary>
        /// The returned local reference is handed to GetObject with TransferLocalRef, so the
        /// wrapper owns it and nothing here deletes it. The result is typed as the
        /// ISplitInstallManager interface and may be null. KeepAlive holds the context peer until
        /// the static call completes.
        /// </summary>
        [global::Android.Runtime.Register("create", "(Landroid/content/Context;)Lcom/google/android/play/core/splitinstall/SplitInstallManager;", "")]
        public static unsafe global::Com.Google.Android.Play.Core.Splitinstall.ISplitInstallManager? Create(global::Android.Content.Context? p0)
        {
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(p0);
                var __r = _members.StaticMethods.InvokeObjectMethod("create.(Landroid/content/Context;)Lcom/google/android/play/core/splitinstall/SplitInstallManager;", __args);
                return global::Java.Lang.Object.GetObject<global::Com.Google.Android.Play.Core.Splitinstall.ISplitInstallManager>(__r.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                global::System.GC.KeepAlive(p0);
            }
        }

        static readonly JniPeerMembers _members = new XAPeerMembers("com/google/android/play/core/splitinstall/SplitInstallManagerFactory", typeof(SplitInstallManagerFactory));
    }

    /// <summary>
    /// Read-only wrapper with Languages and ModuleNames. Managed code has no public constructor, so
    /// instances come from Builder.Build or from wrapping an existing reference.
    /// </summary>
    [global::Android.Runtime.RegisterAttribute("com/google/android/play/core/splitinstall/SplitInstallRequest", DoNotGenerateAcw = true)]
    public class SplitInstallRequest : global::Java.Lang.Object
    {
        internal static new IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override global::System.Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        protected SplitInstallRequest(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// Delegate cache for Java calls to getLanguages, filled on the first
        /// GetGetLanguagesHandler call.
        /// </summary>
        static global::System.Delegate? cb_getLanguages;
#pragma warning disable CS0618 // Type or member is obsolete
        static global::System.Delegate GetGetLanguagesHandler()
        {
            if (cb_getLanguages == null)
                cb_getLanguages = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_L)n_GetLanguages);
            return cb_getLanguages;
        }

        /// <summary>
        /// Turns the managed Languages list into a new local Java list handle and returns it to the
        /// Java caller.
        /// </summary>
        static IntPtr n_GetLanguages(IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Google.Android.Play.Core.Splitinstall.SplitInstallRequest __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Play.Core.Splitinstall.SplitInstallRequest>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return global::Android.Runtime.JavaList<global::Java.Util.Locale>.ToLocalJniHandle(__this.Languages);
        }
#pragma warning restore CS0618

        /// <summary>
        /// Each read calls getLanguages through JNI and wraps the returned list in a new JavaList
        /// adapter that takes over the local reference. Repeated reads therefore cross JNI again
        /// and return separate wrapper objects.
        /// </summary>
        public virtual unsafe global::System.Collections.Generic.IList<global::Java.Util.Locale> Languages
        {
            [global::Android.Runtime.Register("getLanguages", "()Ljava/util/List;", "GetGetLanguagesHandler")]
            get
            {
                const string __id = "getLanguages.()Ljava/util/List;";
                var __r = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null);
                return global::Android.Runtime.JavaList<global::Java.Util.Locale>.FromJniHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Delegate cache for Java calls to getModuleNames, filled on the first
        /// GetGetModuleNamesHandler call.
        /// </summary>
        static global::System.Delegate? cb_getModuleNames;
#pragma warning disable CS0618 // Type or member is obsolete
        static global::System.Delegate GetGetModuleNamesHandler()
        {
            if (cb_getModuleNames == null)
                cb_getModuleNames = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_L)n_GetModuleNames);
            return cb_getModuleNames;
        }

        /// <summary>
        /// Java-to-managed path for getModuleNames; the managed list of strings is handed back as a
        /// local Java list handle.
        /// </summary>
        static IntPtr n_GetModuleNames(IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Google.Android.Play.Core.Splitinstall.SplitInstallRequest __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Play.Core.Splitinstall.SplitInstallRequest>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return global::Android.Runtime.JavaList<string>.ToLocalJniHandle(__this.ModuleNames);
        }
#pragma warning restore CS0618

        /// <summary>
        /// Works like Languages but with string elements. Each read makes a fresh getModuleNames
        /// call and wraps the result with TransferLocalRef.
        /// </summary>
        public virtual unsafe global::System.Collections.Generic.IList<string> ModuleNames
        {
            [global::Android.Runtime.Register("getModuleNames", "()Ljava/util/List;", "GetGetModuleNamesHandler")]
            get
            {
                const string __id = "getModuleNames.()Ljava/util/List;";
                var __r = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null);
                return global::Android.Runtime.JavaList<string>.FromJniHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// This static call is where every request starts. The null-forgiving operator means a null
        /// result is not expected here. A typical chain is
        /// NewBuilder().AddModule(name).AddLanguage(locale).Build().
        /// </summary>
        [global::Android.Runtime.Register("newBuilder", "()Lcom/google/android/play/core/splitinstall/SplitInstallRequest$Builder;", "")]
        public static unsafe global::Com.Google.Android.Play.Core.Splitinstall.SplitInstallRequest.Builder NewBuilder()
        {
            var __id = _members.StaticMethods.InvokeObjectMethod("newBuilder.()Lcom/google/android/play/core/splitinstall/SplitInstallRequest$Builder;", null);
            return global::Java.Lang.Object.GetObject<global::Com.Google.Android.Play.Core.Splitinstall.SplitInstallRequest.Builder>(__id.Handle, JniHandleOwnership.TransferLocalRef)!;
        }

        /// <summary>
        /// Members table for the outer request class; Languages, ModuleNames and NewBuilder all
        /// call through it.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("com/google/android/play/core/splitinstall/SplitInstallRequest", typeof(SplitInstallRequest));

        /// <summary>
        /// Wraps the nested Java Builder class, whose JNI name uses the $ separator. Each method
        /// returns a Builder, so calls can be chained before Build.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute("com/google/android/play/core/splitinstall/SplitInstallRequest$Builder", DoNotGenerateAcw = true)]
        public class Builder : global::Java.Lang.Object
        {
            internal static new IntPtr class_ref
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
            public override global::Java.Interop.JniPeerMembers JniPeerMembers
            {
                get { return _members; }
            }

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
            protected override IntPtr ThresholdClass
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
            protected override global::System.Type ThresholdType
            {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Used by GetObject when NewBuilder or a chained call returns a builder reference;
            /// there is no public constructor.
            /// </summary>
            protected Builder(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

            /// <summary>
            /// Delegate cache for Java calls to addLanguage, filled on the first
            /// GetAddLanguage_Ljava_util_Locale_Handler call.
            /// </summary>
            static global::System.Delegate? cb_addLanguage_Ljava_util_Locale_;
#pragma warning disable CS0618 // Type or member is obsolete
            static global::System.Delegate GetAddLanguage_Ljava_util_Locale_Handler()
            {
                if (cb_addLanguage_Ljava_util_Locale_ == null)
                    cb_addLanguage_Ljava_util_Locale_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPL_L)n_AddLanguage_Ljava_util_Locale_);
                return cb_addLanguage_Ljava_util_Locale_;
            }

            /// <summary>
            /// Java-to-managed path for addLanguage. The Locale handle is wrapped without taking
            /// ownership, the managed AddLanguage runs, and the builder it returns goes back to
            /// Java as a new local reference.
            /// </summary>
            static IntPtr n_AddLanguage_Ljava_util_Locale_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
            {
                global::Com.Google.Android.Play.Core.Splitinstall.SplitInstallRequest.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Play.Core.Splitinstall.SplitInstallRequest.Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
                global::Java.Util.Locale? p0 = global::Java.Lang.Object.GetObject<global::Java.Util.Locale>(native_p0, JniHandleOwnership.DoNotTransfer)!;
                return JNIEnv.ToLocalJniHandle(__this.AddLanguage(p0));
            }
#pragma warning restore CS0618

            /// <summary>
            /// Passes the Locale peer's handle as the single argument, and GC.KeepAlive holds that
            /// peer until the call returns. The builder reference Java returns is wrapped with
            /// TransferLocalRef, and the result is nullable.
            /// </summary>
            [global::Android.Runtime.Register("addLanguage", "(Ljava/util/Locale;)Lcom/google/android/play/core/splitinstall/SplitInstallRequest$Builder;", "GetAddLanguage_Ljava_util_Locale_Handler")]
            public virtual unsafe global::Com.Google.Android.Play.Core.Splitinstall.SplitInstallRequest.Builder? AddLanguage(global::Java.Util.Locale? p0)
            {
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    __args[0] = new JniArgumentValue(p0);
                    var __id = _members.InstanceMethods.InvokeVirtualObjectMethod(
                        "addLanguage.(Ljava/util/Locale;)Lcom/google/android/play/core/splitinstall/SplitInstallRequest$Builder;",
                        this, __args);
                    return global::Java.Lang.Object.GetObject<global::Com.Google.Android.Play.Core.Splitinstall.SplitInstallRequest.Builder>(__id.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                    global::System.GC.KeepAlive(p0);
                }
            }

            /// <summary>
            /// Delegate cache for Java calls to addModule, filled on the first
            /// GetAddModule_Ljava_lang_String_Handler call.
            /// </summary>
            static global::System.Delegate? cb_addModule_Ljava_lang_String_;
#pragma warning disable CS0618 // Type or member is obsolete
            static global::System.Delegate GetAddModule_Ljava_lang_String_Handler()
            {
                if (cb_addModule_Ljava_lang_String_ == null)
                    cb_addModule_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPL_L)n_AddModule_Ljava_lang_String_);
                return cb_addModule_Ljava_lang_String_;
            }

            /// <summary>
            /// Java-to-managed path for addModule. The Java string is read into a managed string
            /// without taking ownership, and the resulting builder goes back as a local reference.
            /// </summary>
            static IntPtr n_AddModule_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
            {
                global::Com.Google.Android.Play.Core.Splitinstall.SplitInstallRequest.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Play.Core.Splitinstall.SplitInstallRequest.Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
                string? p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer)!;
                return JNIEnv.ToLocalJniHandle(__this.AddModule(p0));
            }
#pragma warning restore CS0618

            /// <summary>
            /// The module name becomes a Java local string that the finally block frees, even on
            /// failure. No KeepAlive is needed because the only argument is that freshly made Java
            /// string, not a managed peer. For example, AddModule("a") makes one local string and
            /// frees it once addModule returns.
            /// </summary>
            [global::Android.Runtime.Register("addModule", "(Ljava/lang/String;)Lcom/google/android/play/core/splitinstall/SplitInstallRequest$Builder;", "GetAddModule_Ljava_lang_String_Handler")]
            public virtual unsafe global::Com.Google.Android.Play.Core.Splitinstall.SplitInstallRequest.Builder? AddModule(string? p0)
            {
                IntPtr native_p0 = JNIEnv.NewString(p0);
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    __args[0] = new JniArgumentValue(native_p0);
                    var __id = _members.InstanceMethods.InvokeVirtualObjectMethod(
                        "addModule.(Ljava/lang/String;)Lcom/google/android/play/core/splitinstall/SplitInstallRequest$Builder;",
                        this, __args);
                    return global::Java.Lang.Object.GetObject<global::Com.Google.Android.Play.Core.Splitinstall.SplitInstallRequest.Builder>(__id.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(native_p0);
                }
            }

            /// <summary>
            /// Delegate cache for Java calls to build, filled on the first GetBuildHandler call.
            /// </summary>
            static global::System.Delegate? cb_build;
#pragma warning disable CS0618 // Type or member is obsolete
            static global::System.Delegate GetBuildHandler()
            {
                if (cb_build == null)
                    cb_build = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_L)n_Build);
                return cb_build;
            }

            /// <summary>
            /// Java-to-managed path for build; the managed Build result goes back to Java as a new
            /// local reference.
            /// </summary>
            static IntPtr n_Build(IntPtr jnienv, IntPtr native__this)
            {
                global::Com.Google.Android.Play.Core.Splitinstall.SplitInstallRequest.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Play.Core.Splitinstall.SplitInstallRequest.Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
                return JNIEnv.ToLocalJniHandle(__this.Build());
            }
#pragma warning restore CS0618

            /// <summary>
            /// Makes a single virtual call with no arguments. The returned reference is wrapped as
            /// a SplitInstallRequest that takes over its local reference, and the result is
            /// nullable.
            /// </summary>
            [global::Android.Runtime.Register("build", "()Lcom/google/android/play/core/splitinstall/SplitInstallRequest;", "GetBuildHandler")]
            public virtual unsafe global::Com.Google.Android.Play.Core.Splitinstall.SplitInstallRequest? Build()
            {
                const string __id = "build.()Lcom/google/android/play/core/splitinstall/SplitInstallRequest;";
                var __r = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null);
                return global::Java.Lang.Object.GetObject<global::Com.Google.Android.Play.Core.Splitinstall.SplitInstallRequest>(__r.Handle, JniHandleOwnership.TransferLocalRef);
            }

            /// <summary>
            /// Members table for the nested Builder; every Builder call resolves its method through
            /// this table.
            /// </summary>
            static readonly JniPeerMembers _members = new XAPeerMembers("com/google/android/play/core/splitinstall/SplitInstallRequest$Builder", typeof(SplitInstallRequest.Builder));
        }
    }
}
