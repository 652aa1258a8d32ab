/*
 * Reads a zip archive of plain-text recipes and yields one Recipe per .txt entry.
 * ImportFromFileStream opens the archive lazily and passes each text to ConvertToRecipe.
 * ConvertToRecipe reads a fixed line layout: a title, an optional source, the ingredients and then
 * the directions.
 */
using ICSharpCode.SharpZipLib.Zip;
using GarnoLio.Core.DataModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace GarnoLio.Core.DataModel.FileImporters
{
    public class FileImporterCooked
    {
        public static string FileNameDescription => FileImporter.FileNameDescription("Cooked", FileExtensions);

        public static List<string> FileExtensions => new List<string>() { ".zip" };

        public static IEnumerable<Recipe> ImportFromFileStream(
            string filename,
            Stream fileStream,
            Func<string, Task<MemoryStream>> GetFile,
            bool loadPhotos,
            CancellationToken cancellationToken)
        {
            using (var zf = new ZipFile(fileStream))
            {
                foreach (ZipEntry zipFileEntry in zf)
                {
                    if (zipFileEntry.IsFile
                        && (Path.GetExtension(zipFileEntry.Name).Equals(".txt", StringComparison.OrdinalIgnoreCase)))
                    {
                        var fileContent = new StreamReader(zf.GetInputStream(zipFileEntry)).ReadToEnd();
                        yield return ConvertToRecipe(fileContent);
                    }
                }
            }
        }

        private static Recipe ConvertToRecipe(string fileContent)
        {
            // CRLF is listed before CR and LF, so a Windows line break splits once instead of
            // leaving an empty line between the two characters.
            var lines = fileContent.Split(new string[] { "\r\n", "\r", "\n" }, StringSplitOptions.None).ToList();
            Recipe recipe = new Recipe();
            int lineIndex = 1;
            recipe.Title = lines[lineIndex].Trim();
            ++lineIndex;
            if (lines[lineIndex].StartsWith("http"))
            {
                recipe.Source = lines[lineIndex].Trim();
                ++lineIndex;
            }
            if (lineIndex < lines.Count && String.IsNullOrEmpty(lines[lineIndex]))
            {
                ++lineIndex;
            }
            StringBuilder builder = new StringBuilder();
            while (lineIndex < lines.Count && !String.IsNullOrEmpty(lines[lineIndex]))
            {
                // A leading "- " list marker is removed, while other lines are kept as written.
                if (lines[lineIndex].StartsWith("- "))
                {
                    builder.AppendLine(lines[lineIndex].Substring(2));
                }
                else {
                    builder.AppendLine(lines[lineIndex]);
                }
                ++lineIndex;
            }
            recipe.Ingredients = builder.ToString().Trim();
            // This steps over the empty line that ended the ingredients, so it does not start the
            // directions.
            ++lineIndex;
            builder.Clear();
            // Every remaining line becomes the directions, inner empty lines included; Trim then
            // removes only the outer whitespace.
            while (lineIndex < lines.Count)
            {
                builder.AppendLine(lines[lineIndex]);
                ++lineIndex;
            }
            recipe.Directions = builder.ToString().Trim();
            FileImporter.CleanRecipeProperties(recipe);
            return recipe;
        }
    }
}
