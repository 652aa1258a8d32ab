namespace GarnoLio.Core.DataModel.FileImporters
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Big Oven's pages in a zip: each .htm or .html file of the zip is read by
    /// FileImporterBigOven.
    /// </summary>
    public class FileImporterBigOvenZip
    {
        public static string FileNameDescription => FileImporter.FileNameDescription("BigOven", FileExtensions);

        public static List<string> FileExtensions => new List<string> { ".zip" };

        public static IEnumerable<Recipe> ImportFromFileStream(string filename, Stream fileStream, Func<string, Task<MemoryStream>> GetFile, bool loadPhotos, CancellationToken cancellationToken)
        {
            var pages = FileImporterHelper.ReadZipFiles(fileStream, ".htm", ".html").Select(f => new MemoryStream(f.Value));
            return FileImporterBigOven.ImportFromFileStream(pages, cancellationToken);
        }
    }
}
