namespace Com.Google.Android.Play.Core.Review {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.google.android.play.core.review']/interface[@name='ReviewManager']"
	[global::Android.Runtime.Register ("com/google/android/play/core/review/ReviewManager", "", "Com.Google.Android.Play.Core.Review.IReviewManagerInvoker")]
	public interface IReviewManager : global::Android.Runtime.IJavaObject {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.play.core.review']/interface[@name='ReviewManager']/method[@name='launchReviewFlow' and count(parameter)=2 and parameter[1][@type='android.app.Activity'] and parameter[2][@type='com.google.android.play.core.review.ReviewInfo']]"
		[global::Android.Runtime.Register ("launchReviewFlow", "(Landroid/app/Activity;Lcom/google/android/play/core/review/ReviewInfo;)Lcom/google/android/play/core/tasks/Task;", "GetLaunchReviewFlow_Landroid_app_Activity_Lcom_google_android_play_core_review_ReviewInfo_Handler:Com.Google.Android.Play.Core.Review.IReviewManagerInvoker, PlayCore.Android")]
		global::Com.Google.Android.Play.Core.Tasks.Task LaunchReviewFlow (global::Android.App.Activity p0, global::Com.Google.Android.Play.Core.Review.ReviewInfo p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.play.core.review']/interface[@name='ReviewManager']/method[@name='requestReviewFlow' and count(parameter)=0]"
		[global::Android.Runtime.Register ("requestReviewFlow", "()Lcom/google/android/play/core/tasks/Task;", "GetRequestReviewFlowHandler:Com.Google.Android.Play.Core.Review.IReviewManagerInvoker, PlayCore.Android")]
		global::Com.Google.Android.Play.Core.Tasks.Task RequestReviewFlow ();

	}
}
