/*
 * Lets C# code use the Java FlexItem interface in both directions: it can call a Java object that
 * implements FlexItem, and Java can call managed code that implements it. IFlexItem maps each Java
 * accessor onto a C# property, and each Register attribute ties that member to its Java name, its
 * JNI signature and the static handler that supplies a native callback. IFlexItemInvoker wraps an
 * existing Java object. Its constructor checks that the object is a FlexItem and keeps a global
 * reference to the object's runtime class. Each member lazily looks up a method ID on that class,
 * caches it and then calls through JNIEnv. In the other direction, each Get…Handler builds a
 * delegate around an n_ method once and caches it, and the n_ method finds the managed object
 * behind the Java reference and forwards to the same property.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Google.Android.Flexbox {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.google.android.flexbox']/interface[@name='FlexItem']"
	[Register ("com/google/android/flexbox/FlexItem", DoNotGenerateAcw=true)]
	public partial interface IFlexItem : global::Android.OS.IParcelable {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.flexbox']/interface[@name='FlexItem']/method[@name='getAlignSelf' and count(parameter)=0]"
		[Register ("getAlignSelf", "()I", "GetGetAlignSelfHandler")]
		int AlignSelf { get; set; }

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.flexbox']/interface[@name='FlexItem']/method[@name='getFlexBasisPercent' and count(parameter)=0]"
		[Register ("getFlexBasisPercent", "()F", "GetGetFlexBasisPercentHandler")]
		float FlexBasisPercent { get; set; }

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.flexbox']/interface[@name='FlexItem']/method[@name='getFlexGrow' and count(parameter)=0]"
		[Register ("getFlexGrow", "()F", "GetGetFlexGrowHandler")]
		float FlexGrow { get; set; }

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.flexbox']/interface[@name='FlexItem']/method[@name='getFlexShrink' and count(parameter)=0]"
		[Register ("getFlexShrink", "()F", "GetGetFlexShrinkHandler")]
		float FlexShrink { get; set; }

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.flexbox']/interface[@name='FlexItem']/method[@name='getHeight' and count(parameter)=0]"
		[Register ("getHeight", "()I", "GetGetHeightHandler")]
		int Height { get; set; }

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.flexbox']/interface[@name='FlexItem']/method[@name='getMarginBottom' and count(parameter)=0]"
		[Register ("getMarginBottom", "()I", "GetGetMarginBottomHandler")]
		int MarginBottom { get; }

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.flexbox']/interface[@name='FlexItem']/method[@name='getMarginEnd' and count(parameter)=0]"
		[Register ("getMarginEnd", "()I", "GetGetMarginEndHandler")]
		int MarginEnd { get; }

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.flexbox']/interface[@name='FlexItem']/method[@name='getMarginLeft' and count(parameter)=0]"
		[Register ("getMarginLeft", "()I", "GetGetMarginLeftHandler")]
		int MarginLeft { get; }

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.flexbox']/interface[@name='FlexItem']/method[@name='getMarginRight' and count(parameter)=0]"
		[Register ("getMarginRight", "()I", "GetGetMarginRightHandler")]
		int MarginRight { get; }

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.flexbox']/interface[@name='FlexItem']/method[@name='getMarginStart' and count(parameter)=0]"
		[Register ("getMarginStart", "()I", "GetGetMarginStartHandler")]
		int MarginStart { get; }

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.flexbox']/interface[@name='FlexItem']/method[@name='getMarginTop' and count(parameter)=0]"
		[Register ("getMarginTop", "()I", "GetGetMarginTopHandler")]
		int MarginTop { get; }

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.flexbox']/interface[@name='FlexItem']/method[@name='getMaxHeight' and count(parameter)=0]"
		[Register ("getMaxHeight", "()I", "GetGetMaxHeightHandler")]
		int MaxHeight { get; set; }

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.flexbox']/interface[@name='FlexItem']/method[@name='getMaxWidth' and count(parameter)=0]"
		[Register ("getMaxWidth", "()I", "GetGetMaxWidthHandler")]
		int MaxWidth { get; set; }

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.flexbox']/interface[@name='FlexItem']/method[@name='getMinHeight' and count(parameter)=0]"
		[Register ("getMinHeight", "()I", "GetGetMinHeightHandler")]
		int MinHeight { get; set; }

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.flexbox']/interface[@name='FlexItem']/method[@name='getMinWidth' and count(parameter)=0]"
		[Register ("getMinWidth", "()I", "GetGetMinWidthHandler")]
		int MinWidth { get; set; }

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.flexbox']/interface[@name='FlexItem']/method[@name='getOrder' and count(parameter)=0]"
		[Register ("getOrder", "()I", "GetGetOrderHandler")]
		int Order { get; set; }

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.flexbox']/interface[@name='FlexItem']/method[@name='getWidth' and count(parameter)=0]"
		[Register ("getWidth", "()I", "GetGetWidthHandler")]
		int Width { get; set; }

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.flexbox']/interface[@name='FlexItem']/method[@name='isWrapBefore' and count(parameter)=0]"
		[Register ("isWrapBefore", "()Z", "GetIsWrapBeforeHandler")]
		bool WrapBefore { get; set; }
	}

	/// <summary>
	/// Wraps a Java object that already implements FlexItem so managed callers can use it as
	/// IFlexItem. DoNotGenerateAcw means no Java-side callable wrapper class is produced for this
	/// type, which fits a wrapper around objects that already live in Java.
	/// </summary>
	[global::Android.Runtime.RegisterAttribute ("com/google/android/flexbox/FlexItem", DoNotGenerateAcw=true)]
	internal class IFlexItemInvoker : global::Java.Lang.Object, IFlexItem {
		/// <summary>
		/// Global JNI reference to the concrete runtime class of the wrapped object, not the
		/// interface class. It is set in the constructor and released in Dispose, and every method
		/// ID below is looked up against it, so it must be non-zero when a member is first used.
		/// </summary>
		nint class_ref;

		/// <summary>
		/// Handle of the FlexItem interface class itself, read from the shared _members table.
		/// Validate uses it for the instance-of test, whereas class_ref names the object's actual
		/// class.
		/// </summary>
		static nint java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Hidden from the debugger and the editor. It returns the static peer-member table
		/// declared at the end of the class, which binds this wrapper to the Java type name.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports the object's own runtime class through the reference captured in the
		/// constructor, rather than the interface class held in java_class_ref.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override nint ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Reports the managed type recorded in _members, which is IFlexItemInvoker.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Returns the managed IFlexItem for a raw JNI handle. The transfer argument decides
		/// whether the wrapper takes over that reference or leaves it with the caller.
		/// </summary>
		public static IFlexItem? GetObject (nint handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IFlexItem> (handle, transfer);
		}

		/// <summary>
		/// Runs as the argument to the base constructor, so the type check happens before any
		/// wrapper state exists. A handle whose object is not a FlexItem makes construction fail
		/// with an InvalidCastException that names the object's actual Java class.
		/// </summary>
		static nint Validate (nint handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.google.android.flexbox.FlexItem"));
			// On success the handle is passed on unchanged to the base constructor.
			return handle;
		}

		/// <summary>
		/// Releases the global class reference before the base class drops the object handle
		/// itself.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			// The zero check together with the reset below means repeated Dispose calls delete the
			// global reference at most once.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IFlexItemInvoker (nint handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// Handle is usable here because the base constructor has already run with the
			// validated handle. GetObjectClass returns a local reference, which is valid only
			// within the current JNI frame.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			// Promotes the class to a global reference so it remains valid for method lookups made
			// long after this frame ends.
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			// The local reference is no longer needed once the global one exists, and deleting it
			// keeps the JNI local reference table from growing.
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Cached native callback for Java calls to getAlignSelf. It is static, so a single
		/// delegate serves every instance.
		/// </summary>
		static Delegate? cb_getAlignSelf;
		/// <summary>
		/// Named in the Register attribute on IFlexItem.AlignSelf. It builds the delegate on the
		/// first request and returns the cached one afterwards. The cast selects the delegate type
		/// whose shape matches n_GetAlignSelf: two pointers in, an int out.
		/// </summary>
		static Delegate GetGetAlignSelfHandler ()
		{
			// JNINativeWrapper.CreateDelegate wraps n_GetAlignSelf so that a managed exception
			// thrown inside it is handled at the JNI boundary instead of unwinding into Java
			// frames.
			if (cb_getAlignSelf is null)
				cb_getAlignSelf = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetAlignSelf);
			return cb_getAlignSelf;
		}

		/// <summary>
		/// Entry point when Java calls getAlignSelf on an object backed by a managed IFlexItem. It
		/// resolves the managed peer of native__this and returns that peer's AlignSelf.
		/// </summary>
		static int n_GetAlignSelf (nint jnienv, nint native__this)
		{
			// DoNotTransfer is used because the reference belongs to the JNI call and the wrapper
			// must not free it. The ! asserts that a managed peer exists for this reference.
			global::Google.Android.Flexbox.IFlexItem __this = global::Java.Lang.Object.GetObject<global::Google.Android.Flexbox.IFlexItem> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.AlignSelf;
		}

		/// <summary>
		/// Setter counterpart. The _I suffix marks its single int parameter, matching the (I)V
		/// descriptor used in the property below.
		/// </summary>
		static Delegate? cb_setAlignSelf_I;
		static Delegate GetSetAlignSelf_IHandler ()
		{
			if (cb_setAlignSelf_I is null)
				cb_setAlignSelf_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetAlignSelf_I);
			return cb_setAlignSelf_I;
		}

		/// <summary>
		/// Receives the int argument from Java and assigns it through the managed property.
		/// </summary>
		static void n_SetAlignSelf_I (nint jnienv, nint native__this, int alignSelf)
		{
			global::Google.Android.Flexbox.IFlexItem __this = global::Java.Lang.Object.GetObject<global::Google.Android.Flexbox.IFlexItem> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.AlignSelf = alignSelf;
		}

		/// <summary>
		/// Method IDs are cached per instance, and zero means not looked up yet. Each ID is bound
		/// to class_ref, the wrapped object's own class.
		/// </summary>
		nint id_getAlignSelf;
		nint id_setAlignSelf_I;
		/// <summary>
		/// Marked unsafe because the setter allocates its JNI argument array on the stack.
		/// </summary>
		public unsafe int AlignSelf {
			get {
				// The first read looks up getAlignSelf with descriptor ()I, meaning no parameters
				// and an int result; later reads reuse the cached ID.
				if (id_getAlignSelf == IntPtr.Zero)
					id_getAlignSelf = JNIEnv.GetMethodID (class_ref, "getAlignSelf", "()I");
				// Invokes the Java method on the wrapped object and returns its int unchanged.
				return JNIEnv.CallIntMethod (Handle, id_getAlignSelf);
			}
			set {
				if (id_setAlignSelf_I == IntPtr.Zero)
					id_setAlignSelf_I = JNIEnv.GetMethodID (class_ref, "setAlignSelf", "(I)V");
				// One JValue slot on the stack for the single argument. It lives only until the
				// setter returns, which is all the synchronous JNI call needs.
				JValue* __args = stackalloc JValue [1];
				// For example, setting AlignSelf to 2 stores 2 in slot 0, and setAlignSelf on the
				// Java object receives 2.
				__args [0] = new JValue (value);
				JNIEnv.CallVoidMethod (Handle, id_setAlignSelf_I, __args);
			}
		}

		/// <summary>
		/// Same caching scheme as the AlignSelf callback, but the delegate type returns a float,
		/// matching the ()F descriptor.
		/// </summary>
		static Delegate? cb_getFlexBasisPercent;
		static Delegate GetGetFlexBasisPercentHandler ()
		{
			if (cb_getFlexBasisPercent is null)
				cb_getFlexBasisPercent = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_F) n_GetFlexBasisPercent);
			return cb_getFlexBasisPercent;
		}

		/// <summary>
		/// Returns the managed FlexBasisPercent to Java as a float, unchanged.
		/// </summary>
		static float n_GetFlexBasisPercent (nint jnienv, nint native__this)
		{
			global::Google.Android.Flexbox.IFlexItem __this = global::Java.Lang.Object.GetObject<global::Google.Android.Flexbox.IFlexItem> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.FlexBasisPercent;
		}

		/// <summary>
		/// The _F suffix marks one float parameter, as in the (F)V setter descriptor.
		/// </summary>
		static Delegate? cb_setFlexBasisPercent_F;
		static Delegate GetSetFlexBasisPercent_FHandler ()
		{
			if (cb_setFlexBasisPercent_F is null)
				cb_setFlexBasisPercent_F = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPF_V) n_SetFlexBasisPercent_F);
			return cb_setFlexBasisPercent_F;
		}

		/// <summary>
		/// Receives the float from Java and hands it to the managed setter without any range check.
		/// </summary>
		static void n_SetFlexBasisPercent_F (nint jnienv, nint native__this, float flexBasisPercent)
		{
			global::Google.Android.Flexbox.IFlexItem __this = global::Java.Lang.Object.GetObject<global::Google.Android.Flexbox.IFlexItem> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.FlexBasisPercent = flexBasisPercent;
		}

		/// <summary>
		/// The float getter and setter IDs are looked up independently, so reading the property
		/// never triggers the setter lookup.
		/// </summary>
		nint id_getFlexBasisPercent;
		nint id_setFlexBasisPercent_F;
		public unsafe float FlexBasisPercent {
			get {
				if (id_getFlexBasisPercent == IntPtr.Zero)
					id_getFlexBasisPercent = JNIEnv.GetMethodID (class_ref, "getFlexBasisPercent", "()F");
				// CallFloatMethod must agree with the F return type in the descriptor; JNI
				// requires the Call…Method variant to match the Java return type.
				return JNIEnv.CallFloatMethod (Handle, id_getFlexBasisPercent);
			}
			set {
				if (id_setFlexBasisPercent_F == IntPtr.Zero)
					id_setFlexBasisPercent_F = JNIEnv.GetMethodID (class_ref, "setFlexBasisPercent", "(F)V");
				JValue* __args = stackalloc JValue [1];
				// JValue(float) keeps the value as a Java float, so setFlexBasisPercent receives
				// 0.5f exactly as 0.5f.
				__args [0] = new JValue (value);
				JNIEnv.CallVoidMethod (Handle, id_setFlexBasisPercent_F, __args);
			}
		}

		/// <summary>
		/// Cached native callback for getFlexGrow, built on its first request like the others.
		/// </summary>
		static Delegate? cb_getFlexGrow;
		static Delegate GetGetFlexGrowHandler ()
		{
			if (cb_getFlexGrow is null)
				cb_getFlexGrow = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_F) n_GetFlexGrow);
			return cb_getFlexGrow;
		}

		/// <summary>
		/// Called from Java and forwards to the managed FlexGrow getter.
		/// </summary>
		static float n_GetFlexGrow (nint jnienv, nint native__this)
		{
			global::Google.Android.Flexbox.IFlexItem __this = global::Java.Lang.Object.GetObject<global::Google.Android.Flexbox.IFlexItem> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.FlexGrow;
		}

		static Delegate? cb_setFlexGrow_F;
		static Delegate GetSetFlexGrow_FHandler ()
		{
			if (cb_setFlexGrow_F is null)
				cb_setFlexGrow_F = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPF_V) n_SetFlexGrow_F);
			return cb_setFlexGrow_F;
		}

		/// <summary>
		/// Called from Java with the new float value, which goes straight to the managed setter
		/// with no checks in between.
		/// </summary>
		static void n_SetFlexGrow_F (nint jnienv, nint native__this, float flexGrow)
		{
			global::Google.Android.Flexbox.IFlexItem __this = global::Java.Lang.Object.GetObject<global::Google.Android.Flexbox.IFlexItem> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.FlexGrow = flexGrow;
		}

		nint id_getFlexGrow;
		nint id_setFlexGrow_F;
		/// <summary>
		/// Reads and writes the Java object's grow value through float JNI calls. This wrapper does
		/// no validation, so negative or NaN values pass through as given.
		/// </summary>
		public unsafe float FlexGrow {
			get {
				if (id_getFlexGrow == IntPtr.Zero)
					id_getFlexGrow = JNIEnv.GetMethodID (class_ref, "getFlexGrow", "()F");
				return JNIEnv.CallFloatMethod (Handle, id_getFlexGrow);
			}
			set {
				if (id_setFlexGrow_F == IntPtr.Zero)
					id_setFlexGrow_F = JNIEnv.GetMethodID (class_ref, "setFlexGrow", "(F)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				JNIEnv.CallVoidMethod (Handle, id_setFlexGrow_F, __args);
			}
		}

		/// <summary>
		/// Cached native callback for getFlexShrink.
		/// </summary>
		static Delegate? cb_getFlexShrink;
		static Delegate GetGetFlexShrinkHandler ()
		{
			if (cb_getFlexShrink is null)
				cb_getFlexShrink = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_F) n_GetFlexShrink);
			return cb_getFlexShrink;
		}

		/// <summary>
		/// Java-to-managed bridge that returns the managed FlexShrink.
		/// </summary>
		static float n_GetFlexShrink (nint jnienv, nint native__this)
		{
			global::Google.Android.Flexbox.IFlexItem __this = global::Java.Lang.Object.GetObject<global::Google.Android.Flexbox.IFlexItem> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.FlexShrink;
		}

		static Delegate? cb_setFlexShrink_F;
		static Delegate GetSetFlexShrink_FHandler ()
		{
			if (cb_setFlexShrink_F is null)
				cb_setFlexShrink_F = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPF_V) n_SetFlexShrink_F);
			return cb_setFlexShrink_F;
		}

		/// <summary>
		/// Java-to-managed bridge that forwards the new FlexShrink value.
		/// </summary>
		static void n_SetFlexShrink_F (nint jnienv, nint native__this, float flexShrink)
		{
			global::Google.Android.Flexbox.IFlexItem __this = global::Java.Lang.Object.GetObject<global::Google.Android.Flexbox.IFlexItem> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.FlexShrink = flexShrink;
		}

		nint id_getFlexShrink;
		nint id_setFlexShrink_F;
		/// <summary>
		/// Same lookup-then-call shape as FlexGrow, using getFlexShrink and setFlexShrink.
		/// </summary>
		public unsafe float FlexShrink {
			get {
				if (id_getFlexShrink == IntPtr.Zero)
					id_getFlexShrink = JNIEnv.GetMethodID (class_ref, "getFlexShrink", "()F");
				return JNIEnv.CallFloatMethod (Handle, id_getFlexShrink);
			}
			set {
				if (id_setFlexShrink_F == IntPtr.Zero)
					id_setFlexShrink_F = JNIEnv.GetMethodID (class_ref, "setFlexShrink", "(F)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				JNIEnv.CallVoidMethod (Handle, id_setFlexShrink_F, __args);
			}
		}

		/// <summary>
		/// Cached native callback for getHeight, which has an int result.
		/// </summary>
		static Delegate? cb_getHeight;
		static Delegate GetGetHeightHandler ()
		{
			if (cb_getHeight is null)
				cb_getHeight = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetHeight);
			return cb_getHeight;
		}

		/// <summary>
		/// Returns the managed Height as a Java int.
		/// </summary>
		static int n_GetHeight (nint jnienv, nint native__this)
		{
			global::Google.Android.Flexbox.IFlexItem __this = global::Java.Lang.Object.GetObject<global::Google.Android.Flexbox.IFlexItem> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Height;
		}

		static Delegate? cb_setHeight_I;
		static Delegate GetSetHeight_IHandler ()
		{
			if (cb_setHeight_I is null)
				cb_setHeight_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetHeight_I);
			return cb_setHeight_I;
		}

		/// <summary>
		/// Forwards an int height from Java to the managed setter.
		/// </summary>
		static void n_SetHeight_I (nint jnienv, nint native__this, int height)
		{
			global::Google.Android.Flexbox.IFlexItem __this = global::Java.Lang.Object.GetObject<global::Google.Android.Flexbox.IFlexItem> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Height = height;
		}

		nint id_getHeight;
		nint id_setHeight_I;
		public unsafe int Height {
			get {
				if (id_getHeight == IntPtr.Zero)
					id_getHeight = JNIEnv.GetMethodID (class_ref, "getHeight", "()I");
				return JNIEnv.CallIntMethod (Handle, id_getHeight);
			}
			set {
				if (id_setHeight_I == IntPtr.Zero)
					id_setHeight_I = JNIEnv.GetMethodID (class_ref, "setHeight", "(I)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				JNIEnv.CallVoidMethod (Handle, id_setHeight_I, __args);
			}
		}

		/// <summary>
		/// Margins are read-only on this interface, so each margin has only a getter callback and
		/// no setter handler.
		/// </summary>
		static Delegate? cb_getMarginBottom;
		static Delegate GetGetMarginBottomHandler ()
		{
			if (cb_getMarginBottom is null)
				cb_getMarginBottom = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetMarginBottom);
			return cb_getMarginBottom;
		}

		/// <summary>
		/// Returns the managed MarginBottom to Java.
		/// </summary>
		static int n_GetMarginBottom (nint jnienv, nint native__this)
		{
			global::Google.Android.Flexbox.IFlexItem __this = global::Java.Lang.Object.GetObject<global::Google.Android.Flexbox.IFlexItem> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.MarginBottom;
		}

		/// <summary>
		/// Only a getter ID is needed because MarginBottom has no setter.
		/// </summary>
		nint id_getMarginBottom;
		public unsafe int MarginBottom {
			get {
				if (id_getMarginBottom == IntPtr.Zero)
					id_getMarginBottom = JNIEnv.GetMethodID (class_ref, "getMarginBottom", "()I");
				return JNIEnv.CallIntMethod (Handle, id_getMarginBottom);
			}
		}

		/// <summary>
		/// Getter-only callback for getMarginEnd.
		/// </summary>
		static Delegate? cb_getMarginEnd;
		static Delegate GetGetMarginEndHandler ()
		{
			if (cb_getMarginEnd is null)
				cb_getMarginEnd = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetMarginEnd);
			return cb_getMarginEnd;
		}

		/// <summary>
		/// Returns the managed MarginEnd to Java.
		/// </summary>
		static int n_GetMarginEnd (nint jnienv, nint native__this)
		{
			global::Google.Android.Flexbox.IFlexItem __this = global::Java.Lang.Object.GetObject<global::Google.Android.Flexbox.IFlexItem> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.MarginEnd;
		}

		nint id_getMarginEnd;
		/// <summary>
		/// Looked up by its own Java method name, separate from MarginLeft and MarginRight, so each
		/// of the six margins reads a different Java method.
		/// </summary>
		public unsafe int MarginEnd {
			get {
				if (id_getMarginEnd == IntPtr.Zero)
					id_getMarginEnd = JNIEnv.GetMethodID (class_ref, "getMarginEnd", "()I");
				return JNIEnv.CallIntMethod (Handle, id_getMarginEnd);
			}
		}

		/// <summary>
		/// Getter-only callback for getMarginLeft.
		/// </summary>
		static Delegate? cb_getMarginLeft;
		static Delegate GetGetMarginLeftHandler ()
		{
			if (cb_getMarginLeft is null)
				cb_getMarginLeft = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetMarginLeft);
			return cb_getMarginLeft;
		}

		static int n_GetMarginLeft (nint jnienv, nint native__this)
		{
			global::Google.Android.Flexbox.IFlexItem __this = global::Java.Lang.Object.GetObject<global::Google.Android.Flexbox.IFlexItem> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.MarginLeft;
		}

		nint id_getMarginLeft;
		/// <summary>
		/// Reads the left margin through a cached getMarginLeft ID.
		/// </summary>
		public unsafe int MarginLeft {
			get {
				if (id_getMarginLeft == IntPtr.Zero)
					id_getMarginLeft = JNIEnv.GetMethodID (class_ref, "getMarginLeft", "()I");
				return JNIEnv.CallIntMethod (Handle, id_getMarginLeft);
			}
		}

		/// <summary>
		/// Getter-only callback for getMarginRight.
		/// </summary>
		static Delegate? cb_getMarginRight;
		static Delegate GetGetMarginRightHandler ()
		{
			if (cb_getMarginRight is null)
				cb_getMarginRight = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetMarginRight);
			return cb_getMarginRight;
		}

		static int n_GetMarginRight (nint jnienv, nint native__this)
		{
			global::Google.Android.Flexbox.IFlexItem __this = global::Java.Lang.Object.GetObject<global::Google.Android.Flexbox.IFlexItem> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.MarginRight;
		}

		nint id_getMarginRight;
		/// <summary>
		/// Reads the right margin through a cached getMarginRight ID.
		/// </summary>
		public unsafe int MarginRight {
			get {
				if (id_getMarginRight == IntPtr.Zero)
					id_getMarginRight = JNIEnv.GetMethodID (class_ref, "getMarginRight", "()I");
				return JNIEnv.CallIntMethod (Handle, id_getMarginRight);
			}
		}

		/// <summary>
		/// Getter-only callback for getMarginStart.
		/// </summary>
		static Delegate? cb_getMarginStart;
		static Delegate GetGetMarginStartHandler ()
		{
			if (cb_getMarginStart is null)
				cb_getMarginStart = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetMarginStart);
			return cb_getMarginStart;
		}

		static int n_GetMarginStart (nint jnienv, nint native__this)
		{
			global::Google.Android.Flexbox.IFlexItem __this = global::Java.Lang.Object.GetObject<global::Google.Android.Flexbox.IFlexItem> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.MarginStart;
		}

		nint id_getMarginStart;
		/// <summary>
		/// Reads the start margin through a cached getMarginStart ID.
		/// </summary>
		public unsafe int MarginStart {
			get {
				if (id_getMarginStart == IntPtr.Zero)
					id_getMarginStart = JNIEnv.GetMethodID (class_ref, "getMarginStart", "()I");
				return JNIEnv.CallIntMethod (Handle, id_getMarginStart);
			}
		}

		/// <summary>
		/// Getter-only callback for getMarginTop.
		/// </summary>
		static Delegate? cb_getMarginTop;
		static Delegate GetGetMarginTopHandler ()
		{
			if (cb_getMarginTop is null)
				cb_getMarginTop = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetMarginTop);
			return cb_getMarginTop;
		}

		static int n_GetMarginTop (nint jnienv, nint native__this)
		{
			global::Google.Android.Flexbox.IFlexItem __this = global::Java.Lang.Object.GetObject<global::Google.Android.Flexbox.IFlexItem> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.MarginTop;
		}

		nint id_getMarginTop;
		/// <summary>
		/// Reads the top margin through a cached getMarginTop ID; like the other margins, it can't
		/// be written through this wrapper.
		/// </summary>
		public unsafe int MarginTop {
			get {
				if (id_getMarginTop == IntPtr.Zero)
					id_getMarginTop = JNIEnv.GetMethodID (class_ref, "getMarginTop", "()I");
				return JNIEnv.CallIntMethod (Handle, id_getMarginTop);
			}
		}

		/// <summary>
		/// Cached native callback for getMaxHeight.
		/// </summary>
		static Delegate? cb_getMaxHeight;
		static Delegate GetGetMaxHeightHandler ()
		{
			if (cb_getMaxHeight is null)
				cb_getMaxHeight = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetMaxHeight);
			return cb_getMaxHeight;
		}

		static int n_GetMaxHeight (nint jnienv, nint native__this)
		{
			global::Google.Android.Flexbox.IFlexItem __this = global::Java.Lang.Object.GetObject<global::Google.Android.Flexbox.IFlexItem> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.MaxHeight;
		}

		/// <summary>
		/// Setter callback for MaxHeight, taking one int.
		/// </summary>
		static Delegate? cb_setMaxHeight_I;
		static Delegate GetSetMaxHeight_IHandler ()
		{
			if (cb_setMaxHeight_I is null)
				cb_setMaxHeight_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetMaxHeight_I);
			return cb_setMaxHeight_I;
		}

		static void n_SetMaxHeight_I (nint jnienv, nint native__this, int maxHeight)
		{
			global::Google.Android.Flexbox.IFlexItem __this = global::Java.Lang.Object.GetObject<global::Google.Android.Flexbox.IFlexItem> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.MaxHeight = maxHeight;
		}

		nint id_getMaxHeight;
		nint id_setMaxHeight_I;
		/// <summary>
		/// Int property with both directions, built the same way as Height but against getMaxHeight
		/// and setMaxHeight.
		/// </summary>
		public unsafe int MaxHeight {
			get {
				if (id_getMaxHeight == IntPtr.Zero)
					id_getMaxHeight = JNIEnv.GetMethodID (class_ref, "getMaxHeight", "()I");
				return JNIEnv.CallIntMethod (Handle, id_getMaxHeight);
			}
			set {
				if (id_setMaxHeight_I == IntPtr.Zero)
					id_setMaxHeight_I = JNIEnv.GetMethodID (class_ref, "setMaxHeight", "(I)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				JNIEnv.CallVoidMethod (Handle, id_setMaxHeight_I, __args);
			}
		}

		/// <summary>
		/// Cached native callback for getMaxWidth.
		/// </summary>
		static Delegate? cb_getMaxWidth;
		static Delegate GetGetMaxWidthHandler ()
		{
			if (cb_getMaxWidth is null)
				cb_getMaxWidth = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetMaxWidth);
			return cb_getMaxWidth;
		}

		static int n_GetMaxWidth (nint jnienv, nint native__this)
		{
			global::Google.Android.Flexbox.IFlexItem __this = global::Java.Lang.Object.GetObject<global::Google.Android.Flexbox.IFlexItem> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.MaxWidth;
		}

		/// <summary>
		/// Setter callback for MaxWidth, taking one int.
		/// </summary>
		static Delegate? cb_setMaxWidth_I;
		static Delegate GetSetMaxWidth_IHandler ()
		{
			if (cb_setMaxWidth_I is null)
				cb_setMaxWidth_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetMaxWidth_I);
			return cb_setMaxWidth_I;
		}

		static void n_SetMaxWidth_I (nint jnienv, nint native__this, int maxWidth)
		{
			global::Google.Android.Flexbox.IFlexItem __this = global::Java.Lang.Object.GetObject<global::Google.Android.Flexbox.IFlexItem> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.MaxWidth = maxWidth;
		}

		nint id_getMaxWidth;
		nint id_setMaxWidth_I;
		/// <summary>
		/// Reads and writes the maximum width through cached getMaxWidth and setMaxWidth IDs.
		/// </summary>
		public unsafe int MaxWidth {
			get {
				if (id_getMaxWidth == IntPtr.Zero)
					id_getMaxWidth = JNIEnv.GetMethodID (class_ref, "getMaxWidth", "()I");
				return JNIEnv.CallIntMethod (Handle, id_getMaxWidth);
			}
			set {
				if (id_setMaxWidth_I == IntPtr.Zero)
					id_setMaxWidth_I = JNIEnv.GetMethodID (class_ref, "setMaxWidth", "(I)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				JNIEnv.CallVoidMethod (Handle, id_setMaxWidth_I, __args);
			}
		}

		/// <summary>
		/// Cached native callback for getMinHeight.
		/// </summary>
		static Delegate? cb_getMinHeight;
		static Delegate GetGetMinHeightHandler ()
		{
			if (cb_getMinHeight is null)
				cb_getMinHeight = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetMinHeight);
			return cb_getMinHeight;
		}

		static int n_GetMinHeight (nint jnienv, nint native__this)
		{
			global::Google.Android.Flexbox.IFlexItem __this = global::Java.Lang.Object.GetObject<global::Google.Android.Flexbox.IFlexItem> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.MinHeight;
		}

		/// <summary>
		/// Setter callback for MinHeight, taking one int.
		/// </summary>
		static Delegate? cb_setMinHeight_I;
		static Delegate GetSetMinHeight_IHandler ()
		{
			if (cb_setMinHeight_I is null)
				cb_setMinHeight_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetMinHeight_I);
			return cb_setMinHeight_I;
		}

		static void n_SetMinHeight_I (nint jnienv, nint native__this, int minHeight)
		{
			global::Google.Android.Flexbox.IFlexItem __this = global::Java.Lang.Object.GetObject<global::Google.Android.Flexbox.IFlexItem> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.MinHeight = minHeight;
		}

		nint id_getMinHeight;
		nint id_setMinHeight_I;
		/// <summary>
		/// Reads and writes the minimum height. Nothing here checks it against MaxHeight, so the
		/// two can be set in any order or combination.
		/// </summary>
		public unsafe int MinHeight {
			get {
				if (id_getMinHeight == IntPtr.Zero)
					id_getMinHeight = JNIEnv.GetMethodID (class_ref, "getMinHeight", "()I");
				return JNIEnv.CallIntMethod (Handle, id_getMinHeight);
			}
			set {
				if (id_setMinHeight_I == IntPtr.Zero)
					id_setMinHeight_I = JNIEnv.GetMethodID (class_ref, "setMinHeight", "(I)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				JNIEnv.CallVoidMethod (Handle, id_setMinHeight_I, __args);
			}
		}

		/// <summary>
		/// Cached native callback for getMinWidth.
		/// </summary>
		static Delegate? cb_getMinWidth;
		static Delegate GetGetMinWidthHandler ()
		{
			if (cb_getMinWidth is null)
				cb_getMinWidth = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetMinWidth);
			return cb_getMinWidth;
		}

		static int n_GetMinWidth (nint jnienv, nint native__this)
		{
			global::Google.Android.Flexbox.IFlexItem __this = global::Java.Lang.Object.GetObject<global::Google.Android.Flexbox.IFlexItem> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.MinWidth;
		}

		/// <summary>
		/// Setter callback for MinWidth, taking one int.
		/// </summary>
		static Delegate? cb_setMinWidth_I;
		static Delegate GetSetMinWidth_IHandler ()
		{
			if (cb_setMinWidth_I is null)
				cb_setMinWidth_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetMinWidth_I);
			return cb_setMinWidth_I;
		}

		static void n_SetMinWidth_I (nint jnienv, nint native__this, int minWidth)
		{
			global::Google.Android.Flexbox.IFlexItem __this = global::Java.Lang.Object.GetObject<global::Google.Android.Flexbox.IFlexItem> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.MinWidth = minWidth;
		}

		nint id_getMinWidth;
		nint id_setMinWidth_I;
		/// <summary>
		/// Reads and writes the minimum width. As with height, this wrapper does not compare it
		/// with MaxWidth.
		/// </summary>
		public unsafe int MinWidth {
			get {
				if (id_getMinWidth == IntPtr.Zero)
					id_getMinWidth = JNIEnv.GetMethodID (class_ref, "getMinWidth", "()I");
				return JNIEnv.CallIntMethod (Handle, id_getMinWidth);
			}
			set {
				if (id_setMinWidth_I == IntPtr.Zero)
					id_setMinWidth_I = JNIEnv.GetMethodID (class_ref, "setMinWidth", "(I)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				JNIEnv.CallVoidMethod (Handle, id_setMinWidth_I, __args);
			}
		}

		/// <summary>
		/// Cached native callback for getOrder.
		/// </summary>
		static Delegate? cb_getOrder;
		static Delegate GetGetOrderHandler ()
		{
			if (cb_getOrder is null)
				cb_getOrder = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetOrder);
			return cb_getOrder;
		}

		static int n_GetOrder (nint jnienv, nint native__this)
		{
			global::Google.Android.Flexbox.IFlexItem __this = global::Java.Lang.Object.GetObject<global::Google.Android.Flexbox.IFlexItem> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Order;
		}

		/// <summary>
		/// Setter callback for Order, taking one int.
		/// </summary>
		static Delegate? cb_setOrder_I;
		static Delegate GetSetOrder_IHandler ()
		{
			if (cb_setOrder_I is null)
				cb_setOrder_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetOrder_I);
			return cb_setOrder_I;
		}

		static void n_SetOrder_I (nint jnienv, nint native__this, int order)
		{
			global::Google.Android.Flexbox.IFlexItem __this = global::Java.Lang.Object.GetObject<global::Google.Android.Flexbox.IFlexItem> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Order = order;
		}

		nint id_getOrder;
		nint id_setOrder_I;
		/// <summary>
		/// Int property passed through as is. For example, setting Order to -1 sends -1 to
		/// setOrder, since the JNI int keeps the sign.
		/// </summary>
		public unsafe int Order {
			get {
				if (id_getOrder == IntPtr.Zero)
					id_getOrder = JNIEnv.GetMethodID (class_ref, "getOrder", "()I");
				return JNIEnv.CallIntMethod (Handle, id_getOrder);
			}
			set {
				if (id_setOrder_I == IntPtr.Zero)
					id_setOrder_I = JNIEnv.GetMethodID (class_ref, "setOrder", "(I)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				JNIEnv.CallVoidMethod (Handle, id_setOrder_I, __args);
			}
		}

		/// <summary>
		/// Cached native callback for getWidth.
		/// </summary>
		static Delegate? cb_getWidth;
		static Delegate GetGetWidthHandler ()
		{
			if (cb_getWidth is null)
				cb_getWidth = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetWidth);
			return cb_getWidth;
		}

		static int n_GetWidth (nint jnienv, nint native__this)
		{
			global::Google.Android.Flexbox.IFlexItem __this = global::Java.Lang.Object.GetObject<global::Google.Android.Flexbox.IFlexItem> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Width;
		}

		/// <summary>
		/// Setter callback for Width, taking one int.
		/// </summary>
		static Delegate? cb_setWidth_I;
		static Delegate GetSetWidth_IHandler ()
		{
			if (cb_setWidth_I is null)
				cb_setWidth_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetWidth_I);
			return cb_setWidth_I;
		}

		static void n_SetWidth_I (nint jnienv, nint native__this, int width)
		{
			global::Google.Android.Flexbox.IFlexItem __this = global::Java.Lang.Object.GetObject<global::Google.Android.Flexbox.IFlexItem> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Width = width;
		}

		nint id_getWidth;
		nint id_setWidth_I;
		/// <summary>
		/// Reads and writes the width through cached getWidth and setWidth IDs.
		/// </summary>
		public unsafe int Width {
			get {
				if (id_getWidth == IntPtr.Zero)
					id_getWidth = JNIEnv.GetMethodID (class_ref, "getWidth", "()I");
				return JNIEnv.CallIntMethod (Handle, id_getWidth);
			}
			set {
				if (id_setWidth_I == IntPtr.Zero)
					id_setWidth_I = JNIEnv.GetMethodID (class_ref, "setWidth", "(I)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				JNIEnv.CallVoidMethod (Handle, id_setWidth_I, __args);
			}
		}

		/// <summary>
		/// The Java getter is isWrapBefore rather than getWrapBefore, so the callback and ID names
		/// follow the is prefix.
		/// </summary>
		static Delegate? cb_isWrapBefore;
		static Delegate GetIsWrapBeforeHandler ()
		{
			if (cb_isWrapBefore is null)
				cb_isWrapBefore = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsWrapBefore);
			return cb_isWrapBefore;
		}

		/// <summary>
		/// Returns the managed WrapBefore flag to Java.
		/// </summary>
		static bool n_IsWrapBefore (nint jnienv, nint native__this)
		{
			global::Google.Android.Flexbox.IFlexItem __this = global::Java.Lang.Object.GetObject<global::Google.Android.Flexbox.IFlexItem> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.WrapBefore;
		}

		/// <summary>
		/// The _Z suffix marks one boolean parameter, matching the (Z)V descriptor.
		/// </summary>
		static Delegate? cb_setWrapBefore_Z;
		static Delegate GetSetWrapBefore_ZHandler ()
		{
			if (cb_setWrapBefore_Z is null)
				cb_setWrapBefore_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetWrapBefore_Z);
			return cb_setWrapBefore_Z;
		}

		static void n_SetWrapBefore_Z (nint jnienv, nint native__this, bool wrapBefore)
		{
			global::Google.Android.Flexbox.IFlexItem __this = global::Java.Lang.Object.GetObject<global::Google.Android.Flexbox.IFlexItem> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.WrapBefore = wrapBefore;
		}

		nint id_isWrapBefore;
		nint id_setWrapBefore_Z;
		/// <summary>
		/// Boolean property. The getter uses descriptor ()Z and CallBooleanMethod, and the setter
		/// passes the flag in one JValue.
		/// </summary>
		public unsafe bool WrapBefore {
			get {
				if (id_isWrapBefore == IntPtr.Zero)
					id_isWrapBefore = JNIEnv.GetMethodID (class_ref, "isWrapBefore", "()Z");
				// CallBooleanMethod turns the Java boolean result into a C# bool.
				return JNIEnv.CallBooleanMethod (Handle, id_isWrapBefore);
			}
			set {
				if (id_setWrapBefore_Z == IntPtr.Zero)
					id_setWrapBefore_Z = JNIEnv.GetMethodID (class_ref, "setWrapBefore", "(Z)V");
				JValue* __args = stackalloc JValue [1];
				// JValue(bool) carries the flag as a Java boolean for the (Z)V setter.
				__args [0] = new JValue (value);
				JNIEnv.CallVoidMethod (Handle, id_setWrapBefore_Z, __args);
			}
		}

		/// <summary>
		/// Callback for describeContents, which this interface inherits from Parcelable.
		/// </summary>
		static Delegate? cb_describeContents;
		static Delegate GetDescribeContentsHandler ()
		{
			if (cb_describeContents is null)
				cb_describeContents = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_DescribeContents);
			return cb_describeContents;
		}

		/// <summary>
		/// Forwards a Java describeContents call to the managed implementation and returns its int.
		/// </summary>
		static int n_DescribeContents (nint jnienv, nint native__this)
		{
			global::Google.Android.Flexbox.IFlexItem __this = global::Java.Lang.Object.GetObject<global::Google.Android.Flexbox.IFlexItem> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.DescribeContents ();
		}

		nint id_describeContents;
		/// <summary>
		/// Calls describeContents on the wrapped object and returns its int result unchanged.
		/// </summary>
		public unsafe int DescribeContents ()
		{
			if (id_describeContents == IntPtr.Zero)
				id_describeContents = JNIEnv.GetMethodID (class_ref, "describeContents", "()I");
			return JNIEnv.CallIntMethod (Handle, id_describeContents);
		}

		/// <summary>
		/// Callback cache for writeToParcel. Its name encodes the Parcel and int parameters from
		/// the JNI signature.
		/// </summary>
		static Delegate? cb_writeToParcel_Landroid_os_Parcel_I;
		static Delegate GetWriteToParcel_Landroid_os_Parcel_IHandler ()
		{
			if (cb_writeToParcel_Landroid_os_Parcel_I is null)
				cb_writeToParcel_Landroid_os_Parcel_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_V) n_WriteToParcel_Landroid_os_Parcel_I);
			return cb_writeToParcel_Landroid_os_Parcel_I;
		}

		/// <summary>
		/// Bridges a Java writeToParcel call into managed code. It wraps the Parcel reference
		/// without taking ownership and turns the raw int into ParcelableWriteFlags.
		/// </summary>
		static void n_WriteToParcel_Landroid_os_Parcel_I (nint jnienv, nint native__this, nint native_dest, int native_flags)
		{
			global::Google.Android.Flexbox.IFlexItem __this = global::Java.Lang.Object.GetObject<global::Google.Android.Flexbox.IFlexItem> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// DoNotTransfer, as with native__this, because the Parcel reference belongs to the
			// Java caller.
			global::Android.OS.Parcel? dest = global::Java.Lang.Object.GetObject<global::Android.OS.Parcel> (native_dest, JniHandleOwnership.DoNotTransfer);
			// A plain cast, so any int, including combined flag bits, reaches the managed method
			// unchanged.
			global::Android.OS.ParcelableWriteFlags flags = (global::Android.OS.ParcelableWriteFlags) native_flags;
			__this.WriteToParcel (dest!, flags);
		}

		nint id_writeToParcel_Landroid_os_Parcel_I;
		/// <summary>
		/// Writes the wrapped object into dest by calling its Java writeToParcel, whose descriptor
		/// (Landroid/os/Parcel;I)V means one Parcel object and one int, returning nothing.
		/// </summary>
		public unsafe void WriteToParcel (global::Android.OS.Parcel? dest, [global::Android.Runtime.GeneratedEnum] global::Android.OS.ParcelableWriteFlags flags)
		{
			if (id_writeToParcel_Landroid_os_Parcel_I == IntPtr.Zero)
				id_writeToParcel_Landroid_os_Parcel_I = JNIEnv.GetMethodID (class_ref, "writeToParcel", "(Landroid/os/Parcel;I)V");
			// Two stack slots in the order the descriptor lists the parameters: the Parcel first,
			// the flags second.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (dest);
			// The enum is cast back to its int value because the Java parameter is a plain int.
			__args [1] = new JValue ((int) flags);
			JNIEnv.CallVoidMethod (Handle, id_writeToParcel_Landroid_os_Parcel_I, __args);
		}

		/// <summary>
		/// Peer-member table that binds the Java type com/google/android/flexbox/FlexItem to this
		/// invoker. java_class_ref, JniPeerMembers and ThresholdType all read from it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/google/android/flexbox/FlexItem", typeof (IFlexItemInvoker));
	}
}
