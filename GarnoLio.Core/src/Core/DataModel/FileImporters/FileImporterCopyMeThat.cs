/*
 * Reads a Copy Me That zip into recipes. Every zip entry is first read whole into memory, so the
 * photos can later be looked up by name in that list. Each .html page is then parsed with
 * HtmlAgilityPack, and each div of class "recipe" in it becomes one recipe, handed out lazily. A
 * recipe with no title is dropped by FileImporterHelper.Cleaned.
 */
namespace GarnoLio.Core.DataModel.FileImporters
{
    using HtmlAgilityPack;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Copy Me That's export: a zip holding an HTML page with one div of class "recipe" per
    /// recipe (elements with the ids name, recipeYield, original_link and rating, spans of class
    /// recipeCategory, list items of class recipeIngredient, instruction and recipeNote, and
    /// recipeImage images) and the photos the images name.
    /// </summary>
    public class FileImporterCopyMeThat
    {
        public static string FileNameDescription => FileImporter.FileNameDescription("Copy Me That", FileExtensions);

        public static List<string> FileExtensions => new List<string> { ".zip" };

        public static IEnumerable<Recipe> ImportFromFileStream(string filename, Stream fileStream, Func<string, Task<MemoryStream>> GetFile, bool loadPhotos, CancellationToken cancellationToken)
        {
            // No extensions are passed, so every entry is read and this call never throws for lack
            // of a match; the check below does that for pages.
            var files = FileImporterHelper.ReadZipFiles(fileStream);
            // Only names ending in ".html" are pages, with case ignored.
            var pages = files.Where(f => f.Key.EndsWith(".html", StringComparison.OrdinalIgnoreCase)).ToList();
            if (!pages.Any())
            {
                throw new InvalidDataException("The zip holds no .html file");
            }

            foreach (var page in pages)
            {
                var htmlDoc = new HtmlDocument();
                htmlDoc.LoadHtml(FileImporterHelper.ReadText(page.Value));

                foreach (var node in htmlDoc.DocumentNode.Descendants("div").Where(d => d.HasClass("recipe")))
                {
                    // Cancellation is checked once per recipe, so a long page can be stopped
                    // partway.
                    cancellationToken.ThrowIfCancellationRequested();

                    var recipe = new Recipe
                    {
                        Title = Text(node.Descendants().FirstOrDefault(n => n.Id == "name")),
                        ServingSize = Text(node.Descendants().FirstOrDefault(n => n.Id == "recipeYield")),
                        Source = Text(node.Descendants().FirstOrDefault(n => n.Id == "original_link")),
                        Rating = int.TryParse(Text(node.Descendants().FirstOrDefault(n => n.Id == "rating")), out var rating) ? rating : 0,
                        PreparationTime = FileImporterHelper.ParseMinutes(Text(node.Descendants().FirstOrDefault(n => n.GetAttributeValue("meta", null) == "prepTime"))),
                        CookingTime = FileImporterHelper.ParseMinutes(Text(node.Descendants().FirstOrDefault(n => n.GetAttributeValue("meta", null) == "cookTime"))),
                        Categories = Texts(node, "recipeCategory").ToList(),
                        Ingredients = FileImporterHelper.JoinLines(Texts(node, "recipeIngredient")),
                        Directions = FileImporterHelper.JoinLines(Texts(node, "instruction")),
                        Notes = FileImporterHelper.JoinLines(Texts(node, "recipeNote")),
                    };

                    if (loadPhotos)
                    {
                        // Every recipeImage adds a photo, in page order.
                        foreach (var image in node.Descendants("img").Where(i => i.HasClass("recipeImage")))
                        {
                            // The src is URL-decoded before matching, so "images/my%20cake.jpg"
                            // finds the entry "images/my cake.jpg", and "export/images/my
                            // cake.jpg" through the "/" suffix. With no match, the default pair's
                            // null Value makes AddPhoto add nothing.
                            var src = WebUtility.UrlDecode(image.GetAttributeValue("src", string.Empty));
                            FileImporterHelper.AddPhoto(recipe, files.FirstOrDefault(f => f.Key == src || f.Key.EndsWith("/" + src)).Value);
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

        /// <summary>
        /// A missing element gives null rather than an empty string.
        /// </summary>
        private static string Text(HtmlNode node)
        {
            return node == null ? null : WebUtility.HtmlDecode(node.InnerText).Trim();
        }

        /// <summary>
        /// Covers every descendant carrying the class, in document order, so nested matches each
        /// count.
        /// </summary>
        private static IEnumerable<string> Texts(HtmlNode node, string className)
        {
            return node.Descendants().Where(n => n.HasClass(className)).Select(Text);
        }
    }
}
