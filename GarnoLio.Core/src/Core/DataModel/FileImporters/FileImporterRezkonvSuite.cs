namespace GarnoLio.Core.DataModel.FileImporters
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// RezkonV text (.rk), written by RezkonV Suite: Meal-Master's layout between a
    /// "=====REZKONV-Rezept - RezkonV" line and a line of only "=====", labelled Titel,
    /// Kategorien and Menge.
    /// </summary>
    public class FileImporterRezkonvSuite
    {
        private static readonly Regex RecipeStart = new Regex(@"^=====.*REZKONV", RegexOptions.IgnoreCase);
        private static readonly Regex RecipeEnd = new Regex(@"^=====\s*$");

        public static string FileNameDescription => FileImporter.FileNameDescription("RezkonV Suite", FileExtensions);

        public static List<string> FileExtensions => new List<string> { ".rk", ".txt" };

        public static IEnumerable<Recipe> ImportFromFileStream(string filename, Stream fileStream, Func<string, Task<MemoryStream>> GetFile, bool loadPhotos, CancellationToken cancellationToken)
        {
            return FileImporterMealMaster.ReadRecipes(FileImporterHelper.ReadText(fileStream), RecipeStart, RecipeEnd, "Titel", "Kategorien", new[] { "Menge" }, cancellationToken);
        }
    }
}
