using Android.Runtime;

namespace Com.Google.Android.Play.Core.Review
{
    /// <summary>
    /// The token a review request returns; it is handed back to LaunchReviewFlow.
    /// </summary>
    [Register("com/google/android/play/core/review/ReviewInfo", DoNotGenerateAcw = true)]
    public class ReviewInfo : global::Java.Lang.Object
    {
        internal ReviewInfo()
        {
        }
    }
}
