/*
 * Static helpers that ask the Android platform about the current device and what it can do, and
 * answer with plain strings and booleans. The reading helpers swallow platform exceptions, so
 * those reads never throw to the caller. The printing check may also show a message dialog to the
 * user.
 */
namespace GarnoLio.Common
{
    using System;
    using System.Threading.Tasks;

    using global::Android.App;

    using global::Android.Content;
    using global::Android.Content.PM;
    using global::Android.OS;

    using global::Android.Provider;

    using global::Android.Runtime;
    using Localization.Core;

    public static class LocalUtils
    {
        public static async Task ReportException(Exception ex)
        {
            await Task.FromResult(0);
        }

        public static string GetDeviceId()
        {
            var id = string.Empty;

            try
            {
                id = Settings.Secure.GetString(Application.Context.ContentResolver, Settings.Secure.AndroidId);
            }
            catch
            {
            }
            
            // The secure Android ID is preferred. The hardware serial is tried only when that read
            // failed or gave null or empty. If both fail the result stays empty, or null when the
            // first read returned null.
            if (string.IsNullOrEmpty(id))
            { 
                try
                {
                    id = Build.Serial;
                }
                catch
                {
                }
            }

            return id;
        }

        public static string GetOperatingSystemVersion()
        {
            try
            {
                return Build.VERSION.Release;
            }
            catch
            {
            }

            return string.Empty;
        }

        public static bool CanPrint(Context context)
        {
            // Printing needs API level 19 (KitKat) or later. On older devices the user is told why
            // and false is returned.
            if ((int)Build.VERSION.SdkInt < (int)BuildVersionCodes.Kitkat)
            {
                MessageBoxUtils.ShowMessageBox(context, AppResources.Print_Printing_only_available_in_Android_4_4_or_later, AppResources.App_Print);

                return false;
            }

            return true;
        }

        public static bool IsThereAnAppToTakePictures(Activity activity)
        {
            var intent = new Intent(MediaStore.ActionImageCapture);

            PackageManager packageManager = activity.PackageManager;
            var activities = packageManager.QueryIntentActivities(
                intent, 
                PackageInfoFlags.MatchDefaultOnly);

            // With MatchDefaultOnly the query lists activities that can receive this implicit
            // intent. A null or empty list means no app could handle an image-capture request.
            var isIntentSafe = (activities != null) && (activities.Count > 0);

            return isIntentSafe;
        }

        /// <summary>
        /// minMb is turned into bytes before comparing with the heap limit. For example, 64 becomes
        /// 67,108,864.
        /// </summary>
        public static bool HasMimimumMBMemory(long minMb) => App.Current.MaxHeapSizeBytes >= minMb * 1024 * 1024;
    }
}
