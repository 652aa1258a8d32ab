/*
 * Reads a zip archive in which each selected entry holds one recipe as gzip-compressed JSON. Each
 * entry is decompressed, deserialized by Json.NET into PaprikaRecipe, and converted by its
 * ConvertToRecipe. The method is an iterator, so nothing is read until enumeration. Cancellation
 * is checked before each entry, and recipes that Cleaned returns as null are skipped.
 */
namespace GarnoLio.Core.DataModel.FileImporters
{
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Paprika's .paprikarecipes export: a zip of .paprikarecipe files, each one recipe as
    /// gzip-compressed JSON with its photo as base64 in photo_data.
    /// </summary>
    public class FileImporterPaprika
    {
        public static string FileNameDescription => FileImporter.FileNameDescription("Paprika", FileExtensions);

        public static List<string> FileExtensions => new List<string> { ".paprikarecipes" };

        public static IEnumerable<Recipe> ImportFromFileStream(string filename, Stream fileStream, Func<string, Task<MemoryStream>> GetFile, bool loadPhotos, CancellationToken cancellationToken)
        {
            foreach (var file in FileImporterHelper.ReadZipFiles(fileStream, ".paprikarecipe"))
            {
                cancellationToken.ThrowIfCancellationRequested();

                // Disposing the reader also closes the GZipStream and the MemoryStream under it;
                // ReadToEnd holds the whole decompressed JSON in memory.
                using (var reader = new StreamReader(new GZipStream(new MemoryStream(file.Value), CompressionMode.Decompress)))
                {
                    var recipe = JsonConvert.DeserializeObject<PaprikaRecipe>(reader.ReadToEnd()).ConvertToRecipe(loadPhotos);
                    if (recipe != null)
                    {
                        yield return recipe;
                    }
                }
            }
        }

        /// <summary>
        /// The lowercase and underscore property names are the JSON keys that Json.NET binds by
        /// name.
        /// </summary>
        public class PaprikaRecipe
        {
            public string name { get; set; }
            public string ingredients { get; set; }
            public string directions { get; set; }
            public string description { get; set; }
            public string notes { get; set; }
            public string nutritional_info { get; set; }
            public string servings { get; set; }
            public string prep_time { get; set; }
            public string cook_time { get; set; }
            public string source { get; set; }
            public string source_url { get; set; }
            public List<string> categories { get; set; }
            /// <summary>
            /// An absent rating key leaves the default 0.
            /// </summary>
            public int rating { get; set; }
            public string photo_data { get; set; }

            /// <summary>
            /// The description goes before the notes and the nutrition after them; the source
            /// URL wins over the source name.
            /// </summary>
            public Recipe ConvertToRecipe(bool loadPhotos)
            {
                // Non-blank parts of the notes are joined with a blank line between them:
                // description "Quick", notes null and nutritional info "200 kcal" give "Quick", an
                // empty line, then "200 kcal". Source keeps the name only when source_url is blank
                // or missing.
                var recipe = new Recipe
                {
                    Title = name,
                    Ingredients = ingredients,
                    Directions = directions,
                    Notes = string.Join(Environment.NewLine + Environment.NewLine, new[] { description, notes, nutritional_info }.Where(n => !string.IsNullOrWhiteSpace(n))),
                    ServingSize = servings,
                    PreparationTime = FileImporterHelper.ParseMinutes(prep_time),
                    CookingTime = FileImporterHelper.ParseMinutes(cook_time),
                    Source = !string.IsNullOrWhiteSpace(source_url) ? source_url : source,
                    Categories = categories,
                    Rating = rating,
                };

                if (loadPhotos)
                {
                    // photo_data is the base64 image text; it is only decoded when photos are
                    // requested.
                    FileImporterHelper.AddBase64Photo(recipe, photo_data);
                }

                // Cleaned can return null, and the caller then skips this recipe.
                return FileImporterHelper.Cleaned(recipe);
            }
        }
    }
}
