/*
 * Imports recipes from a zip archive holding one or more .reze XML files plus image folders.
 * IsValidFile accepts an archive if any file entry has the .reze extension. ImportFromFileStream
 * lazily walks each .reze entry, reads its category table once, and yields one Recipe per Rezept
 * element that has a non-empty title. ConvertToRecipe maps attributes, resolves category keys
 * against that table and pulls photos from the same open archive. Because of this, photos are read
 * while the caller is still enumerating.
 */
using GarnoLio.Core.Common;
using HtmlAgilityPack;
using ICSharpCode.SharpZipLib.Zip;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace GarnoLio.Core.DataModel.FileImporters
{
    public class FileImporterKochbuch
    {
        public static string FileNameDescription => FileImporter.FileNameDescription("Kochbuch/Cookbook", FileExtensions);
        public static List<string> FileExtensions => new List<string> { ".zip" };

        /// <summary>
        /// Any failure, such as an unreadable or non-zip stream, lands in the empty catch and gives
        /// false.
        /// </summary>
        public static bool IsValidFile(string filePath, Func<string, Stream> getFileStream)
        {
            try
            {
                using (var zipFile = new ZipFile(getFileStream(filePath)))
                {
                    foreach (ZipEntry zipEntry in zipFile)
                    {
                        if (zipEntry.IsFile && Path.GetExtension(zipEntry.Name).Equals(".reze", StringComparison.OrdinalIgnoreCase))
                            return true;
                    }
                }
            }
            catch { }

            return false;
        }

        /// <summary>
        /// As an iterator this reads nothing until enumerated, and the ZipFile is disposed only
        /// when enumeration ends. GetFile and loadPhotos are not used here: a photo is read
        /// whenever a Bild or Bilder attribute names one.
        /// </summary>
        public static IEnumerable<Recipe> ImportFromFileStream(string filename, Stream fileStream, Func<string, Task<MemoryStream>> GetFile, bool loadPhotos, CancellationToken cancellationToken)
        {
            using (var zf = new ZipFile(fileStream))
            {
                foreach (ZipEntry zipEntry in zf)
                {
                    if (zipEntry.IsFile && Path.GetExtension(zipEntry.Name).Equals(".reze", StringComparison.OrdinalIgnoreCase)) // Filter on .reze extension
                    {
                        XDocument xml = XDocument.Load(zf.GetInputStream(zipEntry)); // Read all Recipe Elements (Rezept) from the Xml File
                        // Read once per .reze file and handed to every recipe in it, so each key
                        // lookup uses that file's own table.
                        var categories = GetCategories(xml.Root);
                        // Kept for ConvertPhoto, which derives the image folder from it.
                        var rezeFilename = Path.GetFileName(zipEntry.Name);
                        // Descendants finds Rezept elements at any depth, including those nested
                        // under a Kategorie node, which ConvertToRecipe turns into an extra
                        // category.
                        foreach (var recipe in xml.Root.Descendants("Rezept").WithCancellation(cancellationToken).Select(e => ConvertToRecipe(e, zf, categories, rezeFilename)).Where(r => !string.IsNullOrEmpty(r.Title)))
                        {
                            yield return recipe;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each Kategorie must carry both Key and Name attributes, because .Value is read on each
        /// without a null check.
        /// </summary>
        private static List<Category> GetCategories(XElement root)
        {
            return root.Element("Kategorien").Elements("Kategorie")
                .Select(n => new Category { Key = n.Attribute("Key").Value, Name = n.Attribute("Name").Value }).ToList();
        }

        private static Recipe ConvertToRecipe(XElement element, ZipFile zf, List<Category> categories, string filename)
        {
            var recipe = new Recipe();

            recipe.Title = element.Attribute("Name").Value;
            recipe.Ingredients = element.Element("Zutaten").Value;
            recipe.Directions = element.Element("Zubereitung").Value;
            recipe.Notes = element.Attribute("Anmerkung").Value;

            // Categories stored both in the category node of the parent element and as encoded key array in the current element
            // Add parent node
            if (element.Parent.Name.LocalName == "Kategorie")
            {
                // The parent category's name goes in first, followed by names from the
                // pipe-separated Kategorien attribute. For example, "3|7|" becomes the names for
                // keys 3 and 7, with empty entries dropped. A key missing from the table makes
                // First throw.
                recipe.Categories.Add(element.Parent.Attribute("Name").Value);
            }
            // Add element node
            recipe.Categories.AddRange(element.Attribute("Kategorien").Value.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries).Select(c => categories.First(ca => ca.Key == c).Name));

            // These attributes must hold integer text, and non-numeric text throws a
            // FormatException.
            recipe.PreparationTime = Convert.ToInt32(element.Attribute("Dauer").Value);
            recipe.CookingTime = Convert.ToInt32(element.Attribute("Kochzeit").Value);
            recipe.Source = element.Attribute("Quelle").Value;
            recipe.ServingSize = element.Attribute("PersonenAnzahlString").Value;

            recipe.Rating = Convert.ToInt32(element.Attribute("Bewertung").Value);
            var recipeReviews = element.Element("RecipeReviews");
            if (recipeReviews != null)
            {
                var reviews = recipeReviews.Elements("RecipeReview");
                if (reviews != null)
                    reviews.Select(rr => rr.Attribute("Rating")?.Value).FirstOrDefault();
            }

            // Photo
            if (!string.IsNullOrEmpty(element.Attribute("Bild").Value))
                TryAddPhoto(recipe, element.Attribute("Bild").Value, zf, filename);

            // Bilder is optional and slash-separated, so "a.jpg/b.jpg" adds up to two more photos
            // after the one from Bild.
            if (element.Attribute("Bilder") != null)
                foreach (var image in element.Attribute("Bilder").Value.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
                    TryAddPhoto(recipe, image, zf, filename);


            // Runs only after every field and photo is set, so the cleanup sees the complete
            // recipe.
            FileImporter.CleanRecipeProperties(recipe);

            return recipe;
        }

        private static void TryAddPhoto(Recipe recipe, string imagepath, ZipFile zf, string zipFilename)
        {
            // A null result means the image was not found, was empty or failed to load, and the
            // recipe simply gets no photo.
            byte[] photo = FileImporter.RunSyncOrAsyncForImport(() => ConvertPhoto(imagepath, zf, zipFilename));

            if (photo != null)
                recipe.AddPhoto(photo);
        }

        private static async Task<byte[]> ConvertPhoto(string imagepath, ZipFile zf, string zipFilename)
        {
            try
            {
                // For "Meine.reze" and "x.jpg", the first lookup is "Meine RezepteBilder/x.jpg"
                // and the fallback is "Meine RezepteBilder/thumb/x.jpg".
                var path = Path.GetFileNameWithoutExtension(zipFilename) + " RezepteBilder";
                var imageFilename = path + "/" + imagepath;

                var zipEntry = zf.GetEntry(imageFilename);
                if (zipEntry == null) // Entry not found
                {
                    imageFilename = path + "/thumb/" + imagepath;
                    zipEntry = zf.GetEntry(imageFilename);
                }

                if (zipEntry != null) // Read image from file
                {
                    var zipInputStream = zf.GetInputStream(zipEntry);
                    var fileStream = new MemoryStream();
                    zipInputStream.CopyTo(fileStream);
                    // The stream is rewound so scaling reads from the start. A zero-length entry
                    // returns null, and 720 is passed as the scaling size.
                    fileStream.Seek(0, SeekOrigin.Begin);
                    if (fileStream.Length > 0)
                        return await ServiceLocator.ImageUtils.GetScaledImageFromStream(fileStream, 720);
                }

                return null;
            }
            catch (Exception)
            {
                // Any exception becomes null, so a bad image skips that photo instead of stopping
                // the import.
                return null;
            }
        }

        /// <summary>
        /// Pairs a category key used in Kategorien attributes with its display name.
        /// </summary>
        private class Category
        {
            public string Key { get; set; }
            public string Name { get; set; }
        }
    }
}
