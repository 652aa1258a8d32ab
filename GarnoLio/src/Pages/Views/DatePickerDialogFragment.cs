using System;
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Content;
using GarnoLio.Core.DataModel;

namespace GarnoLio.Pages.Views
{
    /// <summary>
    /// Date picker limited to minDate and maxDate; the chosen date goes to callback as year,
    /// 1-based month and day.
    /// </summary>
    public class DatePickerDialogFragment : Android.Support.V4.App.DialogFragment, DatePickerDialog.IOnDateSetListener
    {
        public DatePickerDialogFragment(Context context, string dialogTitle, 
            DateTime date, DateTime minDate, DateTime maxDate, Action<int, int, int> callback)
        {
            this.context = context;
			this.dialogTitle = dialogTitle;
			this.date = date;
			this.minDate = minDate;
			this.maxDate = maxDate;
			this.callback = callback;

			// Kept across configuration changes because the constructor arguments are not saved in
			// a bundle.
			if ((int)Build.VERSION.SdkInt >= (int)BuildVersionCodes.Honeycomb)
			{
				RetainInstance = true;
			}
        }

		private readonly Context context;
		private string dialogTitle;
		private DateTime date, minDate, maxDate;
		private readonly Action<int, int, int> callback;

		public override Dialog OnCreateDialog(Bundle savedState)
		{
			// Set default date
			DatePickerDialog dialog = new DatePickerDialog(context, this, date.Year, date.Month - 1, date.Day);

			dialog.SetTitle(dialogTitle);

			if ((int)Build.VERSION.SdkInt >= (int)BuildVersionCodes.Honeycomb)
			{
				// Now set min and max date
				// Number of milliseconds between 2 dates is different between Java and C#
				// so we have to subtract the date it originated from to work out number of ms since then
				dialog.DatePicker.MinDate = (long)(minDate.Subtract(new DateTime(1970, 1, 1)).TotalMilliseconds);
				// Java takes milliseconds since 1970-01-01, so 1970-01-02 becomes 86400000.
				dialog.DatePicker.MaxDate = (long)(maxDate.Subtract(new DateTime(1970, 1, 1)).TotalMilliseconds);
			}

			if ((int)Build.VERSION.SdkInt >= (int)BuildVersionCodes.Lollipop)
			{
                // DatePicker uses 1 as Sunday, 2 as Monday, 7 as Saturday
				dialog.DatePicker.FirstDayOfWeek = (int)MealCollection.Instance.FirstDayOfWeek + 1;
			}

			return dialog;
		}

        /// <summary>Event handler.</summary>
		/// <param name="view">The picker associated with the dialog.</param>
		/// <param name="year">The selected year.</param>
		/// <param name="month">The selected month.</param>
		/// <param name="day">The selected day.</param>
		public void OnDateSet(Android.Widget.DatePicker view, int year, int month, int day)
		{
			//NOTE: Month has to be incremented by 1, as the month numbers in C# and Java are different
			callback(year, month + 1, day);
		}
	}
}
