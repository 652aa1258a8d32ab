// Stand-in for Java.Util.Calendar, CalendarField and TimeZone of Mono.Android, worked out with .NET's time zones.
using System;

namespace Java.Util
{
    /// <summary>
    /// The calendar fields read with Calendar.Get, with Java's numbers.
    /// </summary>
    public enum CalendarField
    {
        Year = 1,
        Month = 2,
        DayOfMonth = 5,
    }

    /// <summary>
    /// A time zone by its id, e.g. "UTC".
    /// </summary>
    public class TimeZone : Java.Lang.Object
    {
        TimeZone(TimeZoneInfo info)
        {
            Info = info;
        }

        internal TimeZoneInfo Info { get; }

        public string ID
        {
            get { return Info.Id; }
        }

        public static TimeZone GetTimeZone(string id)
        {
            return new TimeZone(TimeZoneInfo.FindSystemTimeZoneById(id));
        }
    }

    /// <summary>
    /// A Gregorian calendar: an instant in milliseconds since 1970 UTC, read and set as date fields
    /// of its time zone. Months are numbered from 0, as in Java.
    /// </summary>
    public class Calendar : Java.Lang.Object
    {
        readonly TimeZoneInfo zone;

        Calendar(TimeZoneInfo zone)
        {
            this.zone = zone;
            TimeInMillis = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }

        /// <summary>
        /// A calendar in the given time zone, set to now.
        /// </summary>
        public static Calendar GetInstance(TimeZone zone)
        {
            return new Calendar(zone.Info);
        }

        public long TimeInMillis { get; set; }

        DateTime Local
        {
            get { return TimeZoneInfo.ConvertTimeFromUtc(DateTimeOffset.FromUnixTimeMilliseconds(TimeInMillis).UtcDateTime, zone); }
        }

        public int Get(CalendarField field)
        {
            DateTime local = Local;
            switch (field)
            {
                case CalendarField.Year:
                    return local.Year;
                case CalendarField.Month:
                    return local.Month - 1;
                default:
                    return local.Day;
            }
        }

        /// <summary>
        /// Sets the date, keeping the time of day.
        /// </summary>
        public void Set(int year, int month, int date)
        {
            DateTime local = Local;
            var changed = new DateTime(year, 1, 1, local.Hour, local.Minute, local.Second, local.Millisecond, DateTimeKind.Unspecified).AddMonths(month).AddDays(date - 1);
            TimeInMillis = new DateTimeOffset(TimeZoneInfo.ConvertTimeToUtc(changed, zone), TimeSpan.Zero).ToUnixTimeMilliseconds();
        }
    }
}
