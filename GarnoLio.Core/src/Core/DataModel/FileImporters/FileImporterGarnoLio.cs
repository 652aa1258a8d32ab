namespace GarnoLio.Core.DataModel.FileImporters
{
    using GarnoLio.Core.Common;
    using HtmlAgilityPack;
    using ICSharpCode.SharpZipLib.Zip;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Restores the app's own backup: the zip that FileExporterBase writes, a recipes.html page
    /// with one recipe-details block per recipe, whose itemprop tags carry the values, and the
    /// photos under images/. Recipes keep their ids, so restoring over the same data updates them.
    /// </summary>
    public class FileImporterGarnoLio
    {
        private static readonly Regex LinkTag = new Regex(@"</?a\b[^>]*>", RegexOptions.IgnoreCase);

        public static string FileNameDescription => FileImporter.FileNameDescription("GarnoLio", FileExtensions);

        public static List<string> FileExtensions => new List<string> { ".zip" };

        /// <summary>
        /// A zip without recipes.html is refused with an exception. Recipes are read lazily while
        /// the zip stays open; photos are read only when loadPhotos is set.
        /// </summary>
        public static IEnumerable<Recipe> ImportFromFileStream(string filename, Stream fileStream, Func<string, Task<MemoryStream>> GetFile, bool loadPhotos, CancellationToken cancellationToken)
        {
            using (var zipFile = new ZipFile(fileStream))
            {
                var page = FileImporterHelper.ReadZipFile(zipFile, "recipes.html");
                if (page == null)
                {
                    throw new InvalidDataException("The zip holds no recipes.html");
                }

                var htmlDoc = new HtmlDocument();
                htmlDoc.LoadHtml(FileImporterHelper.ReadText(page));

                foreach (var node in htmlDoc.DocumentNode.Descendants("div").Where(d => d.HasClass("recipe-details")))
                {
                    cancellationToken.ThrowIfCancellationRequested();

                    var recipe = ConvertToRecipe(node, loadPhotos ? zipFile : null);
                    if (recipe != null)
                    {
                        yield return recipe;
                    }
                }
            }
        }

        private static Recipe ConvertToRecipe(HtmlNode node, ZipFile photos)
        {
            var recipe = new Recipe
            {
                Title = Value(Properties(node, "name").FirstOrDefault()),
                ShareId = Value(Properties(node, "recipeShareId").FirstOrDefault()),
                LinkedRecipeIds = Values(node, "recipeLinkedRecipeId"),
                IsFavourite = bool.TryParse(Value(Properties(node, "recipeIsFavourite").FirstOrDefault()), out var isFavourite) && isFavourite,
                Rating = int.TryParse(Value(Properties(node, "recipeRating").FirstOrDefault()), out var rating) ? rating : 0,
                Courses = Values(node, "recipeCourse"),
                Categories = Values(node, "recipeCategory"),
                Collections = Values(node, "recipeCollection"),
                Source = Value(Properties(node, "recipeSource").FirstOrDefault()),
                ServingSize = Value(Properties(node, "recipeYield").FirstOrDefault()),
                PreparationTime = Utils.ParseXMLDuration(Value(Properties(node, "prepTime").FirstOrDefault())),
                CookingTime = Utils.ParseXMLDuration(Value(Properties(node, "cookTime").FirstOrDefault())),
                Ingredients = Lines(node, "recipeIngredients"),
                Directions = Lines(node, "recipeDirections"),
                Notes = Lines(node, "recipeNotes"),
                NutServingSize = Value(Properties(node, "recipeNutServingSize").FirstOrDefault()),
                NutCalories = Nutrition(node, "recipeNutCalories"),
                NutTotalFat = Nutrition(node, "recipeNutTotalFat"),
                NutSaturatedFat = Nutrition(node, "recipeNutSaturatedFat"),
                NutCholesterol = Nutrition(node, "recipeNutCholesterol"),
                NutSodium = Nutrition(node, "recipeNutSodium"),
                NutTotalCarbohydrate = Nutrition(node, "recipeNutTotalCarbohydrate"),
                NutDietaryFiber = Nutrition(node, "recipeNutDietaryFiber"),
                NutSugars = Nutrition(node, "recipeNutSugars"),
                NutProtein = Nutrition(node, "recipeNutProtein"),
            };

            // The photos are the app's own, already scaled, so they are taken as they are. They
            // replace the stored ones and are added before the id is set, so none of an existing
            // recipe's stored photos are read into this one.
            recipe.ClearPhotos();
            if (photos != null)
            {
                foreach (var img in node.Descendants("img").Where(i => i.HasClass("recipe-photos")))
                {
                    var photo = FileImporterHelper.ReadZipFile(photos, img.GetAttributeValue("src", string.Empty));
                    if (photo != null)
                    {
                        recipe.AddPhoto(photo);
                    }
                }
            }

            recipe.Id = Value(Properties(node, "recipeId").FirstOrDefault());
            // The backup holds no added date: a recipe restored over a stored one keeps its date,
            // any other is dated today as a new recipe is.
            recipe.AddedDate = (string.IsNullOrEmpty(recipe.Id) ? null : new RecipeRepository().GetById(recipe.Id))?.AddedDate ?? DateTime.UtcNow;

            return FileImporterHelper.Cleaned(recipe);
        }

        private static IEnumerable<HtmlNode> Properties(HtmlNode node, string itemprop)
        {
            return node.Descendants().Where(n => n.GetAttributeValue("itemprop", null) == itemprop);
        }

        /// <summary>
        /// A meta tag's content or an element's text, decoded.
        /// </summary>
        private static string Value(HtmlNode node)
        {
            if (node == null)
            {
                return null;
            }

            return WebUtility.HtmlDecode(node.Name == "meta" ? node.GetAttributeValue("content", string.Empty) : node.InnerText);
        }

        private static List<string> Values(HtmlNode node, string itemprop)
        {
            return Properties(node, itemprop).Select(Value).ToList();
        }

        /// <summary>
        /// One line per paragraph, keeping its bold and italic tags (joined again where the export
        /// wrote a link run apart) and dropping the links the export made of web addresses.
        /// </summary>
        private static string Lines(HtmlNode node, string itemprop)
        {
            var lines = Properties(node, itemprop).FirstOrDefault()?.Elements("p").Select(p => new Interface.DataModel.AttributedString(WebUtility.HtmlDecode(LinkTag.Replace(p.InnerHtml, string.Empty))).ToFormattedValue());
            return lines == null ? string.Empty : string.Join(Environment.NewLine, lines);
        }

        private static double? Nutrition(HtmlNode node, string itemprop)
        {
            return double.TryParse(Value(Properties(node, itemprop).FirstOrDefault()), NumberStyles.Float, CultureInfo.InvariantCulture, out var value) ? value : (double?)null;
        }
    }
}
