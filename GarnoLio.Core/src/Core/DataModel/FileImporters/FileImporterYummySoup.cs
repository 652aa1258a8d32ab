/*
 * Reads a YummySoup export, an XML property list whose root array holds one dictionary per recipe,
 * and maps each dictionary onto a Recipe. The stream is parsed up front, but dictionaries are
 * converted lazily as the caller enumerates, and recipes without a title are dropped.
 * ConvertToRecipe fills fields through small helpers for comma-separated categories, an embedded
 * key = value ingredient list, HTML directions, merged notes and up to ten embedded images, then
 * runs FileImporter.CleanRecipeProperties.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace GarnoLio.Core.DataModel.FileImporters
{
    public class FileImporterYummySoup
    {

        public static string FileNameDescription
        {
            get
            {
                return FileImporter.FileNameDescription(
                    "YummySoup",
                    FileExtensions);
            }
        }

        public static List<string> FileExtensions
        {
            get
            {
                return new List<string>()
                {
                    ".ysr"
                };
            }
        }

        public static IEnumerable<Recipe> ImportFromFileStream(
            string filename,
            Stream fileStream,
            Func<string, Task<MemoryStream>> GetFile,
            bool loadPhotos,
            CancellationToken cancellationToken)
        {
            var doc = XDocument.Load(fileStream);
            var plist = PList.ParsePListNode(doc.Root.Element("array")) as List<object>;

            // The query is deferred, so nothing is converted until enumeration, and each new
            // enumeration converts again; entries that are not dictionaries are skipped by OfType.
            return plist
                .OfType<Dictionary<string, object>>()
                .WithCancellation(cancellationToken)
                .Select(d => ConvertToRecipe(d))
                .Where(r => !string.IsNullOrEmpty(r.Title));
        }

        public static Recipe ConvertToRecipe(Dictionary<string, object> node)
        {
            var recipe = new Recipe();
            // Absent keys read as null through GetValueOrDefault; Title, Source, Ingredients and
            // Directions check ContainsKey first because they call methods on the value. Rating
            // must be a boxed int, since the unboxing cast fails for any other type.
            recipe.Title = node.ContainsKey("name") ? ((string)node.GetValueOrDefault("name")).Replace('\n', ' ') : string.Empty;
            recipe.Categories = GetCategories(node);
            recipe.PreparationTime = Utils.ParseTime((string)node.GetValueOrDefault("prepTime"));
            recipe.CookingTime = Utils.ParseTime((string)node.GetValueOrDefault("cookingTime"));
            recipe.Source = node.ContainsKey("importedFromURL") ? ((string)node.GetValueOrDefault("importedFromURL")).Replace('\n', ' ') : string.Empty;
            recipe.ServingSize = (string)node.GetValueOrDefault("yield");
            recipe.Rating = node.ContainsKey("rating") ? (int)node["rating"] : 0;
            recipe.Ingredients = node.ContainsKey("ingredientsArray") ? GetIngredients((string)node.GetValueOrDefault("ingredientsArray")) : string.Empty;
            recipe.Directions = node.ContainsKey("directions") ? GetDirections((string)node.GetValueOrDefault("directions")) : string.Empty;
            recipe.Notes = GetNotes(
                (string)node.GetValueOrDefault("recipeDescription"),
                (string)node.GetValueOrDefault("notes"));
            const int maxPromoPhotos = 10;
            // Checks keys image1 through image10; gaps are allowed, and each byte array found is
            // added in key order.
            for (int promoCount = 0; promoCount < maxPromoPhotos; promoCount++)
            {
                if (node.ContainsKey($"image{promoCount + 1}"))
                {
                    TryAddPhoto(recipe, (byte[])node[$"image{promoCount + 1}"]);
                }
            }

            FileImporter.CleanRecipeProperties(recipe);

            return recipe;
        }

        private static List<string> GetCategories(Dictionary<string, object> node)
        {
            var categories = new List<string>();
            if (node.ContainsKey("keywords"))
            {
                // Keywords come first, then cuisine; pieces are not trimmed and duplicates are
                // kept, so "Soup, Italian" yields "Soup" and " Italian".
                categories.AddRange(
                    ((string)node
                    .GetValueOrDefault("keywords"))
                    .Split(new[] { ',' })
                    .Where(s => !string.IsNullOrWhiteSpace(s))
                    .Select(s => s.Replace('\n', ' ')));
            }
            if (!string.IsNullOrWhiteSpace((string)node.GetValueOrDefault("cuisine")))
            {
                categories.AddRange(
                    ((string)node
                    .GetValueOrDefault("cuisine"))
                    .Split(new[] { ',' })
                    .Where(s => !string.IsNullOrWhiteSpace(s))
                    .Select(s => s.Replace('\n', ' ')));
            }
            return categories;
        }

        private static string GetIngredients(string ingredientsArray)
        {
            var ingredientList = new List<string>();
            // Input is a parenthesised list of brace blocks separated by a comma and newline;
            // stripping the outer parentheses and newlines lets the split on ",\n" yield one chunk
            // per ingredient.
            var node = ingredientsArray
                .TrimStart(new[] { '(' })
                .TrimStart(new[] { '\n' })
                .TrimEnd(new[] { ')' })
                .TrimEnd(new[] { '\n' });
            // Only lines containing " = " count, split at the first occurrence: quantity = "2";
            // gives key quantity and value "2" with the semicolon removed but the quotes kept for
            // TrimQuotes. A key repeated in one block makes ToDictionary throw.
            var indgredientNodes = node.Split(new string[] { ",\n" }, StringSplitOptions.None)
                .Select(s2 => s2
                    .Split(new string[] { "\n" }, StringSplitOptions.None)
                    .Where(s => s.Contains(" = "))
                    .Select(token => new { keyvalues = token.Split(new string[] { " = " }, 2, StringSplitOptions.None) })
                    .ToDictionary(x => x.keyvalues.First().Trim(), x => x.keyvalues.Last().TrimEnd(new char[] { ';' })));

            foreach (var ingredientDict in indgredientNodes)
            {
                ingredientList.Add(ConvertSingleIngredient(ingredientDict));
            }
            var ingredientString = string.Join(Environment.NewLine, ingredientList);
            var decodedIngredientString = DecodeUnicodeEncodedCharacters(ingredientString);
            return decodedIngredientString;
        }

        private static string DecodeUnicodeEncodedCharacters(string value)
        {
            var decodedValue = value.Replace("\\U", "\\u");
            decodedValue = System.Text.RegularExpressions.Regex.Unescape(decodedValue);
            return decodedValue;
        }

        private static string ConvertSingleIngredient(Dictionary<string, string> ingredientDict)
        {
            var ingredientString = string.Empty;
            // Joins quantity, measurement, name and then ", " with method, each only when
            // non-empty after quote trimming: 2, cups, flour, sifted gives "2 cups flour, sifted".
            if (!string.IsNullOrEmpty(TrimQuotes(ingredientDict.GetValueOrDefault("quantity"))))
            {
                ingredientString += TrimQuotes(ingredientDict["quantity"]) + " ";
            }
            if (!string.IsNullOrEmpty(TrimQuotes(ingredientDict.GetValueOrDefault("measurement"))))
            {
                ingredientString += TrimQuotes(ingredientDict["measurement"]) + " ";
            }
            if (!string.IsNullOrEmpty(TrimQuotes(ingredientDict.GetValueOrDefault("name"))))
            {
                ingredientString += TrimQuotes(ingredientDict["name"]);
            }
            if (!string.IsNullOrEmpty(TrimQuotes(ingredientDict.GetValueOrDefault("method"))))
            {
                ingredientString += ", " + TrimQuotes(ingredientDict["method"]);
            }
            // Removes the trailing space left when name is absent, e.g. quantity alone gives "2".
            ingredientString = ingredientString.Trim(new[] { ' ' });
            
            return ingredientString;
        }

        public static string TrimQuotes(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                return s;
            }

            // Strips one pair of enclosing double quotes only when both ends have one; inner
            // quotes stay.
            if (s.StartsWith("\"") &&
                s.EndsWith("\""))
            {
                s = s.TrimFirstCharacter().TrimLastCharacter();
            }

            return s;
        }

        private static string GetDirections(string directions)
        {
            var doc = new HtmlDocument();
            doc.LoadHtml(directions);
            // InnerText keeps only the text, so markup is removed and the text of separate
            // elements runs together.
            return doc.DocumentNode.InnerText;
        }

        private static string GetNotes(string recipeDescription, string notes)
        {
            var notesBuilder = new StringBuilder();

            // Merge recipeDescription and Notes
            if (!string.IsNullOrEmpty(recipeDescription))
            {
                notesBuilder.Append(recipeDescription);
            }
            if (!string.IsNullOrEmpty(notes))
            {
                // A blank line separates the two parts only when both are present.
                if (!string.IsNullOrEmpty(notesBuilder.ToString()))
                {
                    notesBuilder.Append(Environment.NewLine + Environment.NewLine);
                }
                notesBuilder.Append(notes);
            }

            return notesBuilder.ToString();
        }

        private static void TryAddPhoto(Recipe recipe, byte[] photoBytes)
        {
            // A null result from a failed conversion leaves the recipe without that photo.
            var scaledPhotoBytes = FileImporter.RunSyncOrAsyncForImport(
                () => ConvertPhoto(photoBytes));

            if (scaledPhotoBytes != null)
            {
                recipe.AddPhoto(scaledPhotoBytes);
            }
        }

        /// <summary>
        /// Any exception while scaling becomes null, so one bad image does not stop the recipe from
        /// importing.
        /// </summary>
        private static async Task<byte[]> ConvertPhoto(byte[] photo)
        {
            try
            {
                var ms = new MemoryStream(photo);
                return await ServiceLocator.ImageUtils.GetScaledImageFromStream(
                    ms,
                    720);
            }
            // Use a general exception handler when the photo conversion fails
            catch (Exception)
            {
                return null;
            }
        }
    }
}
