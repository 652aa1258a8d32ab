/*
 * Wraps a Java object that implements the split-install manager interface so managed code can call
 * it, and lets Java call a managed implementation of the same interface. Calls from managed code
 * work like this: a public member looks up its Java method ID once against `class_ref`, packs the
 * arguments into `JValue` slots, calls through JNI and wraps the returned local reference. Calls
 * from Java work the other way: each `Get…Handler` builds and caches a delegate around a static
 * `n_…` method. That method resolves the managed peer, converts the arguments, calls the interface
 * member and turns the result back into a JNI handle. The constructor validates the handle and
 * pins the object's Java class with a global reference. `Dispose` releases that reference, so
 * member calls that still need a first method-ID lookup depend on it happening before disposal.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Com.Google.Android.Play.Core.Splitinstall {
	/// <summary>
	/// Binds this type to the Java interface name. `DoNotGenerateAcw=true` means no Java callable
	/// wrapper class is produced for it, because it only wraps objects that already exist on the
	/// Java side.
	/// </summary>
	[global::Android.Runtime.Register ("com/google/android/play/core/splitinstall/SplitInstallManager", DoNotGenerateAcw=true)]
	internal class ISplitInstallManagerInvoker : Java.Lang.Object, global::Com.Google.Android.Play.Core.Splitinstall.ISplitInstallManager {
		/// <summary>
		/// One peer-members table is shared by every instance, keyed to the Java interface name.
		/// `java_class_ref` reads its `JniPeerType`, and `ThresholdType` reads its
		/// `ManagedPeerType`.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/google/android/play/core/splitinstall/SplitInstallManager", typeof (ISplitInstallManagerInvoker));

		/// <summary>
		/// Global reference to the runtime class of the wrapped object, which may be a concrete
		/// implementing class rather than the interface. Every `GetMethodID` call below resolves
		/// against it. It is zero before construction finishes and after `Dispose`.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Handle of the interface type itself, not of the instance's class. In this class it is
		/// read only by `Validate` for the instance-of check.
		/// </summary>
		static IntPtr java_class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hidden from the debugger and from editor completion. It returns the shared static table,
		/// so all instances report the same peer members.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports the instance's own class reference as the threshold class, so lookups target the
		/// actual runtime class of the wrapped object.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Threshold type comes from the shared peer-members table rather than from `GetType()`.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Converts a raw handle into the interface through the runtime's object lookup. `transfer`
		/// decides whether the caller's reference is kept, taken over or released. `new` hides the
		/// base class's static `GetObject`.
		/// </summary>
		public static new ISplitInstallManager? GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
		{
			return Java.Lang.Object.GetObject<Com.Google.Android.Play.Core.Splitinstall.ISplitInstallManager> (handle, transfer);
		}

		/// <summary>
		/// Runs inside the base-constructor argument, so a handle whose Java object does not
		/// implement the interface throws `InvalidCastException` before any wrapper state exists.
		/// The message names the object's actual Java class next to the expected interface.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!global::Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new System.InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						global::Android.Runtime.JNIEnv.GetClassNameFromInstance (handle), "com.google.android.play.core.splitinstall.SplitInstallManager"));
			return handle;
		}

		/// <summary>
		/// Deletes the global class reference only when it is set, then zeroes it. A second
		/// `Dispose` therefore does not delete the same reference twice. Base disposal runs last,
		/// after the class reference is already gone.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				global::Android.Runtime.JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// `Validate` has already checked `handle` when the base constructor runs.
		/// </summary>
		public ISplitInstallManagerInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// `GetObjectClass` returns a local reference, which is valid only in the current JNI
			// frame. It is promoted to a global reference so later method lookups can use it. The
			// local reference is then freed at once so it does not occupy a local-reference slot.
			IntPtr local_ref = global::Android.Runtime.JNIEnv.GetObjectClass (Handle);
			this.class_ref = global::Android.Runtime.JNIEnv.NewGlobalRef (local_ref);
			global::Android.Runtime.JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Delegate for the Java-to-managed path of `getInstalledLanguages`. It is static, so it is
		/// created at most once per process and shared by all instances.
		/// </summary>
		static Delegate? cb_getInstalledLanguages;
#pragma warning disable 0169
		static Delegate GetGetInstalledLanguagesHandler ()
		{
			if (cb_getInstalledLanguages == null)
				cb_getInstalledLanguages = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetInstalledLanguages));
			return cb_getInstalledLanguages;
		}

		/// <summary>
		/// Java-to-managed entry. It finds the managed object behind `native__this` with
		/// `DoNotTransfer`, because Java still owns that reference. It reads `InstalledLanguages`
		/// and converts the collection into a new local JNI handle, which JNI hands back to the
		/// Java caller.
		/// </summary>
		static IntPtr n_GetInstalledLanguages (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Android.Play.Core.Splitinstall.ISplitInstallManager __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Play.Core.Splitinstall.ISplitInstallManager> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return global::Android.Runtime.JavaSet<string>.ToLocalJniHandle (__this.InstalledLanguages);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI method ID, kept per instance. Zero means not looked up yet. The first read of
		/// `InstalledLanguages` fills it and later reads reuse it.
		/// </summary>
		IntPtr id_getInstalledLanguages;
		/// <summary>
		/// Signature `()Ljava/util/Set;` means no arguments and a `java.util.Set` result.
		/// `TransferLocalRef` makes the returned `JavaSet&lt;string&gt;` wrapper own the local
		/// reference. Each read makes a fresh JNI call and a new wrapper, so results are not cached
		/// between reads.
		/// </summary>
		public unsafe global::System.Collections.Generic.ICollection<string?>? InstalledLanguages {
			get {
				if (id_getInstalledLanguages == IntPtr.Zero)
					id_getInstalledLanguages = JNIEnv.GetMethodID (class_ref, "getInstalledLanguages", "()Ljava/util/Set;");
				return global::Android.Runtime.JavaSet<string>.FromJniHandle (JNIEnv.CallObjectMethod  (Handle, id_getInstalledLanguages), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached Java-to-managed delegate for `getInstalledModules`, built on first request like
		/// the languages one above.
		/// </summary>
		static Delegate? cb_getInstalledModules;
#pragma warning disable 0169
		/// <summary>
		/// Creates the `n_GetInstalledModules` delegate once and returns the same instance on later
		/// calls.
		/// </summary>
		static Delegate GetGetInstalledModulesHandler ()
		{
			if (cb_getInstalledModules == null)
				cb_getInstalledModules = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetInstalledModules));
			return cb_getInstalledModules;
		}

		/// <summary>
		/// Resolves the managed peer without taking ownership, then converts the module-name
		/// collection into a local `java.util.Set` handle for Java.
		/// </summary>
		static IntPtr n_GetInstalledModules (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Android.Play.Core.Splitinstall.ISplitInstallManager __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Play.Core.Splitinstall.ISplitInstallManager> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return global::Android.Runtime.JavaSet<string>.ToLocalJniHandle (__this.InstalledModules);
		}
#pragma warning restore 0169

		/// <summary>
		/// Per-instance method ID for `getInstalledModules`. It stays zero until the first property
		/// read.
		/// </summary>
		IntPtr id_getInstalledModules;
		/// <summary>
		/// Same shape as `InstalledLanguages`: a `()Ljava/util/Set;` call whose local result is
		/// wrapped as a string set that owns it. A null Java result goes through `FromJniHandle`
		/// unchanged, which is why the return type is nullable.
		/// </summary>
		public unsafe global::System.Collections.Generic.ICollection<string?>? InstalledModules {
			get {
				if (id_getInstalledModules == IntPtr.Zero)
					id_getInstalledModules = JNIEnv.GetMethodID (class_ref, "getInstalledModules", "()Ljava/util/Set;");
				return global::Android.Runtime.JavaSet<string>.FromJniHandle (JNIEnv.CallObjectMethod  (Handle, id_getInstalledModules), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached delegate for the Java-to-managed `getSessionStates` path.
		/// </summary>
		static Delegate? cb_getSessionStates;
#pragma warning disable 0169
		/// <summary>
		/// Lazily wraps `n_GetSessionStates`. The `PP_L` shape matches a no-argument Java method
		/// that returns an object.
		/// </summary>
		static Delegate GetGetSessionStatesHandler ()
		{
			if (cb_getSessionStates == null)
				cb_getSessionStates = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetSessionStates));
			return cb_getSessionStates;
		}

		/// <summary>
		/// Calls the managed `SessionStates` and returns the task object to Java as a new local
		/// handle.
		/// </summary>
		static IntPtr n_GetSessionStates (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Android.Play.Core.Splitinstall.ISplitInstallManager __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Play.Core.Splitinstall.ISplitInstallManager> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SessionStates);
		}
#pragma warning restore 0169

		/// <summary>
		/// Per-instance method ID for `getSessionStates`.
		/// </summary>
		IntPtr id_getSessionStates;
		/// <summary>
		/// The Java method takes no arguments and returns a Play Core `Task`. The returned local
		/// reference is handed to the wrapper with `TransferLocalRef`, so the caller must not
		/// delete it separately.
		/// </summary>
		public unsafe global::Com.Google.Android.Play.Core.Tasks.Task? SessionStates {
			get {
				if (id_getSessionStates == IntPtr.Zero)
					id_getSessionStates = JNIEnv.GetMethodID (class_ref, "getSessionStates", "()Lcom/google/android/play/core/tasks/Task;");
				return global::Java.Lang.Object.GetObject<Com.Google.Android.Play.Core.Tasks.Task> (JNIEnv.CallObjectMethod  (Handle, id_getSessionStates), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached delegate for the Java-to-managed `cancelInstall(int)` path.
		/// </summary>
		static Delegate? cb_cancelInstall_I;
#pragma warning disable 0169
		/// <summary>
		/// `_JniMarshal_PPI_L` adds one `int` argument after the env and target pointers and
		/// returns an object reference.
		/// </summary>
		static Delegate GetCancelInstall_IHandler ()
		{
			if (cb_cancelInstall_I == null)
				cb_cancelInstall_I = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PPI_L (n_CancelInstall_I));
			return cb_cancelInstall_I;
		}

		/// <summary>
		/// The `int` session argument arrives as a plain value and needs no conversion before
		/// `CancelInstall` is called. The returned task becomes a local handle for Java.
		/// </summary>
		static IntPtr n_CancelInstall_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Google.Android.Play.Core.Splitinstall.ISplitInstallManager __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Play.Core.Splitinstall.ISplitInstallManager> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.CancelInstall (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Per-instance method ID for `cancelInstall`.
		/// </summary>
		IntPtr id_cancelInstall_I;
		/// <summary>
		/// Signature `(I)…Task;` takes one Java `int`. The single `JValue` slot lives on the stack,
		/// so the call allocates no managed argument array. For example, `CancelInstall(7)` places
		/// 7 in slot 0 and calls the method on `Handle`.
		/// </summary>
		public unsafe global::Com.Google.Android.Play.Core.Tasks.Task? CancelInstall (int p0)
		{
			if (id_cancelInstall_I == IntPtr.Zero)
				id_cancelInstall_I = JNIEnv.GetMethodID (class_ref, "cancelInstall", "(I)Lcom/google/android/play/core/tasks/Task;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			return global::Java.Lang.Object.GetObject<Com.Google.Android.Play.Core.Tasks.Task> (JNIEnv.CallObjectMethod  (Handle, id_cancelInstall_I, __args), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Cached delegate for the Java-to-managed `deferredInstall(List)` path.
		/// </summary>
		static Delegate? cb_deferredInstall_Ljava_util_List_;
#pragma warning disable 0169
		/// <summary>
		/// Wraps `n_DeferredInstall_Ljava_util_List_` once. `PPL_L` is one object argument in and
		/// an object out.
		/// </summary>
		static Delegate GetDeferredInstall_Ljava_util_List_Handler ()
		{
			if (cb_deferredInstall_Ljava_util_List_ == null)
				cb_deferredInstall_Ljava_util_List_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_L (n_DeferredInstall_Ljava_util_List_));
			return cb_deferredInstall_Ljava_util_List_;
		}

		/// <summary>
		/// The incoming `java.util.List` is viewed as `IList&lt;string?&gt;` with `DoNotTransfer`,
		/// so the wrapper does not release Java's argument reference.
		/// </summary>
		static IntPtr n_DeferredInstall_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Google.Android.Play.Core.Splitinstall.ISplitInstallManager __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Play.Core.Splitinstall.ISplitInstallManager> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::System.Collections.Generic.IList<string?>? p0 = global::Android.Runtime.JavaList<string>.FromJniHandle (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.DeferredInstall (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Per-instance method ID for `deferredInstall`.
		/// </summary>
		IntPtr id_deferredInstall_Ljava_util_List_;
		/// <summary>
		/// Copies the managed list into a Java list held by a local reference, passes it as the
		/// single argument and wraps the returned task. The task is wrapped before the argument
		/// reference is freed. For example, `{"a","b"}` becomes a two-element Java list that lives
		/// only for this call.
		/// </summary>
		public unsafe global::Com.Google.Android.Play.Core.Tasks.Task? DeferredInstall (global::System.Collections.Generic.IList<string?>? p0)
		{
			if (id_deferredInstall_Ljava_util_List_ == IntPtr.Zero)
				id_deferredInstall_Ljava_util_List_ = JNIEnv.GetMethodID (class_ref, "deferredInstall", "(Ljava/util/List;)Lcom/google/android/play/core/tasks/Task;");
			IntPtr native_p0 = global::Android.Runtime.JavaList<string>.ToLocalJniHandle (p0);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			global::Com.Google.Android.Play.Core.Tasks.Task __ret = global::Java.Lang.Object.GetObject<Com.Google.Android.Play.Core.Tasks.Task> (JNIEnv.CallObjectMethod  (Handle, id_deferredInstall_Ljava_util_List_, __args), JniHandleOwnership.TransferLocalRef);
			// The argument list reference was created here, so this method deletes it. The Java
			// side holds its own reference if it keeps the list.
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		/// <summary>
		/// Cached delegate for the Java-to-managed `deferredLanguageInstall(List)` path.
		/// </summary>
		static Delegate? cb_deferredLanguageInstall_Ljava_util_List_;
#pragma warning disable 0169
		/// <summary>
		/// Built once around `n_DeferredLanguageInstall_Ljava_util_List_` with the same
		/// one-object-in, object-out shape.
		/// </summary>
		static Delegate GetDeferredLanguageInstall_Ljava_util_List_Handler ()
		{
			if (cb_deferredLanguageInstall_Ljava_util_List_ == null)
				cb_deferredLanguageInstall_Ljava_util_List_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_L (n_DeferredLanguageInstall_Ljava_util_List_));
			return cb_deferredLanguageInstall_Ljava_util_List_;
		}

		/// <summary>
		/// Views Java's list argument as `IList&lt;Locale?&gt;` without taking ownership, then
		/// returns the managed result as a local task handle.
		/// </summary>
		static IntPtr n_DeferredLanguageInstall_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Google.Android.Play.Core.Splitinstall.ISplitInstallManager __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Play.Core.Splitinstall.ISplitInstallManager> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::System.Collections.Generic.IList<global::Java.Util.Locale?>? p0 = global::Android.Runtime.JavaList<global::Java.Util.Locale>.FromJniHandle (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.DeferredLanguageInstall (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Per-instance method ID for `deferredLanguageInstall`.
		/// </summary>
		IntPtr id_deferredLanguageInstall_Ljava_util_List_;
		/// <summary>
		/// Same argument handling as `DeferredInstall`, except that the elements are
		/// `java.util.Locale` objects rather than strings.
		/// </summary>
		public unsafe global::Com.Google.Android.Play.Core.Tasks.Task? DeferredLanguageInstall (global::System.Collections.Generic.IList<global::Java.Util.Locale?>? p0)
		{
			if (id_deferredLanguageInstall_Ljava_util_List_ == IntPtr.Zero)
				id_deferredLanguageInstall_Ljava_util_List_ = JNIEnv.GetMethodID (class_ref, "deferredLanguageInstall", "(Ljava/util/List;)Lcom/google/android/play/core/tasks/Task;");
			IntPtr native_p0 = global::Android.Runtime.JavaList<global::Java.Util.Locale>.ToLocalJniHandle (p0);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			global::Com.Google.Android.Play.Core.Tasks.Task __ret = global::Java.Lang.Object.GetObject<Com.Google.Android.Play.Core.Tasks.Task> (JNIEnv.CallObjectMethod  (Handle, id_deferredLanguageInstall_Ljava_util_List_, __args), JniHandleOwnership.TransferLocalRef);
			// Frees the temporary list reference made from `p0` after the result has been wrapped.
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		/// <summary>
		/// Cached delegate for the Java-to-managed `deferredLanguageUninstall(List)` path.
		/// </summary>
		static Delegate? cb_deferredLanguageUninstall_Ljava_util_List_;
#pragma warning disable 0169
		/// <summary>
		/// Wraps `n_DeferredLanguageUninstall_Ljava_util_List_` on first request and caches it for
		/// every instance.
		/// </summary>
		static Delegate GetDeferredLanguageUninstall_Ljava_util_List_Handler ()
		{
			if (cb_deferredLanguageUninstall_Ljava_util_List_ == null)
				cb_deferredLanguageUninstall_Ljava_util_List_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_L (n_DeferredLanguageUninstall_Ljava_util_List_));
			return cb_deferredLanguageUninstall_Ljava_util_List_;
		}

		/// <summary>
		/// Converts the incoming locale list with `DoNotTransfer` and forwards it to the managed
		/// implementation.
		/// </summary>
		static IntPtr n_DeferredLanguageUninstall_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Google.Android.Play.Core.Splitinstall.ISplitInstallManager __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Play.Core.Splitinstall.ISplitInstallManager> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::System.Collections.Generic.IList<global::Java.Util.Locale?>? p0 = global::Android.Runtime.JavaList<global::Java.Util.Locale>.FromJniHandle (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.DeferredLanguageUninstall (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Per-instance method ID for `deferredLanguageUninstall`.
		/// </summary>
		IntPtr id_deferredLanguageUninstall_Ljava_util_List_;
		/// <summary>
		/// Converts the locale list to a temporary Java list, calls the Java method, wraps the
		/// returned task and then deletes the temporary list reference.
		/// </summary>
		public unsafe global::Com.Google.Android.Play.Core.Tasks.Task? DeferredLanguageUninstall (global::System.Collections.Generic.IList<global::Java.Util.Locale?>? p0)
		{
			if (id_deferredLanguageUninstall_Ljava_util_List_ == IntPtr.Zero)
				id_deferredLanguageUninstall_Ljava_util_List_ = JNIEnv.GetMethodID (class_ref, "deferredLanguageUninstall", "(Ljava/util/List;)Lcom/google/android/play/core/tasks/Task;");
			IntPtr native_p0 = global::Android.Runtime.JavaList<global::Java.Util.Locale>.ToLocalJniHandle (p0);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			global::Com.Google.Android.Play.Core.Tasks.Task __ret = global::Java.Lang.Object.GetObject<Com.Google.Android.Play.Core.Tasks.Task> (JNIEnv.CallObjectMethod  (Handle, id_deferredLanguageUninstall_Ljava_util_List_, __args), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		/// <summary>
		/// Cached delegate for the Java-to-managed `deferredUninstall(List)` path.
		/// </summary>
		static Delegate? cb_deferredUninstall_Ljava_util_List_;
#pragma warning disable 0169
		/// <summary>
		/// Creates the `n_DeferredUninstall_Ljava_util_List_` delegate once and reuses it
		/// afterwards.
		/// </summary>
		static Delegate GetDeferredUninstall_Ljava_util_List_Handler ()
		{
			if (cb_deferredUninstall_Ljava_util_List_ == null)
				cb_deferredUninstall_Ljava_util_List_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_L (n_DeferredUninstall_Ljava_util_List_));
			return cb_deferredUninstall_Ljava_util_List_;
		}

		/// <summary>
		/// Views the module-name list without owning it and returns the managed task as a local
		/// handle.
		/// </summary>
		static IntPtr n_DeferredUninstall_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Google.Android.Play.Core.Splitinstall.ISplitInstallManager __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Play.Core.Splitinstall.ISplitInstallManager> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::System.Collections.Generic.IList<string?>? p0 = global::Android.Runtime.JavaList<string>.FromJniHandle (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.DeferredUninstall (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Per-instance method ID for `deferredUninstall`.
		/// </summary>
		IntPtr id_deferredUninstall_Ljava_util_List_;
		/// <summary>
		/// Mirrors `DeferredInstall`: the string list is passed as a short-lived local
		/// `java.util.List`, which is freed once the result task is wrapped.
		/// </summary>
		public unsafe global::Com.Google.Android.Play.Core.Tasks.Task? DeferredUninstall (global::System.Collections.Generic.IList<string?>? p0)
		{
			if (id_deferredUninstall_Ljava_util_List_ == IntPtr.Zero)
				id_deferredUninstall_Ljava_util_List_ = JNIEnv.GetMethodID (class_ref, "deferredUninstall", "(Ljava/util/List;)Lcom/google/android/play/core/tasks/Task;");
			IntPtr native_p0 = global::Android.Runtime.JavaList<string>.ToLocalJniHandle (p0);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			global::Com.Google.Android.Play.Core.Tasks.Task __ret = global::Java.Lang.Object.GetObject<Com.Google.Android.Play.Core.Tasks.Task> (JNIEnv.CallObjectMethod  (Handle, id_deferredUninstall_Ljava_util_List_, __args), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		/// <summary>
		/// Cached delegate for the Java-to-managed `getSessionState(int)` path.
		/// </summary>
		static Delegate? cb_getSessionState_I;
#pragma warning disable 0169
		/// <summary>
		/// Uses the same `PPI_L` shape as `cancelInstall`: one `int` in, one object out.
		/// </summary>
		static Delegate GetGetSessionState_IHandler ()
		{
			if (cb_getSessionState_I == null)
				cb_getSessionState_I = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PPI_L (n_GetSessionState_I));
			return cb_getSessionState_I;
		}

		/// <summary>
		/// Passes the session id straight to `GetSessionState` and converts the resulting task for
		/// Java.
		/// </summary>
		static IntPtr n_GetSessionState_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Google.Android.Play.Core.Splitinstall.ISplitInstallManager __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Play.Core.Splitinstall.ISplitInstallManager> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.GetSessionState (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Per-instance method ID for `getSessionState`.
		/// </summary>
		IntPtr id_getSessionState_I;
		/// <summary>
		/// One `int` goes into a stack `JValue` slot. The returned task's local reference is owned
		/// by the new wrapper.
		/// </summary>
		public unsafe global::Com.Google.Android.Play.Core.Tasks.Task? GetSessionState (int p0)
		{
			if (id_getSessionState_I == IntPtr.Zero)
				id_getSessionState_I = JNIEnv.GetMethodID (class_ref, "getSessionState", "(I)Lcom/google/android/play/core/tasks/Task;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			return global::Java.Lang.Object.GetObject<Com.Google.Android.Play.Core.Tasks.Task> (JNIEnv.CallObjectMethod  (Handle, id_getSessionState_I, __args), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Cached delegate for the Java-to-managed `registerListener` path.
		/// </summary>
		static Delegate? cb_registerListener_Lcom_google_android_play_core_splitinstall_SplitInstallStateUpdatedListener_;
#pragma warning disable 0169
		/// <summary>
		/// `_JniMarshal_PPL_V` takes one object argument and returns nothing, matching the Java
		/// `void` method.
		/// </summary>
		static Delegate GetRegisterListener_Lcom_google_android_play_core_splitinstall_SplitInstallStateUpdatedListener_Handler ()
		{
			if (cb_registerListener_Lcom_google_android_play_core_splitinstall_SplitInstallStateUpdatedListener_ == null)
				cb_registerListener_Lcom_google_android_play_core_splitinstall_SplitInstallStateUpdatedListener_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_RegisterListener_Lcom_google_android_play_core_splitinstall_SplitInstallStateUpdatedListener_));
			return cb_registerListener_Lcom_google_android_play_core_splitinstall_SplitInstallStateUpdatedListener_;
		}

		/// <summary>
		/// Resolves both the manager and the listener peers with `DoNotTransfer`, since Java still
		/// owns both references, then forwards the listener.
		/// </summary>
		static void n_RegisterListener_Lcom_google_android_play_core_splitinstall_SplitInstallStateUpdatedListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Google.Android.Play.Core.Splitinstall.ISplitInstallManager __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Play.Core.Splitinstall.ISplitInstallManager> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Com.Google.Android.Play.Core.Splitinstall.ISplitInstallStateUpdatedListener? p0 = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Play.Core.Splitinstall.ISplitInstallStateUpdatedListener> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.RegisterListener (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Per-instance method ID for `registerListener`.
		/// </summary>
		IntPtr id_registerListener_Lcom_google_android_play_core_splitinstall_SplitInstallStateUpdatedListener_;
		/// <summary>
		/// The listener is passed through its Java handle in a single `JValue`. `CallVoidMethod` is
		/// used because the signature ends in `V`, so there is no result to wrap.
		/// </summary>
		public unsafe void RegisterListener (global::Com.Google.Android.Play.Core.Splitinstall.ISplitInstallStateUpdatedListener? p0)
		{
			if (id_registerListener_Lcom_google_android_play_core_splitinstall_SplitInstallStateUpdatedListener_ == IntPtr.Zero)
				id_registerListener_Lcom_google_android_play_core_splitinstall_SplitInstallStateUpdatedListener_ = JNIEnv.GetMethodID (class_ref, "registerListener", "(Lcom/google/android/play/core/splitinstall/SplitInstallStateUpdatedListener;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod  (Handle, id_registerListener_Lcom_google_android_play_core_splitinstall_SplitInstallStateUpdatedListener_, __args);
		}

		/// <summary>
		/// Cached delegate for the `startConfirmationDialogForResult` overload that takes an
		/// `Activity`.
		/// </summary>
		static Delegate? cb_startConfirmationDialogForResult_Lcom_google_android_play_core_splitinstall_SplitInstallSessionState_Landroid_app_Activity_I;
#pragma warning disable 0169
		/// <summary>
		/// `_JniMarshal_PPLLI_Z` takes two object arguments and an `int` and returns a `bool`,
		/// matching the `…I)Z` Java signature.
		/// </summary>
		static Delegate GetStartConfirmationDialogForResult_Lcom_google_android_play_core_splitinstall_SplitInstallSessionState_Landroid_app_Activity_IHandler ()
		{
			if (cb_startConfirmationDialogForResult_Lcom_google_android_play_core_splitinstall_SplitInstallSessionState_Landroid_app_Activity_I == null)
				cb_startConfirmationDialogForResult_Lcom_google_android_play_core_splitinstall_SplitInstallSessionState_Landroid_app_Activity_I = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLLI_Z (n_StartConfirmationDialogForResult_Lcom_google_android_play_core_splitinstall_SplitInstallSessionState_Landroid_app_Activity_I));
			return cb_startConfirmationDialogForResult_Lcom_google_android_play_core_splitinstall_SplitInstallSessionState_Landroid_app_Activity_I;
		}

		/// <summary>
		/// Converts the session state and the activity handles without taking ownership, passes the
		/// `int` unchanged and returns the managed `bool` directly to Java.
		/// </summary>
		static bool n_StartConfirmationDialogForResult_Lcom_google_android_play_core_splitinstall_SplitInstallSessionState_Landroid_app_Activity_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, int p2)
		{
			global::Com.Google.Android.Play.Core.Splitinstall.ISplitInstallManager __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Play.Core.Splitinstall.ISplitInstallManager> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Com.Google.Android.Play.Core.Splitinstall.SplitInstallSessionState? p0 = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Play.Core.Splitinstall.SplitInstallSessionState> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Android.App.Activity? p1 = global::Java.Lang.Object.GetObject<global::Android.App.Activity> (native_p1, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return __this.StartConfirmationDialogForResult (p0, p1, p2);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for the `Activity` overload. It is cached separately from the other overload
		/// because JNI identifies the two by different signatures.
		/// </summary>
		IntPtr id_startConfirmationDialogForResult_Lcom_google_android_play_core_splitinstall_SplitInstallSessionState_Landroid_app_Activity_I;
		/// <summary>
		/// Fills three stack slots in Java parameter order: session state, activity, `int`.
		/// `CallBooleanMethod` returns the Java `boolean` as a C# `bool`.
		/// </summary>
		public unsafe bool StartConfirmationDialogForResult (global::Com.Google.Android.Play.Core.Splitinstall.SplitInstallSessionState? p0, global::Android.App.Activity? p1, int p2)
		{
			if (id_startConfirmationDialogForResult_Lcom_google_android_play_core_splitinstall_SplitInstallSessionState_Landroid_app_Activity_I == IntPtr.Zero)
				id_startConfirmationDialogForResult_Lcom_google_android_play_core_splitinstall_SplitInstallSessionState_Landroid_app_Activity_I = JNIEnv.GetMethodID (class_ref, "startConfirmationDialogForResult", "(Lcom/google/android/play/core/splitinstall/SplitInstallSessionState;Landroid/app/Activity;I)Z");
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			__args [2] = new JValue (p2);
			return JNIEnv.CallBooleanMethod  (Handle, id_startConfirmationDialogForResult_Lcom_google_android_play_core_splitinstall_SplitInstallSessionState_Landroid_app_Activity_I, __args);
		}

		/// <summary>
		/// Cached delegate for the overload whose second argument is an intent-sender starter
		/// instead of an activity.
		/// </summary>
		static Delegate? cb_startConfirmationDialogForResult_Lcom_google_android_play_core_splitinstall_SplitInstallSessionState_Lcom_google_android_play_core_common_IntentSenderForResultStarter_I;
#pragma warning disable 0169
		/// <summary>
		/// Same `PPLLI_Z` shape as the `Activity` overload, but bound to the starter-based `n_`
		/// method.
		/// </summary>
		static Delegate GetStartConfirmationDialogForResult_Lcom_google_android_play_core_splitinstall_SplitInstallSessionState_Lcom_google_android_play_core_common_IntentSenderForResultStarter_IHandler ()
		{
			if (cb_startConfirmationDialogForResult_Lcom_google_android_play_core_splitinstall_SplitInstallSessionState_Lcom_google_android_play_core_common_IntentSenderForResultStarter_I == null)
				cb_startConfirmationDialogForResult_Lcom_google_android_play_core_splitinstall_SplitInstallSessionState_Lcom_google_android_play_core_common_IntentSenderForResultStarter_I = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLLI_Z (n_StartConfirmationDialogForResult_Lcom_google_android_play_core_splitinstall_SplitInstallSessionState_Lcom_google_android_play_core_common_IntentSenderForResultStarter_I));
			return cb_startConfirmationDialogForResult_Lcom_google_android_play_core_splitinstall_SplitInstallSessionState_Lcom_google_android_play_core_common_IntentSenderForResultStarter_I;
		}

		/// <summary>
		/// The second handle is resolved as `IIntentSenderForResultStarter`, which is what routes
		/// it to the matching managed overload.
		/// </summary>
		static bool n_StartConfirmationDialogForResult_Lcom_google_android_play_core_splitinstall_SplitInstallSessionState_Lcom_google_android_play_core_common_IntentSenderForResultStarter_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, int p2)
		{
			global::Com.Google.Android.Play.Core.Splitinstall.ISplitInstallManager __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Play.Core.Splitinstall.ISplitInstallManager> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Com.Google.Android.Play.Core.Splitinstall.SplitInstallSessionState? p0 = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Play.Core.Splitinstall.SplitInstallSessionState> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Com.Google.Android.Play.Core.Common.IIntentSenderForResultStarter? p1 = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Play.Core.Common.IIntentSenderForResultStarter> (native_p1, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return __this.StartConfirmationDialogForResult (p0, p1, p2);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for the starter overload. Its signature differs from the `Activity` one only
		/// in the second parameter type.
		/// </summary>
		IntPtr id_startConfirmationDialogForResult_Lcom_google_android_play_core_splitinstall_SplitInstallSessionState_Lcom_google_android_play_core_common_IntentSenderForResultStarter_I;
		/// <summary>
		/// Same three-slot call as the `Activity` overload. Overload resolution in C# picks this
		/// one when the second argument is typed as the starter interface.
		/// </summary>
		public unsafe bool StartConfirmationDialogForResult (global::Com.Google.Android.Play.Core.Splitinstall.SplitInstallSessionState? p0, global::Com.Google.Android.Play.Core.Common.IIntentSenderForResultStarter? p1, int p2)
		{
			if (id_startConfirmationDialogForResult_Lcom_google_android_play_core_splitinstall_SplitInstallSessionState_Lcom_google_android_play_core_common_IntentSenderForResultStarter_I == IntPtr.Zero)
				id_startConfirmationDialogForResult_Lcom_google_android_play_core_splitinstall_SplitInstallSessionState_Lcom_google_android_play_core_common_IntentSenderForResultStarter_I = JNIEnv.GetMethodID (class_ref, "startConfirmationDialogForResult", "(Lcom/google/android/play/core/splitinstall/SplitInstallSessionState;Lcom/google/android/play/core/common/IntentSenderForResultStarter;I)Z");
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			__args [2] = new JValue (p2);
			return JNIEnv.CallBooleanMethod  (Handle, id_startConfirmationDialogForResult_Lcom_google_android_play_core_splitinstall_SplitInstallSessionState_Lcom_google_android_play_core_common_IntentSenderForResultStarter_I, __args);
		}

		/// <summary>
		/// Cached delegate for the Java-to-managed `startInstall(SplitInstallRequest)` path.
		/// </summary>
		static Delegate? cb_startInstall_Lcom_google_android_play_core_splitinstall_SplitInstallRequest_;
#pragma warning disable 0169
		/// <summary>
		/// Wraps `n_StartInstall_Lcom_google_android_play_core_splitinstall_SplitInstallRequest_`
		/// once with the one-object-in, object-out shape.
		/// </summary>
		static Delegate GetStartInstall_Lcom_google_android_play_core_splitinstall_SplitInstallRequest_Handler ()
		{
			if (cb_startInstall_Lcom_google_android_play_core_splitinstall_SplitInstallRequest_ == null)
				cb_startInstall_Lcom_google_android_play_core_splitinstall_SplitInstallRequest_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_L (n_StartInstall_Lcom_google_android_play_core_splitinstall_SplitInstallRequest_));
			return cb_startInstall_Lcom_google_android_play_core_splitinstall_SplitInstallRequest_;
		}

		/// <summary>
		/// Resolves the request peer without owning it, calls `StartInstall` and returns the task
		/// as a local handle.
		/// </summary>
		static IntPtr n_StartInstall_Lcom_google_android_play_core_splitinstall_SplitInstallRequest_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Google.Android.Play.Core.Splitinstall.ISplitInstallManager __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Play.Core.Splitinstall.ISplitInstallManager> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Com.Google.Android.Play.Core.Splitinstall.SplitInstallRequest? p0 = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Play.Core.Splitinstall.SplitInstallRequest> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.StartInstall (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Per-instance method ID for `startInstall`.
		/// </summary>
		IntPtr id_startInstall_Lcom_google_android_play_core_splitinstall_SplitInstallRequest_;
		/// <summary>
		/// The request object goes through its existing Java handle, so no temporary reference has
		/// to be freed afterwards, unlike the list-based calls. The task result is wrapped with
		/// `TransferLocalRef`.
		/// </summary>
		public unsafe global::Com.Google.Android.Play.Core.Tasks.Task? StartInstall (global::Com.Google.Android.Play.Core.Splitinstall.SplitInstallRequest? p0)
		{
			if (id_startInstall_Lcom_google_android_play_core_splitinstall_SplitInstallRequest_ == IntPtr.Zero)
				id_startInstall_Lcom_google_android_play_core_splitinstall_SplitInstallRequest_ = JNIEnv.GetMethodID (class_ref, "startInstall", "(Lcom/google/android/play/core/splitinstall/SplitInstallRequest;)Lcom/google/android/play/core/tasks/Task;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			return global::Java.Lang.Object.GetObject<Com.Google.Android.Play.Core.Tasks.Task> (JNIEnv.CallObjectMethod  (Handle, id_startInstall_Lcom_google_android_play_core_splitinstall_SplitInstallRequest_, __args), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Cached delegate for the Java-to-managed `unregisterListener` path.
		/// </summary>
		static Delegate? cb_unregisterListener_Lcom_google_android_play_core_splitinstall_SplitInstallStateUpdatedListener_;
#pragma warning disable 0169
		/// <summary>
		/// Built once with the `PPL_V` shape, the same as `registerListener`.
		/// </summary>
		static Delegate GetUnregisterListener_Lcom_google_android_play_core_splitinstall_SplitInstallStateUpdatedListener_Handler ()
		{
			if (cb_unregisterListener_Lcom_google_android_play_core_splitinstall_SplitInstallStateUpdatedListener_ == null)
				cb_unregisterListener_Lcom_google_android_play_core_splitinstall_SplitInstallStateUpdatedListener_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_UnregisterListener_Lcom_google_android_play_core_splitinstall_SplitInstallStateUpdatedListener_));
			return cb_unregisterListener_Lcom_google_android_play_core_splitinstall_SplitInstallStateUpdatedListener_;
		}

		/// <summary>
		/// Resolves the listener peer with `DoNotTransfer` and forwards it to the managed
		/// `UnregisterListener`.
		/// </summary>
		static void n_UnregisterListener_Lcom_google_android_play_core_splitinstall_SplitInstallStateUpdatedListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Google.Android.Play.Core.Splitinstall.ISplitInstallManager __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Play.Core.Splitinstall.ISplitInstallManager> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Com.Google.Android.Play.Core.Splitinstall.ISplitInstallStateUpdatedListener? p0 = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Play.Core.Splitinstall.ISplitInstallStateUpdatedListener> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.UnregisterListener (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Per-instance method ID for `unregisterListener`.
		/// </summary>
		IntPtr id_unregisterListener_Lcom_google_android_play_core_splitinstall_SplitInstallStateUpdatedListener_;
		/// <summary>
		/// Passes the listener's Java handle to the `void` Java method. For the Java side to match
		/// this listener against the registered one, it should be the same Java object that was
		/// given to `RegisterListener`.
		/// </summary>
		public unsafe void UnregisterListener (global::Com.Google.Android.Play.Core.Splitinstall.ISplitInstallStateUpdatedListener? p0)
		{
			if (id_unregisterListener_Lcom_google_android_play_core_splitinstall_SplitInstallStateUpdatedListener_ == IntPtr.Zero)
				id_unregisterListener_Lcom_google_android_play_core_splitinstall_SplitInstallStateUpdatedListener_ = JNIEnv.GetMethodID (class_ref, "unregisterListener", "(Lcom/google/android/play/core/splitinstall/SplitInstallStateUpdatedListener;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod  (Handle, id_unregisterListener_Lcom_google_android_play_core_splitinstall_SplitInstallStateUpdatedListener_, __args);
		}

	}
}
