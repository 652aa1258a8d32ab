/*
 * Shows a Material date picker limited to minDate through maxDate, with the given date
 * preselected, the meal collection's first day of the week and meal-colour dots from
 * MealPlannerDecorator. The picker works in UTC milliseconds, so Show turns the year, month and
 * day into UTC millis, and the listener turns the chosen millis back into year, month (1–12) and
 * day for the callback.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using AndroidX.AppCompat.App;
using GarnoLio.Core.DataModel;
using Google.Android.Material.DatePicker;

namespace GarnoLio.Pages.Views
{
    public static class DatePicker
    {
        public static void Show(AndroidX.AppCompat.App.AppCompatActivity activity, DateTime date, DateTime minDate, DateTime maxDate, Action<int, int, int> callback)
        {
            var constraintsBuilder = new CalendarConstraints.Builder();
            constraintsBuilder.SetStart(new DateTimeOffset(minDate).ToUnixTimeMilliseconds());
            constraintsBuilder.SetEnd(new DateTimeOffset(maxDate).ToUnixTimeMilliseconds());
            // The value is shifted up by one to match Calendar's day numbering, where Sunday is 1.
            constraintsBuilder.SetFirstDayOfWeek((int)MealCollection.Instance.FirstDayOfWeek + 1);

            var picker = MaterialDatePicker.Builder.DatePicker();
            picker.SetTheme(Resource.Style.MaterialCalendarTheme);
            // A UTC calendar keeps the selection from moving to another day through the local
            // time-zone offset. Calendar months count from zero, so March (Month 3) is set as 2.
            var localDate = Java.Util.Calendar.GetInstance(Java.Util.TimeZone.GetTimeZone("UTC"));
            localDate.Set(date.Year, date.Month - 1, date.Day);
            picker.SetSelection(localDate.TimeInMillis);
            picker.SetDayViewDecorator(new MealPlannerDecorator());
            picker.SetCalendarConstraints(constraintsBuilder.Build());

            var datePicker = picker.Build();
            datePicker.AddOnPositiveButtonClickListener(new PositiveButtonClickListener(callback));
            // An empty string is passed as the fragment tag.
            datePicker.Show(activity.SupportFragmentManager, string.Empty);
        }

        /// <summary>
        /// Bridges the picker's positive-button event to the .NET callback; it is given only on OK,
        /// not on cancel.
        /// </summary>
        private class PositiveButtonClickListener : Java.Lang.Object, IMaterialPickerOnPositiveButtonClickListener
        {
            private readonly Action<int, int, int> callback;

            public PositiveButtonClickListener(Action<int, int, int> callback)
            {
                this.callback = callback;
            }

            public void OnPositiveButtonClick(Java.Lang.Object selection)
            {
                // The selection is a boxed Long of UTC millis. Any other type is ignored and the
                // callback is not called.
                if (selection is Java.Lang.Long selectionLong)
                {
                    var selectionLongValue = selectionLong.LongValue();

                    var localDate = Java.Util.Calendar.GetInstance(Java.Util.TimeZone.GetTimeZone("UTC"));
                    localDate.TimeInMillis = selectionLongValue;

                    var day = localDate.Get(Java.Util.CalendarField.DayOfMonth);
                    // Calendar's zero-based month is turned back into 1–12.
                    var month = localDate.Get(Java.Util.CalendarField.Month) + 1;
                    var year = localDate.Get(Java.Util.CalendarField.Year);

                    callback.Invoke(year, month, day);
                }
            }
        }
    }
}
