namespace GarnoLio.Core.DataModel.FileImporters
{
    using GarnoLio.Core.Common;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// ChefTap's export: a zip of .txt files, one recipe each, with the title on the first line
    /// and the web address of the recipe on a line of its own; the ingredients are the block of
    /// lines from the first one starting with a number (not a numbered step such as "1.") up to
    /// a blank line, and the directions follow it. Other lines before the ingredients are kept as
    /// notes.
    /// </summary>
    public class FileImporterChefTap
    {
        private static readonly Regex IngredientStart = new Regex(@"^\d+[^.\d]|^\d+$|^\d+\.\d");

        public static string FileNameDescription => FileImporter.FileNameDescription("ChefTap", FileExtensions);

        public static List<string> FileExtensions => new List<string> { ".zip" };

        public static IEnumerable<Recipe> ImportFromFileStream(string filename, Stream fileStream, Func<string, Task<MemoryStream>> GetFile, bool loadPhotos, CancellationToken cancellationToken)
        {
            foreach (var file in FileImporterHelper.ReadZipFiles(fileStream, ".txt"))
            {
                cancellationToken.ThrowIfCancellationRequested();

                var lines = FileImporterHelper.SplitLines(FileImporterHelper.ReadText(file.Value)).SkipWhile(string.IsNullOrWhiteSpace).ToList();
                var recipe = new Recipe { Title = lines.FirstOrDefault() };
                var notes = new List<string>();
                var ingredients = new List<string>();
                var directions = new List<string>();

                foreach (var line in lines.Skip(1))
                {
                    if (Utils.IsValidHttpUrl(line.Trim()) && string.IsNullOrEmpty(recipe.Source))
                    {
                        recipe.Source = line.Trim();
                    }
                    else if (directions.Count == 0 && (ingredients.Count == 0 ? IngredientStart.IsMatch(line.Trim()) : !string.IsNullOrWhiteSpace(line)))
                    {
                        ingredients.Add(line);
                    }
                    else
                    {
                        (ingredients.Count == 0 ? notes : directions).Add(line);
                    }
                }

                recipe.Ingredients = FileImporterHelper.JoinLines(ingredients);
                recipe.Directions = FileImporterHelper.JoinLines(directions);
                recipe.Notes = FileImporterHelper.JoinLines(notes);

                recipe = FileImporterHelper.Cleaned(recipe);
                if (recipe != null)
                {
                    yield return recipe;
                }
            }
        }
    }
}
