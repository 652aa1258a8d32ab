/*
 * Shows a 24-hour time picker dialog with a title, preset to a given time, and hands the chosen
 * hours and minutes to a callback.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Widget;

namespace GarnoLio.Pages.Views
{
	public class TimePickerDialogFragment : Android.Support.V4.App.DialogFragment, TimePickerDialog.IOnTimeSetListener
	{
		private string dialogTitle;
		private TimeSpan time;
		private readonly Action<int, int> callback;

		public TimePickerDialogFragment(Context context, string dialogTitle, TimeSpan time, Action<int, int> callback)
		{
			this.dialogTitle = dialogTitle;
			this.time = time;
			this.callback = callback;

			if (Build.VERSION.SdkInt >= BuildVersionCodes.Honeycomb)
			{
				// Keeps this fragment instance across configuration changes, so the
				// title, time and callback set in the constructor survive a rotation.
				RetainInstance = true;
			}
		}

		public override Dialog OnCreateDialog(Bundle savedState)
		{
			TimePickerDialog dialog;
			// Android 5.0 and 5.1 get the Holo light dialog theme; every other version uses the
			// default theme for the activity.
			if ((Build.VERSION.SdkInt == BuildVersionCodes.Lollipop) || (Build.VERSION.SdkInt == BuildVersionCodes.LollipopMr1))
			{
				dialog = new TimePickerDialog(Activity, Android.App.AlertDialog.ThemeHoloLight, this, time.Hours, time.Minutes, true);
			}
			else
			{
				dialog = new TimePickerDialog(Activity, this, time.Hours, time.Minutes, true);
			}

			dialog.SetTitle(dialogTitle);

			return dialog;
		}

		/// <summary>
		/// Called by TimePickerDialog when a time is set; the hours and minutes pass to the
		/// callback unchanged.
		/// </summary>
		public void OnTimeSet(TimePicker view, int hours, int minutes)
		{
			callback(hours, minutes);
		}
	}
}
