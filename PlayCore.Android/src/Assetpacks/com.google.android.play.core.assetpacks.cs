/*
 * Exposes the Java interface com/google/android/play/core/assetpacks/AssetPackManager to C# as
 * IAssetPackManager, with IAssetPackManagerInvoker named as the wrapper for Java instances that
 * lack a managed peer. Packs are addressed by string: GetPackLocation and RemovePack take one
 * string and GetAssetLocation takes two. Cancel, Fetch and GetPackStates take an IList<string>
 * that crosses to Java as java.util.List. Fetch, GetPackStates, RemovePack and
 * ShowCellularDataConfirmation return an untyped Task, while Cancel returns AssetPackStates itself
 * and the two location getters return their objects directly. RegisterListener and
 * UnregisterListener each take one IAssetPackStateUpdateListener, and ClearListeners takes no
 * argument.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Com.Google.Android.Play.Core.Install;
using Com.Google.Android.Play.Core.Tasks;
using Java.Lang;

namespace Com.Google.Android.Play.Core.Assetpacks {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.google.android.play.core.assetpacks']/interface[@name='AssetPackManager']"
	[global::Android.Runtime.Register ("com/google/android/play/core/assetpacks/AssetPackManager", "", "Com.Google.Android.Play.Core.Assetpacks.IAssetPackManagerInvoker")]
	public interface IAssetPackManager : global::Android.Runtime.IJavaObject, System.IDisposable, global::Java.Interop.IJavaPeerable
	{

		/// <summary>
		/// Bound from the Java getter getPackLocations, whose JNI signature ()Ljava/util/Map;
		/// carries no key or value types. The string keys and AssetPackLocation values are stated
		/// only by this C# declaration, so the typed IDictionary view rests on the binding and not
		/// on anything the Java side declares. GetPackLocation returns the same AssetPackLocation
		/// type for a single name passed as a string. Like every member here, the Register sits on
		/// the accessor, and its connector names GetGetPackLocationsHandler on
		/// IAssetPackManagerInvoker in assembly PlayCore.Android.
		/// </summary>
		global::System.Collections.Generic.IDictionary<string, global::Com.Google.Android.Play.Core.Assetpacks.AssetPackLocation> PackLocations {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.play.core.assetpacks']/interface[@name='AssetPackManager']/method[@name='getPackLocations' and count(parameter)=0]"
			[Register ("getPackLocations", "()Ljava/util/Map;", "GetGetPackLocationsHandler:Com.Google.Android.Play.Core.Assetpacks.IAssetPackManagerInvoker, PlayCore.Android")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.play.core.assetpacks']/interface[@name='AssetPackManager']/method[@name='cancel' and count(parameter)=1 and parameter[1][@type='java.util.List&lt;java.lang.String&gt;']]"
		[Register ("cancel", "(Ljava/util/List;)Lcom/google/android/play/core/assetpacks/AssetPackStates;", "GetCancel_Ljava_util_List_Handler:Com.Google.Android.Play.Core.Assetpacks.IAssetPackManagerInvoker, PlayCore.Android")]
		global::Com.Google.Android.Play.Core.Assetpacks.AssetPackStates Cancel(global::System.Collections.Generic.IList<string> p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.play.core.assetpacks']/interface[@name='AssetPackManager']/method[@name='clearListeners' and count(parameter)=0]"
		[Register ("clearListeners", "()V", "GetClearListenersHandler:Com.Google.Android.Play.Core.Assetpacks.IAssetPackManagerInvoker, PlayCore.Android")]
		void ClearListeners();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.play.core.assetpacks']/interface[@name='AssetPackManager']/method[@name='fetch' and count(parameter)=1 and parameter[1][@type='java.util.List&lt;java.lang.String&gt;']]"
		[Register ("fetch", "(Ljava/util/List;)Lcom/google/android/play/core/tasks/Task;", "GetFetch_Ljava_util_List_Handler:Com.Google.Android.Play.Core.Assetpacks.IAssetPackManagerInvoker, PlayCore.Android")]
		global::Com.Google.Android.Play.Core.Tasks.Task Fetch(global::System.Collections.Generic.IList<string> p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.play.core.assetpacks']/interface[@name='AssetPackManager']/method[@name='getAssetLocation' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("getAssetLocation", "(Ljava/lang/String;Ljava/lang/String;)Lcom/google/android/play/core/assetpacks/AssetLocation;", "GetGetAssetLocation_Ljava_lang_String_Ljava_lang_String_Handler:Com.Google.Android.Play.Core.Assetpacks.IAssetPackManagerInvoker, PlayCore.Android")]
		global::Com.Google.Android.Play.Core.Assetpacks.AssetLocation GetAssetLocation(string p0, string p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.play.core.assetpacks']/interface[@name='AssetPackManager']/method[@name='getPackLocation' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("getPackLocation", "(Ljava/lang/String;)Lcom/google/android/play/core/assetpacks/AssetPackLocation;", "GetGetPackLocation_Ljava_lang_String_Handler:Com.Google.Android.Play.Core.Assetpacks.IAssetPackManagerInvoker, PlayCore.Android")]
		global::Com.Google.Android.Play.Core.Assetpacks.AssetPackLocation GetPackLocation(string p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.play.core.assetpacks']/interface[@name='AssetPackManager']/method[@name='getPackStates' and count(parameter)=1 and parameter[1][@type='java.util.List&lt;java.lang.String&gt;']]"
		[Register ("getPackStates", "(Ljava/util/List;)Lcom/google/android/play/core/tasks/Task;", "GetGetPackStates_Ljava_util_List_Handler:Com.Google.Android.Play.Core.Assetpacks.IAssetPackManagerInvoker, PlayCore.Android")]
		global::Com.Google.Android.Play.Core.Tasks.Task GetPackStates(global::System.Collections.Generic.IList<string> p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.play.core.assetpacks']/interface[@name='AssetPackManager']/method[@name='registerListener' and count(parameter)=1 and parameter[1][@type='com.google.android.play.core.assetpacks.AssetPackStateUpdateListener']]"
		[Register ("registerListener", "(Lcom/google/android/play/core/assetpacks/AssetPackStateUpdateListener;)V", "GetRegisterListener_Lcom_google_android_play_core_assetpacks_AssetPackStateUpdateListener_Handler:Com.Google.Android.Play.Core.Assetpacks.IAssetPackManagerInvoker, PlayCore.Android")]
		void RegisterListener(global::Com.Google.Android.Play.Core.Assetpacks.IAssetPackStateUpdateListener p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.play.core.assetpacks']/interface[@name='AssetPackManager']/method[@name='removePack' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("removePack", "(Ljava/lang/String;)Lcom/google/android/play/core/tasks/Task;", "GetRemovePack_Ljava_lang_String_Handler:Com.Google.Android.Play.Core.Assetpacks.IAssetPackManagerInvoker, PlayCore.Android")]
		global::Com.Google.Android.Play.Core.Tasks.Task RemovePack(string p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.play.core.assetpacks']/interface[@name='AssetPackManager']/method[@name='showCellularDataConfirmation' and count(parameter)=1 and parameter[1][@type='android.app.Activity']]"
		[Register ("showCellularDataConfirmation", "(Landroid/app/Activity;)Lcom/google/android/play/core/tasks/Task;", "GetShowCellularDataConfirmation_Landroid_app_Activity_Handler:Com.Google.Android.Play.Core.Assetpacks.IAssetPackManagerInvoker, PlayCore.Android")]
		global::Com.Google.Android.Play.Core.Tasks.Task ShowCellularDataConfirmation(global::Android.App.Activity p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.play.core.assetpacks']/interface[@name='AssetPackManager']/method[@name='unregisterListener' and count(parameter)=1 and parameter[1][@type='com.google.android.play.core.assetpacks.AssetPackStateUpdateListener']]"
		[Register ("unregisterListener", "(Lcom/google/android/play/core/assetpacks/AssetPackStateUpdateListener;)V", "GetUnregisterListener_Lcom_google_android_play_core_assetpacks_AssetPackStateUpdateListener_Handler:Com.Google.Android.Play.Core.Assetpacks.IAssetPackManagerInvoker, PlayCore.Android")]
		void UnregisterListener(global::Com.Google.Android.Play.Core.Assetpacks.IAssetPackStateUpdateListener p0);

	}
}
