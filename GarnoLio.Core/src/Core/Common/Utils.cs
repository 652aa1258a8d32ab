using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;

namespace GarnoLio.Core.Common
{
    /// <summary>
    /// Text, time and list helpers shared by the recipe providers and file importers.
    /// The methods that callers also reach unqualified through <c>using static</c> are plain
    /// static methods here; their extension forms are in <see cref="UtilsExtensions"/>.
    /// </summary>
    public static partial class Utils
    {
        private static readonly Regex WhiteSpaceRegex = new Regex(@"\s+", RegexOptions.Compiled);
        private static readonly Regex ClockTimeRegex = new Regex(@"^(\d+):(\d{1,2})(?::\d{1,2})?$", RegexOptions.Compiled);
        private static readonly Regex MixedFractionRegex = new Regex(@"(\d+)\s+(\d+)/(\d+)", RegexOptions.Compiled);
        private static readonly Regex FractionRegex = new Regex(@"(\d+)/(\d+)", RegexOptions.Compiled);
        private static readonly Regex RangeRegex = new Regex(@"\d+(?:[.,]\d+)?\s*(?:-|\u2013|to)\s*(\d+(?:[.,]\d+)?)", RegexOptions.Compiled);
        private static readonly Regex TimePartRegex = new Regex(@"(\d+(?:[.,]\d+)?)\s*([^\d\s.,:;/()-]*)", RegexOptions.Compiled);
        private static readonly Regex DecimalRegex = new Regex(@"\d+(?:\.\d+)?", RegexOptions.Compiled);

        /// <summary>
        /// Decodes HTML entities (text read from a page's nodes keeps them), then collapses every
        /// run of white space, line breaks and non-breaking spaces included, to one space and
        /// trims both ends. Null stays null.
        /// </summary>
        public static string CleanWhiteSpace(string value)
        {
            if (value == null)
                return null;

            return WhiteSpaceRegex.Replace(WebUtils.HtmlDecode(value), " ").Trim();
        }

        /// <summary>
        /// Joins the items into one text, one item a line.
        /// </summary>
        public static string ConvertListToSeparateLines(IEnumerable<string> list)
        {
            if (list == null)
                return string.Empty;

            return string.Join(Environment.NewLine, list);
        }

        /// <summary>
        /// Joins the items into one text, one item a line, prefixed "1. ", "2. "... when
        /// addNumbers is set.
        /// </summary>
        public static string ConvertListToNumberedLines(IEnumerable<string> list, bool addNumbers)
        {
            if (list == null)
                return string.Empty;

            if (!addNumbers)
                return ConvertListToSeparateLines(list);

            return string.Join(Environment.NewLine, list.Select((s, i) => $"{i + 1}. {s}"));
        }

        /// <summary>
        /// Reads a free-form time such as "1 hr 30 mins", "45 minutes", "1:30", "1 1/2 hours" or
        /// a malformed duration like "PT0H15" into whole minutes. A number without a unit counts
        /// as minutes, a range such as "10-15 mins" as its upper end; text with no number gives 0.
        /// </summary>
        public static int ParseTime(string time)
        {
            if (string.IsNullOrWhiteSpace(time))
                return 0;

            var text = time.Trim().ToLowerInvariant();

            var clock = ClockTimeRegex.Match(text);
            if (clock.Success)
                return int.Parse(clock.Groups[1].Value) * 60 + int.Parse(clock.Groups[2].Value);

            text = MixedFractionRegex.Replace(text, m => FormatFraction(double.Parse(m.Groups[1].Value), m.Groups[2].Value, m.Groups[3].Value));
            text = FractionRegex.Replace(text, m => FormatFraction(0, m.Groups[1].Value, m.Groups[2].Value));
            text = RangeRegex.Replace(text, m => m.Groups[1].Value);

            double minutes = 0;
            foreach (Match part in TimePartRegex.Matches(text))
            {
                var value = double.Parse(part.Groups[1].Value.Replace(',', '.'), CultureInfo.InvariantCulture);
                var unit = part.Groups[2].Value;

                if (unit.StartsWith("h") || unit.StartsWith("std") || unit.StartsWith("stu") || unit.StartsWith("uur") || unit.StartsWith("tim") || unit.StartsWith("ora") || unit.StartsWith("ore"))
                    minutes += value * 60;
                else if (unit.StartsWith("d") || unit.StartsWith("tag") || unit.StartsWith("jour") || unit.StartsWith("día"))
                    minutes += value * 60 * 24;
                else if (unit.StartsWith("s"))
                    minutes += value / 60;
                else
                    minutes += value;
            }

            return (int)Math.Round(minutes);
        }

        private static string FormatFraction(double whole, string numerator, string denominator)
        {
            var den = double.Parse(denominator, CultureInfo.InvariantCulture);
            if (den == 0)
                return whole.ToString(CultureInfo.InvariantCulture);

            return (whole + double.Parse(numerator, CultureInfo.InvariantCulture) / den).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads an ISO 8601 duration such as "PT1H30M" or "P0DT0H15M" into whole minutes; a
        /// blank or malformed value gives 0, so callers can fall back to ParseTime.
        /// </summary>
        public static int ParseXMLDuration(string duration)
        {
            if (string.IsNullOrWhiteSpace(duration))
                return 0;

            try
            {
                return (int)Math.Round(XmlConvert.ToTimeSpan(duration.Trim().ToUpperInvariant()).TotalMinutes);
            }
            catch (FormatException)
            {
                return 0;
            }
            catch (OverflowException)
            {
                return 0;
            }
        }

        /// <summary>
        /// The first number in the text, e.g. "12.5" from "Fat 12.5 g"; null when there is none.
        /// </summary>
        public static string ExtractFirstDecimalFromString(string value)
        {
            if (string.IsNullOrEmpty(value))
                return null;

            var match = DecimalRegex.Match(value);
            return match.Success ? match.Value : null;
        }

        /// <summary>
        /// The address of the folder that holds the page, e.g. "https://host/a/b/" for
        /// "https://host/a/b/page.html?x=1".
        /// </summary>
        public static string GetParentUriString(Uri uri)
        {
            var path = uri.AbsolutePath;
            return uri.GetLeftPart(UriPartial.Authority) + path.Substring(0, path.LastIndexOf('/') + 1);
        }

        /// <summary>
        /// True when the text is an absolute http or https address.
        /// </summary>
        public static bool IsValidHttpUrl(string url)
        {
            return Uri.TryCreate(url, UriKind.Absolute, out var uri) &&
                (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }

        /// <summary>
        /// The first web address in text shared to the app (a browser shares the page's title and
        /// address), or null when it holds none.
        /// </summary>
        public static Uri GetUriFromSharedText(string text)
        {
            var url = text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries).FirstOrDefault(IsValidHttpUrl);
            return url != null ? new Uri(url) : null;
        }

        /// <summary>
        /// True when both arrays hold the same bytes, or both are null.
        /// </summary>
        public static bool ByteArrayCompare(byte[] a, byte[] b)
        {
            if (a == null || b == null)
                return a == b;

            return a.AsSpan().SequenceEqual(b);
        }

        /// <summary>
        /// Reads a number written with a decimal point; blank or unreadable text gives 0.
        /// </summary>
        public static double ConvertDouble(string value)
        {
            return double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var result) ? result : 0;
        }

        /// <summary>
        /// Cuts the text to at most maxLength characters.
        /// </summary>
        public static string Truncate(this string value, int maxLength)
        {
            if (value == null || value.Length <= maxLength)
                return value;

            return value.Substring(0, maxLength);
        }

        /// <summary>
        /// The text up to its first line break.
        /// </summary>
        public static string FirstLineOnly(this string value)
        {
            return value == null ? null : SplitIntoLines(value).First();
        }

        /// <summary>
        /// Removes every leading occurrence of trimString.
        /// </summary>
        public static string TrimStart(this string value, string trimString)
        {
            if (value == null || string.IsNullOrEmpty(trimString))
                return value;

            while (value.StartsWith(trimString, StringComparison.Ordinal))
                value = value.Substring(trimString.Length);

            return value;
        }

        /// <summary>
        /// Removes every trailing occurrence of trimString.
        /// </summary>
        public static string TrimEnd(this string value, string trimString)
        {
            if (value == null || string.IsNullOrEmpty(trimString))
                return value;

            while (value.EndsWith(trimString, StringComparison.Ordinal))
                value = value.Substring(0, value.Length - trimString.Length);

            return value;
        }

        /// <summary>
        /// Removes trimString once from the end, if the text ends with it.
        /// </summary>
        public static string TrimSingleOccurenceFromEnd(this string value, string trimString)
        {
            if (value == null || string.IsNullOrEmpty(trimString) || !value.EndsWith(trimString, StringComparison.Ordinal))
                return value;

            return value.Substring(0, value.Length - trimString.Length);
        }

        /// <summary>
        /// The middle of the text without count characters at each end; text too short for that
        /// is returned whole.
        /// </summary>
        public static string TrimStartAndEndCharacters(string value, int count)
        {
            if (value == null || value.Length <= count * 2)
                return value;

            return value.Substring(count, value.Length - count * 2);
        }

        /// <summary>
        /// The text without its first character.
        /// </summary>
        public static string TrimFirstCharacter(this string value)
        {
            return string.IsNullOrEmpty(value) ? value : value.Substring(1);
        }

        /// <summary>
        /// The text without its last character.
        /// </summary>
        public static string TrimLastCharacter(this string value)
        {
            return string.IsNullOrEmpty(value) ? value : value.Substring(0, value.Length - 1);
        }

        /// <summary>
        /// The lines of the text, split on CR LF, LF or CR.
        /// </summary>
        public static IEnumerable<string> SplitIntoLines(this string value)
        {
            if (value == null)
                return Enumerable.Empty<string>();

            return value.Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.None);
        }

        /// <summary>
        /// Doubles each line break, so that lines become paragraphs.
        /// </summary>
        public static string DuplicateLineBreaks(this string value)
        {
            if (value == null)
                return null;

            return string.Join(Environment.NewLine + Environment.NewLine, SplitIntoLines(value));
        }

        /// <summary>
        /// Decodes HTML entities such as &amp;amp; and &amp;#39;.
        /// </summary>
        public static string HtmlDecode(this string value)
        {
            return WebUtils.HtmlDecode(value);
        }

        /// <summary>
        /// The lines without the blank ones at the end.
        /// </summary>
        public static IEnumerable<string> RemoveTrailingBlankLines(this IEnumerable<string> lines)
        {
            return lines.Reverse().SkipWhile(string.IsNullOrWhiteSpace).Reverse();
        }

        /// <summary>
        /// The lines without the blank ones at the start and at the end.
        /// </summary>
        public static IEnumerable<string> RemoveLeadingAndTrailingBlankLines(this IEnumerable<string> lines)
        {
            return lines.SkipWhile(string.IsNullOrWhiteSpace).RemoveTrailingBlankLines();
        }

        /// <summary>
        /// Passes the items on one at a time, throwing OperationCanceledException before the next
        /// item once the token is cancelled.
        /// </summary>
        public static IEnumerable<T> WithCancellation<T>(this IEnumerable<T> source, CancellationToken cancellationToken)
        {
            foreach (var item in source)
            {
                cancellationToken.ThrowIfCancellationRequested();
                yield return item;
            }
        }
    }

    /// <summary>
    /// Extension forms of the <see cref="Utils"/> methods that callers also call unqualified.
    /// </summary>
    public static class UtilsExtensions
    {
        /// <summary>
        /// See <see cref="Utils.CleanWhiteSpace(string)"/>.
        /// </summary>
        public static string CleanWhiteSpace(this string value) => Utils.CleanWhiteSpace(value);

        /// <summary>
        /// See <see cref="Utils.ConvertListToSeparateLines(IEnumerable{string})"/>.
        /// </summary>
        public static string ConvertListToSeparateLines(this IEnumerable<string> list) => Utils.ConvertListToSeparateLines(list);

        /// <summary>
        /// See <see cref="Utils.ConvertListToNumberedLines(IEnumerable{string}, bool)"/>.
        /// </summary>
        public static string ConvertListToNumberedLines(this IEnumerable<string> list, bool addNumbers) => Utils.ConvertListToNumberedLines(list, addNumbers);

        /// <summary>
        /// See <see cref="Utils.ParseTime(string)"/>.
        /// </summary>
        public static int ParseTime(this string time) => Utils.ParseTime(time);

        /// <summary>
        /// See <see cref="Utils.ParseXMLDuration(string)"/>.
        /// </summary>
        public static int ParseXMLDuration(this string duration) => Utils.ParseXMLDuration(duration);

        /// <summary>
        /// See <see cref="Utils.ExtractFirstDecimalFromString(string)"/>.
        /// </summary>
        public static string ExtractFirstDecimalFromString(this string value) => Utils.ExtractFirstDecimalFromString(value);
    }
}
