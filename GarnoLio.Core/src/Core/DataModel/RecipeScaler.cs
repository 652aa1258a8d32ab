using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using GarnoLio.Core.Common;
using Localization.Core;

namespace GarnoLio.Core.DataModel
{
    /// <summary>
    /// Splits ingredient and serving size text into number and text tokens, so that amounts can be
    /// scaled, and so that similar shopping list items ("1 cup flour", "2 cups flour") can be summed.
    /// </summary>
    public static class RecipeScaler
    {
        public enum UnitSystem
        {
            Metric,
            Imperial
        }

        /// <summary>
        /// A run of text between numbers, as written.
        /// </summary>
        public class Token
        {
            public string Text { get; set; }

            public override string ToString()
            {
                return Text;
            }
        }

        /// <summary>
        /// A number in the text: Value is its amount, ParsedValue the text it was read from (or
        /// was formatted to after scaling or summing).
        /// </summary>
        public class NumberToken : Token
        {
            public float Value { get; set; }

            public string ParsedValue { get { return Text; } }

            /// <summary>
            /// Written as a decimal ("1.5", "0,25") rather than as a whole number or fraction.
            /// </summary>
            public bool IsDecimal { get; set; }
        }

        private static readonly Dictionary<char, float> VulgarFractions = new Dictionary<char, float>
        {
            { '½', 1f / 2 }, { '⅓', 1f / 3 }, { '⅔', 2f / 3 }, { '¼', 1f / 4 }, { '¾', 3f / 4 },
            { '⅕', 1f / 5 }, { '⅖', 2f / 5 }, { '⅗', 3f / 5 }, { '⅘', 4f / 5 }, { '⅙', 1f / 6 },
            { '⅚', 5f / 6 }, { '⅛', 1f / 8 }, { '⅜', 3f / 8 }, { '⅝', 5f / 8 }, { '⅞', 7f / 8 }
        };

        // Mixed fraction ("1 1/2", "1½"), fraction ("3/4"), vulgar fraction ("½") or whole/decimal number.
        private static readonly Regex NumberRegex = new Regex(
            @"(?<whole>\d+)\s+(?<num>\d+)\s*[/⁄]\s*(?<den>\d+)" +
            @"|(?<whole>\d+)\s?(?<vulgar>[½⅓⅔¼¾⅕⅖⅗⅘⅙⅚⅛⅜⅝⅞])" +
            @"|(?<num>\d+)\s*[/⁄]\s*(?<den>\d+)" +
            @"|(?<vulgar>[½⅓⅔¼¾⅕⅖⅗⅘⅙⅚⅛⅜⅝⅞])" +
            @"|(?<decimal>\d*[.,]\d+|\d+)");

        /// <summary>
        /// Splits the text into alternating text and number tokens; an empty text gives no tokens.
        /// </summary>
        public static List<Token> Tokenize(string text)
        {
            var tokens = new List<Token>();
            if (string.IsNullOrEmpty(text))
                return tokens;

            var position = 0;
            foreach (Match match in NumberRegex.Matches(text))
            {
                if (match.Index > position)
                    tokens.Add(new Token { Text = text.Substring(position, match.Index - position) });

                tokens.Add(CreateNumberToken(match));
                position = match.Index + match.Length;
            }

            if (position < text.Length)
                tokens.Add(new Token { Text = text.Substring(position) });

            return tokens;
        }

        private static NumberToken CreateNumberToken(Match match)
        {
            float value = 0;
            var isDecimal = false;
            if (match.Groups["whole"].Success)
                value = float.Parse(match.Groups["whole"].Value, CultureInfo.InvariantCulture);
            if (match.Groups["num"].Success)
            {
                var denominator = float.Parse(match.Groups["den"].Value, CultureInfo.InvariantCulture);
                if (denominator != 0)
                    value += float.Parse(match.Groups["num"].Value, CultureInfo.InvariantCulture) / denominator;
            }
            if (match.Groups["vulgar"].Success)
                value += VulgarFractions[match.Groups["vulgar"].Value[0]];
            if (match.Groups["decimal"].Success)
            {
                var number = match.Groups["decimal"].Value;
                isDecimal = number.Contains('.') || number.Contains(',');
                value = float.Parse(number.Replace(',', '.'), CultureInfo.InvariantCulture);
            }

            return new NumberToken { Text = match.Value, Value = value, IsDecimal = isDecimal };
        }

        /// <summary>
        /// Formats an amount in the style of the number it came from: decimals stay decimals (with
        /// the same separator), whole numbers and fractions become the nearest fraction, and
        /// amounts of ten or more are rounded to whole numbers.
        /// </summary>
        private static NumberToken CreateNumberToken(float value, NumberToken style)
        {
            string text;
            if (style.IsDecimal)
            {
                text = value.ToString("0.##", CultureInfo.InvariantCulture);
                if (style.Text.Contains(','))
                    text = text.Replace('.', ',');
            }
            else if (value >= 10)
            {
                text = Math.Round(value).ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                text = Formatting.FormatAsNearestFraction(value);
            }

            return new NumberToken { Text = text, Value = value, IsDecimal = style.IsDecimal };
        }

        /// <summary>
        /// Reads a scale or serving count such as "2", "1.5", "1,5", "1/2", "1 1/2" or "½". Only a
        /// positive number with nothing else around it is accepted.
        /// </summary>
        public static bool TryParseScale(string text, out float scale)
        {
            scale = 0;
            var tokens = Tokenize(text?.Trim());
            if (tokens.Count == 1 && tokens[0] is NumberToken numberToken && numberToken.Value > 0)
            {
                scale = numberToken.Value;
                return true;
            }

            return false;
        }

        /// <summary>
        /// A scale that is empty or equal to 1 leaves the recipe as written.
        /// </summary>
        public static bool IsDefaultScale(string scale)
        {
            float value;
            return string.IsNullOrWhiteSpace(scale) || (TryParseScale(scale, out value) && value == 1);
        }

        /// <summary>
        /// Multiplies every number of the text by the scale; text with a default or unreadable
        /// scale is returned as it is.
        /// </summary>
        public static string ScaleText(string text, string scale)
        {
            float value;
            if (string.IsNullOrEmpty(text) || IsDefaultScale(scale) || !TryParseScale(scale, out value))
                return text;

            return FormatTokenList(Tokenize(text)
                .Select(t => t is NumberToken n ? CreateNumberToken(n.Value * value, n) : t)
                .ToList());
        }

        /// <summary>
        /// The serving count for a scale, e.g. 4 servings at scale 1.5 gives "6".
        /// </summary>
        public static string ScaleServingSize(string servingSize, string scale)
        {
            return ScaleText(servingSize, scale);
        }

        /// <summary>
        /// The first number of a serving size ("Serves 4-6" gives 4), or null when it has none.
        /// </summary>
        public static NumberToken GetScalingSizeFirstNumber(string servingSize)
        {
            return Tokenize(servingSize).OfType<NumberToken>().FirstOrDefault();
        }

        public static string FormatTokenList(List<Token> tokens)
        {
            var sb = new StringBuilder();
            if (tokens != null)
            {
                foreach (var token in tokens)
                    sb.Append(token.Text);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Two lists can be summed when their numbers stand at the same places and the text
        /// between them is the same, ignoring case, spacing and a plural "s" or "es" on a word.
        /// </summary>
        public static bool AreSumableTokenLists(List<Token> tokens1, List<Token> tokens2)
        {
            if (tokens1 == null || tokens2 == null || tokens1.Count != tokens2.Count || tokens1.Count == 0)
                return false;

            for (int i = 0; i < tokens1.Count; i++)
            {
                var isNumber1 = tokens1[i] is NumberToken;
                if (isNumber1 != (tokens2[i] is NumberToken))
                    return false;

                if (!isNumber1 && !AreSimilarTexts(tokens1[i].Text, tokens2[i].Text))
                    return false;
            }

            return true;
        }

        private static bool AreSimilarTexts(string text1, string text2)
        {
            var words1 = SplitWords(text1);
            var words2 = SplitWords(text2);
            if (words1.Length != words2.Length)
                return false;

            for (int i = 0; i < words1.Length; i++)
            {
                var w1 = words1[i];
                var w2 = words2[i];
                if (w1 != w2 && w1 + "s" != w2 && w2 + "s" != w1 && w1 + "es" != w2 && w2 + "es" != w1)
                    return false;
            }

            return true;
        }

        private static string[] SplitWords(string text)
        {
            return text.ToLowerInvariant().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Adds the numbers of two sumable lists. The text keeps the first list's wording, or the
        /// longer (plural) wording where the sum before it is more than one.
        /// </summary>
        public static List<Token> SumTokenLists(List<Token> tokens1, List<Token> tokens2)
        {
            var result = new List<Token>();
            NumberToken lastNumber = null;
            for (int i = 0; i < tokens1.Count; i++)
            {
                if (tokens1[i] is NumberToken n1 && tokens2[i] is NumberToken n2)
                {
                    lastNumber = CreateNumberToken(n1.Value + n2.Value, n1);
                    result.Add(lastNumber);
                }
                else
                {
                    var text = tokens1[i].Text;
                    if (lastNumber != null && lastNumber.Value > 1 && tokens2[i].Text.Length > text.Length)
                        text = tokens2[i].Text;
                    result.Add(new Token { Text = text });
                }
            }

            return result;
        }

        /// <summary>
        /// The next larger scale: halves up to 1, then the next whole number.
        /// </summary>
        public static string IncreaseScale(string scale)
        {
            float value;
            if (!TryParseScale(scale, out value))
                return "1";

            value = value < 1 ? Math.Min(value * 2, 1) : (float)Math.Floor(value) + 1;
            return value.ToString("0.###", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The next smaller scale: the whole number below, then halves down to 1/8.
        /// </summary>
        public static string DecreaseScale(string scale)
        {
            float value;
            if (!TryParseScale(scale, out value))
                return "1";

            value = value > 1 ? (float)Math.Ceiling(value) - 1 : Math.Max(value / 2, 0.125f);
            return value.ToString("0.###", CultureInfo.InvariantCulture);
        }

        public static string AdjustServingSizeLabel(string scale)
        {
            return IsDefaultScale(scale) ? AppResources.Recipe_Adjust + " +/-" :
                string.Format("{0} x{1}", AppResources.Recipe_Adjust, scale);
        }
    }
}
