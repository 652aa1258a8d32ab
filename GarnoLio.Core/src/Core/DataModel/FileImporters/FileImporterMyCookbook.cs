/*
 * Reads a zip archive, parses every .xml entry, and turns every recipe element into a Recipe,
 * taking photos from the archive's other entries. The method is an iterator, so the archive is
 * read and checked only when enumeration starts, and the missing-cookbook exception surfaces then.
 * Cancellation is checked before each recipe, and recipes that Cleaned returns as null are not
 * yielded.
 */
namespace GarnoLio.Core.DataModel.FileImporters
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Xml.Linq;

    /// <summary>
    /// My CookBook's .mcb export: a zip holding an XML file of cookbook/recipe elements (title,
    /// preptime, cooktime, quantity, ingredient/li, recipetext/li, comments/li, category, url,
    /// rating, imagepath) and the photos the imagepath elements name.
    /// </summary>
    public class FileImporterMyCookbook
    {
        public static string FileNameDescription => FileImporter.FileNameDescription("My CookBook", FileExtensions);

        public static List<string> FileExtensions => new List<string> { ".mcb" };

        public static IEnumerable<Recipe> ImportFromFileStream(string filename, Stream fileStream, Func<string, Task<MemoryStream>> GetFile, bool loadPhotos, CancellationToken cancellationToken)
        {
            var files = FileImporterHelper.ReadZipFiles(fileStream);
            // Each XML entry is parsed from its bytes; a malformed entry throws while the list is
            // built.
            var books = files.Where(f => f.Key.EndsWith(".xml", StringComparison.OrdinalIgnoreCase)).Select(f => XDocument.Load(new MemoryStream(f.Value))).ToList();
            // One document with a cookbook root is enough, and recipes are then taken from every
            // parsed XML document, including those with another root.
            if (!books.Any(b => b.Root.Name == "cookbook"))
            {
                throw new InvalidDataException("No My CookBook file");
            }

            // Recipe elements are found at any depth of each document.
            foreach (var node in books.SelectMany(b => b.Descendants("recipe")))
            {
                cancellationToken.ThrowIfCancellationRequested();

                // Rating is 0 when the element is missing or not an integer. The url element wins
                // over source.
                var recipe = new Recipe
                {
                    Title = (string)node.Element("title"),
                    PreparationTime = FileImporterHelper.ParseMinutes((string)node.Element("preptime")),
                    CookingTime = FileImporterHelper.ParseMinutes((string)node.Element("cooktime")),
                    ServingSize = (string)node.Element("quantity"),
                    Ingredients = FileImporterHelper.JoinLines(node.Elements("ingredient").Elements("li").Select(l => l.Value)),
                    Directions = FileImporterHelper.JoinLines(node.Elements("recipetext").Elements("li").Select(l => l.Value)),
                    Notes = FileImporterHelper.JoinLines(node.Elements("comments").Elements("li").Select(l => l.Value)),
                    Categories = node.Elements("category").Select(c => c.Value).ToList(),
                    Source = (string)node.Element("url") ?? (string)node.Element("source"),
                    Rating = int.TryParse((string)node.Element("rating"), out var rating) ? rating : 0,
                };

                if (loadPhotos)
                {
                    // Only the file name part of each imagepath is kept and blank ones are
                    // skipped, so folder paths in the XML need not match the archive's folders.
                    foreach (var imagePath in node.Elements("imagepath").Select(i => Path.GetFileName(i.Value.Trim())).Where(i => i.Length > 0))
                    {
                        // Matching is exact and case-sensitive on the file name, and the first
                        // entry that matches wins; when none matches, AddPhoto receives null.
                        FileImporterHelper.AddPhoto(recipe, files.FirstOrDefault(f => Path.GetFileName(f.Key) == imagePath).Value);
                    }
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
