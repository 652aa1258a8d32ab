/*
 * Reads a MacGourmet export, which is a property-list XML document, and turns each recipe
 * dictionary in its top-level array into a Recipe. The input stream first passes through
 * RemoveInvalidXmlCharacterStreamReader, so characters XML forbids are dropped before XDocument
 * parses them. ConvertToRecipe then maps fixed keys onto Recipe fields, using helper methods that
 * flatten the nested ingredient, direction and note lists into text. An embedded image is scaled
 * through the image service, and the recipe is then passed to FileImporter.CleanRecipeProperties.
 */
using HtmlAgilityPack;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using GarnoLio.Core.Common;
using GarnoLio.Core.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.IO;
using System.Xml.Linq;
using System.Text;

namespace GarnoLio.Core.DataModel.FileImporters
{
    public class FileImporterMacGourmet
    {

        public static string FileNameDescription
        {
            get
            {
                return FileImporter.FileNameDescription("MacGourmet", FileExtensions);
            }
        }

        public static List<string> FileExtensions
        {
            get { return new List<string> { ".mgourmet3", ".mgourmet4" }; }
        }

        // MacGourmet node conversion code
        public static IEnumerable<Recipe> ImportFromFileStream(
            string filename, Stream fileStream, Func<string, Task<MemoryStream>> GetFile, bool loadPhotos, CancellationToken cancellationToken)
        {
            // XDocument.Load parses the whole file here, but the Select and Where after it are
            // lazy, so each recipe is converted only as the caller enumerates. Recipes whose
            // converted title is null or empty are skipped.
            var recipes = Utils.WithCancellation(
                // This is grabbing the XML from the <array> element in the Mac data file (PLIST)
                (PList.ParsePListNode(XDocument.Load(new RemoveInvalidXmlCharacterStreamReader(fileStream)).Root.Element("array")) as List<object>)
                // That parsed PLIST data is filtered to C# Dictionary<string, object> entries, which match the format of the PLIST data, and loaded into objects
                    .OfType<Dictionary<string, object>>()
                    , cancellationToken)
                    .Select(d => ConvertToRecipe(d))
                    .Where(r => !String.IsNullOrEmpty(r.Title));

            return recipes;
        }

        public static Recipe ConvertToRecipe(Dictionary<string, object> node)
        {
            Recipe recipe = new Recipe();
            // The dictionary indexer throws KeyNotFoundException for a missing key, so NAME,
            // SOURCE, SERVINGS, YIELD and the three list keys must exist in every node. COURSE_*,
            // CATEGORIES, CUISINE and IMAGE are checked first and may be absent.
            recipe.Title = (string)node["NAME"];
            // The list always holds one entry. It is an empty string when either course key is
            // missing or COURSE_ID is 0.
            recipe.Courses = new List<string> { (node.ContainsKey("COURSE_ID") && node.ContainsKey("COURSE_NAME") &&  (int)node["COURSE_ID"] != 0 ? (string)node["COURSE_NAME"] : String.Empty )};
            recipe.Categories = GetCategories(node);
            recipe.PreparationTime = 0;
            recipe.CookingTime = 0;
            recipe.Source = (string)node["SOURCE"];
            // A nonzero count wins, so SERVINGS 4 gives "4". SERVINGS 0 falls back to the YIELD
            // text.
            recipe.ServingSize = (int)node["SERVINGS"] != 0 ? ((int)node["SERVINGS"]).ToString() : (string)node["YIELD"];
            recipe.Rating = 0;
            recipe.Ingredients = GetIngredients(node["INGREDIENTS_TREE"] as List<object>);
            recipe.Directions = GetDirections(node["DIRECTIONS_LIST"] as List<object>);
            recipe.Notes = GetNotes(node["NOTES_LIST"] as List<object>);

            // Photos
            if (node.ContainsKey("IMAGE"))
            {
                TryAddPhoto(recipe, (byte[])node["IMAGE"]);
            }

            // Cleanup
            FileImporter.CleanRecipeProperties(recipe);

            return recipe;
        }

        /// <summary>
        /// Category and cuisine names are merged into one list, categories first. Entries that are
        /// not dictionaries are ignored.
        /// </summary>
        private static List<string> GetCategories(Dictionary<string, object> node)
        {
            List<string> categories = new List<string>();

            if (node.ContainsKey("CATEGORIES"))
            {
                categories.AddRange(((List<object>)node["CATEGORIES"]).OfType<Dictionary<string, object>>().Select(d => (string)d["NAME"]));
            }

            if (node.ContainsKey("CUISINE"))
            {
                categories.AddRange(((List<object>)node["CUISINE"]).OfType<Dictionary<string, object>>().Select(d => (string)d["NAME"]));
            }

            return categories;
        }

        private static string GetIngredients(List<object> ingredientList)
        {
            List<string> ingredients = new List<string>();

            // The tree mixes plain ingredient dictionaries with divider groups. A divider emits a
            // blank line, its own description as a heading, and then its nested INGREDIENTS. For
            // example, flour followed by a "Sauce" group with butter joins to "1 cup flour", "",
            // "Sauce", "2 tbsp butter".
            foreach (var ingredient in ingredientList.OfType<Dictionary<string, object>>())
            {
                // Separate multiple ingredient lists with a new title
                if (ingredient.ContainsKey("DIVIDER_INGREDIENT"))
                {
                    ingredients.Add(string.Empty);
                    ingredients.Add((string)((Dictionary<string, object>)ingredient["DIVIDER_INGREDIENT"])["DESCRIPTION"]);

                    ingredients.AddRange(((List<object>)ingredient["INGREDIENTS"]).OfType<Dictionary<string, object>>().Select(d => ConvertSingleIngredient(d)));
                }
                else
                {
                    ingredients.Add(ConvertSingleIngredient(ingredient));
                }
            }

            return String.Join(Environment.NewLine, ingredients);
        }

        /// <summary>
        /// Each part is added only when it is non-empty. Quantity "2", measurement "cups",
        /// description "flour" and direction "sifted" give "2 cups flour, sifted". The trim removes
        /// the trailing space left when only the quantity or measurement is set.
        /// </summary>
        private static string ConvertSingleIngredient(Dictionary<string, object> ingredientDict)
        {
            string ingredientLine = string.Empty;

            if (!String.IsNullOrEmpty((string)ingredientDict["QUANTITY"]))
            {
                ingredientLine += ((string)ingredientDict["QUANTITY"]) + " ";
            }

            if (!String.IsNullOrEmpty((string)ingredientDict["MEASUREMENT"]))
            {
                ingredientLine += ((string)ingredientDict["MEASUREMENT"]) + " ";
            }

            if (!String.IsNullOrEmpty((string)ingredientDict["DESCRIPTION"]))
            {
                ingredientLine += (string)ingredientDict["DESCRIPTION"];
            }

            if (!String.IsNullOrEmpty((string)ingredientDict["DIRECTION"]))
            {
                ingredientLine += ", " + (string)ingredientDict["DIRECTION"];
            }

            return ingredientLine.Trim(new char[] { ' ' });
        }

        private static string GetDirections(List<object> directions)
        {
            // Steps keep their stored order and are separated by a blank line.
            return String.Join(Environment.NewLine + Environment.NewLine, 
                    directions.OfType<Dictionary<string, object>>()
                        .Select(d => GetDirection(d)));
        }

        /// <summary>
        /// A label and text are joined with one space, so "Step 1" and "Mix" give "Step 1 Mix".
        /// When either part is empty, the other part is returned alone.
        /// </summary>
        private static string GetDirection(Dictionary<string, object> direction)
        {
            string label = (string)direction["LABEL_TEXT"];
            string text = (string)direction["DIRECTION_TEXT"];

            StringBuilder sb = new StringBuilder();
            if (!String.IsNullOrEmpty(label))
            {
                sb.Append(label);
            }

            if (!String.IsNullOrEmpty(text))
            {
                if (sb.Length > 0)
                {
                    sb.Append(" ");
                }
                sb.Append(text);
            }

            return sb.ToString();
        }

        private static string GetNotes(List<object> notes)
        {
            // Notes are sorted by their integer SORT_ORDER rather than list position. OrderBy is
            // stable, so equal values keep their list order.
            return String.Join(Environment.NewLine + Environment.NewLine,
                    notes.OfType<Dictionary<string, object>>()
                    .OrderBy( d => (int)d["SORT_ORDER"])
                    .Select(d => (string)d["NOTE_TEXT"]));
        }

        private static void TryAddPhoto(Recipe recipe, byte[] photoBytes)
        {
            // ConvertPhoto yields null on any failure, and the null check then leaves the recipe
            // without a photo instead of failing the import.
            byte[] scaledImageData = FileImporter.RunSyncOrAsyncForImport(() =>
            {
                return ConvertPhoto(photoBytes);
            });
            if (scaledImageData != null)
            {
                recipe.AddPhoto(scaledImageData);
            }
        }

        private static async Task<byte[]> ConvertPhoto(byte[] photo)
        {
            try
            {
                var photoMemoryStream = new MemoryStream(photo);
                // The raw image bytes are wrapped in a stream and passed to the shared scaler with
                // 720 as its size argument.
                byte[] scaledImageData = await ServiceLocator.ImageUtils.GetScaledImageFromStream(photoMemoryStream, 720);

                return scaledImageData;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }


/// <summary>
/// Wraps a StreamReader so that the XML parser never receives characters outside the XML character
/// ranges. It skips them as they are read.
/// </summary>
public class RemoveInvalidXmlCharacterStreamReader : StreamReader
{
    public RemoveInvalidXmlCharacterStreamReader(Stream stream) : base(stream)
    {
    }

    /// <summary>
    /// An invalid character is consumed before peeking again, so Peek can advance the stream past
    /// invalid characters while returning the next valid one.
    /// </summary>
    public override int Peek()
    {
        var result = base.Peek();

        if (result == -1)
            return result;

        if (IsInvalidChar(result))
        {
            base.Read();
            return Peek();
        }

        return result;
    }

    public override int Read()
    {
        var result = base.Read();

        if (result == -1)
            return result;

        // Each invalid character recurses into Read, which moves on to the next one. A run of
        // invalid characters therefore costs one call per character.
        return IsInvalidChar(result) ? Read() : result;
    }

    /// <summary>
    /// The buffer is filled one character at a time through the filtering Read, so bulk reads are
    /// filtered too. The count returned is smaller than count only when the stream ends.
    /// </summary>
    public override int Read(char[] buffer, int index, int count)
    {
        var result = 0;

        for (int i = 0; i < count; i++)
        {
            int ch = this.Read();

            if (ch == -1)
                break;

            result++;
            buffer[index + i] = (char)ch;
        }

        return result;
    }

    private static bool IsInvalidChar(int ch)
    {
        // Below 32, only tab, line feed and carriage return pass, so 8 is dropped and 9 is kept.
        // Surrogate code units from 0xD800 to 0xDFFF are dropped, and so is anything above 0xFFFD,
        // such as 0xFFFE.
        return ch < 32 ? (ch != 9 && ch != 10 && ch != 13) : (ch >= 55296 ? (ch >= 57344 ? (ch > 65533) : true) : false);
    }
}
}
