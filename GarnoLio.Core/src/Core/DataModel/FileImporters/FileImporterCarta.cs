/*
 * Reads a Latin-1 text export, splits it on a fixed dash separator line into recipe blocks, and
 * turns each non-blank block into a Recipe. The title, labelled header lines for course,
 * categories and source, and the sections under the "* Ingrediënten" and "* Bereiding" headers
 * become Recipe fields. The text is read and split before returning, but blocks are converted only
 * as the caller enumerates.
 */
using GarnoLio.Core.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace GarnoLio.Core.DataModel.FileImporters
{
    public class FileImporterCarta
    {
        public static string FileNameDescription
        {
            get
            {
                return FileImporter.FileNameDescription("Carta", FileExtensions);
            }
        }
        public static List<string> FileExtensions
        {
            get
            {
                return new List<string>() { ".txt" };
            }
        }

        public static IEnumerable<Recipe> ImportFromFileStream(string filename, Stream fileStream, Func<string, Task<MemoryStream>> GetFile, bool loadPhotos, CancellationToken cancellationToken)
        {
            using (StreamReader reader = new StreamReader(fileStream, System.Text.Encoding.GetEncoding("iso-8859-1")))
            {
                // Empty and whitespace-only pieces between separators are dropped, so leading or
                // doubled separators yield no empty recipes.
                return reader.ReadToEnd()
                    .Split(new[] { "-------------------------------------------------------------------------" }, StringSplitOptions.RemoveEmptyEntries).WithCancellation(cancellationToken)
                    .Where(r => !string.IsNullOrWhiteSpace(r))
                    .Select(r => ConvertToRecipe(r));
            }
        }

        public static Recipe ConvertToRecipe(string recipeText)
        {
            var lines = recipeText.Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.None).ToList();
            Recipe recipe = new Recipe()
            {
                Title = lines.SkipWhile(l => string.IsNullOrEmpty(l)).FirstOrDefault(),
                Courses = new List<string>() { GetLabelledValue(lines, "Menugang: ") },
                Categories = GetCategories(GetLabelledValue(lines, "Keuken: "), GetLabelledValue(lines, "Soort: "), GetLabelledValue(lines, "Type: "), GetLabelledValue(lines, "Kenmerken: ")),
                Source = GetLabelledValue(lines, "Bron: "),
            };

            // If neither header exists, both indexes are -1: Take(-1) gives no ingredients and
            // Skip(0) puts every line into directions.
            var iHeaderIngredients = lines.IndexOf("* Ingrediënten");
            var iHeaderDirections = lines.IndexOf("* Bereiding");
            if (iHeaderDirections < 0 && iHeaderIngredients >= 0)
            {
                iHeaderDirections = lines.Count;
            }
            recipe.Ingredients = string.Join(Environment.NewLine, lines
                .Skip(iHeaderIngredients + 1).Take(iHeaderDirections - iHeaderIngredients - 1)
                .Select(l => string.Join(string.Empty, l.Split(new[] { '\t' })))
                .RemoveTrailingBlankLines());
            recipe.Directions = string.Join(Environment.NewLine, lines
                .Skip(iHeaderDirections + 1)
                .RemoveTrailingBlankLines());

            FileImporter.CleanRecipeProperties(recipe);
            return recipe;
        }

        /// <summary>
        /// Keeps the non-empty values in the order given, without removing duplicates.
        /// </summary>
        private static List<string> GetCategories(string c1, string c2, string c3, string c4)
        {
            var categories = new List<string>();
            if (!string.IsNullOrEmpty(c1))
            {
                categories.Add(c1);
            }
            if (!string.IsNullOrEmpty(c2))
            {
                categories.Add(c2);
            }
            if (!string.IsNullOrEmpty(c3))
            {
                categories.Add(c3);
            }
            if (!string.IsNullOrEmpty(c4))
            {
                categories.Add(c4);
            }

            return categories;
        }

        private static string GetLabelledValue(IEnumerable<string> lines, string label)
        {
            // The first line starting with the label wins, and a missing label gives an empty
            // string.
            var value = lines.FirstOrDefault(l => l.StartsWith(label))?.Substring(label.Length) ?? string.Empty;
            // A lone "-" counts as no value; "- " with a space does not.
            if (value == "-")
            {
                value = string.Empty;
            }

            return value;
        }
    }
}
