using System.IO;
using System.Threading.Tasks;

namespace GarnoLio.Core.ServiceInterface
{
    /// <summary>
    /// Where the platform keeps the database and its temporary files.
    /// </summary>
    public interface IDatabaseFileUtils
    {
        string DatabasePathFolder { get; }

        /// <summary>
        /// SQLite's temp_store_directory; empty leaves SQLite's own choice.
        /// </summary>
        string DatabaseTempFolder { get; }

        Task<bool> FileExists(string path);

        Task EnsureFolderExists(string path);

        Task CopyFile(string fromPath, string toPath);

        /// <summary>
        /// Writes the stream to a temporary file and returns its path.
        /// </summary>
        Task<string> CreateTempFileFromStream(string tempfilename, Stream stream);

        Task DeleteTempFile(string tempfilename);
    }
}
