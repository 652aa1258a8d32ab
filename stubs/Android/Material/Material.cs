// Stand-in for Google.Android.Material (MaterialAlertDialogBuilder, MaterialDatePicker with its builder, calendar
// constraints and day decorator): a date picker is a dialog whose selection the host sets before pressing OK.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;

namespace Google.Android.Material.Dialog
{
    public class MaterialAlertDialogBuilder : AlertDialog.Builder
    {
        public MaterialAlertDialogBuilder(Context context)
            : base(context)
        {
        }
    }
}

namespace Google.Android.Material.DatePicker
{
    public interface IMaterialPickerOnPositiveButtonClickListener : global::Android.Runtime.IJavaObject
    {
        void OnPositiveButtonClick(Java.Lang.Object selection);
    }

    /// <summary>
    /// Marks days of the calendar; the app's decorator says what is drawn under a day.
    /// </summary>
    public abstract class DayViewDecorator : Java.Lang.Object, IParcelable
    {
        public virtual global::Android.Graphics.Drawables.Drawable GetCompoundDrawableBottom(Context context, int year, int month, int day, bool valid, bool selected)
        {
            return null;
        }

        public abstract int DescribeContents();

        public abstract void WriteToParcel(Parcel dest, ParcelableWriteFlags flags);
    }

    public class CalendarConstraints : Java.Lang.Object
    {
        public long Start { get; private set; }
        public long End { get; private set; }
        public int FirstDayOfWeek { get; private set; }

        public class Builder : Java.Lang.Object
        {
            readonly CalendarConstraints constraints = new CalendarConstraints();

            public Builder SetStart(long month)
            {
                constraints.Start = month;
                return this;
            }

            public Builder SetEnd(long month)
            {
                constraints.End = month;
                return this;
            }

            public Builder SetFirstDayOfWeek(int firstDayOfWeek)
            {
                constraints.FirstDayOfWeek = firstDayOfWeek;
                return this;
            }

            /// <summary>
            /// Each call hands back the same instance, so setters used after Build still change it;
            /// the public builder makes a new object on each Build.
            /// </summary>
            public CalendarConstraints Build()
            {
                return constraints;
            }
        }
    }

    /// <summary>
    /// A date picker dialog: its selection is a UTC midnight in milliseconds; OK tells the positive listeners.
    /// </summary>
    public class MaterialDatePicker : AndroidX.Fragment.App.DialogFragment
    {
        readonly List<IMaterialPickerOnPositiveButtonClickListener> positiveListeners = new List<IMaterialPickerOnPositiveButtonClickListener>();

        public long Selection { get; set; }

        public CalendarConstraints CalendarConstraints { get; internal set; }

        public DayViewDecorator DayViewDecorator { get; internal set; }

        /// <summary>
        /// Always answers true and keeps duplicates, so a listener added twice is told twice; the
        /// public picker keeps a set and reports false for one already there.
        /// </summary>
        public bool AddOnPositiveButtonClickListener(IMaterialPickerOnPositiveButtonClickListener listener)
        {
            positiveListeners.Add(listener);
            return true;
        }

        /// <summary>
        /// Builds a plain dialog with only OK and Cancel and no calendar, so the selection changes
        /// only through Selection or the builder, never by tapping a day.
        /// </summary>
        public override global::Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            return new AlertDialog.Builder(Activity)
                .SetPositiveButton("OK", (s, e) =>
                {
                    foreach (var listener in positiveListeners)
                    {
                        listener.OnPositiveButtonClick(new Java.Lang.Long(Selection));
                    }
                })
                .SetNegativeButton("Cancel", null)
                .Create();
        }

        public class Builder : Java.Lang.Object
        {
            readonly MaterialDatePicker picker = new MaterialDatePicker();

            public static Builder DatePicker()
            {
                return new Builder();
            }

            /// <summary>
            /// The theme id is ignored here, while the public builder applies it to the picker.
            /// </summary>
            public Builder SetTheme(int themeResId)
            {
                return this;
            }

            public Builder SetSelection(Java.Lang.Object selection)
            {
                var value = selection as Java.Lang.Long;
                if (value != null)
                {
                    picker.Selection = value.LongValue();
                }
                return this;
            }

            public Builder SetSelection(long selection)
            {
                picker.Selection = selection;
                return this;
            }

            public Builder SetDayViewDecorator(DayViewDecorator decorator)
            {
                picker.DayViewDecorator = decorator;
                return this;
            }

            public Builder SetCalendarConstraints(CalendarConstraints constraints)
            {
                picker.CalendarConstraints = constraints;
                return this;
            }

            /// <summary>
            /// Returns the one picker this builder made, so building twice gives the same object,
            /// unlike the public builder.
            /// </summary>
            public MaterialDatePicker Build()
            {
                return picker;
            }
        }
    }
}
