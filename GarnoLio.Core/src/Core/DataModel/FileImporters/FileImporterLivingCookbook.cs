/*
 * Reads a Living Cookbook .fdx XML file into recipes. The whole stream is loaded as one XDocument,
 * and its chapter names are collected before any recipe is read. Each Recipe element anywhere in
 * the file then becomes one recipe, handed out lazily, and any recipe left with no title is
 * skipped.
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
    /// Living Cookbook's .fdx XML: Recipe elements whose attributes hold the name, servings,
    /// times in minutes, source and web page, with RecipeIngredient, RecipeProcedure, RecipeType,
    /// tip, author note and comments elements and the photo in RecipeImage as base64. A recipe's
    /// cookbook chapter becomes its course.
    /// </summary>
    public class FileImporterLivingCookbook
    {
        public static string FileNameDescription => FileImporter.FileNameDescription("Living Cookbook", FileExtensions);

        public static List<string> FileExtensions => new List<string> { ".fdx" };

        public static IEnumerable<Recipe> ImportFromFileStream(string filename, Stream fileStream, Func<string, Task<MemoryStream>> GetFile, bool loadPhotos, CancellationToken cancellationToken)
        {
            var xml = XDocument.Load(fileStream);
            // Any other root element refuses the file before anything is read.
            if (xml.Root.Name != "fdx")
            {
                throw new InvalidDataException("No Living Cookbook file");
            }

            // Chapters are keyed by ID, with a missing ID keyed as "". Two chapters sharing an ID
            // make ToDictionary throw.
            var chapters = xml.Descendants("CookbookChapter").ToDictionary(c => (string)c.Attribute("ID") ?? string.Empty, c => (string)c.Attribute("Name"));

            foreach (var node in xml.Descendants("Recipe"))
            {
                cancellationToken.ThrowIfCancellationRequested();

                var recipe = new Recipe
                {
                    Title = (string)node.Attribute("Name"),
                    ServingSize = (string)node.Attribute("Servings") ?? (string)node.Attribute("Yield"),
                    PreparationTime = FileImporterHelper.ParseMinutes((string)node.Attribute("PreparationTime")),
                    CookingTime = FileImporterHelper.ParseMinutes((string)node.Attribute("CookingTime")),
                    Source = (string)node.Attribute("WebPage") ?? (string)node.Attribute("Source"),
                    Rating = (int?)node.Attribute("Rating") ?? 0,
                    Courses = new List<string> { chapters.GetValueOrDefault((string)node.Attribute("CookbookChapterID") ?? string.Empty) },
                    Categories = node.Descendants("RecipeType").Select(t => t.Value).ToList(),
                    Ingredients = FileImporterHelper.JoinLines(node.Descendants("RecipeIngredient").Select(i => FileImporterHelper.JoinWords((string)i.Attribute("Quantity"), (string)i.Attribute("Unit"), (string)i.Attribute("Ingredient")))),
                    Directions = FileImporterHelper.JoinLines(node.Descendants("ProcedureText").Select(p => p.Value)),
                    Notes = FileImporterHelper.JoinLines(node.Descendants().Where(n => n.Name == "RecipeTip" || n.Name == "RecipeAuthorNote" || n.Name == "Comments").Select(n => n.Value)),
                };

                if (loadPhotos)
                {
                    // Only the first RecipeImage is used. A missing image or text that isn't
                    // base64 adds no photo.
                    FileImporterHelper.AddBase64Photo(recipe, node.Descendants("RecipeImage").Select(i => i.Value).FirstOrDefault());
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
