// Stand-in for Java.IO.FileDescriptor, OutputStream and FileOutputStream of Mono.Android: a descriptor names the open file on the host.
using System.IO;

namespace Java.IO
{
    /// <summary>
    /// An open file; here it names the host file it stands for.
    /// </summary>
    public sealed class FileDescriptor : Java.Lang.Object
    {
        public FileDescriptor(string path)
        {
            Path = path;
        }

        /// <summary>
        /// The host file this descriptor is open on.
        /// </summary>
        public string Path { get; }
    }

    /// <summary>
    /// A Java byte output stream.
    /// </summary>
    public abstract class OutputStream : Java.Lang.Object
    {
        public abstract void Write(byte[] buffer, int offset, int count);

        public virtual void Flush()
        {
        }

        public virtual void Close()
        {
        }
    }

    /// <summary>
    /// Writes bytes to a file from its start, replacing what it held.
    /// </summary>
    public class FileOutputStream : OutputStream
    {
        readonly FileStream stream;

        public FileOutputStream(FileDescriptor fdObj)
        {
            stream = new FileStream(fdObj.Path, FileMode.Create, FileAccess.Write);
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            stream.Write(buffer, offset, count);
        }

        public override void Flush()
        {
            stream.Flush();
        }

        public override void Close()
        {
            stream.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                stream.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
