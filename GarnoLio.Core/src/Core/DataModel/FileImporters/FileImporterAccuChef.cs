using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using GarnoLio.Core.Common;

namespace GarnoLio.Core.DataModel.FileImporters
{
    public class FileImporterAccuChef
    {
        /// <summary>
        /// Builds the shared description from the name and extensions, for example "AccuChef",
        /// ".txt ", then the localized lowercase word for file.
        /// </summary>
        public static string FileNameDescription
        {
            get { return FileImporter.FileNameDescription("AccuChef", FileExtensions); }
        }

        // Supports multiple recipes per file
        public static List<string> FileExtensions
        {
            // A new list is built on every read, so a caller that changes it affects no other
            // caller.
            get
            {
                return new List<string>
                {
                    ".txt",
                };
            }
        }

        // When true, starts record collection
        private static bool IsRecipeHeader(string line)
        {
            // The line must begin with exactly this text; a line with leading whitespace does not
            // count as a header.
            if (line.StartsWith("*****AccuChef Import File"))
                return true;
            return false;
        }

        // When true, starts record processing
        private static bool isRecipeFooter(string line)
        {

            if (line.StartsWith("Z.....End of recipe definition"))
                return true;
            return false;
        }

        /// <summary>
        /// ReadToEnd runs at once, so the whole file is in memory before the reader is disposed.
        /// The conversion of each block runs only when the caller enumerates the result.
        /// </summary>
        public static IEnumerable<Recipe> ImportFromFileStream(string filename, Stream fileStream, System.Func<string, Task<MemoryStream>> GetFile, bool loadPhotos, CancellationToken cancellationToken)
        {
            using (var sr = new StreamReader(fileStream, Encoding.GetEncoding("iso-8859-1")))
            {
                // The title check comes after ConvertToRecipe, whose cleanup turns a missing title
                // into an empty string, so blocks without an A line are filtered out here.
                var recipes = GetRecipeLines(sr.ReadToEnd())
                    .WithCancellation(cancellationToken)
                    .Select(r => ConvertToRecipe(r))
                    .Where(r => !string.IsNullOrWhiteSpace(r.Title));

                return recipes;
            }
        }

        private static IEnumerable<List<string>> GetRecipeLines(string fileContent)
        {
            // "\r\n" is listed first so it is consumed as one break; "a\r\nb" gives ["a", "b"]
            // rather than an extra empty line between them.
            var fileLines = fileContent.Split(new string[] { "\r\n", "\r", "\n" }, StringSplitOptions.None);

            // Lines outside a header/footer pair are ignored. A second header before a footer
            // starts a new list and drops the partial one. A block with no footer before the end
            // of the file is never yielded.
            var foundRecipe = false;
            List<string> recipeLines = null;

            foreach (var line in fileLines)
            {
                // The header and footer lines are both kept in the block. Keeping the footer is
                // what flushes the last ingredient group in GetIngredients.
                if (IsRecipeHeader(line))
                {
                    foundRecipe = true;
                    recipeLines = new List<string>();
                }
                if (foundRecipe)
                    recipeLines.Add(line);
                if (foundRecipe && isRecipeFooter(line))
                {
                    foundRecipe = false;
                    yield return recipeLines;
                }
            }
        }

        /// <summary>
        /// Each single-value field takes the first line starting with its label. A missing B line
        /// gives "", and splitting that yields one empty category, which is left for
        /// CleanRecipeProperties to filter.
        /// </summary>
        public static Recipe ConvertToRecipe(List<string> lines)
        {
            var recipe = new Recipe();
            recipe.Title = GetLabelledValue(lines, "A");
            var categoriesString = GetLabelledValue(lines, "B");
            var categoriesArray = categoriesString.Split(',').ToList();
            recipe.Categories = categoriesArray.ToList();
            recipe.ServingSize = GetServingSize(GetLabelledValue(lines, "D"), GetLabelledValue(lines, "M"));
            recipe.PreparationTime = Utils.ParseTime(GetLabelledValue(lines, "P"));
            recipe.Ingredients = GetIngredients(lines);
            recipe.Directions = GetDirections(lines);
            recipe.Notes = GetNotes(lines);

            // This must run after every field is set, because it normalizes nulls, lengths and
            // lists across the whole recipe.
            FileImporter.CleanRecipeProperties(recipe);

            return recipe;
        }

        /// <summary>
        /// J lines are continuation lines and are joined with no separator; '~' marks a line break.
        /// For example, "JMix well.~" and "JBake." become "Mix well.~Bake." and then two lines,
        /// each trimmed after the rich-text formatting is stripped.
        /// </summary>
        private static string GetDirections(List<string> lines)
        {
            var directions = string.Join(string.Empty, lines.Where(l => l.StartsWith("J")).Select(l => l.Substring("J".Length)));
            directions = string.Join(System.Environment.NewLine, directions.Split(new char[] { '~' }));
            directions = RichTextStripper.StripRichTextFormat(directions);
            return string.Join(System.Environment.NewLine, directions.SplitIntoLines().Select(s => s.Trim())).Trim();
        }
        /// <summary>
        /// Notes follow the same rules as the directions, using F lines.
        /// </summary>
        private static string GetNotes(List<string> lines)
        {
            var notes = string.Join(string.Empty, lines.Where(l => l.StartsWith("F")).Select(l => l.Substring("F".Length)));
            notes = string.Join(System.Environment.NewLine, notes.Split(new char[] { '~' }));
            notes = RichTextStripper.StripRichTextFormat(notes);
            return string.Join(System.Environment.NewLine, notes.SplitIntoLines().Select(s => s.Trim())).Trim();
        }

        private static string GetIngredients(List<string> lines)
        {
            var processingForIngredient = false;
            string component = string.Empty;
            string ingredientPart1 = string.Empty;
            string ingredientPart2 = string.Empty;
            var isComponentFound = false;
            var isIngredient1Found = false;
            var isIngredient2Found = false;

            // Don't process main loop until H, I and K lines for this recipe ingredient are complete
            var sb = new StringBuilder();
            var formattedIngredients = new StringBuilder();

            foreach (var line in lines)
            {
                // Write Component, IngredientPart1, IngredientPart2 to returned string
                if (processingForIngredient)
                {
                    if ((line.StartsWith("H") && (isComponentFound | isIngredient1Found | isIngredient2Found))
                    || (line.StartsWith("I") && (isIngredient2Found | isComponentFound))
                    || (line.StartsWith("K") && isComponentFound)
                    || (!line.StartsWith("H") && !line.StartsWith("I") && !line.StartsWith("K")))
                    {
                        sb.Clear();
                        if (!string.IsNullOrEmpty(ingredientPart1))
                            sb.Append(ingredientPart1 + " ");
                        if (!string.IsNullOrEmpty(ingredientPart2))
                            sb.Append(ingredientPart2);
                        if (!string.IsNullOrEmpty(component))
                            sb.Append(", " + component);
                        // Trim removes the trailing space left when only the first part exists, so
                        // "2 cups " becomes "2 cups".
                        var sbLine = sb.ToString().Trim();
                        if (!string.IsNullOrEmpty(sbLine))
                        {
                            formattedIngredients.AppendLine(RichTextStripper.StripRichTextFormat(sbLine));
                        }
                        processingForIngredient = false;
                    }
                }

                // Initialize component for ingredient
                if (processingForIngredient == false)
                {
                    if (line.StartsWith("H")
                    || line.StartsWith("I")
                    || line.StartsWith("K"))
                    {
                        processingForIngredient = true;
                        component = string.Empty;
                        ingredientPart1 = string.Empty;
                        ingredientPart2 = string.Empty;
                        isComponentFound = false;
                        isIngredient1Found = false;
                        isIngredient2Found = false;
                    }
                }

                // Collect Component&Ingredient for ingredient
                if (processingForIngredient)
                {
                    // Each label appears at most once per group, because a repeat would already
                    // have flushed the group above.
                    if (line.StartsWith("H"))
                    {
                        ingredientPart1 = GetLabelledValue(line, "H");
                        isIngredient1Found = true;
                    }
                    if (line.StartsWith("I"))
                    {
                        ingredientPart2 = GetLabelledValue(line, "I");
                        isIngredient2Found = true;
                    }
                    if (line.StartsWith("K"))
                    {
                        component = GetLabelledValue(line, "K");
                        isComponentFound = true;
                    }
                }
            }
            return formattedIngredients.ToString().Trim();
        }

        /// <summary>
        /// For example, "4" and "servings" give "4 servings", and an amount alone gives "4" after
        /// the trim.
        /// </summary>
        private static string GetServingSize(string amount, string servings)
        {
            var ret = new StringBuilder();
            if (!string.IsNullOrEmpty(amount))
                ret.Append(amount + " ");
            if (!string.IsNullOrEmpty(servings))
                ret.Append(servings);
            return ret.ToString().Trim();
        }

        /// <summary>
        /// The label is a prefix match against the first matching line, so a single letter matches
        /// any line starting with it. The result is empty when no line matches.
        /// </summary>
        private static string GetLabelledValue(IEnumerable<string> lines, string label)
        {
            var line = lines.FirstOrDefault(l => l.StartsWith(label));
            return line?.Substring(label.Length) ?? string.Empty; ;
        }

        /// <summary>
        /// This per-line form is used by GetIngredients, where the line's prefix has already been
        /// checked.
        /// </summary>
        private static string GetLabelledValue(string line, string label)
        {
            // Return empty if line doesn't start with this label
            if (!line.StartsWith(label))
                return string.Empty;
            return line.Substring(label.Length);
        }
    }
}
