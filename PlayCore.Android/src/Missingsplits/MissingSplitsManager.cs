/*
 * Binds a Java interface to a managed one with two members, each mapped by its Register attribute
 * to a Java method name and to the signature "()Z", which takes no arguments and returns a Java
 * boolean. The third Register argument names a handler on IMissingSplitsManagerInvoker that the
 * runtime uses when Java calls into a managed implementation.
 */
namespace Com.Google.Android.Play.Core.Missingsplits {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.google.android.play.core.missingsplits']/interface[@name='MissingSplitsManager']"
	[global::Android.Runtime.Register ("com/google/android/play/core/missingsplits/MissingSplitsManager", "", "Com.Google.Android.Play.Core.Missingsplits.IMissingSplitsManagerInvoker")]
	public interface IMissingSplitsManager : global::Android.Runtime.IJavaObject {

		/// <summary>
		/// The getter alone carries the Register attribute because the Java getter
		/// isMissingRequiredSplits is surfaced as a read-only property, so implementers supply only
		/// get and callers cannot assign it.
		/// </summary>
		bool IsMissingRequiredSplits {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.play.core.missingsplits']/interface[@name='MissingSplitsManager']/method[@name='isMissingRequiredSplits' and count(parameter)=0]"
			[global::Android.Runtime.Register ("isMissingRequiredSplits", "()Z", "GetIsMissingRequiredSplitsHandler:Com.Google.Android.Play.Core.Missingsplits.IMissingSplitsManagerInvoker, PlayCore.Android")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.play.core.missingsplits']/interface[@name='MissingSplitsManager']/method[@name='disableAppIfMissingRequiredSplits' and count(parameter)=0]"
		[global::Android.Runtime.Register ("disableAppIfMissingRequiredSplits", "()Z", "GetDisableAppIfMissingRequiredSplitsHandler:Com.Google.Android.Play.Core.Missingsplits.IMissingSplitsManagerInvoker, PlayCore.Android")]
		bool DisableAppIfMissingRequiredSplits ();

	}
}
