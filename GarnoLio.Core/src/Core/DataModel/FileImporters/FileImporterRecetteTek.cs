/*
 * Reads a zip archive whose .json entries each hold an array of recipes, and whose other entries
 * can hold their photos. Every array is deserialized by Json.NET and concatenated before any
 * conversion. The method is an iterator, so this parsing and the no-recipe exception happen when
 * enumeration starts. Each RecetteTekRecipe then becomes a Recipe, taking its photo from the
 * archive or, failing that, from a web address. Cancellation is checked per recipe, and recipes
 * that Cleaned returns as null are skipped.
 */
namespace GarnoLio.Core.DataModel.FileImporters
{
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// RecetteTek's .rtk export: a zip holding a JSON array of recipes (title, description,
    /// ingredients and instructions as lines, url, preparationTime and cookingTime, keywords
    /// separated by ";", pictures naming files of the zip, originalPicture as a web address).
    /// </summary>
    public class FileImporterRecetteTek
    {
        public static string FileNameDescription => FileImporter.FileNameDescription("RecetteTek", FileExtensions);

        public static List<string> FileExtensions => new List<string> { ".rtk" };

        public static IEnumerable<Recipe> ImportFromFileStream(string filename, Stream fileStream, Func<string, Task<MemoryStream>> GetFile, bool loadPhotos, CancellationToken cancellationToken)
        {
            var files = FileImporterHelper.ReadZipFiles(fileStream);
            // JSON arrays from several .json entries are merged in entry order.
            var recipes = files.Where(f => f.Key.EndsWith(".json", StringComparison.OrdinalIgnoreCase))
                .SelectMany(f => JsonConvert.DeserializeObject<List<RecetteTekRecipe>>(FileImporterHelper.ReadText(f.Value)))
                .ToList();
            // An archive with no .json entry, or only empty arrays, is refused.
            if (!recipes.Any())
            {
                throw new InvalidDataException("No RecetteTek recipe found");
            }

            foreach (var rtkRecipe in recipes)
            {
                cancellationToken.ThrowIfCancellationRequested();

                // Ingredients and instructions are passed through SplitLines and then JoinLines,
                // line by line. Keywords are split on semicolons and trimmed: "dessert; chocolate"
                // gives "dessert" and "chocolate".
                var recipe = new Recipe
                {
                    Title = rtkRecipe.title,
                    Notes = rtkRecipe.description,
                    Ingredients = FileImporterHelper.JoinLines(FileImporterHelper.SplitLines(rtkRecipe.ingredients)),
                    Directions = FileImporterHelper.JoinLines(FileImporterHelper.SplitLines(rtkRecipe.instructions)),
                    Source = rtkRecipe.url,
                    PreparationTime = FileImporterHelper.ParseMinutes(rtkRecipe.preparationTime),
                    CookingTime = FileImporterHelper.ParseMinutes(rtkRecipe.cookingTime),
                    Categories = rtkRecipe.keywords?.Split(';').Select(k => k.Trim()).ToList(),
                };

                if (loadPhotos)
                {
                    // Only the first picture is used, reduced to its file name; with no pictures
                    // the name is empty.
                    var picture = Path.GetFileName(rtkRecipe.pictures?.FirstOrDefault() ?? string.Empty);
                    // The length test keeps an empty name from matching any entry; with no match,
                    // Value is the default, null.
                    var photo = files.FirstOrDefault(f => picture.Length > 0 && Path.GetFileName(f.Key) == picture).Value;
                    if (photo != null)
                    {
                        FileImporterHelper.AddPhoto(recipe, photo);
                    }
                    else
                    {
                        // The web address is used only when no archive entry supplied the photo.
                        FileImporterHelper.AddPhotoFromUrl(recipe, rtkRecipe.originalPicture);
                    }
                }

                // Cleaned can return null, and such recipes are not yielded.
                recipe = FileImporterHelper.Cleaned(recipe);
                if (recipe != null)
                {
                    yield return recipe;
                }
            }
        }

        /// <summary>
        /// Property names match the JSON keys that Json.NET binds by name; pictures lists file
        /// names inside the archive.
        /// </summary>
        public class RecetteTekRecipe
        {
            public string title { get; set; }
            public string description { get; set; }
            public string ingredients { get; set; }
            public string instructions { get; set; }
            public string url { get; set; }
            public string preparationTime { get; set; }
            public string cookingTime { get; set; }
            public string keywords { get; set; }
            public List<string> pictures { get; set; }
            public string originalPicture { get; set; }
        }
    }
}
