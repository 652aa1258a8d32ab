/*
 * Reads the whole stream as JSON with a top-level rows array and deserializes it with Json.NET
 * into FoodPlannerRecipes. Each row with a non-empty raw title is then converted into a Recipe.
 * Text fields arrive URL-encoded with '+' for spaces, and a missing value may be the literal text
 * "null". DecodeStringAndClean undoes both before yields, tags and ingredients are split and
 * formatted.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using GarnoLio.Core.Common;

namespace GarnoLio.Core.DataModel.FileImporters
{
    public class FileImporterFoodPlanner
    {
        #region Public Properties

        /// <summary>
        /// Text that opens the JSON this importer expects, starting with the rows property.
        /// </summary>
        public static readonly string IdentifyingContent = "{\"rows\":";

        #endregion

        #region Public Static Properties

        public static string FileNameDescription
        {
            get { return FileImporter.FileNameDescription("Food Planner", FileExtensions); }
        }

        public static List<string> FileExtensions
        {
            get { return new List<string>(new[] {".txt"}); }
        }

        #endregion

        #region Public Static Methods

        public static IEnumerable<Recipe> ImportFromFileStream(string filename, Stream fileStream,
            Func<string, Task<MemoryStream>> GetFile, bool loadPhotos,
            CancellationToken cancellationToken)
        {
            // Disposing the reader when the method returns is harmless, because ReadToEnd has
            // already consumed the stream and the lazy query runs only over deserialized objects.
            using (StreamReader reader = new StreamReader(fileStream))
            {
                var deserializedData = JsonConvert.DeserializeObject<FoodPlannerRecipes>(reader.ReadToEnd());

                return deserializedData.rows
                    .WithCancellation(cancellationToken)
                    .Where(r => !string.IsNullOrEmpty(r.title))
                    .Select(r => r.ConvertToRecipe());
            }
        }

        #endregion

        #region Public Classes

        public class FoodPlannerRecipes
        {
            public List<FoodPlannerRecipe> rows { get; set; }
        }


        /// <summary>
        /// Property names match the JSON keys so Json.NET can fill them without attributes.
        /// </summary>
        public class FoodPlannerRecipe
        {
            public string tags { get; set; }
            public string ingredients { get; set; }
            public long id { get; set; }
            public string videourl { get; set; }
            public string title { get; set; }
            public string source { get; set; }
            public string instructions { get; set; }
            public long yield { get; set; }
            public string yieldunit { get; set; }
            public string notes { get; set; }

            public Recipe ConvertToRecipe()
            {
                var recipe = new Recipe
                {

                    Title = DecodeStringAndClean(title),
                    Categories = ConvertTags(tags),
                    ServingSize = ConvertYield(yield, yieldunit),
                    Ingredients = ConvertIngredients(ingredients),
                    Directions = DecodeStringAndClean(instructions).DuplicateLineBreaks(),
                    Notes = DecodeStringAndClean(notes),
                    Source = DecodeStringAndClean(source)
                };

                FileImporter.CleanRecipeProperties(recipe);

                return recipe;
            }

            /// <summary>
            /// Null or the text "null" gives an empty string. '+' is replaced before unescaping, so
            /// an encoded %2B still ends up as a literal plus. For example, "Apple+Pie%21" becomes
            /// "Apple Pie!".
            /// </summary>
            private string DecodeStringAndClean(string encodedString)
            {
                if (encodedString == null || encodedString == "null")
                {
                    return string.Empty;
                }

                encodedString = encodedString.Replace('+', ' ');
                return Uri.UnescapeDataString(encodedString);
            }

            /// <summary>
            /// For example, 4 with "cups" gives "4 cups", 0 with "cups" gives "cups", and 4 with
            /// null gives "4". The space is added only when both sides are non-empty.
            /// </summary>
            private string ConvertYield(long yield, string yieldUnit)
            {
                var yieldValue = yield > 0 ? yield.ToString() : string.Empty;

                yieldUnit = DecodeStringAndClean(yieldUnit);

                var spaceBetween = (!string.IsNullOrEmpty(yieldValue) && !string.IsNullOrEmpty(yieldUnit)) ? " " : string.Empty;
                return yieldValue + spaceBetween + yieldUnit;
            }

            /// <summary>
            /// Splits decoded tags on commas and drops blanks. For example, "a, b,,c " gives a, b
            /// and c.
            /// </summary>
            private List<string> ConvertTags(string tags)
            {
                tags = DecodeStringAndClean(tags);
                return tags.Split(new[] {','}, StringSplitOptions.RemoveEmptyEntries)
                    .Select(c => c.Trim())
                    .Where(c => !string.IsNullOrEmpty(c))
                    .ToList();
            }

            private string ConvertIngredients(string ingredients)
            {
                ingredients = DecodeStringAndClean(ingredients);
                // Accepts any line-ending style and keeps empty lines, then rejoins them with
                // Environment.NewLine.
                var splittedIngredients = ingredients.Split(new[] {"\r\n", "\r", "\n"}, StringSplitOptions.None);

                return string.Join(Environment.NewLine, splittedIngredients.Select(i => ConvertSingleIngredient(i)));
            }

            /// <summary>
            /// Fields are separated by "##". A leading number is reformatted to at most five
            /// decimals using the current culture, and fields that are exactly "null" are dropped.
            /// For example, "1.50##cup##sugar" gives "1.5 cup sugar".
            /// </summary>
            private string ConvertSingleIngredient(string ingredient)
            {
                var splittedIngredients = ingredient.Split(new[] {"##"}, StringSplitOptions.RemoveEmptyEntries)
                    .ToList();

                if (splittedIngredients.Count > 0)
                {
                    double quantity = 0;
                    if (double.TryParse(splittedIngredients[0], NumberStyles.Any, CultureInfo.InvariantCulture, out quantity))
                    {
                        splittedIngredients[0] = quantity.ToString("0.#####");
                    }
                }

                return string.Join(" ", splittedIngredients.Where(i2 => i2 != "null"));
            }
        }

        #endregion
    }
}
