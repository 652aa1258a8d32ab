/*
 * Static helpers that turn a Cookbook and its recipes into printable text: print job names, a .pdf
 * file name with characters outside the FAT-safe set replaced by underscores, a bullet-joined list
 * of courses, categories and collections, and a rich text line of serving size and times. File
 * names flow CookbookPrintFileName → CookbookPrintFileNameWithoutExtension →
 * CookbookNameOrFirstRecipeName → SafeFilename. DefaultRecipeLayoutRecipe is a filled-in sample
 * recipe, built once, for showing a layout without real data.
 */
using System;
using System.Linq;
using System.Text;
using GarnoLio.Core.Interface.DataModel;
using GarnoLio.Core.Common;
using Localization.Core;

namespace GarnoLio.Core.DataModel
{
    public static class CookbookFormatting
    {
        public const string CookbookPrintFileNameExtension = ".pdf";

        /// <summary>
        /// Falls back to the localized cookbook label only when Name is null or empty; a name of
        /// only spaces is returned unchanged, unlike in CookbookNameOrFirstRecipeName.
        /// </summary>
        public static string CookbookPrintJobName(this Cookbook cookbook)
        {
            if(string.IsNullOrEmpty(cookbook.Name))
            {
                return AppResources.App_Cookbook;
            }
            return cookbook.Name;
        }

        /// <summary>
        /// Precondition: Recipes holds at least one recipe, since First() throws
        /// InvalidOperationException on an empty list; only the first recipe's title is used.
        /// </summary>
        public static string RecipePrintJobName(this Cookbook cookbook)
        {
            return cookbook.Recipes.First().Title;
        }

        /// <summary>
        /// Example: a cookbook named "Soups: Winter" gives "Soups_ Winter.pdf", the colon being
        /// replaced in SafeFilename.
        /// </summary>
        public static string CookbookPrintFileName(Cookbook cookbook)
        {
            return CookbookPrintFileNameWithoutExtension(cookbook) + CookbookPrintFileNameExtension;
        }

        public static string CookbookPrintFileNameWithoutExtension(Cookbook cookbook)
        {
            return SafeFilename(CookbookNameOrFirstRecipeName(cookbook));
        }

        /// <summary>
        /// A null, empty or whitespace name falls back to the first recipe's title, and with no
        /// recipes to the localized cookbook label; e.g. Name "  " with a first recipe titled
        /// "Pancakes" gives "Pancakes".
        /// </summary>
        public static string CookbookNameOrFirstRecipeName(Cookbook cookbook)
        {
            if (string.IsNullOrWhiteSpace(cookbook.Name))
            {
                return cookbook.Recipes.Any() ? cookbook.Recipes[0].Title : AppResources.App_Cookbook;
            }
            return cookbook.Name;
        }

        /// <summary>
        /// Joins the recipe's course, category and collection texts with " • ", each part only if
        /// the cookbook includes that kind and the recipe has at least one entry of it; returns an
        /// empty string when no part qualifies.
        /// </summary>
        public static string RecipeCoursesCategoriesAndCollectionsList(this Cookbook cookbook, Recipe recipe)
        {
            StringBuilder clist = new StringBuilder();
            if (cookbook.IncludeCourses && recipe.Courses.Any())
            {
                clist.Append(recipe.CoursesList);
            }
            if (cookbook.IncludeCategories && recipe.Categories.Any())
            {
                // The separator is added only after something is already written, so there is
                // never a leading or doubled bullet; e.g. with courses excluded but categories and
                // collections present the result is categories • collections.
                if (clist.Length > 0)
                {
                    clist.Append(" • ");
                }
                clist.Append(recipe.CategoriesList);
            }
            if (cookbook.IncludeCollections && recipe.Collections.Any())
            {
                if (clist.Length > 0)
                {
                    clist.Append(" • ");
                }
                clist.Append(recipe.CollectionsList);
            }
            return clist.ToString();
        }

        /// <summary>
        /// Builds one rich text line with a bold label and a plain value per part, in the order
        /// serving size, prep time, cook time; serving size is shown when non-empty and scaled by
        /// the given scale, and each time only when above zero. Example: serving "4", prep 0, cook
        /// 30 gives "&lt;serving label&gt;: &lt;scaled 4&gt;  |  &lt;cook label&gt;: &lt;formatted
        /// 30&gt;".
        /// </summary>
        public static AttributedString ServingSizePrepTimeAndCookTime(this Cookbook cookbook, Recipe recipe, string scale)
        {
            AttributedString result = new AttributedString();
            if (!string.IsNullOrEmpty(recipe.ServingSize))
            {
                result.AppendBold(AppResources.Recipe_Serving_size + ": ");
                result.AppendPlainText(recipe.ScaledServingSize(scale));
            }
            if (recipe.PreparationTime > 0)
            {
                // Items.Any() tells whether an earlier part was written, so the "  |  " divider
                // only ever sits between two parts.
                if(result.Items.Any())
                {
                    result.AppendPlainText("  |  ");
                }
                result.AppendBold(AppResources.Recipe_Prep_time + ": ");
                result.AppendPlainText(Common.Formatting.FormatTime(recipe.PreparationTime));
            }
            if (recipe.CookingTime > 0)
            {
                if (result.Items.Any())
                {
                    result.AppendPlainText("  |  ");
                }
                result.AppendBold(AppResources.Recipe_Cook_time + ": ");
                result.AppendPlainText(Common.Formatting.FormatTime(recipe.CookingTime));
            }
            return result;
        }

        /// <summary>
        /// Fills every field a layout preview shows: localized labels for title, course, category,
        /// collection, source and nutrition serving size, placeholder x text for ingredients,
        /// directions and notes, fixed numbers for serving size, times, rating and nutrition, and
        /// an embedded photo.
        /// </summary>
        private static Recipe CreateDefaultRecipeLayoutRecipe()
        {
            Recipe recipe = new Recipe();
            recipe.Id = string.Empty;
            recipe.Title = AppResources.Recipe_Title;
            recipe.Courses = new System.Collections.Generic.List<string> { AppResources.Recipe_Course };
            recipe.Categories = new System.Collections.Generic.List<string> { AppResources.Recipe_Category };
            recipe.Collections = new System.Collections.Generic.List<string> { AppResources.Recipe_Collection };
            recipe.Source = AppResources.Recipe_Source;
            recipe.ServingSize = "5";
            recipe.PreparationTime = 10;
            recipe.CookingTime = 20;
            // Five placeholder ingredient lines; the directions below are three numbered
            // paragraphs, each followed by a blank line.
            recipe.Ingredients = "xxx xxx xxxxxx" + Environment.NewLine +
                                 "xxxx xxxxx xxxxx" + Environment.NewLine +
                                 "xxxx xxxx xxxxxx, xxxxx" + Environment.NewLine +
                                 "xxx xxxxxx xxxxxx xxxxx" + Environment.NewLine +
                                 "xxxx xxxxxx, xxxxxxxx";
            recipe.Directions = "1. xx xxxx xxx xxxxxx, xxx xxx xxxxx, xxxxxx xxx x xxxxx xx xxxx xxxx x xxxx xxxxxxxxx. xxxxx xxxxx xxx xxxxxxx xxxxxxxxx xxxxxxxxxxx." + Environment.NewLine + Environment.NewLine +
                                "2. xxxxxxxxx, xxxxxxx xxx xxxxxxxxxx. xxxxx xx xxxxxxxx xxxxx, xxxx xxx xxxxxx xxxxx xxxxxx, xxxx xxx xxx xxxxx xxx." + Environment.NewLine + Environment.NewLine +
                                "3. xxxx xxxx xx xxxx/xxxx xxx/xxx x xxx xxx xx x xxxxxx xxxx xx xxxx. xxxxx xxx xxxxxxxxxx xxxx xxx xxxx xxxx xxx xxxxxx." + Environment.NewLine + Environment.NewLine;
            recipe.Notes = "xxx xxxx xxxxxx xxx xxx xxxxx xxxxxx xxx.";
            recipe.Rating = 4;
            recipe.NutServingSize = AppResources.Recipe_Serving_size;
            recipe.NutCalories = 100;
            recipe.NutTotalFat = 10;
            recipe.NutSaturatedFat = 10;
            // The timestamp is taken once, when the static field that holds this sample is
            // initialized, not on each use.
            recipe.AddedDate = DateTime.UtcNow;
            // The photo bytes come from an embedded base64 literal decoded here;
            // Convert.FromBase64String throws FormatException on malformed text, which would
            // surface as a type initialization failure.
            recipe.Photo = Convert.FromBase64String("/9j/4AAQSkZJRgABAQEAYABgAAD/2wBDABALDA4MChAODQ4SERATGCgaGBYWGDEjJR0oOjM9PDkzODdASFxOQERXRTc4UG1RV19iZ2hnPk1xeXBkeFxlZ2P/2wBDARESEhgVGC8aGi9jQjhCY2NjY2NjY2NjY2NjY2NjY2NjY2NjY2NjY2NjY2NjY2NjY2NjY2NjY2NjY2NjY2NjY2P/wAARCAD6APoDASIAAhEBAxEB/8QAHwAAAQUBAQEBAQEAAAAAAAAAAAECAwQFBgcICQoL/8QAtRAAAgEDAwIEAwUFBAQAAAF9AQIDAAQRBRIhMUEGE1FhByJxFDKBkaEII0KxwRVS0fAkM2JyggkKFhcYGRolJicoKSo0NTY3ODk6Q0RFRkdISUpTVFVWV1hZWmNkZWZnaGlqc3R1dnd4eXqDhIWGh4iJipKTlJWWl5iZmqKjpKWmp6ipqrKztLW2t7i5usLDxMXGx8jJytLT1NXW19jZ2uHi4+Tl5ufo6erx8vP09fb3+Pn6/8QAHwEAAwEBAQEBAQEBAQAAAAAAAAECAwQFBgcICQoL/8QAtREAAgECBAQDBAcFBAQAAQJ3AAECAxEEBSExBhJBUQdhcRMiMoEIFEKRobHBCSMzUvAVYnLRChYkNOEl8RcYGRomJygpKjU2Nzg5OkNERUZHSElKU1RVVldYWVpjZGVmZ2hpanN0dXZ3eHl6goOEhYaHiImKkpOUlZaXmJmaoqOkpaanqKmqsrO0tba3uLm6wsPExcbHyMnK0tPU1dbX2Nna4uPk5ebn6Onq8vP09fb3+Pn6/9oADAMBAAIRAxEAPwCaiiivLPaCiiigAooooAKKKKACiiigAooooAKKKKACiiigAooooAKKKKACiiigAooooAKKKKACiiigAooooAKKKKACiiigAooooAKKKKACiiigAooooAKKKKACiiigAooooAKKKKACiiigAooooAKKKKACiiigAooooAKKKKACiiigAooooAKKKKACiiigAooooAKKKKACiiigAooooAKKKKACiiigAooooAKKKKACiiigAooooAKKKKACiiigAooooAKKKKACiiigAooooAKKKKACiiigAooooAKKKKACiiigAooooAKKKKACiiigAooooAKKKKACiiigAooooAKKKKACiiigAooooAKKKKACiiigAooooAKKKKACiiigAooooAKKKKACiiigAooqCS5CnCDcfWhuw0m9ieio4ZfNU8YI61JRuJqwUUUUAFFFFABRRRQAUUUUAFFFFABRRRQAUUUUAFFFFABRRRQAUUUUAFFFFABRRRQAUUU0yIOrD86AHU13VBljiohPujYqvzDt7VVZmc5Y5NS5WLjC+5JLO0nA4X0qNVZzhRk1JFA0nJ4X1q2iKgwoxUqLerLclHRDYIvKU5OSetSUUVotDFu4UUUUAFFFFABRRRQAUUUUAFFFFABRRRQAUUUUAFFFFABRRRQAUUUUAFFMeQJx1Y9AKYQ7DMrbF9BSuNIe8qKcZyfQc0xnkIycRr6nrSKSRiFAB/eNBCI3zZkk9KVyrIZgydAz+7HApuwE4HzEenAH41MVLDdM21f7oqORsqABtTsvr/8AWqWikyFWMb5U5x+tWYoY2PmDkHoPSm28QILsAc9Ks9KcY9xTl2CiiirMwooooAKKKKACiiigAooooAKKKKACiiigAooooAKKKKACiiigAopkkgjXJBP0qP7Uno1K6Q1FsnprsEQse1Rfak9GpDcxkYKkj6UcyHyvsKp2DJG6V+1L5YHzzNk/oKb9pj3Z2nPrihrmJvvIT+FTdFWfYdueX7nyp/e7ml+SAdMsfzNN+1J/dak+0x7t2w59cU7oVn2Bs5DSDLH7qCmqhkcgnP8AeP8AQU77THnO059cUC5jUYCkfhS0K17FgDAwKKg+1J6NR9qT0aq5kRysnoqD7Uno1H2pPRqOZBysnoqKOdZG2gH8alp3uJqwUUUUCCiiigAooooAKKKKACiiigAooooAKKKKACiiigCO4XdC3tzVGtKs+VNkhX8qzmuprTfQsLbxsobnketV5F2SMvoas2r7o9vdaiu1xIG9RQ0rXQ4t81mQ0UUVBoFFFFABRRRQAUUUUAFFFHU0AWbNeGb8Ks02JNkYWnVslZHNJ3YUUUUxBRRRQAUUUUAFFFFABRRRQAUUUUAFFFFABRRRQAVBcx7k3DqP5VPRQ1cadncz4n8uQN271bnXzIsjnHIqvcReW2R90/pT7aXHyMfpWa00ZrLX3kV6KkuI/LfI+6elR1DVjRO6uFFFFABRRRQAUUUUAFT2se5t56Dp9aijQyOFFX1UIoUdBVRV9SJysrC0UUVqYBRRRQAUUUUAFFFFABRRRQAUUUUAFFFFABRRRQAUUUUAFFFFACMoZSCMg1SliMR9V7Gr1IQCMEZFJq5UZcpWSVZU8uXr2NQyI0bYap5LXvGfwNR7Ztu0qSPcVm0+pqmuhFRT/Jk/uGjyZP7hqbMq6GUU/wAmT+4aPJk/uGizC6GUqIzthRUsdszct8o/WrSIqDCjFUo3JlNLYSKMRrgde5p9FFamDdwooooAKKKKACiiigAooooAKKKKACiiigAooooAKKKKACiiigAooooAKKKKACiiigAooooAKKKKACiiigAooooAKKKKACiiigAooooAKKKKACiiigAooooAKKKKACiiigAooooAKKKKACiiigAooooAKKKKACiiigAooooAKKKKACiiigAooooAKKKKACiiigAooooAKKKKACiiigAooooAKKKKACiiigAooooAKKKKACiiigAooooAKKKKACiiigAooooAKKKKACiiigAooooAKKKKACiiigAooooAKKKKACiiigAooooAKKKKACiiigAooooAKKKKACiiigAooooAKKKKACiiigAooooAKKKKACiiigAooooAKKKKACiiigAooooAKKKKACiiigAooooAKKKKACiiigAooooAKKKKACiiigAooooAKKKKACiiigAooooA/9k=");
            return recipe;
        }

        /// <summary>
        /// Maps each character one for one, so the result has the same length as the input; null
        /// yields an empty string.
        /// </summary>
        private static string SafeFilename(string filename)
        {
            if (filename == null)
            {
                return string.Empty;
            }

            StringBuilder sb = new StringBuilder();
            foreach (char c in filename)
            {
                sb.Append(isValidFatFilenameChar(c) ? c : '_');
            }
            return sb.ToString();
        }

        /// <summary>
        /// Rejects control characters 0 to 31, DEL (127) and the nine characters " * / : &lt; &gt;
        /// ? \ |; everything else, including spaces, dots and non-ASCII letters, is accepted.
        /// </summary>
        private static bool isValidFatFilenameChar(char c)
        {
            if (c >= 0 && c <= 31)
            {
                return false;
            }
            switch (c)
            {
                case '"':
                case '*':
                case '/':
                case ':':
                case '<':
                case '>':
                case '?':
                case '\\':
                case '|':
                case (char)127:
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Built once, before the class's static members are first used, and shared by all callers,
        /// so any change made to this instance is seen everywhere.
        /// </summary>
        public static Recipe DefaultRecipeLayoutRecipe = CreateDefaultRecipeLayoutRecipe();
    }
}
