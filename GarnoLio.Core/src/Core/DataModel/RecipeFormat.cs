/*
 * Builds two forms of recipes: plain text for sharing, and one HTML page for printing. Both forms
 * follow the same order. They start with the title, then the labelled values from
 * GetLabelledValues (serving size, preparation time, cooking time, source), then the ingredient,
 * direction and note sections. The HTML form can also add a photo and a nutrition section, as the
 * print settings say. The scale string is passed on to the recipe's scaled ingredient and serving
 * size methods; directions and notes are never scaled. Both section helpers drop a section whose
 * lines are empty, so a missing part leaves no stray header.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using GarnoLio.Core.Common;
using GarnoLio.Core.Interface.DataModel;
using Localization.Core;

namespace GarnoLio.Core.DataModel
{
    /// <summary>
    /// Recipe text as printed and shared.
    /// </summary>
    public static class RecipeFormat
    {
        /// <summary>
        /// A web address source prints as its site name ("www.example.com"); any other source
        /// prints as written.
        /// </summary>
        public static string GetPrintFormattedSource(string source)
        {
            Uri uri;
            if (!string.IsNullOrWhiteSpace(source) &&
                Uri.TryCreate(source.Trim(), UriKind.Absolute, out uri) &&
                (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
            {
                return uri.Host;
            }

            // Null, blank and non-web sources come back exactly as given, untrimmed.
            return source;
        }

        /// <summary>
        /// The recipe as plain text for sharing, with its ingredients and serving size scaled.
        /// Parts the recipe lacks are left out.
        /// </summary>
        public static string GetTextDescription(Recipe recipe, string scale)
        {
            var sb = new StringBuilder();
            sb.AppendLine(recipe.Title);
            // Each value is written as "label: value" on its own line, in the same order the
            // printed page uses.
            foreach (var (label, value) in GetLabelledValues(recipe, scale))
            {
                sb.AppendLine(label + ": " + value);
            }

            // Each non-empty section is written as a blank line, the header, then the unformatted
            // text of each line.
            AppendTextSection(sb, AppResources.Recipe_Ingredients, recipe.ScaledIngredientsAsLines(scale));
            AppendTextSection(sb, AppResources.Recipe_Directions, recipe.DirectionsAsLines);
            AppendTextSection(sb, AppResources.Recipe_Notes, recipe.NotesAsLines);

            return sb.ToString();
        }

        /// <summary>
        /// One HTML page of the recipes for the print preview, in the text size and page layout
        /// chosen in the print options: each recipe on its own page, or one after another when
        /// compact. Full pages show the recipe's photo; the photo, the notes and the nutrition
        /// print as the print options (AppSettings.RecipePrintInclude...) say.
        /// </summary>
        public static Task<string> GetHtmlDescriptionForPrinting(List<Recipe> recipes, string scale)
        {
            // With no selection, the text size falls back to Medium. The layout counts as compact
            // only when Compact is actually selected, so a missing layout choice gives one page
            // per recipe.
            var textSize = RecipePrintTextSizeItem.SelectedRecipePrintTextSizeItem?.Value ?? RecipePrintTextSize.Medium;
            var isCompact = RecipePrintPageLayoutItem.SelectedRecipePrintPageLayoutItem?.Value == RecipePrintPageLayout.Compact;
            // Each of the four text sizes maps to a point size that applies to the whole body.
            var fontSize = new Dictionary<RecipePrintTextSize, string>
            {
                { RecipePrintTextSize.Small, "10pt" }, { RecipePrintTextSize.Medium, "12pt" }, { RecipePrintTextSize.Large, "14pt" }, { RecipePrintTextSize.XLarge, "17pt" }
            }[textSize];

            var sb = new StringBuilder();
            sb.AppendLine("<!DOCTYPE html>");
            sb.AppendLine("<html>");
            sb.AppendLine("<body style='font-family:sans-serif;font-size:" + fontSize + ";'>");
            for (int i = 0; i < recipes.Count; i++)
            {
                var recipe = recipes[i];
                // The break goes after every recipe but the last, so the document does not end on
                // a blank page. With three recipes, indices 0 and 1 get the break and index 2 does
                // not. Compact layout never gets a break.
                var pageBreak = !isCompact && i < recipes.Count - 1 ? " style='page-break-after:always;'" : string.Empty;
                sb.AppendLine("<div" + pageBreak + ">");
                sb.AppendLine("<h2>" + WebUtility.HtmlEncode(recipe.Title) + "</h2>");
                if (AppSettings.RecipePrintIncludePhotos && !isCompact && recipe.Photo != null)
                {
                    // The photo bytes are embedded inline as a base64 data URI with a JPEG type,
                    // so the page needs no separate file. Compact layout leaves photos out.
                    sb.AppendLine("<img style='max-width:50%;' src='data:image/jpeg;base64," + Convert.ToBase64String(recipe.Photo) + "'/>");
                }

                foreach (var (label, value) in GetLabelledValues(recipe, scale))
                {
                    // The label and value are HTML-encoded, because a title or source can hold
                    // characters such as "<" or "&".
                    sb.AppendLine("<div><b>" + WebUtility.HtmlEncode(label) + ":</b> " + WebUtility.HtmlEncode(value) + "</div>");
                }

                AppendHtmlSection(sb, AppResources.Recipe_Ingredients, recipe.ScaledIngredientsAsLines(scale));
                AppendHtmlSection(sb, AppResources.Recipe_Directions, recipe.DirectionsAsLines);
                if (AppSettings.RecipePrintIncludeNotes)
                    AppendHtmlSection(sb, AppResources.Recipe_Notes, recipe.NotesAsLines);
                // Nutrition lines are plain strings, so each is wrapped in an AttributedString to
                // go through the same section helper.
                if (AppSettings.RecipePrintIncludeNutrition && recipe.HasNutrition)
                    AppendHtmlSection(sb, AppResources.Recipe_Nutrition, GetNutritionLines(recipe).Select(l => new AttributedString(l)));
                sb.AppendLine("</div>");
            }

            sb.AppendLine("</body>");
            sb.AppendLine("</html>");

            // All the work is synchronous, so the result is handed back as an already-completed
            // task.
            return Task.FromResult(sb.ToString());
        }

        /// <summary>
        /// Yields only the values the recipe has, in a fixed order. The formatted times are trimmed
        /// of surrounding spaces before use.
        /// </summary>
        private static IEnumerable<(string, string)> GetLabelledValues(Recipe recipe, string scale)
        {
            if (recipe.HasServingSize)
                yield return (AppResources.Recipe_Serving_size, recipe.ScaledServingSize(scale));
            if (recipe.HasPreparationTime)
                yield return (AppResources.Recipe_Preparation_time, Formatting.FormatTime(recipe.PreparationTime).Trim());
            if (recipe.HasCookingTime)
                yield return (AppResources.Recipe_Cooking_time, Formatting.FormatTime(recipe.CookingTime).Trim());
            if (!string.IsNullOrWhiteSpace(recipe.Source))
                yield return (AppResources.Recipe_Source, GetPrintFormattedSource(recipe.Source));
        }

        /// <summary>
        /// "Amount per serving", then each nutrition value the recipe has, with its label and unit.
        /// </summary>
        private static IEnumerable<string> GetNutritionLines(Recipe recipe)
        {
            // Any value that formats to an empty string is filtered out, so the list holds only
            // the header line and the nutrients that are actually shown.
            var n = NutritionFormat.Instance;
            return new[]
            {
                AppResources.Recipe_Amount_per_serving,
                n.CaloriesFormattedValueWithLabelAndUnit(recipe.NutCalories),
                n.TotalFatFormattedValueWithLabelAndUnit(recipe.NutTotalFat),
                n.SaturatedFatFormattedValueWithLabelAndUnit(recipe.NutSaturatedFat),
                n.CholesterolFormattedValueWithLabelAndUnit(recipe.NutCholesterol),
                n.SodiumFormattedValueWithLabelAndUnit(recipe.NutSodium),
                n.TotalCarbohydrateFormattedValueWithLabelAndUnit(recipe.NutTotalCarbohydrate),
                n.DietaryFiberFormattedValueWithLabelAndUnit(recipe.NutDietaryFiber),
                n.SugarsFormattedValueWithLabelAndUnit(recipe.NutSugars),
                n.ProteinFormattedValueWithLabelAndUnit(recipe.NutProtein)
            }.Where(l => l.Length > 0);
        }

        private static void AppendTextSection(StringBuilder sb, string header, IEnumerable<AttributedString> lines)
        {
            // The lines are listed once, so the emptiness check and the loop do not enumerate the
            // source twice.
            var list = lines.ToList();
            if (!list.Any())
                return;

            sb.AppendLine();
            sb.AppendLine(header);
            foreach (var line in list)
                sb.AppendLine(line.UnformattedValue);
        }

        private static void AppendHtmlSection(StringBuilder sb, string header, IEnumerable<AttributedString> lines)
        {
            var list = lines.ToList();
            if (!list.Any())
                return;

            // Only the header is encoded here; each line is inserted as its HtmlFormattedValue
            // without further encoding.
            sb.AppendLine("<h3>" + WebUtility.HtmlEncode(header) + "</h3>");
            foreach (var line in list)
                sb.AppendLine("<div>" + line.HtmlFormattedValue + "</div>");
        }
    }
}
