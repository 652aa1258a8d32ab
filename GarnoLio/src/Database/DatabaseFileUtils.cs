/*
 * Implements the database file helper interface with plain synchronous System.IO calls wrapped in
 * tasks. It locates the app's database folder, checks for, creates and copies files, and writes or
 * deletes named files in the system temp folder.
 */
using Android.App;
using GarnoLio.Core.ServiceInterface;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace GarnoLio.Database
{    
    public class DatabaseFileUtils : IDatabaseFileUtils
    {
        /// <summary>
        /// GetDatabasePath only builds a path under the app's database directory, so the file name
        /// is used solely to get at that directory's path.
        /// </summary>
        public string DatabasePathFolder
        {
            get
            {
                var dbPathFolder = Path.GetDirectoryName(Application.Context.GetDatabasePath("AnyFileName.db").AbsolutePath);

                return dbPathFolder;
            }
        }

        public string DatabaseTempFolder => String.Empty;

        public async Task<bool> FileExists(string path)
        {
            try
            {
                return File.Exists(path);
            }
            catch(FileNotFoundException)
            {
                return false;
            }
        }

        public async Task EnsureFolderExists(string path)
        {
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }

        /// <summary>
        /// The final true overwrites an existing file at toPath instead of failing.
        /// </summary>
        public async Task CopyFile(string fromPath, string toPath)
        {
            File.Copy(fromPath, toPath, true);
        }

        public async Task<string> CreateTempFileFromStream(string tempfilename, Stream stream)
        {
            // Awaiting a completed task returns at once, so all of the work below runs
            // synchronously on the caller's thread.
            await Task.FromResult(0);

            // The name is joined to the system temp path. File.Create truncates any file already
            // there, and the copy starts at the stream's current position.
            string tempFilePath = Path.Combine(Path.GetTempPath(), tempfilename);

            using (var fileStream = File.Create(tempFilePath))
            {
                stream.CopyTo(fileStream);
            }

            return tempFilePath;
        }

        public async Task DeleteTempFile(string tempfilename)
        {
            await Task.FromResult(0);

            string tempFilePath = Path.Combine(Path.GetTempPath(), tempfilename);

            // File.Delete does not throw when the file is absent, so deleting a name that was
            // never written is harmless.
            File.Delete(tempFilePath);
        }
    }
}
