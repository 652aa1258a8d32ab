/*
 * Holds the four flex direction codes as integer constants. Each constant is tied by its Register
 * attribute to the Java field of the same name, and the class itself is marked obsolete in favour
 * of IFlexDirection. The constants are read straight off the type, so no instance is ever needed.
 */
using System;
using Java.Interop;
namespace Google.Android.Flexbox {
	/// <summary>
	/// DoNotGenerateAcw=true keeps the Android build from emitting a Java callable wrapper for this
	/// type, and the Register string names the Java class that it binds to.
	/// </summary>
	[global::Android.Runtime.Register ("com/google/android/flexbox/FlexDirection", DoNotGenerateAcw=true)]
	[global::System.Obsolete ("Use the 'Google.Android.Flexbox.IFlexDirection' type. This class will be removed in a future release.")]
	public abstract class FlexDirection : global::Java.Lang.Object {
		
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.android.flexbox']/class[@name='FlexDirection']/field[@name='COLUMN']"
		[global::Android.Runtime.Register ("COLUMN")]
		[global::System.Obsolete ("Use 'Google.Android.Flexbox.IFlexDirection.Column'. This class will be removed in a future release.")]
		public const int Column = (int) 2;
		
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.android.flexbox']/class[@name='FlexDirection']/field[@name='COLUMN_REVERSE']"
		[global::Android.Runtime.Register ("COLUMN_REVERSE")]
		[global::System.Obsolete ("Use 'Google.Android.Flexbox.IFlexDirection.ColumnReverse'. This class will be removed in a future release.")]
		public const int ColumnReverse = (int) 3;
		
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.android.flexbox']/class[@name='FlexDirection']/field[@name='ROW']"
		[global::Android.Runtime.Register ("ROW")]
		[global::System.Obsolete ("Use 'Google.Android.Flexbox.IFlexDirection.Row'. This class will be removed in a future release.")]
		public const int Row = (int) 0;
		
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.android.flexbox']/class[@name='FlexDirection']/field[@name='ROW_REVERSE']"
		[global::Android.Runtime.Register ("ROW_REVERSE")]
		[global::System.Obsolete ("Use 'Google.Android.Flexbox.IFlexDirection.RowReverse'. This class will be removed in a future release.")]
		public const int RowReverse = (int) 1;

		/// <summary>
		/// Because this constructor is internal and the class is abstract, no code outside the
		/// assembly can create or derive from the type.
		/// </summary>
		internal FlexDirection ()
		{
		}
	}
}
