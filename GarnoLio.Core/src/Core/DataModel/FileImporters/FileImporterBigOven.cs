/*
 * Reads each supplied HTML stream, finds the first HTML comment that holds the CommentStart
 * marker, and takes that comment's text with the start and end markers trimmed off. That embedded
 * markup is parsed again and its upper-case tags are mapped onto a Recipe. Streams are processed
 * lazily as the caller enumerates, so the cancellation check runs between files. Streams without
 * the marked comment, and recipes without a title, yield nothing.
 */
namespace GarnoLio.Core.DataModel.FileImporters
{
    using HtmlAgilityPack;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using GarnoLio.Core.Common;

    /// <summary>
    /// A importer of Big Oven (https://www.bigoven.com/) recipes
    /// </summary>
    public class FileImporterBigOven
    {
        /// <summary>
        /// The comment begin value
        /// </summary>
        public const string CommentStart = "<!--@BOBEGIN--";

        /// <summary>
        /// The comment end value
        /// </summary>
        public const string CommentEnd = "@BOEND-->";

        /// <summary>
        /// Gets the name for filetype of this importer
        /// </summary>
        public static string FileNameDescription
        {
            get
            {
                return FileImporter.FileNameDescription("BigOven", FileExtensions);
            }
        }

        /// <summary>
        /// Gets the file extensions supported by this importer
        /// </summary>
        public static List<string> FileExtensions
        {
            get
            {
                // Only the single ".htm" extension is reported, so the name built by
                // FileNameDescription lists just that one.
                return new List<string>() { ".htm" };
            }
        }

        /// <summary>
        /// Import recipes from file stream
        /// </summary>
        /// <param name="fileStreams">List of file streams</param>
        /// <param name="cancellationToken">Cancellation token for canceling mid-task</param>
        /// <returns>List of recipes recovered from the given folder</returns>
        public static IEnumerable<Recipe> ImportFromFileStream(IEnumerable<MemoryStream> fileStreams, CancellationToken cancellationToken)
        {
            foreach (var stream in fileStreams)
            {
                // Checked before each stream, so a cancellation takes effect between files, never
                // partway through parsing one.
                cancellationToken.ThrowIfCancellationRequested();

                // Load the HTML into the document node
                var sr = new StreamReader(stream);
                // Reads from the stream's current position to its end, so a stream already read to
                // its end would yield empty text.
                var htmlText = sr.ReadToEnd();

                HtmlDocument htmlDoc = new HtmlDocument();
                htmlDoc.LoadHtml(htmlText);

                // Load just the encoded data into the document node
                var dataHtmlNodeText = htmlDoc.DocumentNode.Descendants().OfType<HtmlCommentNode>().Where(c => c.InnerHtml.Contains(CommentStart)).Select(c => c.InnerHtml).FirstOrDefault()?.TrimStart(CommentStart)?.TrimEnd(CommentEnd);
                // A page with no marked comment, or one whose marked comment is empty once
                // trimmed, is skipped silently.
                if (!string.IsNullOrEmpty(dataHtmlNodeText))
                {
                     // Reloading the same document replaces the outer page, so DocumentNode now
                     // holds only the embedded recipe data.
                     htmlDoc.LoadHtml(dataHtmlNodeText);

                    // Import the stripped down version
                    var recipe = ConvertToRecipe(htmlDoc.DocumentNode);
                    FileImporter.CleanRecipeProperties(recipe);
                    // Rows that carry no TITLE text are dropped instead of being returned as blank
                    // recipes.
                    if (!string.IsNullOrEmpty(recipe.Title))
                    {
                        yield return recipe;
                    }
                }
            }
        }

        /// <summary>
        /// Convert the file into a recipe
        /// </summary>
        /// <param name="node">File to convert</param>
        /// <returns>An persistable recipe</returns>
        public static Recipe ConvertToRecipe(HtmlNode node)
        {
            Recipe recipe = new Recipe();
            recipe.Title = WebUtils.HtmlDecode(node.Descendants("TITLE").Select(s => s.InnerText).FirstOrDefault());
            recipe.Categories = node.Descendants("CATEGORYNAME").Select(s => s.InnerText).ToList();
            // Convert.ToInt32 gives 0 for a missing tag (null text) but throws on non-numeric
            // text.
            recipe.PreparationTime = Convert.ToInt32(node.Descendants("ACTIVEMINUTES").Select(s => s.InnerText).FirstOrDefault());
            int totalTime = Convert.ToInt32(node.Descendants("TOTALMINUTES").Select(s => s.InnerText).FirstOrDefault());
            // Cooking time is derived as total minus active minutes, for example TOTALMINUTES 45
            // and ACTIVEMINUTES 15 give 30. If the total is smaller, CookingTime keeps its default
            // value.
            if (totalTime >= recipe.PreparationTime)
            {
                recipe.CookingTime = totalTime - recipe.PreparationTime;
            }

            recipe.ServingSize = WebUtils.HtmlDecode(node.Descendants("YIELDTEXT").Select(s => s.InnerText).FirstOrDefault());
            // Each ingredient becomes one line of the newline-joined Ingredients text.
            recipe.Ingredients = string.Join(Environment.NewLine, GetIngredients(node.Descendants("INGREDIENTLINE")));
            recipe.Directions = WebUtils.HtmlDecode(node.Descendants("INSTRUCTIONS").Select(s => s.InnerText).FirstOrDefault());
            FileImporter.CleanRecipeProperties(recipe);
            return recipe;
        }

        private static List<string> GetIngredients(IEnumerable<HtmlNode> ingredientsList)
        {
            var result = new List<string>();
            StringBuilder line = new StringBuilder();
            foreach (var ingredient in ingredientsList)
            {
                var qty = ingredient.Descendants("TEXTQTY").Select(s => s.InnerText).FirstOrDefault();
                var measure = ingredient.Descendants("MEASURE").Select(s => s.InnerText).FirstOrDefault();
                var name = ingredient.Descendants("NAME").Select(s => s.InnerText).FirstOrDefault();
                var prepnotes = ingredient.Descendants("PREPNOTES").Select(s => s.InnerText).FirstOrDefault();
                // The builder is reused, so it must be cleared or the previous ingredient's text
                // would carry into this line.
                line.Clear();
                // Only non-empty parts are appended, each followed by a space, in the order
                // quantity, measure, name, prep notes; for example "2", "cups", "flour" give "2
                // cups flour ".
                if (!string.IsNullOrEmpty(qty))
                {
                    line.Append(qty + " ");
                }

                if (!string.IsNullOrEmpty(measure))
                {
                    line.Append(measure + " ");
                }

                if (!string.IsNullOrEmpty(name))
                {
                    line.Append(name + " ");
                }

                if (!string.IsNullOrEmpty(prepnotes))
                {
                    line.Append(prepnotes + " ");
                }

                // Trim removes the trailing space; an ingredient with none of the four parts still
                // adds an empty line.
                result.Add(line.ToString().Trim());
            }

            return result;
        }
    }
}
