/*
 * Turns an AttributedString into an Android SpannableStringBuilder, styling each run as bold,
 * italic or both, and colouring it when needed. Span offsets are running sums of the item text
 * lengths, so they line up only when the items' texts joined in order equal UnformattedValue. A
 * separate helper flattens line breaks and tabs into spaces.
 */
namespace GarnoLio.Common
{
    using global::Android.Graphics;
    using global::Android.Text;
    using global::Android.Text.Style;
    using GarnoLio.Core.DataModel;
    using GarnoLio.Core.Interface.DataModel;

    public static class StringUtils
    {
        /// <summary>
        /// Cleans the string.
        /// This means replacing \r\n, \r, \n and \t with spaces.
        /// </summary>
        /// <returns>The cleaned string.</returns>
        public static string CleanString(this string value)
        {
            if (value == null)
            {
                return null;
            }

            // "\r\n" is replaced first so that a Windows line break becomes one space, not two.
            // For example, "a\r\nb\tc" gives "a b c".
            return value.Replace("\r\n", " ")
                .Replace("\r", " ")
                .Replace("\n", " ")
                .Replace("\t", " ");
        }

        public static SpannableStringBuilder GetSpannableString(AttributedString attributedString, bool isAllBold)
        {
            // Highlighted items can become bold, subject to the app setting, and no colours are
            // applied.
            return GetSpannableString(attributedString, isAllBold, true, null, null);
        }

        public static SpannableStringBuilder GetSpannableString(AttributedString attributedString, bool isAllBold, PortableColor textColour, PortableColor boldTextColour)
        {
            // Highlighted items are never made bold by highlighting alone, and every run is
            // coloured.
            return GetSpannableString(attributedString, isAllBold, false, textColour, boldTextColour);
        }

        private static SpannableStringBuilder GetSpannableString(AttributedString attributedString, bool isAllBold, bool showHighlightedTextInBold, PortableColor textColour, PortableColor boldTextColour)
        {
            var builder = new SpannableStringBuilder(attributedString.UnformattedValue);
            var index = 0;
            foreach (var item in attributedString.Items)
            {
                // A highlighted item is bold only when the ingredient-quantity highlighting
                // setting is on and the caller asked for highlights in bold.
                var isBold = isAllBold || item.IsBold || (item.IsHighlighted && AppSettings.HighlightRecipeIngredientQuantities && showHighlightedTextInBold);
                var isItalic = item.IsItalic;
                var style = isBold && isItalic ? TypefaceStyle.BoldItalic : isBold ? TypefaceStyle.Bold : isItalic ? TypefaceStyle.Italic : TypefaceStyle.Normal;

                if (style != TypefaceStyle.Normal)
                {
                    // ExclusiveExclusive stops the span from growing when text is inserted at its
                    // edges. For example, items "2 " (bold) and "cups" give a bold span over 0–2,
                    // and the next run starts at index 2.
                    builder.SetSpan(new StyleSpan(style), index, index + item.Text.Length, SpanTypes.ExclusiveExclusive);
                }

                // Colours apply only when both are given. Bold runs use boldTextColour and all
                // other runs, plain ones included, use textColour.
                if (textColour != null && boldTextColour != null)
                {
                    builder.SetSpan(new ForegroundColorSpan(UI.ColorFromPortableColour(isBold ? boldTextColour : textColour)), index, index + item.Text.Length, SpanTypes.ExclusiveExclusive);
                }

                index = index + item.Text.Length;
            }

            return builder;
        }
    }
}
