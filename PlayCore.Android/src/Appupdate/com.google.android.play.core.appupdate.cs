/*
 * Exposes the Java interface com/google/android/play/core/appupdate/AppUpdateManager to C# as
 * IAppUpdateManager, so that a Java object can be called like a .NET interface. The type-level
 * Register names IAppUpdateManagerInvoker as the wrapper the runtime builds for a Java instance
 * that has no managed peer. Each member's Register gives its Java name, its JNI signature and a
 * handler in that invoker. The four StartUpdateFlowForResult overloads share one Java name and
 * differ only by signature. Their arguments are either (info, host, AppUpdateOptions, int) or
 * (info, int, host, int), where host is an Activity or an IIntentSenderForResultStarter, and each
 * returns Java boolean (Z) as bool.
 */
using System;
using Android.Runtime;
using Com.Google.Android.Play.Core.Install;
using Com.Google.Android.Play.Core.Tasks;
using Java.Lang;

namespace Com.Google.Android.Play.Core.Appupdate {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.google.android.play.core.appupdate']/interface[@name='AppUpdateManager']"
	[global::Android.Runtime.Register ("com/google/android/play/core/appupdate/AppUpdateManager", "", "Com.Google.Android.Play.Core.Appupdate.IAppUpdateManagerInvoker")]
	public interface IAppUpdateManager : global::Android.Runtime.IJavaObject, System.IDisposable, global::Java.Interop.IJavaPeerable
	{

		/// <summary>
		/// Bound from the Java getter getAppUpdateInfo, which takes no parameters, so it appears as
		/// a read-only property and its Register sits on the get accessor. Its signature
		/// ()Lcom/google/android/play/core/tasks/Task; returns an untyped Task, as CompleteUpdate
		/// and StartUpdateFlow also do, so the value the task carries has no C# type here and must
		/// be cast after the task finishes. The connector string has the form "method:type,
		/// assembly", here naming GetGetAppUpdateInfoHandler on IAppUpdateManagerInvoker in
		/// assembly PlayCore.Android. Parameters below are named p0, p1 and so on, so in
		/// StartUpdateFlowForResult(info, 1, activity, 2) the two ints are told apart only by
		/// position.
		/// </summary>
		global::Com.Google.Android.Play.Core.Tasks.Task AppUpdateInfo {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.play.core.appupdate']/interface[@name='AppUpdateManager']/method[@name='getAppUpdateInfo' and count(parameter)=0]"
			[Register ("getAppUpdateInfo", "()Lcom/google/android/play/core/tasks/Task;", "GetGetAppUpdateInfoHandler:Com.Google.Android.Play.Core.Appupdate.IAppUpdateManagerInvoker, PlayCore.Android")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.play.core.appupdate']/interface[@name='AppUpdateManager']/method[@name='completeUpdate' and count(parameter)=0]"
		[Register ("completeUpdate", "()Lcom/google/android/play/core/tasks/Task;", "GetCompleteUpdateHandler:Com.Google.Android.Play.Core.Appupdate.IAppUpdateManagerInvoker, PlayCore.Android")]
		global::Com.Google.Android.Play.Core.Tasks.Task CompleteUpdate ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.play.core.appupdate']/interface[@name='AppUpdateManager']/method[@name='registerListener' and count(parameter)=1 and parameter[1][@type='com.google.android.play.core.install.InstallStateUpdatedListener']]"
		[Register ("registerListener", "(Lcom/google/android/play/core/install/InstallStateUpdatedListener;)V", "GetRegisterListener_Lcom_google_android_play_core_install_InstallStateUpdatedListener_Handler:Com.Google.Android.Play.Core.Appupdate.IAppUpdateManagerInvoker, PlayCore.Android")]
		void RegisterListener(global::Com.Google.Android.Play.Core.Install.IInstallStateUpdatedListener p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.play.core.appupdate']/interface[@name='AppUpdateManager']/method[@name='startUpdateFlow' and count(parameter)=3 and parameter[1][@type='com.google.android.play.core.appupdate.AppUpdateInfo'] and parameter[2][@type='android.app.Activity'] and parameter[3][@type='com.google.android.play.core.appupdate.AppUpdateOptions']]"
		[Register ("startUpdateFlow", "(Lcom/google/android/play/core/appupdate/AppUpdateInfo;Landroid/app/Activity;Lcom/google/android/play/core/appupdate/AppUpdateOptions;)Lcom/google/android/play/core/tasks/Task;", "GetStartUpdateFlow_Lcom_google_android_play_core_appupdate_AppUpdateInfo_Landroid_app_Activity_Lcom_google_android_play_core_appupdate_AppUpdateOptions_Handler:Com.Google.Android.Play.Core.Appupdate.IAppUpdateManagerInvoker, PlayCore.Android")]
		global::Com.Google.Android.Play.Core.Tasks.Task StartUpdateFlow(global::Com.Google.Android.Play.Core.Appupdate.AppUpdateInfo p0, global::Android.App.Activity p1, global::Com.Google.Android.Play.Core.Appupdate.AppUpdateOptions p2);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.play.core.appupdate']/interface[@name='AppUpdateManager']/method[@name='startUpdateFlowForResult' and count(parameter)=4 and parameter[1][@type='com.google.android.play.core.appupdate.AppUpdateInfo'] and parameter[2][@type='android.app.Activity'] and parameter[3][@type='com.google.android.play.core.appupdate.AppUpdateOptions'] and parameter[4][@type='int']]"
		[Register ("startUpdateFlowForResult", "(Lcom/google/android/play/core/appupdate/AppUpdateInfo;Landroid/app/Activity;Lcom/google/android/play/core/appupdate/AppUpdateOptions;I)Z", "GetStartUpdateFlowForResult_Lcom_google_android_play_core_appupdate_AppUpdateInfo_Landroid_app_Activity_Lcom_google_android_play_core_appupdate_AppUpdateOptions_IHandler:Com.Google.Android.Play.Core.Appupdate.IAppUpdateManagerInvoker, PlayCore.Android")]
		bool StartUpdateFlowForResult(global::Com.Google.Android.Play.Core.Appupdate.AppUpdateInfo p0, global::Android.App.Activity p1, global::Com.Google.Android.Play.Core.Appupdate.AppUpdateOptions p2, int p3);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.play.core.appupdate']/interface[@name='AppUpdateManager']/method[@name='startUpdateFlowForResult' and count(parameter)=4 and parameter[1][@type='com.google.android.play.core.appupdate.AppUpdateInfo'] and parameter[2][@type='com.google.android.play.core.common.IntentSenderForResultStarter'] and parameter[3][@type='com.google.android.play.core.appupdate.AppUpdateOptions'] and parameter[4][@type='int']]"
		[Register ("startUpdateFlowForResult", "(Lcom/google/android/play/core/appupdate/AppUpdateInfo;Lcom/google/android/play/core/common/IntentSenderForResultStarter;Lcom/google/android/play/core/appupdate/AppUpdateOptions;I)Z", "GetStartUpdateFlowForResult_Lcom_google_android_play_core_appupdate_AppUpdateInfo_Lcom_google_android_play_core_common_IntentSenderForResultStarter_Lcom_google_android_play_core_appupdate_AppUpdateOptions_IHandler:Com.Google.Android.Play.Core.Appupdate.IAppUpdateManagerInvoker, PlayCore.Android")]
		bool StartUpdateFlowForResult(global::Com.Google.Android.Play.Core.Appupdate.AppUpdateInfo p0, global::Com.Google.Android.Play.Core.Common.IIntentSenderForResultStarter p1, global::Com.Google.Android.Play.Core.Appupdate.AppUpdateOptions p2, int p3);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.play.core.appupdate']/interface[@name='AppUpdateManager']/method[@name='startUpdateFlowForResult' and count(parameter)=4 and parameter[1][@type='com.google.android.play.core.appupdate.AppUpdateInfo'] and parameter[2][@type='int'] and parameter[3][@type='android.app.Activity'] and parameter[4][@type='int']]"
		[Register ("startUpdateFlowForResult", "(Lcom/google/android/play/core/appupdate/AppUpdateInfo;ILandroid/app/Activity;I)Z", "GetStartUpdateFlowForResult_Lcom_google_android_play_core_appupdate_AppUpdateInfo_ILandroid_app_Activity_IHandler:Com.Google.Android.Play.Core.Appupdate.IAppUpdateManagerInvoker, PlayCore.Android")]
		bool StartUpdateFlowForResult(global::Com.Google.Android.Play.Core.Appupdate.AppUpdateInfo p0, int p1, global::Android.App.Activity p2, int p3);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.play.core.appupdate']/interface[@name='AppUpdateManager']/method[@name='startUpdateFlowForResult' and count(parameter)=4 and parameter[1][@type='com.google.android.play.core.appupdate.AppUpdateInfo'] and parameter[2][@type='int'] and parameter[3][@type='com.google.android.play.core.common.IntentSenderForResultStarter'] and parameter[4][@type='int']]"
		[Register ("startUpdateFlowForResult", "(Lcom/google/android/play/core/appupdate/AppUpdateInfo;ILcom/google/android/play/core/common/IntentSenderForResultStarter;I)Z", "GetStartUpdateFlowForResult_Lcom_google_android_play_core_appupdate_AppUpdateInfo_ILcom_google_android_play_core_common_IntentSenderForResultStarter_IHandler:Com.Google.Android.Play.Core.Appupdate.IAppUpdateManagerInvoker, PlayCore.Android")]
		bool StartUpdateFlowForResult(global::Com.Google.Android.Play.Core.Appupdate.AppUpdateInfo p0, int p1, global::Com.Google.Android.Play.Core.Common.IIntentSenderForResultStarter p2, int p3);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.play.core.appupdate']/interface[@name='AppUpdateManager']/method[@name='unregisterListener' and count(parameter)=1 and parameter[1][@type='com.google.android.play.core.install.InstallStateUpdatedListener']]"
		[Register ("unregisterListener", "(Lcom/google/android/play/core/install/InstallStateUpdatedListener;)V", "GetUnregisterListener_Lcom_google_android_play_core_install_InstallStateUpdatedListener_Handler:Com.Google.Android.Play.Core.Appupdate.IAppUpdateManagerInvoker, PlayCore.Android")]
		void UnregisterListener(global::Com.Google.Android.Play.Core.Install.IInstallStateUpdatedListener p0);

	}
}
