/*
 * Binds a Java contract for a flex item's layout parameters: grow, shrink, basis percent, order,
 * self alignment, size limits, a wrap flag and margins. It extends IParcelable, so an
 * implementation can also be written to and read from an Android Parcel. Each accessor is
 * registered with its Java name, JNI signature and a connector on IFlexItemInvoker. With no access
 * modifier, the interface is internal to the assembly.
 */
using Android.OS;
using Android.Runtime;

namespace Google.Android.Flexbox
{
	[global::Android.Runtime.Register("com/google/android/flexbox/FlexItem", "", "Google.Android.Flexbox.IFlexItemInvoker")]
	interface IFlexItem :
		global::Android.OS.IParcelable,
		global::Android.Runtime.IJavaObject,
		global::Java.Interop.IJavaPeerable,
		global::System.IDisposable
	{
		/// <summary>
		/// The float constants carry the f suffix to match float Java fields, and each is compiled
		/// into callers as a literal.
		/// </summary>
		[Register ("FLEX_BASIS_PERCENT_DEFAULT")]
		public const float FlexBasisPercentDefault = -1f;

		[Register ("FLEX_GROW_DEFAULT")]
		public const float FlexGrowDefault = 0f;

		[Register ("FLEX_SHRINK_DEFAULT")]
		public const float FlexShrinkDefault = 1f;

		/// <summary>
		/// Holds 0f, the same value as FlexGrowDefault, so refer to these by name: the literal
		/// alone does not show which one is meant.
		/// </summary>
		[Register ("FLEX_SHRINK_NOT_SET")]
		public const float FlexShrinkNotSet = 0f;

		/// <summary>
		/// An int like the Width, Height and min/max size properties, and embedded in callers at
		/// build time.
		/// </summary>
		[Register ("MAX_SIZE")]
		public const int MaxSize = 16777215;

		[Register ("ORDER_DEFAULT")]
		public const int OrderDefault = 1;

		int AlignSelf
		{
			[Register ("getAlignSelf", "()I", "GetGetAlignSelfHandler:Google.Android.Flexbox.IFlexItemInvoker, Bindings.Android")]
			get;
			[Register ("setAlignSelf", "(I)V", "GetSetAlignSelf_IHandler:Google.Android.Flexbox.IFlexItemInvoker, Bindings.Android")]
			set;
		}

		/// <summary>
		/// The JNI code F marks a Java float in both the getter ()F and the setter (F)V; FlexGrow
		/// and FlexShrink follow the same pattern.
		/// </summary>
		float FlexBasisPercent
		{
			[Register ("getFlexBasisPercent", "()F", "GetGetFlexBasisPercentHandler:Google.Android.Flexbox.IFlexItemInvoker, Bindings.Android")]
			get;
			[Register ("setFlexBasisPercent", "(F)V", "GetSetFlexBasisPercent_FHandler:Google.Android.Flexbox.IFlexItemInvoker, Bindings.Android")]
			set;
		}

		float FlexGrow
		{
			[Register ("getFlexGrow", "()F", "GetGetFlexGrowHandler:Google.Android.Flexbox.IFlexItemInvoker, Bindings.Android")]
			get;
			[Register ("setFlexGrow", "(F)V", "GetSetFlexGrow_FHandler:Google.Android.Flexbox.IFlexItemInvoker, Bindings.Android")]
			set;
		}

		float FlexShrink
		{
			[Register ("getFlexShrink", "()F", "GetGetFlexShrinkHandler:Google.Android.Flexbox.IFlexItemInvoker, Bindings.Android")]
			get;
			[Register ("setFlexShrink", "(F)V", "GetSetFlexShrink_FHandler:Google.Android.Flexbox.IFlexItemInvoker, Bindings.Android")]
			set;
		}

		int Height
		{
			[Register ("getHeight", "()I", "GetGetHeightHandler:Google.Android.Flexbox.IFlexItemInvoker, Bindings.Android")]
			get;
			[Register ("setHeight", "(I)V", "GetSetHeight_IHandler:Google.Android.Flexbox.IFlexItemInvoker, Bindings.Android")]
			set;
		}

		/// <summary>
		/// Only getters are registered for the margins, so they can be read but not changed through
		/// this interface.
		/// </summary>
		int MarginBottom
		{
			[Register ("getMarginBottom", "()I", "GetGetMarginBottomHandler:Google.Android.Flexbox.IFlexItemInvoker, Bindings.Android")]
			get;
		}

		int MarginEnd
		{
			[Register ("getMarginEnd", "()I", "GetGetMarginEndHandler:Google.Android.Flexbox.IFlexItemInvoker, Bindings.Android")]
			get;
		}

		int MarginLeft
		{
			[Register ("getMarginLeft", "()I", "GetGetMarginLeftHandler:Google.Android.Flexbox.IFlexItemInvoker, Bindings.Android")]
			get;
		}

		int MarginRight
		{
			[Register ("getMarginRight", "()I", "GetGetMarginRightHandler:Google.Android.Flexbox.IFlexItemInvoker, Bindings.Android")]
			get;
		}

		int MarginStart
		{
			[Register ("getMarginStart", "()I", "GetGetMarginStartHandler:Google.Android.Flexbox.IFlexItemInvoker, Bindings.Android")]
			get;
		}

		int MarginTop
		{
			[Register ("getMarginTop", "()I", "GetGetMarginTopHandler:Google.Android.Flexbox.IFlexItemInvoker, Bindings.Android")]
			get;
		}

		int MaxHeight
		{
			[Register ("getMaxHeight", "()I", "GetGetMaxHeightHandler:Google.Android.Flexbox.IFlexItemInvoker, Bindings.Android")]
			get;
			[Register ("setMaxHeight", "(I)V", "GetSetMaxHeight_IHandler:Google.Android.Flexbox.IFlexItemInvoker, Bindings.Android")]
			set;
		}

		int MaxWidth
		{
			[Register ("getMaxWidth", "()I", "GetGetMaxWidthHandler:Google.Android.Flexbox.IFlexItemInvoker, Bindings.Android")]
			get;
			[Register ("setMaxWidth", "(I)V", "GetSetMaxWidth_IHandler:Google.Android.Flexbox.IFlexItemInvoker, Bindings.Android")]
			set;
		}

		int MinHeight
		{
			[Register ("getMinHeight", "()I", "GetGetMinHeightHandler:Google.Android.Flexbox.IFlexItemInvoker, Bindings.Android")]
			get;
			[Register ("setMinHeight", "(I)V", "GetSetMinHeight_IHandler:Google.Android.Flexbox.IFlexItemInvoker, Bindings.Android")]
			set;
		}

		int MinWidth
		{
			[Register ("getMinWidth", "()I", "GetGetMinWidthHandler:Google.Android.Flexbox.IFlexItemInvoker, Bindings.Android")]
			get;
			[Register ("setMinWidth", "(I)V", "GetSetMinWidth_IHandler:Google.Android.Flexbox.IFlexItemInvoker, Bindings.Android")]
			set;
		}

		int Order
		{
			[Register ("getOrder", "()I", "GetGetOrderHandler:Google.Android.Flexbox.IFlexItemInvoker, Bindings.Android")]
			get;
			[Register ("setOrder", "(I)V", "GetSetOrder_IHandler:Google.Android.Flexbox.IFlexItemInvoker, Bindings.Android")]
			set;
		}

		int Width
		{
			[Register ("getWidth", "()I", "GetGetWidthHandler:Google.Android.Flexbox.IFlexItemInvoker, Bindings.Android")]
			get;
			[Register ("setWidth", "(I)V", "GetSetWidth_IHandler:Google.Android.Flexbox.IFlexItemInvoker, Bindings.Android")]
			set;
		}

		/// <summary>
		/// The Java getter is named isWrapBefore, the usual Java form for a boolean, yet the
		/// binding maps it to an ordinary C# property whose setter takes Z, a JNI boolean.
		/// </summary>
		bool WrapBefore
		{
			[Register ("isWrapBefore", "()Z", "GetIsWrapBeforeHandler:Google.Android.Flexbox.IFlexItemInvoker, Bindings.Android")]
			get;
			[Register ("setWrapBefore", "(Z)V", "GetSetWrapBefore_ZHandler:Google.Android.Flexbox.IFlexItemInvoker, Bindings.Android")]
			set;
		}
	}
}
