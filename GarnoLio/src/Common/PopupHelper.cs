/*
 * Shows a centered popup with a spinner and a message over an activity's content. The timed
 * variant also blocks touches on the activity window while the popup is up, then restores touch
 * and closes the popup once the delay has passed.
 */
using System;

namespace GarnoLio.Common
{
    using global::Android.App;
    using global::Android.Content;
    using global::Android.Graphics;
    using global::Android.Views;
    using System.Threading.Tasks;
    using global::Android.Widget;

    public class PopupHelper
    {
        /// <summary>
        /// Shows the popup message until the minimum display time is exceeded.
        /// </summary>
        /// <param name="activity">Activity to use</param>
        /// <param name="message">Message to display</param>
        /// <param name="displayTime">Minimum display time</param>
        public static async Task ShowAndCloseProgressPopup(Activity activity, string message, TimeSpan displayTime)
        {
            // The delay starts before the popup is built, so displayTime counts from the call.
            // With two seconds, the popup closes about two seconds after the call, however long
            // inflating took.
            var deferTask = Task.Delay(displayTime);
            activity.Window.SetFlags(WindowManagerFlags.NotTouchable, WindowManagerFlags.NotTouchable);
            var progressIndcator = ShowProgressPopup(activity, message);

            await deferTask;
            // Removes NotTouchable whether or not the window had that flag before the call.
            activity.Window.ClearFlags(WindowManagerFlags.NotTouchable);
            progressIndcator.Dismiss();
        }

        public static PopupWindow ShowProgressPopup(Activity activity, string message)
        {
            var inflater = (LayoutInflater)activity.GetSystemService(Context.LayoutInflaterService);
            // The content root is only the anchor whose window the popup attaches to.
            var rootView = activity.Window.DecorView.FindViewById(global::Android.Resource.Id.Content);
            var popupView = inflater.Inflate(Resource.Layout.PopupProgressBar, null, false);
            popupView.FindViewById<TextView>(Resource.Id.PopupProgressBar_TextView_Message).Text = message;
            popupView.FindViewById<ProgressBar>(Resource.Id.PopupProgressBar_Progress).IndeterminateDrawable.SetColorFilter(Color.White, PorterDuff.Mode.SrcIn);
            // Not focusable, so the popup does not take key focus from the activity.
            PopupWindow popupWindow = new PopupWindow(popupView, ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent, false);
            popupWindow.ShowAtLocation(rootView, GravityFlags.Center, 0, 0);
            return popupWindow;
        }
    }
}
