/*
 * Turns minute counts, day spans, dates and decimal amounts into display strings, taking unit
 * words from localized resources. Dates use custom patterns rendered with the current culture.
 * Amounts go through ConvertToFraction, which snaps the fractional part to the nearest ratio over
 * a given set of denominators, and then FormatFraction, which prints the whole, bare or mixed
 * form.
 */
using GarnoLio.Core.DataModel;
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using Localization.Core;

namespace GarnoLio.Core.Common
{
    public static class Formatting
    {
        public static string FormatTime(int value)
        {
            // Example: 125 gives 2 hours then 5 mins, with plural words used only above one. Zero,
            // and any negative value, give an empty string because neither part passes its > 0
            // check.
            if (value != 0)
            {
                var hrs = value / 60;
                var mins = value % 60;

                string formattedTime = string.Empty;
                if (hrs > 0)
                    formattedTime = string.Format("{0} {1} ", hrs,
                        hrs > 1 ? AppResources.TimeFormatting_hours : AppResources.TimeFormatting_hour);

                if (mins > 0)
                    formattedTime += string.Format("{0} {1}", mins,
                        mins > 1 ? AppResources.TimeFormatting_mins : AppResources.TimeFormatting_min);

                return formattedTime;
            }
            else
                return string.Empty;
        }

        public static string FormatDaysInMealPlanner(int days)
        {
            if (days == 0)
            {
                return string.Empty;
            }
            else if (days <= 4 * 7) // 4 weeks = 28 days
            {
                // Up to 28 days shows rounded weeks: 10 days is about 1.43, so it gives 1 week.
                var weeks = (int)Math.Round((decimal)days / 7);
                var formattedTime = string.Format("{0} {1}",
                        weeks,
                        weeks == 1 ? AppResources.TimeFormatting_week : AppResources.TimeFormatting_weeks);

                return formattedTime;
            }
            else if (days < int.MaxValue)
            {
                // Longer spans use 30-day months with the plural label at any count. Math.Round on
                // decimal rounds halves to even, so 45 days (1.5) and 75 days (2.5) both give 2.
                var months = (int)Math.Round((decimal)days / 30);
                var formattedTime = string.Format("{0} {1}",
                        months,
                        AppResources.TimeFormatting_months);

                return formattedTime;
            }
            else
            {
                // Only int.MaxValue reaches this branch.
                return AppResources.TimeFormatting_All_time;
            }
        }

        public static string CalendarFormattedDate(DateTime date, int index, MealPlannerCalendarType calendarType)
        {
            if (calendarType == MealPlannerCalendarType.Weekly)
            {
                return FormatWeeklyMealDate(date);
            }
            else if (index == 0 ||
                date.Day == 1)
            {
                // Monthly cells show the month on the first cell and on each 1st, so a grid that
                // starts mid-month still names its month.
                return FormatMonthlyMealDateWithMonth(date);
            }
            else
            {
                return FormatMonthlyMealDate(date);
            }
        }

        public static string FormatWeeklyMealDate(DateTime date)
        {
            var formattedDate = date.ToString("dddd, d MMM");

            return string.Format("{0}{1}",
                date.Date == DateTime.Today ? AppResources.MealPlanner_Today + " - " : string.Empty,
                formattedDate);
        }

        public static string FormatMealTime(int value)
        {
            var hrs = value / 60;
            var mins = value % 60;

            // Hours are not wrapped at a day: 90 gives 01:30 and 1500 gives 25:00.
            string formattedTime = string.Format("{0:00}:{1:00}", hrs, mins);

            return formattedTime;
        }

        public static string FormatWeeklyMealDateWithoutToday(DateTime date)
        {
            return date.ToString("dddd, d MMM");
        }

        public static string FormatMonthlyMealDate(DateTime date)
        {
            // The % makes d a custom day-of-month specifier; a lone d would be read as the
            // standard short date pattern.
            return date.ToString("%d");
        }

        public static string FormatMonthlyMealDateWithMonth(DateTime date)
        {
            return date.ToString("%d MMM");
        }

        public static string FormatRecipeLastMealDate(DateTime date)
        {
            return date.ToString("d MMM yy");
        }

        public static string FormatAsNearestFraction(float value)
        {
            var wholeNumber = 0;
            var n = 0;
            var d = 0;

            // Example: 1.3 keeps 1 as the whole part; for 0.3, 1/4 (off by 0.05) is then beaten by
            // 1/3 (off by about 0.033), giving 1 1/3.
            ConvertToFraction(value, new List<int> { 8, 4, 3, 2 }, out wholeNumber, out n, out d, true);

            return FormatFraction(wholeNumber, n, d);
        }

        public static void ConvertToNearestQuarterFraction(float value, out int wholeNumber, out int n, out int d, bool roundUpZeroValue)
        {
            ConvertToFraction(value, new List<int> { 4, 2 }, out wholeNumber, out n, out d, roundUpZeroValue);
        }

        public static void ConvertToNearestEighthFraction(float value, out int wholeNumber, out int n, out int d, bool roundUpZeroValue)
        {
            ConvertToFraction(value, new List<int> { 8, 4, 3, 2 }, out wholeNumber, out n, out d, roundUpZeroValue);
        }

        public static void ConvertToFraction(float value, List<int> denominators, out int wholeNumber, out int n, out int d, bool roundUpZeroValue)
        {
            // The cast truncates toward zero, so wholePart keeps the sign of value; for negative
            // input every candidate i/x is non-negative, so the nearest is 0 and only the whole
            // part remains.
            wholeNumber = (int)value;
            var wholePart = value - wholeNumber;

            float currDiff = 2; // initialize at impossible value
            n = 0; d = 0;
            foreach (var x in denominators)
            {
                for (int i = 0; i < x + 1; i++)
                {
                    var fractionDelta = Math.Abs(wholePart - ((float)i / (float)x));
                    // Using <= lets a later denominator take an equal tie, so list order matters:
                    // 0.5 passes through 4/8 and 2/4 and ends at 1/2.
                    if (fractionDelta <= currDiff)
                    {
                        currDiff = fractionDelta;
                        n = i;
                        d = x;
                    }
                }
            }

            // Carries into the whole part: 2.95 ends at 2/2, so it becomes 3 with no fraction.
            if (n == d)
            {
                wholeNumber++;
                n = 0;
            }

            // Stops a positive amount from showing as 0: 0.03 would round to 0 and becomes 1/8
            // instead.
            if (roundUpZeroValue &&
                wholeNumber == 0 &&
                n == 0 &&
                value > 0)
            {
                n = 1;
                d = 8;
            }
        }

        public static string FormatFraction(int wholeNumber, int numerator, int denominator)
        {
            StringBuilder sb = new StringBuilder();

            if (numerator == 0) // No fraction
            {
                sb.Append(string.Format("{0}", wholeNumber));
            }
            else if (wholeNumber == 0) // Only fraction, e.g. for liquid amounts, display as just 3/4 not 0 3/4
            {
                sb.Append(string.Format("{0}/{1}", numerator, denominator));
            }
            else // Otherwise Mixed Fraction
            {
                sb.Append(string.Format("{0} {1}/{2}", wholeNumber, numerator, denominator));
            }

            return sb.ToString();
        }
    }
}
