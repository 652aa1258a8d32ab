namespace Com.Google.Android.Play.Core.Tasks {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.google.android.play.core.tasks']/interface[@name='OnFailureListener']"
	[global::Android.Runtime.Register ("com/google/android/play/core/tasks/OnFailureListener", "", "Com.Google.Android.Play.Core.Tasks.IOnFailureListenerInvoker")]
	public interface IOnFailureListener : global::Android.Runtime.IJavaObject {


		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.play.core.tasks']/interface[@name='OnFailureListener']/method[@name='onFailure' and count(parameter)=1 and parameter[1][@type='java.lang.Exception']]"
		[global::Android.Runtime.Register ("onFailure", "(Ljava/lang/Exception;)V", "GetOnFailure_Ljava_lang_Exception_Handler:Com.Google.Android.Play.Core.Tasks.IOnFailureListenerInvoker, PlayCore.Android")]
		void OnFailure (global::Java.Lang.Exception p0);

	}
}
