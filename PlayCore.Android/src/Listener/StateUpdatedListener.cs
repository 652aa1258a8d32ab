#pragma warning disable 1591

namespace Com.Google.Android.Play.Core.Listener {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.google.android.play.core.listener']/interface[@name='StateUpdatedListener']"
	[global::Android.Runtime.Register ("com/google/android/play/core/listener/StateUpdatedListener", "", "Com.Google.Android.Play.Core.Listener.IStateUpdatedListenerInvoker")]
	[global::Java.Interop.JavaTypeParameters (new string [] {"StateT"})]
	public interface IStateUpdatedListener : global::Android.Runtime.IJavaObject {


		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.play.core.listener']/interface[@name='StateUpdatedListener']/method[@name='onStateUpdate' and count(parameter)=1 and parameter[1][@type='java.lang.Object']]"
		[global::Android.Runtime.Register ("onStateUpdate", "(Ljava/lang/Object;)V", "GetOnStateUpdate_Ljava_lang_Object_Handler:Com.Google.Android.Play.Core.Listener.IStateUpdatedListenerInvoker, PlayCore.Android")]
		void OnStateUpdate (global::Java.Lang.Object p0);

	}
}
