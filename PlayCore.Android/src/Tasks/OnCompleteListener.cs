namespace Com.Google.Android.Play.Core.Tasks {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.google.android.play.core.tasks']/interface[@name='OnCompleteListener']"
	[global::Android.Runtime.Register ("com/google/android/play/core/tasks/OnCompleteListener", "", "Com.Google.Android.Play.Core.Tasks.IOnCompleteListenerInvoker")]
	[global::Java.Interop.JavaTypeParameters (new string [] {"ResultT"})]
	public interface IOnCompleteListener : global::Android.Runtime.IJavaObject {


		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.play.core.tasks']/interface[@name='OnCompleteListener']/method[@name='onComplete' and count(parameter)=1 and parameter[1][@type='com.google.android.play.core.tasks.Task']]"
		[global::Android.Runtime.Register ("onComplete", "(Lcom/google/android/play/core/tasks/Task;)V", "GetOnComplete_Lcom_google_android_play_core_tasks_Task_Handler:Com.Google.Android.Play.Core.Tasks.IOnCompleteListenerInvoker, PlayCore.Android")]
		void OnComplete (global::Com.Google.Android.Play.Core.Tasks.Task p0);

	}
}
