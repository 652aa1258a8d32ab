// Stand-in for Android.Runtime.OutputStreamInvoker of Mono.Android: a .NET stream that writes to a Java output stream.
using System;
using System.IO;

namespace Android.Runtime
{
    /// <summary>
    /// A write-only .NET stream over a Java OutputStream; disposing it closes the Java stream.
    /// </summary>
    public class OutputStreamInvoker : Stream
    {
        /// <summary>
        /// A null stream is accepted here and only fails at first use, unlike Mono.Android, whose
        /// constructor throws ArgumentNullException.
        /// </summary>
        public OutputStreamInvoker(Java.IO.OutputStream stream)
        {
            BaseOutputStream = stream;
        }

        public Java.IO.OutputStream BaseOutputStream { get; private set; }

        public override bool CanRead
        {
            get { return false; }
        }

        public override bool CanSeek
        {
            get { return false; }
        }

        public override bool CanWrite
        {
            get { return BaseOutputStream != null; }
        }

        public override long Length
        {
            get { throw new NotSupportedException(); }
        }

        public override long Position
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            BaseOutputStream.Write(buffer, offset, count);
        }

        public override void Flush()
        {
            BaseOutputStream.Flush();
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            throw new NotSupportedException();
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            throw new NotSupportedException();
        }

        public override void SetLength(long value)
        {
            throw new NotSupportedException();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && BaseOutputStream != null)
            {
                BaseOutputStream.Close();
                BaseOutputStream = null;
            }
            base.Dispose(disposing);
        }
    }
}
