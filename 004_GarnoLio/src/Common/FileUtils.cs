using System.IO;
using GarnoLio.Core.ServiceInterface;
using static System.IO.File;

namespace GarnoLio.Common
{
    public static class FileUtils
    {
        static string TempFile(string tempfilename)
        {
            return Path.Combine(Path.GetTempPath(), tempfilename);
        }

        public static void CreateTempFileFromByteArray(string tempfilename, byte[] data)
        {
            WriteAllBytes(TempFile(tempfilename), data);
        }

        public static byte[] GetByteArrayFromTempFilename(string tempfilename)
        {
            return ReadAllBytes(TempFile(tempfilename));
        }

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
