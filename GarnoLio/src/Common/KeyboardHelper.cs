/*
 * Shows and hides the Android soft keyboard for activities, dialogs and dialog fragments through
 * the InputMethodManager system service. Hiding uses a view only for its window token, so any view
 * attached to the right window works. The file also supplies a key listener that consumes the
 * Enter key's release.
 */
using System;
using Android.App;
using Android.Content;
using Android.Support.V4.App;
using Android.Views;
using Android.Views.InputMethods;
using Fragment = Android.Support.V4.App.Fragment;
using DialogFragment = Android.Support.V4.App.DialogFragment;

namespace GarnoLio.Common
{
    public static class KeyboardHelper
    {
        /// <summary>
        /// Does nothing without an activity. Focus is requested first so that the keyboard targets
        /// this view, and then it is forced open through both ShowSoftInput and ToggleSoftInput.
        /// </summary>
        public static void ShowKeyboard(Android.App.Activity activity, View view)
        {
            if (activity != null)
            {
                view.RequestFocus();
                InputMethodManager inputMethodManager = activity.GetSystemService(Context.InputMethodService) as InputMethodManager;
                inputMethodManager.ShowSoftInput(view, ShowFlags.Forced);
                inputMethodManager.ToggleSoftInput(ShowFlags.Forced, HideSoftInputFlags.ImplicitOnly);
            }
        }

        public static void HideKeyboard(Android.App.Activity activity, View view)
        {
            if (activity != null)
            {
                (activity.GetSystemService(Context.InputMethodService) as InputMethodManager)
                    .HideSoftInputFromWindow(view.WindowToken, HideSoftInputFlags.None);
            }
        }

        public static void HideKeyboardFromDialog(Context context, View view)
        {
            ((InputMethodManager)context.GetSystemService(Context.InputMethodService))
                .HideSoftInputFromWindow(view.WindowToken, HideSoftInputFlags.None);
        }

        /// <summary>
        /// Uses the focused view's window token, and does nothing when no view in the activity has
        /// focus.
        /// </summary>
        public static void HideKeyboard(Android.App.Activity activity)
        {
            View view = activity.CurrentFocus;
            if (view != null)
            {
                HideKeyboard(activity, view);
            }
        }

        /// <summary>
        /// Prefers the dialog window's decor view and falls back to the fragment's own view. Does
        /// nothing if neither exists or the service cannot be obtained.
        /// </summary>
        public static void HideKeyboard(DialogFragment fragment)
        {
            InputMethodManager inputMethodManager = fragment.Context.GetSystemService(Context.InputMethodService) as InputMethodManager;
            View view = fragment.Dialog?.Window?.DecorView ?? fragment.View;
            if (inputMethodManager != null && view != null)
                inputMethodManager.HideSoftInputFromWindow(view.WindowToken,
                    Android.Views.InputMethods.HideSoftInputFlags.None);
        }

        /// <summary>
        /// Sets the window's soft input mode so the keyboard starts hidden when the window gains
        /// focus.
        /// </summary>
        public static void HideKeyboardOnStart(Activity activity)
        {
            activity.Window.SetSoftInputMode(SoftInput.StateHidden);
        }
    }

    public class IgnoreEnterKeyListener : Java.Lang.Object, View.IOnKeyListener
    {
        /// <summary>
        /// Consumes only the Enter key's release. The key-down event returns false, so it still
        /// reaches the view.
        /// </summary>
        public bool OnKey(View v, Keycode keyCode, KeyEvent e)
        {
            if (e.Action == KeyEventActions.Up && keyCode == Keycode.Enter)
            {
                return true;
            }
            return false;
        }
    }
}
