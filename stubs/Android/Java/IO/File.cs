// Stand-in for Java.IO.File of Mono.Android: a path on the host's file system.
using System.IO;

namespace Java.IO
{
    /// <summary>
    /// A file or folder path; the queries go to the host's file system.
    /// </summary>
    public class File : Java.Lang.Object
    {
        public File(string pathname)
        {
            Path = pathname;
        }

        public File(File parent, string child)
        {
            Path = System.IO.Path.Combine(parent.Path, child);
        }

        public string Path { get; }

        public string AbsolutePath
        {
            get { return System.IO.Path.GetFullPath(Path); }
        }

        public bool Exists()
        {
            return System.IO.File.Exists(Path) || Directory.Exists(Path);
        }

        /// <summary>
        /// Creates the folder and any missing parents; false when it already existed or could not be made.
        /// </summary>
        public bool Mkdirs()
        {
            if (Exists())
            {
                return false;
            }
            try
            {
                Directory.CreateDirectory(Path);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        }

        public override string ToString()
        {
            return Path;
        }
    }
}
