/*
 * Checks a runtime permission. When it is not yet granted, it starts the system request and
 * returns false at once. The user's answer arrives later through the activity's permission-result
 * callback, with request code 0.
 */
namespace GarnoLio.Common
{
    using global::Android;
    using global::Android.App;
    using global::Android.Content.PM;
    using global::Android.Support.V4.App;
    using global::Android.Support.V4.Content;

    public static class PermissionHelper
    {
        private static bool CheckOrRequestPermission(this Activity activity, string permission)
        {
            if (ContextCompat.CheckSelfPermission(activity, permission) != Permission.Granted)
            {
                ActivityCompat.RequestPermissions(activity, new[] { permission }, 0);

                return false;
            }

            return true;
        }

        public static bool CheckOrRequestPermissionForWriteExternalStorage(Activity activity)
        {
            return CheckOrRequestPermission(activity, Manifest.Permission.WriteExternalStorage);
        }
    }
}
