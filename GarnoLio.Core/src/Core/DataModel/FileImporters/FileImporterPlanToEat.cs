/*
 * Splits one text export into chunks at separator lines, reads each chunk with ReadLabelledText,
 * and keeps only the chunks that have a Title label. Each kept chunk becomes a Recipe built from
 * its labels and its three sections. The method is an iterator, so splitting, filtering and the
 * empty-text exception all happen when enumeration starts. Cancellation is checked before each
 * recipe, and recipes that Cleaned returns as null are skipped.
 */
namespace GarnoLio.Core.DataModel.FileImporters
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Plan to Eat's text export: recipes separated by lines of dashes, each as labelled lines
    /// (Title, Description, Source, Url, Serves, Prep Time, Cook Time, Tags, Photo Url) followed
    /// by the "Ingredients:", "Directions:" and "Notes:" sections.
    /// </summary>
    public class FileImporterPlanToEat
    {
        /// <summary>
        /// Multiline makes ^ and $ match at each line, so only a line of ten or more dashes, plus
        /// trailing whitespace, separates recipes; Split leaves the separators out.
        /// </summary>
        private static readonly Regex RecipeSeparator = new Regex(@"^-{10,}\s*$", RegexOptions.Multiline);

        public static string FileNameDescription => FileImporter.FileNameDescription("Plan to Eat", FileExtensions);

        public static List<string> FileExtensions => new List<string> { ".txt" };

        /// <summary>
        /// Text with no Title line is refused with an exception.
        /// </summary>
        public static IEnumerable<Recipe> ImportFromFileStream(string filename, Stream fileStream, Func<string, Task<MemoryStream>> GetFile, bool loadPhotos, CancellationToken cancellationToken)
        {
            // Chunks without a Title label, such as a preamble or the empty remainder after the
            // last separator, are dropped here.
            var texts = RecipeSeparator.Split(FileImporterHelper.ReadText(fileStream))
                .Select(t => FileImporterHelper.ReadLabelledText(FileImporterHelper.SplitLines(t), "Ingredients", "Directions", "Notes"))
                .Where(t => t.Values.ContainsKey("Title"))
                .ToList();
            if (!texts.Any())
            {
                throw new InvalidDataException("No Plan to Eat recipe found");
            }

            foreach (var text in texts)
            {
                cancellationToken.ThrowIfCancellationRequested();

                // Surrounding double quotes are stripped from the title: "\"Chili\"" becomes
                // "Chili". Tags are split on commas and trimmed. The Description value and the
                // Notes section are combined through JoinLines.
                var recipe = new Recipe
                {
                    Title = text.Value("Title")?.Trim('"'),
                    Source = text.Value("Url", "Source"),
                    ServingSize = text.Value("Serves", "Servings", "Yield"),
                    PreparationTime = FileImporterHelper.ParseMinutes(text.Value("Prep Time")),
                    CookingTime = FileImporterHelper.ParseMinutes(text.Value("Cook Time")),
                    Categories = text.Value("Tags")?.Split(',').Select(t => t.Trim()).ToList(),
                    Ingredients = text.Section("Ingredients"),
                    Directions = text.Section("Directions"),
                    Notes = FileImporterHelper.JoinLines(new[] { text.Value("Description"), text.Section("Notes") }),
                };

                if (loadPhotos)
                {
                    // The photo is fetched from the Photo Url value only when photos are
                    // requested.
                    FileImporterHelper.AddPhotoFromUrl(recipe, text.Value("Photo Url"));
                }

                recipe = FileImporterHelper.Cleaned(recipe);
                if (recipe != null)
                {
                    yield return recipe;
                }
            }
        }
    }
}
