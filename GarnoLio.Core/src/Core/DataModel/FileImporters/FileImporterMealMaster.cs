namespace GarnoLio.Core.DataModel.FileImporters
{
    using GarnoLio.Core.Common;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Meal-Master text (.mmf): recipes between a "MMMMM----- Recipe via Meal-Master" (or
    /// "----------") line and a line of only "MMMMM" (or "-----"); labelled Title, Categories and
    /// Yield lines, then ingredient lines in columns (amount in the first seven, unit, then the
    /// text; "-" at the text's start continues the line before; long lines hold two
    /// ingredients side by side), section lines between dashes, then the directions. RezkonV
    /// writes the same layout with German labels (FileImporterRezkonvSuite).
    /// </summary>
    public class FileImporterMealMaster
    {
        private static readonly Regex RecipeStart = new Regex(@"^(MMMMM|-----).*Meal-Master", RegexOptions.IgnoreCase);
        private static readonly Regex RecipeEnd = new Regex(@"^(MMMMM|-----)\s*$");
        private static readonly Regex SectionLine = new Regex(@"^(MMMMM|-----|=====)[-=]*(.*?)[-=]*$");
        private static readonly Regex IngredientLine = new Regex(@"^[\d\s/.,\-]{7} ");

        public static string FileNameDescription => FileImporter.FileNameDescription("Meal-Master", FileExtensions);

        public static List<string> FileExtensions => new List<string> { ".mmf", ".txt" };

        public static IEnumerable<Recipe> ImportFromFileStream(string filename, Stream fileStream, Func<string, Task<MemoryStream>> GetFile, bool loadPhotos, CancellationToken cancellationToken)
        {
            return ReadRecipes(FileImporterHelper.ReadText(fileStream), RecipeStart, RecipeEnd, "Title", "Categories", new[] { "Yield", "Servings" }, cancellationToken);
        }

        /// <summary>
        /// Text with no recipe start line is refused with an exception. A recipe still open at
        /// the end of the text is read too.
        /// </summary>
        public static IEnumerable<Recipe> ReadRecipes(string text, Regex recipeStart, Regex recipeEnd, string titleLabel, string categoriesLabel, string[] yieldLabels, CancellationToken cancellationToken)
        {
            var recipeLines = new List<List<string>>();
            List<string> lines = null;

            foreach (var line in FileImporterHelper.SplitLines(text))
            {
                if (recipeStart.IsMatch(line))
                {
                    lines = new List<string>();
                    recipeLines.Add(lines);
                }
                else if (recipeEnd.IsMatch(line))
                {
                    lines = null;
                }
                else
                {
                    lines?.Add(line);
                }
            }

            if (!recipeLines.Any())
            {
                throw new InvalidDataException("No recipe found");
            }

            return recipeLines.WithCancellation(cancellationToken).Select(l => ConvertToRecipe(l, titleLabel, categoriesLabel, yieldLabels)).Where(r => r != null);
        }

        private static Recipe ConvertToRecipe(List<string> lines, string titleLabel, string categoriesLabel, string[] yieldLabels)
        {
            var recipe = new Recipe();
            var ingredients = new List<string>();
            var directions = new List<string>();
            var inHeader = true;

            foreach (var line in lines)
            {
                if (inHeader)
                {
                    var categories = FileImporterHelper.LabelValue(line, categoriesLabel);
                    var yield = yieldLabels.Select(l => FileImporterHelper.LabelValue(line, l)).FirstOrDefault(v => v != null);
                    recipe.Title = FileImporterHelper.LabelValue(line, titleLabel) ?? recipe.Title;
                    recipe.Categories = categories?.Split(',').Select(c => c.Trim()).ToList() ?? recipe.Categories;
                    recipe.ServingSize = yield ?? recipe.ServingSize;
                    inHeader = string.IsNullOrWhiteSpace(line) || line.Contains(':');
                    if (inHeader)
                    {
                        continue;
                    }
                }

                if (directions.Count == 0)
                {
                    var section = SectionLine.Match(line);
                    if (section.Success)
                    {
                        ingredients.Add(section.Groups[2].Value.Trim());
                        continue;
                    }

                    if (string.IsNullOrWhiteSpace(line))
                    {
                        continue;
                    }

                    if (IngredientLine.IsMatch(line))
                    {
                        // The second column starts at the 41st character.
                        var isTwoColumns = line.Length > 40 && IngredientLine.IsMatch(line.Substring(40));
                        AddIngredient(ingredients, isTwoColumns ? line.Substring(0, 40) : line);
                        if (isTwoColumns)
                        {
                            AddIngredient(ingredients, line.Substring(40));
                        }

                        continue;
                    }
                }

                directions.Add(line.Trim());
            }

            recipe.Ingredients = FileImporterHelper.JoinLines(ingredients);
            // Lines wrapped inside a paragraph are joined again; paragraphs become lines.
            recipe.Directions = FileImporterHelper.JoinLines(Regex.Split(string.Join("\n", directions), @"\n\s*\n").Select(p => p.Replace('\n', ' ')));

            return FileImporterHelper.Cleaned(recipe);
        }

        private static void AddIngredient(List<string> ingredients, string column)
        {
            var text = Utils.CleanWhiteSpace(column);
            if (text.StartsWith("-") && column.Length > 11 && string.IsNullOrWhiteSpace(column.Substring(0, 11)) && ingredients.Any())
            {
                ingredients[ingredients.Count - 1] += " " + text.Substring(1).Trim();
            }
            else
            {
                ingredients.Add(text);
            }
        }
    }
}
