// Stand-in for Android.App.DownloadManager and the date and time picker dialogs of Android.App.
using System;
using Android.Content;

namespace Android.App
{
    /// <summary>
    /// Knows of downloaded files; AddCompletedDownload only notes them.
    /// </summary>
    public class DownloadManager : Java.Lang.Object
    {
        public long AddCompletedDownload(string title, string description, bool isMediaScannerScannable, string mimeType, string path, long length, bool showNotification)
        {
            return 1;
        }
    }

    /// <summary>
    /// A dialog to pick a date; the host sets it with SetDate and presses OK.
    /// </summary>
    public class DatePickerDialog : AlertDialog
    {
        readonly IOnDateSetListener listener;

        public DatePickerDialog(Context context, IOnDateSetListener listener, int year, int month, int dayOfMonth)
            : base(context)
        {
            this.listener = listener;
            DatePicker = new Android.Widget.DatePicker(context);
            DatePicker.UpdateDate(year, month, dayOfMonth);
            SetButton((int)DialogButtonType.Positive, "OK", (s, e) => listener?.OnDateSet(DatePicker, DatePicker.Year, DatePicker.Month, DatePicker.DayOfMonth));
        }

        public Android.Widget.DatePicker DatePicker { get; private set; }

        public interface IOnDateSetListener : Android.Runtime.IJavaObject
        {
            void OnDateSet(Android.Widget.DatePicker view, int year, int month, int dayOfMonth);
        }
    }

    /// <summary>
    /// A dialog to pick a time; the host sets it and presses OK.
    /// </summary>
    public class TimePickerDialog : AlertDialog
    {
        public TimePickerDialog(Context context, int themeResId, IOnTimeSetListener listener, int hourOfDay, int minute, bool is24HourView)
            : this(context, listener, hourOfDay, minute, is24HourView)
        {
        }

        public TimePickerDialog(Context context, IOnTimeSetListener listener, int hourOfDay, int minute, bool is24HourView)
            : base(context)
        {
            TimePicker = new Android.Widget.TimePicker(context) { Hour = hourOfDay, Minute = minute };
            SetButton((int)DialogButtonType.Positive, "OK", (s, e) => listener?.OnTimeSet(TimePicker, TimePicker.Hour, TimePicker.Minute));
        }

        public Android.Widget.TimePicker TimePicker { get; private set; }

        public interface IOnTimeSetListener : Android.Runtime.IJavaObject
        {
            void OnTimeSet(Android.Widget.TimePicker view, int hourOfDay, int minute);
        }
    }
}
