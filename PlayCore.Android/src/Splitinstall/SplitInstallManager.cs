/*
 * Surfaces a Java interface to managed code, with each member's Register attribute giving the Java
 * method name, its JNI signature, and a handler on ISplitInstallManagerInvoker through which Java
 * calls reach a managed implementation. Three parameterless Java getters become read-only
 * properties, while operations that take arguments stay methods, and most of them return the
 * binding's Tasks.Task rather than a direct value. RegisterListener and UnregisterListener take
 * the same listener type, so removal is expected to pass the object that was registered. The two
 * StartConfirmationDialogForResult overloads differ only in their second parameter, an Activity or
 * an IIntentSenderForResultStarter, and both return a Java boolean.
 */
namespace Com.Google.Android.Play.Core.Splitinstall {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.google.android.play.core.splitinstall']/interface[@name='SplitInstallManager']"
	[global::Android.Runtime.Register ("com/google/android/play/core/splitinstall/SplitInstallManager", "", "Com.Google.Android.Play.Core.Splitinstall.ISplitInstallManagerInvoker")]
	public interface ISplitInstallManager : global::Android.Runtime.IJavaObject {

		/// <summary>
		/// The Java getter returns java.util.Set, shown in the signature "()Ljava/util/Set;", and
		/// the binding exposes it as ICollection&lt;string&gt;, so entries carry Java Set semantics
		/// with no duplicates. Languages come back here as plain strings, while
		/// DeferredLanguageInstall and DeferredLanguageUninstall take lists of Java.Util.Locale, so
		/// a caller that feeds this collection back into those methods has to turn each string into
		/// a Locale first. Adding to or removing from the returned collection does not appear as
		/// any call in this interface.
		/// </summary>
		global::System.Collections.Generic.ICollection<string> InstalledLanguages {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.play.core.splitinstall']/interface[@name='SplitInstallManager']/method[@name='getInstalledLanguages' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getInstalledLanguages", "()Ljava/util/Set;", "GetGetInstalledLanguagesHandler:Com.Google.Android.Play.Core.Splitinstall.ISplitInstallManagerInvoker, PlayCore.Android")]
			get;
		}

		/// <summary>
		/// JNI signatures erase generic types, so this getter and InstalledLanguages share the
		/// identical signature "()Ljava/util/Set;" and only the declared ICollection&lt;string&gt;
		/// tells the element type apart. The module names it yields are strings, the same element
		/// type that DeferredInstall and DeferredUninstall accept in their IList&lt;string&gt;
		/// parameters, which the Java side receives as an untyped java.util.List. Those two methods
		/// and StartInstall are the calls in this interface whose arguments name modules, so this
		/// collection is the place to read which modules are already present.
		/// </summary>
		global::System.Collections.Generic.ICollection<string> InstalledModules {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.play.core.splitinstall']/interface[@name='SplitInstallManager']/method[@name='getInstalledModules' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getInstalledModules", "()Ljava/util/Set;", "GetGetInstalledModulesHandler:Com.Google.Android.Play.Core.Splitinstall.ISplitInstallManagerInvoker, PlayCore.Android")]
			get;
		}

		/// <summary>
		/// Although it is a property, reading it yields a Task rather than the states themselves,
		/// so the data is only available once that Task has a result, and code that treats the
		/// value as a list will not compile against it. The Java getter getSessionStates takes no
		/// arguments, which is why it became a property, whereas getSessionState takes an int and
		/// therefore remains the method GetSessionState. Both return the same Tasks.Task type, so
		/// the signature alone does not show whether the eventual result is one state or many.
		/// </summary>
		global::Com.Google.Android.Play.Core.Tasks.Task SessionStates {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.play.core.splitinstall']/interface[@name='SplitInstallManager']/method[@name='getSessionStates' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getSessionStates", "()Lcom/google/android/play/core/tasks/Task;", "GetGetSessionStatesHandler:Com.Google.Android.Play.Core.Splitinstall.ISplitInstallManagerInvoker, PlayCore.Android")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.play.core.splitinstall']/interface[@name='SplitInstallManager']/method[@name='cancelInstall' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("cancelInstall", "(I)Lcom/google/android/play/core/tasks/Task;", "GetCancelInstall_IHandler:Com.Google.Android.Play.Core.Splitinstall.ISplitInstallManagerInvoker, PlayCore.Android")]
		global::Com.Google.Android.Play.Core.Tasks.Task CancelInstall (int p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.play.core.splitinstall']/interface[@name='SplitInstallManager']/method[@name='deferredInstall' and count(parameter)=1 and parameter[1][@type='java.util.List']]"
		[global::Android.Runtime.Register ("deferredInstall", "(Ljava/util/List;)Lcom/google/android/play/core/tasks/Task;", "GetDeferredInstall_Ljava_util_List_Handler:Com.Google.Android.Play.Core.Splitinstall.ISplitInstallManagerInvoker, PlayCore.Android")]
		global::Com.Google.Android.Play.Core.Tasks.Task DeferredInstall (global::System.Collections.Generic.IList<string> p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.play.core.splitinstall']/interface[@name='SplitInstallManager']/method[@name='deferredLanguageInstall' and count(parameter)=1 and parameter[1][@type='java.util.List&lt;java.util.Locale&gt;']]"
		[global::Android.Runtime.Register ("deferredLanguageInstall", "(Ljava/util/List;)Lcom/google/android/play/core/tasks/Task;", "GetDeferredLanguageInstall_Ljava_util_List_Handler:Com.Google.Android.Play.Core.Splitinstall.ISplitInstallManagerInvoker, PlayCore.Android")]
		global::Com.Google.Android.Play.Core.Tasks.Task DeferredLanguageInstall (global::System.Collections.Generic.IList<global::Java.Util.Locale> p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.play.core.splitinstall']/interface[@name='SplitInstallManager']/method[@name='deferredLanguageUninstall' and count(parameter)=1 and parameter[1][@type='java.util.List&lt;java.util.Locale&gt;']]"
		[global::Android.Runtime.Register ("deferredLanguageUninstall", "(Ljava/util/List;)Lcom/google/android/play/core/tasks/Task;", "GetDeferredLanguageUninstall_Ljava_util_List_Handler:Com.Google.Android.Play.Core.Splitinstall.ISplitInstallManagerInvoker, PlayCore.Android")]
		global::Com.Google.Android.Play.Core.Tasks.Task DeferredLanguageUninstall (global::System.Collections.Generic.IList<global::Java.Util.Locale> p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.play.core.splitinstall']/interface[@name='SplitInstallManager']/method[@name='deferredUninstall' and count(parameter)=1 and parameter[1][@type='java.util.List']]"
		[global::Android.Runtime.Register ("deferredUninstall", "(Ljava/util/List;)Lcom/google/android/play/core/tasks/Task;", "GetDeferredUninstall_Ljava_util_List_Handler:Com.Google.Android.Play.Core.Splitinstall.ISplitInstallManagerInvoker, PlayCore.Android")]
		global::Com.Google.Android.Play.Core.Tasks.Task DeferredUninstall (global::System.Collections.Generic.IList<string> p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.play.core.splitinstall']/interface[@name='SplitInstallManager']/method[@name='getSessionState' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("getSessionState", "(I)Lcom/google/android/play/core/tasks/Task;", "GetGetSessionState_IHandler:Com.Google.Android.Play.Core.Splitinstall.ISplitInstallManagerInvoker, PlayCore.Android")]
		global::Com.Google.Android.Play.Core.Tasks.Task GetSessionState (int p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.play.core.splitinstall']/interface[@name='SplitInstallManager']/method[@name='registerListener' and count(parameter)=1 and parameter[1][@type='com.google.android.play.core.splitinstall.SplitInstallStateUpdatedListener']]"
		[global::Android.Runtime.Register ("registerListener", "(Lcom/google/android/play/core/splitinstall/SplitInstallStateUpdatedListener;)V", "GetRegisterListener_Lcom_google_android_play_core_splitinstall_SplitInstallStateUpdatedListener_Handler:Com.Google.Android.Play.Core.Splitinstall.ISplitInstallManagerInvoker, PlayCore.Android")]
		void RegisterListener (global::Com.Google.Android.Play.Core.Splitinstall.ISplitInstallStateUpdatedListener p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.play.core.splitinstall']/interface[@name='SplitInstallManager']/method[@name='startConfirmationDialogForResult' and count(parameter)=3 and parameter[1][@type='com.google.android.play.core.splitinstall.SplitInstallSessionState'] and parameter[2][@type='android.app.Activity'] and parameter[3][@type='int']]"
		[global::Android.Runtime.Register ("startConfirmationDialogForResult", "(Lcom/google/android/play/core/splitinstall/SplitInstallSessionState;Landroid/app/Activity;I)Z", "GetStartConfirmationDialogForResult_Lcom_google_android_play_core_splitinstall_SplitInstallSessionState_Landroid_app_Activity_IHandler:Com.Google.Android.Play.Core.Splitinstall.ISplitInstallManagerInvoker, PlayCore.Android")]
		bool StartConfirmationDialogForResult (global::Com.Google.Android.Play.Core.Splitinstall.SplitInstallSessionState p0, global::Android.App.Activity p1, int p2);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.play.core.splitinstall']/interface[@name='SplitInstallManager']/method[@name='startConfirmationDialogForResult' and count(parameter)=3 and parameter[1][@type='com.google.android.play.core.splitinstall.SplitInstallSessionState'] and parameter[2][@type='com.google.android.play.core.common.IntentSenderForResultStarter'] and parameter[3][@type='int']]"
		[global::Android.Runtime.Register ("startConfirmationDialogForResult", "(Lcom/google/android/play/core/splitinstall/SplitInstallSessionState;Lcom/google/android/play/core/common/IntentSenderForResultStarter;I)Z", "GetStartConfirmationDialogForResult_Lcom_google_android_play_core_splitinstall_SplitInstallSessionState_Lcom_google_android_play_core_common_IntentSenderForResultStarter_IHandler:Com.Google.Android.Play.Core.Splitinstall.ISplitInstallManagerInvoker, PlayCore.Android")]
		bool StartConfirmationDialogForResult (global::Com.Google.Android.Play.Core.Splitinstall.SplitInstallSessionState p0, global::Com.Google.Android.Play.Core.Common.IIntentSenderForResultStarter p1, int p2);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.play.core.splitinstall']/interface[@name='SplitInstallManager']/method[@name='startInstall' and count(parameter)=1 and parameter[1][@type='com.google.android.play.core.splitinstall.SplitInstallRequest']]"
		[global::Android.Runtime.Register ("startInstall", "(Lcom/google/android/play/core/splitinstall/SplitInstallRequest;)Lcom/google/android/play/core/tasks/Task;", "GetStartInstall_Lcom_google_android_play_core_splitinstall_SplitInstallRequest_Handler:Com.Google.Android.Play.Core.Splitinstall.ISplitInstallManagerInvoker, PlayCore.Android")]
		global::Com.Google.Android.Play.Core.Tasks.Task StartInstall (global::Com.Google.Android.Play.Core.Splitinstall.SplitInstallRequest p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.play.core.splitinstall']/interface[@name='SplitInstallManager']/method[@name='unregisterListener' and count(parameter)=1 and parameter[1][@type='com.google.android.play.core.splitinstall.SplitInstallStateUpdatedListener']]"
		[global::Android.Runtime.Register ("unregisterListener", "(Lcom/google/android/play/core/splitinstall/SplitInstallStateUpdatedListener;)V", "GetUnregisterListener_Lcom_google_android_play_core_splitinstall_SplitInstallStateUpdatedListener_Handler:Com.Google.Android.Play.Core.Splitinstall.ISplitInstallManagerInvoker, PlayCore.Android")]
		void UnregisterListener (global::Com.Google.Android.Play.Core.Splitinstall.ISplitInstallStateUpdatedListener p0);

	}
}
