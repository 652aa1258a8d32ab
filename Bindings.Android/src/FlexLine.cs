/*
 * Wraps a Java FlexLine object so managed code can read its sizes, item counts and flex totals.
 * Each property getter calls the matching Java getter through the shared _members table, using a
 * string made of the method name and its JNI signature. When a managed subclass overrides a
 * property, the runtime asks the named Get...Handler for a delegate. That delegate runs the n_
 * method, which finds the managed peer through Self and reads the overridden property, so calls
 * coming from Java reach managed code.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Google.Android.Flexbox
{
    [Register ("com/google/android/flexbox/FlexLine", DoNotGenerateAcw = true)]
    public class FlexLine : Java.Lang.Object
    {
        /// <summary>
        /// Peer table keyed by the Java class name; every getter resolves its Java method through
        /// it, and class_ref reads the class handle from it.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/google/android/flexbox/FlexLine", typeof (FlexLine));

        /// <summary>
        /// One callback delegate per getter, built by its handler on first request and reused
        /// afterwards.
        /// </summary>
        static Delegate cb_getCrossSize;
        static Delegate cb_getFirstIndex;
        static Delegate cb_getItemCount;
        static Delegate cb_getItemCountNotGone;
        static Delegate cb_getMainSize;
        static Delegate cb_getTotalFlexGrow;
        static Delegate cb_getTotalFlexShrink;

        internal static IntPtr class_ref => _members.JniPeerType.PeerReference.Handle;

        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        [EditorBrowsable (EditorBrowsableState.Never)]
        public override JniPeerMembers JniPeerMembers => _members;

        /// <summary>
        /// ThresholdClass and ThresholdType tell the binding runtime which Java class and managed
        /// type this binding covers.
        /// </summary>
        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        [EditorBrowsable (EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        [EditorBrowsable (EditorBrowsableState.Never)]
        protected override Type ThresholdType => _members.ManagedPeerType;

        /// <summary>
        /// Wraps an existing Java FlexLine reference; transfer decides whether this wrapper takes
        /// over the reference and later releases it, or leaves it with the caller.
        /// </summary>
        protected FlexLine (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        /// <summary>
        /// Finds or creates the managed peer for a Java this-pointer without taking ownership,
        /// because the JNI caller still owns that reference.
        /// </summary>
        static FlexLine Self (IntPtr jnienv, IntPtr native__this)
        {
            return Java.Lang.Object.GetObject<FlexLine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
        }

        /// <summary>
        /// Named as the connector in the CrossSize Register attribute; the delegate it returns lets
        /// Java calls to getCrossSize reach a managed override.
        /// </summary>
        static Delegate GetGetCrossSizeHandler ()
        {
            if (cb_getCrossSize == null)
                cb_getCrossSize = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_I (n_GetCrossSize));
            return cb_getCrossSize;
        }

        /// <summary>
        /// Reads the property virtually, so an override in a managed subclass supplies the value.
        /// </summary>
        static int n_GetCrossSize (IntPtr jnienv, IntPtr native__this) => Self (jnienv, native__this).CrossSize;

        public virtual unsafe int CrossSize {
            [Register ("getCrossSize", "()I", "GetGetCrossSizeHandler")]
            get { return _members.InstanceMethods.InvokeVirtualInt32Method ("getCrossSize.()I", this, null); }
        }

        static Delegate GetGetFirstIndexHandler ()
        {
            if (cb_getFirstIndex == null)
                cb_getFirstIndex = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_I (n_GetFirstIndex));
            return cb_getFirstIndex;
        }

        static int n_GetFirstIndex (IntPtr jnienv, IntPtr native__this) => Self (jnienv, native__this).FirstIndex;

        public virtual unsafe int FirstIndex {
            [Register ("getFirstIndex", "()I", "GetGetFirstIndexHandler")]
            get { return _members.InstanceMethods.InvokeVirtualInt32Method ("getFirstIndex.()I", this, null); }
        }

        static Delegate GetGetItemCountHandler ()
        {
            if (cb_getItemCount == null)
                cb_getItemCount = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_I (n_GetItemCount));
            return cb_getItemCount;
        }

        static int n_GetItemCount (IntPtr jnienv, IntPtr native__this) => Self (jnienv, native__this).ItemCount;

        public virtual unsafe int ItemCount {
            [Register ("getItemCount", "()I", "GetGetItemCountHandler")]
            get { return _members.InstanceMethods.InvokeVirtualInt32Method ("getItemCount.()I", this, null); }
        }

        static Delegate GetGetItemCountNotGoneHandler ()
        {
            if (cb_getItemCountNotGone == null)
                cb_getItemCountNotGone = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_I (n_GetItemCountNotGone));
            return cb_getItemCountNotGone;
        }

        static int n_GetItemCountNotGone (IntPtr jnienv, IntPtr native__this) => Self (jnienv, native__this).ItemCountNotGone;

        public virtual unsafe int ItemCountNotGone {
            [Register ("getItemCountNotGone", "()I", "GetGetItemCountNotGoneHandler")]
            get { return _members.InstanceMethods.InvokeVirtualInt32Method ("getItemCountNotGone.()I", this, null); }
        }

        static Delegate GetGetMainSizeHandler ()
        {
            if (cb_getMainSize == null)
                cb_getMainSize = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_I (n_GetMainSize));
            return cb_getMainSize;
        }

        static int n_GetMainSize (IntPtr jnienv, IntPtr native__this) => Self (jnienv, native__this).MainSize;

        public virtual unsafe int MainSize {
            [Register ("getMainSize", "()I", "GetGetMainSizeHandler")]
            get { return _members.InstanceMethods.InvokeVirtualInt32Method ("getMainSize.()I", this, null); }
        }

        static Delegate GetGetTotalFlexGrowHandler ()
        {
            if (cb_getTotalFlexGrow == null)
                cb_getTotalFlexGrow = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_F (n_GetTotalFlexGrow));
            return cb_getTotalFlexGrow;
        }

        static float n_GetTotalFlexGrow (IntPtr jnienv, IntPtr native__this) => Self (jnienv, native__this).TotalFlexGrow;

        public virtual unsafe float TotalFlexGrow {
            // TotalFlexGrow and TotalFlexShrink return float, with signature ()F, so they pair
            // InvokeVirtualSingleMethod with the float delegate type _JniMarshal_PP_F.
            [Register ("getTotalFlexGrow", "()F", "GetGetTotalFlexGrowHandler")]
            get { return _members.InstanceMethods.InvokeVirtualSingleMethod ("getTotalFlexGrow.()F", this, null); }
        }

        static Delegate GetGetTotalFlexShrinkHandler ()
        {
            if (cb_getTotalFlexShrink == null)
                cb_getTotalFlexShrink = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_F (n_GetTotalFlexShrink));
            return cb_getTotalFlexShrink;
        }

        static float n_GetTotalFlexShrink (IntPtr jnienv, IntPtr native__this) => Self (jnienv, native__this).TotalFlexShrink;

        public virtual unsafe float TotalFlexShrink {
            // The method name and signature in the Register attribute and in the invocation string
            // must agree with each other and with the Java getter.
            [Register ("getTotalFlexShrink", "()F", "GetGetTotalFlexShrinkHandler")]
            get { return _members.InstanceMethods.InvokeVirtualSingleMethod ("getTotalFlexShrink.()F", this, null); }
        }
    }
}
