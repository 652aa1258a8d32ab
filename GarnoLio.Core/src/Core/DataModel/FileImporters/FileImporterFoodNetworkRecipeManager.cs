/*
 * Opens the stream as a zip archive, finds each entry named recipe.fnml in any folder, parses it
 * as XML and lazily yields one Recipe per recipe element under the root's recipes element,
 * dropping those whose converted title is empty. ConvertToRecipe maps child elements onto Recipe
 * properties through small helpers for servings, times and ingredients. It then looks up the first
 * image by scanning the same ZipFile again by file name. Being an iterator, the method opens the
 * archive only when enumeration starts and closes it when enumeration ends or is abandoned, so
 * fileStream must stay readable until then.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using HtmlAgilityPack;
using Newtonsoft.Json;
using GarnoLio.Core.Common;
using ICSharpCode.SharpZipLib.Zip;

namespace GarnoLio.Core.DataModel.FileImporters
{
    public class FileImporterFoodNetworkRecipeManager
    {
        #region Public Static Properties

        public static string FileNameDescription
        {
            get { return FileImporter.FileNameDescription("Food Network Recipe Manager", FileExtensions); }
        }

        public static List<string> FileExtensions
        {
            get { return new List<string>(new[] { ".fnrecipes" }); }
        }

        #endregion

        #region Public Static Methods

        public static IEnumerable<Recipe> ImportFromFileStream(string filename, Stream fileStream,
            Func<string, Task<MemoryStream>> GetFile, bool loadPhotos,
            CancellationToken cancellationToken)
        {
            using (var zf = new ZipFile(fileStream))
            {
                foreach (ZipEntry ze in zf)
                {
                    // Path.GetFileName drops folder names, so a recipe.fnml in any folder matches,
                    // and each matching entry is read in turn.
                    if (!(ze.IsFile && Path.GetFileName(ze.Name).Equals("recipe.fnml", StringComparison.OrdinalIgnoreCase)))
                    {
                        continue;
                    }

                    // The document must have a recipes element under its root, or the next
                    // statement throws.
                    var doc = XDocument.Load(zf.GetInputStream(ze));

                    // The title filter runs after conversion, so an untitled recipe's photo is
                    // still read and scaled before it is dropped.
                    var recipes = doc.Root.Element("recipes").Elements("recipe")
                        .WithCancellation(cancellationToken)
                        .Select(e => ConvertToRecipe(e, zf)).Where(r => !string.IsNullOrEmpty(r.Title));
                    foreach (var recipe in recipes)
                    {
                        yield return recipe;
                    }
                }
            }
        }

        #endregion

        #region Private Static Methods

        /// <summary>
        /// A recipe element without a title element throws here. Optional elements that are missing
        /// give null properties, but Courses always gets a one-item list, whose item is null when
        /// mealType is absent.
        /// </summary>
        private static Recipe ConvertToRecipe(XElement element, ZipFile zf)
        {
            var recipe = new Recipe();

            // Title
            recipe.Title = element.Element("title").Value;

            // Categories
            recipe.Courses = new List<string>() { element.Element("mealType")?.Value };
            // Categories stays null when there is no keywords element.
            recipe.Categories = element.Element("keywords")?.Elements("keyword").Select(e => e.Value).ToList();

            // Source
            recipe.Source = element.Element("origin")?.Value;

            // ServingSize
            recipe.ServingSize = GetServingSize(element.Element("serving"));

            // PreparationTime
            recipe.PreparationTime = GetTime(element.Element("activePrepTime"));

            // CookingTime
            recipe.CookingTime = GetTime(element.Element("cookTime"));

            // Ingredients
            recipe.Ingredients = GetIngredients(element.Element("ingredients"));

            // Directions
            recipe.Directions = element.Element("instructions")?.Value;

            // Notes
            recipe.Notes = element.Element("notes")?.Value;

            // Nutritions
            if (element.Element("nutrition") != null)
            {
                // A missing child passes null to NutrtionValueFromString, so each value is parsed
                // independently.
                var nunElement = element.Element("nutrition");
                recipe.NutCalories = NutritionFormat.NutrtionValueFromString(nunElement.Element("calories")?.Value);
                recipe.NutTotalFat = NutritionFormat.NutrtionValueFromString(nunElement.Element("fatGrams")?.Value);
                recipe.NutSaturatedFat =
                    NutritionFormat.NutrtionValueFromString(nunElement.Element("saturatedFatGrams")?.Value);
                recipe.NutCholesterol =
                    NutritionFormat.NutrtionValueFromString(nunElement.Element("cholesterolMg")?.Value);
                recipe.NutSodium = NutritionFormat.NutrtionValueFromString(nunElement.Element("sodiumMg")?.Value);
                recipe.NutTotalCarbohydrate =
                    NutritionFormat.NutrtionValueFromString(nunElement.Element("carbohydrateGrams")?.Value);
                recipe.NutDietaryFiber = NutritionFormat.NutrtionValueFromString(nunElement.Element("fiberGrams")?.Value);
                recipe.NutSugars = NutritionFormat.NutrtionValueFromString(nunElement.Element("sugarGrams")?.Value);
                recipe.NutProtein = NutritionFormat.NutrtionValueFromString(nunElement.Element("proteinGrams")?.Value);
            }

            // Photo
            if (element.Element("images") != null)
            {
                // Only the first image element's fileName attribute is used, and an images element
                // without one throws. ConvertPhoto is async, and its result comes back through
                // FileImporter.RunSyncOrAsyncForImport.
                var image = FileImporter.RunSyncOrAsyncForImport(()=>ConvertPhoto(element.Element("images")
                                                                .Element("image").Attribute("fileName").Value, zf));
                if (image != null)
                {
                    recipe.AddPhoto(image);
                }
            }

            // General cleanup
            FileImporter.CleanRecipeProperties(recipe);

            return recipe;
        }

        /// <summary>
        /// Gives the attribute's value, or an empty string when the attribute is null.
        /// </summary>
        private static string GetAttributeValueOrEmptyString(XAttribute attribute)
        {
            return attribute == null ? string.Empty : attribute.Value;
        }

        /// <summary>
        /// Each ingredient element becomes one line, joined with Environment.NewLine; a missing
        /// ingredients element gives an empty string.
        /// </summary>
        private static string GetIngredients(XElement element)
        {
            if (element == null)
            {
                return string.Empty;
            }

            return string.Join(Environment.NewLine, element.Elements("ingredient").Select(e => ConvertSingleIngredient(e)));
        }

        /// <summary>
        /// Present parts are joined with spaces in the order quantity, measure, description. For
        /// example, "2", "cups" and "flour" give "2 cups flour". Trim removes the trailing space
        /// when the description is missing, so "2", "cups" alone give "2 cups".
        /// </summary>
        private static string ConvertSingleIngredient(XElement recipeIngredient)
        {
            var stringBuilder = new StringBuilder();

            // quantity
            if (!string.IsNullOrEmpty(recipeIngredient.Element("quantity")?.Value))
            {
                stringBuilder.Append(recipeIngredient.Element("quantity").Value + " ");
            }

            // unit
            if (!string.IsNullOrEmpty(recipeIngredient.Element("measure")?.Value))
            {
                stringBuilder.Append(recipeIngredient.Element("measure").Value + " ");
            }

            // ingredient
            if (!string.IsNullOrEmpty(recipeIngredient.Element("description")?.Value))
            {
                stringBuilder.Append(recipeIngredient.Element("description").Value);
            }

            return stringBuilder.ToString().Trim();
        }


        /// <summary>
        /// Joins servingSize and servingCount with ", " only when both are present. For example, "1
        /// cup" and "4" give "1 cup, 4", while only "4" gives "4".
        /// </summary>
        private static string GetServingSize(XElement element)
        {
            if (element == null)
            {
                return string.Empty;
            }

            var stringBuilder = new StringBuilder();

            if (!string.IsNullOrEmpty(element.Element("servingSize")?.Value))
            {
                stringBuilder.Append(element.Element("servingSize").Value);
            }

            if (!string.IsNullOrEmpty(element.Element("servingCount")?.Value))
            {
                if (stringBuilder.Length > 0)
                {
                    stringBuilder.Append(", ");
                }
                stringBuilder.Append(element.Element("servingCount").Value);
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Returns minutes, or 0 when the element is missing. hourQty and minuteQty must both exist
        /// and hold integers, or Convert.ToInt32 fails.
        /// </summary>
        private static int GetTime(XElement element)
        {
            if (element == null)
            {
                return 0;
            }

            var hour = Convert.ToInt32(element.Element("hourQty").Value);
            var minute = Convert.ToInt32(element.Element("minuteQty").Value);

            // Worked cases: 1 h 30 min gives 90, 2 h 0 min gives 120, 0 h 45 min gives 45. A
            // negative hour falls back to the minutes, and a non-positive minute with a positive
            // hour gives hours times 60.
            if (hour > 0 && minute > 0)
            {
                return hour*60 + minute;
            }
            else
            {
                return hour <= 0 ? minute : hour*60;
            }
        }

        /// <summary>
        /// Uses the first file entry whose name, ignoring folders, matches the image's file name
        /// case-insensitively. It returns null for an empty path, when nothing matches, or when any
        /// exception is thrown while reading or scaling.
        /// </summary>
        private async static Task<byte[]> ConvertPhoto(string imagepath, ZipFile zf)
        {
            if (string.IsNullOrEmpty(imagepath))
            {
                return null;
            }

            try
            {
                var fileName = Path.GetFileName(imagepath);

                foreach (ZipEntry ze in zf)
                {
                    if (ze.IsFile && Path.GetFileName(ze.Name).Equals(fileName, StringComparison.OrdinalIgnoreCase))
                    {                        
                        Stream inputStream = zf.GetInputStream(ze);

                        var memoryStream = new MemoryStream();
                        inputStream.CopyTo(memoryStream);
                        // CopyTo leaves the position at the end, so the stream is rewound before
                        // the scaler reads it.
                        memoryStream.Seek(0, SeekOrigin.Begin);

                        return await ServiceLocator.ImageUtils.GetScaledImageFromStream(memoryStream, 720);
                    }
                }


            }
            catch (Exception)
            {
                return null;
            }

            return null;
        }

       

        #endregion
    }
}
