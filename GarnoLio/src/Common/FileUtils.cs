/*
 * Reads, writes, checks and deletes files by bare name inside the system temp folder, and each
 * call resolves the name through TempFile.
 */
using System.IO;
using GarnoLio.Core.ServiceInterface;
using static System.IO.File;

namespace GarnoLio.Common
{
    public static class FileUtils
    {
        /// <summary>
        /// The folder that holds the app's temp files.
        /// </summary>
        public static string TempFolder => Path.GetTempPath();

        public static string TempFile(string tempfilename)
        {
            return Path.Combine(TempFolder, tempfilename);
        }

        public static bool TempFileExists(string tempfilename)
        {
            return Exists(TempFile(tempfilename));
        }

        public static void CreateTempFileFromByteArray(string tempfilename, byte[] data)
        {
            WriteAllBytes(TempFile(tempfilename), data);
        }

        public static byte[] GetByteArrayFromTempFilename(string tempfilename)
        {
            return ReadAllBytes(TempFile(tempfilename));
        }

        /// <summary>
        /// Any exception, such as an invalid name or a file in use, is swallowed, so this never
        /// throws. File.Delete itself does not throw for a missing file.
        /// </summary>
        public static void DeleteFile(string tempFilename)
        {
            try
            {
                Delete(TempFile(tempFilename));
            }
            catch { }
        }
    }
}
