namespace Com.Google.Android.Play.Core.Common
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.google.android.play.core.common']/interface[@name='IntentSenderForResultStarter']"
	[global::Android.Runtime.Register ("com/google/android/play/core/common/IntentSenderForResultStarter", "", "Com.Google.Android.Play.Core.Common.IIntentSenderForResultStarterInvoker")]
	public interface IIntentSenderForResultStarter : global::Android.Runtime.IJavaObject {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.play.core.common']/interface[@name='IntentSenderForResultStarter']/method[@name='startIntentSenderForResult' and count(parameter)=7 and parameter[1][@type='android.content.IntentSender'] and parameter[2][@type='int'] and parameter[3][@type='android.content.Intent'] and parameter[4][@type='int'] and parameter[5][@type='int'] and parameter[6][@type='int'] and parameter[7][@type='android.os.Bundle']]"
		[global::Android.Runtime.Register ("startIntentSenderForResult", "(Landroid/content/IntentSender;ILandroid/content/Intent;IIILandroid/os/Bundle;)V", "GetStartIntentSenderForResult_Landroid_content_IntentSender_ILandroid_content_Intent_IIILandroid_os_Bundle_Handler:Com.Google.Android.Play.Core.Common.IIntentSenderForResultStarterInvoker, PlayCore.Android")]
		void StartIntentSenderForResult (global::Android.Content.IntentSender p0, int p1, global::Android.Content.Intent? p2, int p3, int p4, int p5, global::Android.OS.Bundle? p6);

	}
}
