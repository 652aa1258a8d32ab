namespace Com.Google.Android.Play.Core.Tasks {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.google.android.play.core.tasks']/interface[@name='OnSuccessListener']"
	[global::Android.Runtime.Register ("com/google/android/play/core/tasks/OnSuccessListener", "", "Com.Google.Android.Play.Core.Tasks.IOnSuccessListenerInvoker")]
	[global::Java.Interop.JavaTypeParameters (new string [] {"ResultT"})]
	public interface IOnSuccessListener : global::Android.Runtime.IJavaObject {


		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.play.core.tasks']/interface[@name='OnSuccessListener']/method[@name='onSuccess' and count(parameter)=1 and parameter[1][@type='java.lang.Object']]"
		[global::Android.Runtime.Register ("onSuccess", "(Ljava/lang/Object;)V", "GetOnSuccess_Ljava_lang_Object_Handler:Com.Google.Android.Play.Core.Tasks.IOnSuccessListenerInvoker, PlayCore.Android")]
		void OnSuccess (global::Java.Lang.Object p0);

	}
}
