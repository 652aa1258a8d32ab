using Android.Runtime;
using Com.Google.Android.Play.Core.Tasks;

namespace Com.Google.Android.Play.Core.Review
{
    /// <summary>
    /// Makes the review manager of an app.
    /// </summary>
    [Register("com/google/android/play/core/review/ReviewManagerFactory", DoNotGenerateAcw = true)]
    public class ReviewManagerFactory : global::Java.Lang.Object
    {
        [Register("create", "(Landroid/content/Context;)Lcom/google/android/play/core/review/ReviewManager;", "")]
        public static IReviewManager Create(global::Android.Content.Context p0)
        {
            return new ReviewManager();
        }

        /// <summary>
        /// There is no store here to show a review card: a request completes at once with a
        /// ReviewInfo, and the flow it launches completes at once with no result, as the store
        /// does when it shows nothing.
        /// </summary>
        sealed class ReviewManager : global::Java.Lang.Object, IReviewManager
        {
            public Task RequestReviewFlow()
            {
                return new Task(new ReviewInfo(), null);
            }

            public Task LaunchReviewFlow(global::Android.App.Activity p0, ReviewInfo p1)
            {
                return new Task(null, null);
            }
        }
    }
}
