/*
 * Activity extensions that show a short, centered toast, normally with the app's custom layout.
 * The background variant falls back to a plain text toast on API level 30 (R) and later. Either
 * way the toast is built on the application context and shown straight away.
 */
using Android.App;
using Android.OS;
using Android.Widget;

namespace GarnoLio.Common
{
    public static class ToastHelper
    {
        public static void ShowToast(this Activity activity, string message)
        {
            ShowToast(activity, message, true);
        }

        public static void ShowToastFromBackground(this Activity activity, string message)
        {
            // Android 30 now does not allow custom toasts from the background
            var useCustomView = Build.VERSION.SdkInt < BuildVersionCodes.R;
            ShowToast(activity, message, useCustomView);
        }

        private static void ShowToast(this Activity activity, string message, bool useCustomView)
        {
            var toast = new Toast(activity.ApplicationContext);
            toast.SetGravity(global::Android.Views.GravityFlags.Center, 0, 0);
            toast.Duration = ToastLength.Short;

            // The custom path puts the message into the Toast layout's text view; otherwise the
            // platform's own text toast is used.
            if (useCustomView)
            {
                var layout = activity.LayoutInflater.Inflate(Resource.Layout.Toast, activity.FindViewById<global::Android.Views.ViewGroup>(Resource.Id.ToastParent));
                var text = layout.FindViewById<TextView>(Resource.Id.ToastMessage);
                text.Text = message;

                toast.View = layout;
            }
            else
            {
                toast.SetText(message);
            }

            toast.Show();
        }
    }
}
