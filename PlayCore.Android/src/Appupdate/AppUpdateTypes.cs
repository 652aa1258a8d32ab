using Android.Runtime;

namespace Com.Google.Android.Play.Core.Appupdate
{
    /// <summary>
    /// What the store knows of an available update.
    /// </summary>
    [Register("com/google/android/play/core/appupdate/AppUpdateInfo", DoNotGenerateAcw = true)]
    public class AppUpdateInfo : global::Java.Lang.Object
    {
    }

    /// <summary>
    /// How an update flow is to run.
    /// </summary>
    [Register("com/google/android/play/core/appupdate/AppUpdateOptions", DoNotGenerateAcw = true)]
    public class AppUpdateOptions : global::Java.Lang.Object
    {
    }
}
