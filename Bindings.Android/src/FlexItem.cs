/*
 * Exposes default and limit values for flex items as C# constants, each mapped by Register to its
 * Java field and marked obsolete in favour of IFlexItem. Because they are const, callers compile
 * the values into their own code, so a change here reaches them only when they rebuild.
 * FlexGrowDefault and FlexShrinkNotSet are both 0, so a value of 0 matches either one, while
 * MaxSize, 16777215, equals 2^24 − 1.
 */
using System;
using Java.Interop;
namespace Google.Android.Flexbox {
	/// <summary>
	/// As with FlexDirection, DoNotGenerateAcw=true means no Java wrapper is produced, and the
	/// abstract class only binds to the named Java type.
	/// </summary>
	[global::Android.Runtime.Register ("com/google/android/flexbox/FlexItem", DoNotGenerateAcw=true)]
	[global::System.Obsolete ("Use the 'Google.Android.Flexbox.IFlexItem' type. This class will be removed in a future release.")]
	public abstract class FlexItem : global::Java.Lang.Object {
		
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.android.flexbox']/class[@name='FlexItem']/field[@name='FLEX_BASIS_PERCENT_DEFAULT']"
		[global::Android.Runtime.Register ("FLEX_BASIS_PERCENT_DEFAULT")]
		[global::System.Obsolete ("Use 'Google.Android.Flexbox.IFlexItem.FlexBasisPercentDefault'. This class will be removed in a future release.")]
		public const float FlexBasisPercentDefault = (float) -1;
		
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.android.flexbox']/class[@name='FlexItem']/field[@name='FLEX_GROW_DEFAULT']"
		[global::Android.Runtime.Register ("FLEX_GROW_DEFAULT")]
		[global::System.Obsolete ("Use 'Google.Android.Flexbox.IFlexItem.FlexGrowDefault'. This class will be removed in a future release.")]
		public const float FlexGrowDefault = (float) 0;
		
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.android.flexbox']/class[@name='FlexItem']/field[@name='FLEX_SHRINK_DEFAULT']"
		[global::Android.Runtime.Register ("FLEX_SHRINK_DEFAULT")]
		[global::System.Obsolete ("Use 'Google.Android.Flexbox.IFlexItem.FlexShrinkDefault'. This class will be removed in a future release.")]
		public const float FlexShrinkDefault = (float) 1;
		
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.android.flexbox']/class[@name='FlexItem']/field[@name='FLEX_SHRINK_NOT_SET']"
		[global::Android.Runtime.Register ("FLEX_SHRINK_NOT_SET")]
		[global::System.Obsolete ("Use 'Google.Android.Flexbox.IFlexItem.FlexShrinkNotSet'. This class will be removed in a future release.")]
		public const float FlexShrinkNotSet = (float) 0;
		
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.android.flexbox']/class[@name='FlexItem']/field[@name='MAX_SIZE']"
		[global::Android.Runtime.Register ("MAX_SIZE")]
		[global::System.Obsolete ("Use 'Google.Android.Flexbox.IFlexItem.MaxSize'. This class will be removed in a future release.")]
		public const int MaxSize = (int) 16777215;
		
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.android.flexbox']/class[@name='FlexItem']/field[@name='ORDER_DEFAULT']"
		[global::Android.Runtime.Register ("ORDER_DEFAULT")]
		[global::System.Obsolete ("Use 'Google.Android.Flexbox.IFlexItem.OrderDefault'. This class will be removed in a future release.")]
		public const int OrderDefault = (int) 1;

		/// <summary>
		/// Because this constructor is internal on an abstract class, the type cannot be created or
		/// subclassed outside its own assembly, so only its constants are usable.
		/// </summary>
		internal FlexItem ()
		{
		}
	}
}
