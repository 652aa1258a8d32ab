/*
 * Reads a zip archive of .txt entries, one recipe per entry, made of labelled lines and two named
 * sections. Each entry is split into lines and passed to ReadLabelledText, and the fields are then
 * read from it with Value and Section. The method is an iterator that checks cancellation before
 * each entry and skips recipes that Cleaned returns as null.
 */
namespace GarnoLio.Core.DataModel.FileImporters
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Pepperplate's export: a zip of .txt files, one recipe each, as labelled lines (Title,
    /// Description, Source, Original URL, Yield, Active, Total, Image) followed by the
    /// "Ingredients:" and "Instructions:" sections.
    /// </summary>
    public class FileImporterPepperplate
    {
        public static string FileNameDescription => FileImporter.FileNameDescription("Pepperplate", FileExtensions);

        public static List<string> FileExtensions => new List<string> { ".zip" };

        public static IEnumerable<Recipe> ImportFromFileStream(string filename, Stream fileStream, Func<string, Task<MemoryStream>> GetFile, bool loadPhotos, CancellationToken cancellationToken)
        {
            foreach (var file in FileImporterHelper.ReadZipFiles(fileStream, ".txt"))
            {
                cancellationToken.ThrowIfCancellationRequested();

                var text = FileImporterHelper.ReadLabelledText(FileImporterHelper.SplitLines(FileImporterHelper.ReadText(file.Value)), "Ingredients", "Instructions");
                // Active time becomes the preparation time, and the cooking time is what Total
                // adds on top of it.
                var activeTime = FileImporterHelper.ParseMinutes(text.Value("Active"));
                var totalTime = FileImporterHelper.ParseMinutes(text.Value("Total"));

                // Cooking time is floored at zero: Active 15 and Total 45 give 30, while Active 50
                // and Total 45 give 0.
                var recipe = new Recipe
                {
                    Title = text.Value("Title"),
                    Notes = text.Value("Description"),
                    Source = text.Value("Original URL", "Source"),
                    ServingSize = text.Value("Yield"),
                    PreparationTime = activeTime,
                    CookingTime = totalTime > activeTime ? totalTime - activeTime : 0,
                    Ingredients = text.Section("Ingredients"),
                    Directions = text.Section("Instructions"),
                };

                if (loadPhotos)
                {
                    // The Image value is treated as a web address, not as an archive entry.
                    FileImporterHelper.AddPhotoFromUrl(recipe, text.Value("Image"));
                }

                // Cleaned can return null, and such recipes are not yielded.
                recipe = FileImporterHelper.Cleaned(recipe);
                if (recipe != null)
                {
                    yield return recipe;
                }
            }
        }
    }
}
