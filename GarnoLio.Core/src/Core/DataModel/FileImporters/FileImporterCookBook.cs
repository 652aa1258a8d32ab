/*
 * Reads a zip archive of HTML recipe pages and turns each page into a Recipe. ImportFromFileStream
 * walks the archive lazily, parses every .html entry with HtmlAgilityPack and hands the document
 * root to ConvertToRecipe. ConvertToRecipe reads the fields from elements marked with itemprop
 * attributes. It takes the photo either from the same open archive or from its src location. Each
 * recipe is cleaned, and only recipes with a title are yielded.
 */
using HtmlAgilityPack;
using ICSharpCode.SharpZipLib.Zip;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace GarnoLio.Core.DataModel.FileImporters
{
    public class FileImporterCookBook
    {
        public static string FileNameDescription => FileImporter.FileNameDescription("CookBook (HTML)", FileExtensions);

        /// <summary>
        /// A new list is built on each access, so a caller that changes it does not affect other
        /// callers.
        /// </summary>
        public static List<string> FileExtensions => new List<string>() { ".zip" };

        public static IEnumerable<Recipe> ImportFromFileStream(
            string filename,
            Stream fileStream,
            Func<string, Task<MemoryStream>> GetFile,
            bool loadPhotos,
            CancellationToken cancellationToken)
        {
            // Because the method is an iterator, the archive stays open until the caller finishes
            // or disposes the enumeration, and every entry is read while it is open.
            using (var zf = new ZipFile(fileStream))
            {
                foreach (ZipEntry zipFileEntry in zf)
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    // Only file entries ending in .html, in any letter case, are parsed;
                    // directories and other files such as images are skipped here and are reached
                    // only through the photo lookup.
                    if (zipFileEntry.IsFile
                        && (Path.GetExtension(zipFileEntry.Name).Equals(".html", StringComparison.OrdinalIgnoreCase)))
                    {
                        cancellationToken.ThrowIfCancellationRequested();
                        var fileContent = new StreamReader(zf.GetInputStream(zipFileEntry)).ReadToEnd();
                        var doc = new HtmlDocument();
                        doc.LoadHtml(fileContent);
                        var node = doc.DocumentNode;

                        // ConvertToRecipe is async, so RunSyncOrAsyncForImport is used to get a
                        // Recipe this iterator can yield; the open ZipFile is passed along so the
                        // photo can come from the same archive.
                        var recipe = FileImporter.RunSyncOrAsyncForImport(async () =>
                        {
                            return await ConvertToRecipe(node, zf, loadPhotos);
                        });
                        FileImporter.CleanRecipeProperties(recipe);

                        // Pages whose name element gives an empty or null title are dropped rather
                        // than yielded.
                        if (!String.IsNullOrEmpty(recipe.Title))
                        {
                            yield return recipe;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Single-value fields take the first element whose itemprop attribute matches, using its
        /// inner text; ingredients, directions and notes gather every match in document order.
        /// </summary>
        public static async Task<Recipe> ConvertToRecipe(HtmlNode node, ZipFile zf, bool loadPhotos)
        {
            Recipe recipe = new Recipe();
            // Title
            recipe.Title = node.Descendants()
                            .Where(c => c.GetAttributeValue("itemprop", "") == "name")
                            .Select(s => s.InnerText)
                            .FirstOrDefault()
                            .HtmlDecode();
            // The times come from the element's content attribute rather than its text, and that
            // value is handed to ParseXMLDuration.
            recipe.PreparationTime = node.Descendants()
                            .Where(c => c.GetAttributeValue("itemprop", "") == "prepTime")
                            .Select(d => d.Attributes["content"].Value)
                            .FirstOrDefault()
                            .ParseXMLDuration();
            recipe.CookingTime = node.Descendants()
                            .Where(c => c.GetAttributeValue("itemprop", "") == "cookTime")
                            .Select(d => d.Attributes["content"].Value)
                            .FirstOrDefault()
                            .ParseXMLDuration();
            recipe.Source = node.Descendants()
                            .Where(c => c.GetAttributeValue("itemprop", "") == "author")
                            .Select(s => s.InnerText)
                            .FirstOrDefault()
                            .HtmlDecode();
            recipe.ServingSize = node.Descendants()
                            .Where(c => c.GetAttributeValue("itemprop", "") == "recipeYield")
                            .Select(s => s.InnerText)
                            .FirstOrDefault()
                            .HtmlDecode();
            recipe.Ingredients = node
                            .Descendants()
                            .Where(c => c.GetAttributeValue("itemprop", "") == "recipeIngredient")
                            .Select(s => s.InnerText)
                            .ToList()
                            .ConvertListToSeparateLines();
            // Each recipeInstruction element becomes a paragraph: steps "Mix." and "Bake." give
            // "Mix.", an empty line, then "Bake.".
            recipe.Directions = string.Join(
                                    Environment.NewLine + Environment.NewLine,
                                    node.Descendants().Where(c => c.GetAttributeValue("itemprop", "") == "recipeInstruction")
                                    .Select(s => s.InnerText));
            recipe.Notes = node
                            .Descendants()
                            .Where(c => c.GetAttributeValue("itemprop", "") == "description")
                            .Select(s => s.InnerText)
                            .ToList()
                            .ConvertListToSeparateLines();
            // Only the first image element is used, and one without a src gives an empty string,
            // which skips the photo step below.
            string photoUrl = node.Descendants()
                            .Where(c => c.GetAttributeValue("itemprop", "") == "image")
                            .Select(n => n.GetAttributeValue("src", ""))
                            .FirstOrDefault();
            // The photo is loaded only when photos are requested: from the archive when src names
            // an entry in it, otherwise fetched from its src; a null result leaves the recipe
            // without a photo.
            if (loadPhotos && !String.IsNullOrEmpty(photoUrl))
            {
                // The src is first looked up as a path inside the archive; with a null zf or no
                // matching file entry, it is fetched as a URL instead.
                var photoEntry = zf != null ? zf.GetEntry(photoUrl) : null;
                byte[] bytes;
                if (photoEntry != null && photoEntry.IsFile)
                {
                    using (var entryStream = zf.GetInputStream(photoEntry))
                    using (var ms = new MemoryStream())
                    {
                        // The entry is copied into memory so the complete byte array can be passed
                        // to the scaler.
                        entryStream.CopyTo(ms);
                        bytes = ServiceLocator.ImageUtils.GetScaledImageFromBytes(ms.ToArray(), 720);
                    }
                }
                else
                {
                    bytes = FileImporter.ConvertPhotoFromUrlSyncOrAsync(photoUrl);
                }
                if (bytes != null)
                {
                    recipe.AddPhoto(bytes);
                }
            }
            FileImporter.CleanRecipeProperties(recipe);
            return recipe;
        }

    }
}
