/*
 * Imports recipes from Recipe Wizard text exports, where each recipe is a block of lines between a
 * header marker and a footer marker. GetRecipeLines splits the text into such blocks.
 * ConvertToRecipe reads the labelled fields and the Ingredients and Instructions sections of one
 * block. ImportFromFileStream keeps only results with a non-blank title. Field values are found by
 * exact, space-padded label prefixes.
 */
namespace GarnoLio.Core.DataModel.FileImporters
{
    using GarnoLio.Core.Common;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using CommonUtil = GarnoLio.Core.Common.Utils;

    public class FileImporterRecipeWizard
    {
        public static string FileNameDescription { get { return FileImporter.FileNameDescription("Recipe Wizard", FileExtensions); } }

        public static List<string> FileExtensions
        {
            get
            {
                return new List<string> { ".rwe" };
            }
        }

        private static bool IsRecipeHeader(string line)
        {
            return line.Contains("** Exported From Recipe Wizard **");
        }

        private static bool isRecipeFooter(string line)
        {
            return line.Contains("Do not change format, Recipe Wizard will input as is.");
        }

        /// <summary>
        /// An ingredient line that starts with two spaces continues the previous ingredient.
        /// </summary>
        private static bool IsIngredientContinuationLine(string l)
        {
            return l.StartsWith("  ");
        }

        public static IEnumerable<Recipe> ImportFromFileStream(string filename, Stream fileStream, Func<string, Task<MemoryStream>> GetFile, bool loadPhotos, CancellationToken cancellationToken)
        {
            using (var reader = new StreamReader(fileStream))
            {
                // ReadToEnd runs before the reader is disposed. Splitting, conversion and title
                // filtering are deferred until the caller enumerates.
                var recipeLineGroups = GetRecipeLines(reader.ReadToEnd()).WithCancellation(cancellationToken).Select(r => ConvertToRecipe(r))
                    .Where(r => !string.IsNullOrWhiteSpace(r.Title));

                return recipeLineGroups;
            }
        }

        /// <summary>
        /// Collects each block from the header line to the footer line inclusive. A new header
        /// discards an unfinished block, and lines after a last header that has no footer are never
        /// yielded.
        /// </summary>
        private static IEnumerable<List<string>> GetRecipeLines(string fileContent)
        {
            bool foundRecipe = false;
            List<string> recipeLines = null;

            foreach (var line in fileContent.Split(new string[] { "\r\n", "\r", "\n" }, StringSplitOptions.None))
            {
                if (IsRecipeHeader(line))
                {
                    foundRecipe = true;
                    recipeLines = new List<string>();
                }

                if (foundRecipe)
                {
                    recipeLines.Add(line);
                }

                if (foundRecipe && isRecipeFooter(line))
                {
                    foundRecipe = false;
                    yield return recipeLines;
                }
            }
        }

        public static Recipe ConvertToRecipe(List<string> lines)
        {
            var recipe = new Recipe();

            // The title is the third line of the block, two lines below the header.
            recipe.Title = lines[2].Trim();
            // Only the first comma-separated course is kept. When the label is missing, the list
            // holds one empty string.
            recipe.Courses = new List<string> { GetLabelledValue(lines, "Courses       : ").Split(',').FirstOrDefault() ?? string.Empty };

            var category = GetLabelledValue(lines, "Food Group    : ");
            if (!string.IsNullOrEmpty(category))
            {
                recipe.Categories.Add(category);
            }

            var cuisine = GetLabelledValue(lines, "Cuisine       : ");
            if (!string.IsNullOrEmpty(cuisine))
            {
                recipe.Categories.Add(cuisine);
            }

            recipe.ServingSize = GetLabelledValue(lines, "Serving Size  : ");
            recipe.Source = GetLabelledValue(lines, "Recipe By     : ");
            recipe.PreparationTime = CommonUtil.ParseTime(GetLabelledValue(lines, "Prep Time     : "));

            var elapsedTime = CommonUtil.ParseTime(GetLabelledValue(lines, "Elap Time     : "));
            // For example, an elapsed time of 90 with preparation 30 gives 60; an elapsed time not
            // larger than preparation gives 0.
            recipe.CookingTime = elapsedTime > recipe.PreparationTime ? elapsedTime - recipe.PreparationTime : 0;

            // Takes the lines after the Ingredients heading and the line below it, up to the
            // Instructions heading. It drops the last of those lines, then trims blank lines at
            // either end.
            var ingredientsLines = lines.SkipWhile(l => !l.StartsWith("Ingredients")).Skip(2).TakeWhile(l => !l.StartsWith("Instructions")).Reverse().Skip(1).Reverse();

            recipe.Ingredients = ParseIngredients(ingredientsLines.RemoveLeadingAndTrailingBlankLines());

            // Directions are read the same way: from below the Instructions heading up to the
            // dashed separator line, again dropping the last line.
            var directionsLines = lines.SkipWhile(l => !l.StartsWith("Instructions")).Skip(2).TakeWhile(l => !l.Contains("- - - - - - - - - - -")).Reverse().Skip(1).Reverse();

            recipe.Directions = ParseDirections(directionsLines.RemoveLeadingAndTrailingBlankLines());

            FileImporter.CleanRecipeProperties(recipe);

            return recipe;
        }

        private static string GetLabelledValue(IEnumerable<string> lines, string label)
        {
            // Returns the rest of the first line that starts with the label, or an empty string
            // when no line matches.
            return lines.FirstOrDefault(l => l.StartsWith(label))?.Substring(label.Length) ?? string.Empty;
        }

        /// <summary>
        /// For example, "1 cup flour" followed by "  sifted" becomes "1 cup flour sifted". A
        /// continuation line with nothing before it is dropped.
        /// </summary>
        private static string ParseIngredients(IEnumerable<string> lines)
        {
            var combinedLines = new List<string>();

            foreach (var l in lines)
            {
                if (IsIngredientContinuationLine(l))
                {
                    if (combinedLines.Count > 0)
                    {
                        combinedLines[combinedLines.Count - 1] = combinedLines[combinedLines.Count - 1] + " " + l.Trim();
                    }
                }
                else
                {
                    combinedLines.Add(l.Trim());
                }
            }

            return string.Join(Environment.NewLine, combinedLines);
        }

        private static string ParseDirections(IEnumerable<string> lines)
        {
            // Each line passes through TrimLastCharacter, and its double spaces become paragraph
            // breaks. The lines are then joined with no separator, so wrapped lines run straight
            // into each other.
            return string.Join(string.Empty, lines.Select(l => l.TrimLastCharacter().Replace("  ", Environment.NewLine + Environment.NewLine)));
        }
    }
}
