/*
 * Binds a Java flexbox container contract so managed code can lay out child views through Java
 * peers. Every constant, accessor and method carries a Register attribute with the Java member
 * name. Accessors and methods also carry a JNI signature and a connector naming a handler factory
 * on IFlexContainerInvoker, which routes calls between the runtimes. Layout settings are plain int
 * properties, children are reached by index, and computed values such as flex lines, largest main
 * size and summed cross size are read back. With no access modifier, the interface is internal to
 * this assembly.
 */
using System.Collections.Generic;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Google.Android.Flexbox
{
	/// <summary>
	/// The empty second argument means no signature for a type; the third names the invoker type
	/// that wraps a Java object implementing this interface when it reaches managed code.
	/// </summary>
	[global::Android.Runtime.Register("com/google/android/flexbox/FlexContainer", "", "Google.Android.Flexbox.IFlexContainerInvoker")]
	interface IFlexContainer :
		global::Android.Runtime.IJavaObject,
		global::Java.Interop.IJavaPeerable,
		global::System.IDisposable
	{

		/// <summary>
		/// As a const, -1 is compiled into each caller as a literal rather than read from the Java
		/// field at run time.
		/// </summary>
		[Register ("NOT_SET")]
		public const int NotSet = -1;

		int AlignContent
		{
			[Register ("getAlignContent", "()I", "GetGetAlignContentHandler:Google.Android.Flexbox.IFlexContainerInvoker, Bindings.Android")]
			get;
			[Register ("setAlignContent", "(I)V", "GetSetAlignContent_IHandler:Google.Android.Flexbox.IFlexContainerInvoker, Bindings.Android")]
			set;
		}

		int AlignItems
		{
			[Register ("getAlignItems", "()I", "GetGetAlignItemsHandler:Google.Android.Flexbox.IFlexContainerInvoker, Bindings.Android")]
			get;
			[Register ("setAlignItems", "(I)V", "GetSetAlignItems_IHandler:Google.Android.Flexbox.IFlexContainerInvoker, Bindings.Android")]
			set;
		}

		/// <summary>
		/// A plain int, so the compiler does not limit assignments to the IFlexDirection constants.
		/// </summary>
		int FlexDirection
		{
			[Register ("getFlexDirection", "()I", "GetGetFlexDirectionHandler:Google.Android.Flexbox.IFlexContainerInvoker, Bindings.Android")]
			get;
			[Register ("setFlexDirection", "(I)V", "GetSetFlexDirection_IHandler:Google.Android.Flexbox.IFlexContainerInvoker, Bindings.Android")]
			set;
		}

		/// <summary>
		/// (I)Landroid/view/View; takes an int index and maps the returned Java view to an
		/// Android.Views.View.
		/// </summary>
		[Register ("getFlexItemAt", "(I)Landroid/view/View;", "GetGetFlexItemAt_IHandler:Google.Android.Flexbox.IFlexContainerInvoker, Bindings.Android")]
		global::Android.Views.View GetFlexItemAt(int index);

		/// <summary>
		/// Only a getter is registered, so the count can be read but not assigned.
		/// </summary>
		int FlexItemCount { 
			[Register ("getFlexItemCount", "()I", "GetGetFlexItemCountHandler:Google.Android.Flexbox.IFlexContainerInvoker, Bindings.Android")] get; 
		}

		/// <summary>
		/// The Java side returns and accepts a java.util.List, surfaced here as
		/// IList&lt;FlexLine&gt;; unlike FlexLinesInternal, this one also has a setter.
		/// </summary>
		IList<FlexLine> FlexLines
		{
			[Register ("getFlexLines", "()Ljava/util/List;", "GetGetFlexLinesHandler:Google.Android.Flexbox.IFlexContainerInvoker, Bindings.Android")] get;
			[Register ("setFlexLines", "(Ljava/util/List;)V", "GetSetFlexLines_Ljava_util_List_Handler:Google.Android.Flexbox.IFlexContainerInvoker, Bindings.Android")] set;
		}

		IList<FlexLine> FlexLinesInternal {
			[Register ("getFlexLinesInternal", "()Ljava/util/List;", "GetGetFlexLinesInternalHandler:Google.Android.Flexbox.IFlexContainerInvoker, Bindings.Android")] get;
		}

		/// <summary>
		/// Like FlexDirection, a plain int that the IFlexWrap constants fit but the type does not
		/// enforce.
		/// </summary>
		int FlexWrap
		{
			[Register ("getFlexWrap", "()I", "GetGetFlexWrapHandler:Google.Android.Flexbox.IFlexContainerInvoker, Bindings.Android")]
			get;
			[Register ("setFlexWrap", "(I)V", "GetSetFlexWrap_IHandler:Google.Android.Flexbox.IFlexContainerInvoker, Bindings.Android")]
			set;
		}

		/// <summary>
		/// Signature (III)I: three ints in and one int out, with the parent spec, a padding amount
		/// and the child's requested dimension in that order.
		/// </summary>
		[Register ("getChildHeightMeasureSpec", "(III)I", "GetGetChildHeightMeasureSpec_IIIHandler:Google.Android.Flexbox.IFlexContainerInvoker, Bindings.Android")]
		int GetChildHeightMeasureSpec(int heightSpec, int padding, int childDimension);

		[Register ("getChildWidthMeasureSpec", "(III)I", "GetGetChildWidthMeasureSpec_IIIHandler:Google.Android.Flexbox.IFlexContainerInvoker, Bindings.Android")]
		int GetChildWidthMeasureSpec(int widthSpec, int padding, int childDimension);

		[Register ("getDecorationLengthCrossAxis", "(Landroid/view/View;)I", "GetGetDecorationLengthCrossAxis_Landroid_view_View_Handler:Google.Android.Flexbox.IFlexContainerInvoker, Bindings.Android")]
		int GetDecorationLengthCrossAxis(global::Android.Views.View view);

		[Register ("getDecorationLengthMainAxis", "(Landroid/view/View;II)I", "GetGetDecorationLengthMainAxis_Landroid_view_View_IIHandler:Google.Android.Flexbox.IFlexContainerInvoker, Bindings.Android")]
		int GetDecorationLengthMainAxis(global::Android.Views.View view, int index, int indexInFlexLine);

		/// <summary>
		/// Same JNI shape as GetFlexItemAt but bound to a different Java method, so the two can
		/// return different views for the same index.
		/// </summary>
		[Register ("getReorderedFlexItemAt", "(I)Landroid/view/View;", "GetGetReorderedFlexItemAt_IHandler:Google.Android.Flexbox.IFlexContainerInvoker, Bindings.Android")]
		global::Android.Views.View GetReorderedFlexItemAt(int index);

		bool IsMainAxisDirectionHorizontal
		{
			[Register ("isMainAxisDirectionHorizontal", "()Z", "GetIsMainAxisDirectionHorizontalHandler:Google.Android.Flexbox.IFlexContainerInvoker, Bindings.Android")] get;
		}

		int JustifyContent
		{
			[Register ("getJustifyContent", "()I", "GetGetJustifyContentHandler:Google.Android.Flexbox.IFlexContainerInvoker, Bindings.Android")]
			get;
			[Register ("setJustifyContent", "(I)V", "GetSetJustifyContent_IHandler:Google.Android.Flexbox.IFlexContainerInvoker, Bindings.Android")]
			set;
		}

		/// <summary>
		/// Get-only, like SumOfCrossSize and the padding values, so these report state and cannot
		/// be set through this interface.
		/// </summary>
		int LargestMainSize
		{
			[Register ("getLargestMainSize", "()I", "GetGetLargestMainSizeHandler:Google.Android.Flexbox.IFlexContainerInvoker, Bindings.Android")]
			get;
		}

		int MaxLine
		{
			[Register ("getMaxLine", "()I", "GetGetMaxLineHandler:Google.Android.Flexbox.IFlexContainerInvoker, Bindings.Android")]
			get;
			[Register ("setMaxLine", "(I)V", "GetSetMaxLine_IHandler:Google.Android.Flexbox.IFlexContainerInvoker, Bindings.Android")]
			set;
		}

		int PaddingBottom
		{
			[Register ("getPaddingBottom", "()I", "GetGetPaddingBottomHandler:Google.Android.Flexbox.IFlexContainerInvoker, Bindings.Android")]
			get;
		}

		int PaddingEnd
		{
			[Register ("getPaddingEnd", "()I", "GetGetPaddingEndHandler:Google.Android.Flexbox.IFlexContainerInvoker, Bindings.Android")]
			get;
		}

		int PaddingLeft
		{
			[Register ("getPaddingLeft", "()I", "GetGetPaddingLeftHandler:Google.Android.Flexbox.IFlexContainerInvoker, Bindings.Android")]
			get;
		}

		int PaddingRight
		{
			[Register ("getPaddingRight", "()I", "GetGetPaddingRightHandler:Google.Android.Flexbox.IFlexContainerInvoker, Bindings.Android")]
			get;
		}

		int PaddingStart
		{
			[Register ("getPaddingStart", "()I", "GetGetPaddingStartHandler:Google.Android.Flexbox.IFlexContainerInvoker, Bindings.Android")]
			get;
		}

		int PaddingTop
		{
			[Register ("getPaddingTop", "()I", "GetGetPaddingTopHandler:Google.Android.Flexbox.IFlexContainerInvoker, Bindings.Android")]
			get;
		}

		int SumOfCrossSize
		{
			[Register ("getSumOfCrossSize", "()I", "GetGetSumOfCrossSizeHandler:Google.Android.Flexbox.IFlexContainerInvoker, Bindings.Android")]
			get;
		}

		/// <summary>
		/// Both overloads share the Java name addView and are told apart only by JNI signature;
		/// this one takes just the view.
		/// </summary>
		[Register ("addView", "(Landroid/view/View;)V", "GetAddView_Landroid_view_View_Handler:Google.Android.Flexbox.IFlexContainerInvoker, Bindings.Android")]
		void AddView(global::Android.Views.View view);

		[Register ("addView", "(Landroid/view/View;I)V", "GetAddView_Landroid_view_View_IHandler:Google.Android.Flexbox.IFlexContainerInvoker, Bindings.Android")]
		void AddView(global::Android.Views.View view, int index);

		/// <summary>
		/// The last parameter's JNI type is the Java FlexLine class, which the binding maps to the
		/// managed FlexLine.
		/// </summary>
		[Register ("onNewFlexItemAdded", "(Landroid/view/View;IILcom/google/android/flexbox/FlexLine;)V", "GetOnNewFlexItemAdded_Landroid_view_View_IILcom_google_android_flexbox_FlexLine_Handler:Google.Android.Flexbox.IFlexContainerInvoker, Bindings.Android")]
		void OnNewFlexItemAdded(global::Android.Views.View view, int index, int indexInFlexLine, FlexLine flexLine);

		[Register ("onNewFlexLineAdded", "(Lcom/google/android/flexbox/FlexLine;)V", "GetOnNewFlexLineAdded_Lcom_google_android_flexbox_FlexLine_Handler:Google.Android.Flexbox.IFlexContainerInvoker, Bindings.Android")]
		void OnNewFlexLineAdded(FlexLine flexLine);

		
		[Register ("removeAllViews", "()V", "GetRemoveAllViewsHandler:Google.Android.Flexbox.IFlexContainerInvoker, Bindings.Android")]
		void RemoveAllViews();

		[Register ("removeViewAt", "(I)V", "GetRemoveViewAt_IHandler:Google.Android.Flexbox.IFlexContainerInvoker, Bindings.Android")]
		void RemoveViewAt(int index);

		/// <summary>
		/// In (ILandroid/view/View;)V the position comes first and the view second, the reverse of
		/// AddView(view, index).
		/// </summary>
		[Register ("updateViewCache", "(ILandroid/view/View;)V", "GetUpdateViewCache_ILandroid_view_View_Handler:Google.Android.Flexbox.IFlexContainerInvoker, Bindings.Android")]
		void UpdateViewCache(int position, global::Android.Views.View view);
	}
}
