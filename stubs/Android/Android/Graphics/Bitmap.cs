// Stand-in for Android.Graphics.Bitmap and BitmapFactory: a bitmap keeps its size and the bytes of the image it came
// from; decoding reads the size from the PNG or JPEG header. Cutting a part out of one is handed to Debian's netpbm.
using System;
using System.IO;
using System.IO.Compression;

namespace Android.Graphics
{
    /// <summary>
    /// An image of a size; its pixels are not kept, only the encoded bytes it was decoded from (carried on
    /// to the bitmaps made from it) and what a canvas drew on it.
    /// </summary>
    public class Bitmap : Java.Lang.Object
    {
        internal Bitmap(int width, int height, Config config, byte[] source)
        {
            Width = width;
            Height = height;
            BitmapConfig = config;
            SourceBytes = source;
        }

        public int Width { get; private set; }

        public int Height { get; private set; }

        public Config BitmapConfig { get; private set; }

        /// <summary>The encoded image the bitmap came from; null for a bitmap made blank.</summary>
        public byte[] SourceBytes { get; internal set; }

        public bool IsRecycled { get; private set; }

        /// <summary>What canvases drew on this bitmap.</summary>
        public System.Collections.Generic.List<string> Drawn { get; } = new System.Collections.Generic.List<string>();

        public static Bitmap CreateBitmap(int width, int height, Config config)
        {
            return new Bitmap(width, height, config, null);
        }

        public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height, Matrix m, bool filter)
        {
            bool turned = m != null && Math.Abs(m.Rotation % 180) == 90;
            int w = (int)Math.Round(width * (m == null ? 1 : Math.Abs(m.ScaleX)));
            int h = (int)Math.Round(height * (m == null ? 1 : Math.Abs(m.ScaleY)));
            bool part = x != 0 || y != 0 || width != source.Width || height != source.Height;
            // Only the size follows the matrix: the kept source bytes are neither rotated nor
            // scaled. A part that runs past the source is padded by pamcut here, where Android
            // throws an IllegalArgumentException.
            return new Bitmap(turned ? h : w, turned ? w : h, source.BitmapConfig, part && source.SourceBytes != null ? Cut(source, x, y, width, height) : source.SourceBytes);
        }

        /// <summary>
        /// The part of the image the bitmap came from (which may be larger than the bitmap), as a PNG.
        /// </summary>
        static byte[] Cut(Bitmap source, int x, int y, int width, int height)
        {
            int encodedWidth, encodedHeight;
            string mime;
            BitmapFactory.ReadSize(source.SourceBytes, out encodedWidth, out encodedHeight, out mime);
            double scale = (double)encodedWidth / source.Width;
            var image = Android.StandIn.PackageCommand.Run(mime == "image/png" ? "pngtopam" : "jpegtopnm", "netpbm", source.SourceBytes);
            var part = Android.StandIn.PackageCommand.Run("pamcut", "netpbm", image,
                "-left", ((int)(x * scale)).ToString(), "-top", ((int)(y * scale)).ToString(),
                "-width", Math.Max(1, (int)(width * scale)).ToString(), "-height", Math.Max(1, (int)(height * scale)).ToString(), "-pad");
            return Android.StandIn.PackageCommand.Run("pnmtopng", "netpbm", part);
        }

        public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height)
        {
            return CreateBitmap(source, x, y, width, height, null, false);
        }

        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter)
        {
            // The result keeps the unscaled source bytes, so Compress writes the image at its old
            // size.
            return new Bitmap(dstWidth, dstHeight, src.BitmapConfig, src.SourceBytes);
        }

        public void EraseColor(int color)
        {
            // Only records the colour; Android fills every pixel, but here Compress still writes
            // the source bytes or a blank PNG.
            Drawn.Add("color " + new Color(color));
        }

        public void Recycle()
        {
            // Only sets the flag; Android frees the pixels and throws on later compressing or
            // drawing, while this bitmap stays usable.
            IsRecycled = true;
        }

        /// <summary>
        /// Writes the image: the bytes it was decoded from, or for a bitmap made here a blank PNG of its size.
        /// </summary>
        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            // Format and quality are ignored: the decoded bytes go out unchanged, where Android
            // encodes the pixels in the asked format.
            var bytes = SourceBytes ?? BlankPng(Width, Height);
            stream.Write(bytes, 0, bytes.Length);
            return true;
        }

        static byte[] BlankPng(int width, int height)
        {
            using (var output = new MemoryStream())
            {
                output.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
                var header = new byte[13];
                WriteInt(header, 0, width);
                WriteInt(header, 4, height);
                header[8] = 8;
                header[9] = 6;
                Chunk(output, "IHDR", header);
                using (var raw = new MemoryStream())
                {
                    using (var zlib = new ZLibStream(raw, CompressionLevel.Optimal, true))
                    {
                        var row = new byte[1 + width * 4];
                        for (int y = 0; y < height; y++)
                        {
                            zlib.Write(row, 0, row.Length);
                        }
                    }
                    Chunk(output, "IDAT", raw.ToArray());
                }
                Chunk(output, "IEND", new byte[0]);
                return output.ToArray();
            }
        }

        static void WriteInt(byte[] buffer, int offset, int value)
        {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }

        static void Chunk(Stream output, string type, byte[] data)
        {
            var length = new byte[4];
            WriteInt(length, 0, data.Length);
            output.Write(length, 0, 4);
            var typed = new byte[4 + data.Length];
            System.Text.Encoding.ASCII.GetBytes(type, 0, 4, typed, 0);
            Array.Copy(data, 0, typed, 4, data.Length);
            output.Write(typed, 0, typed.Length);
            uint crc = 0xffffffff;
            foreach (var b in typed)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? 0xedb88320 ^ (crc >> 1) : crc >> 1;
                }
            }
            var check = new byte[4];
            WriteInt(check, 0, (int)~crc);
            output.Write(check, 0, 4);
        }

        public enum CompressFormat
        {
            Jpeg = 0,
            Png = 1,
            Webp = 2,
        }

        public enum Config
        {
            Alpha8 = 1,
            Rgb565 = 3,
            Argb4444 = 4,
            Argb8888 = 5,
        }
    }

    /// <summary>
    /// Decodes PNG and JPEG bytes to bitmaps of the size their header gives (divided by the sample size).
    /// </summary>
    public class BitmapFactory : Java.Lang.Object
    {
        public class Options : Java.Lang.Object
        {
            public bool InJustDecodeBounds;
            public int InSampleSize;
            public int OutWidth;
            public int OutHeight;
            public int InDensity;
            public int InTargetDensity;
            public Bitmap.Config InPreferredConfig = Bitmap.Config.Argb8888;
            public string OutMimeType;
        }

        public static Bitmap DecodeByteArray(byte[] data, int offset, int length)
        {
            return DecodeByteArray(data, offset, length, null);
        }

        public static Bitmap DecodeByteArray(byte[] data, int offset, int length, Options opts)
        {
            var bytes = new byte[length];
            Array.Copy(data, offset, bytes, 0, length);
            int width, height;
            string mime;
            // Only PNG and JPEG headers are read; other formats that Android can also decode, such
            // as GIF, WebP and BMP, give null here.
            if (!ReadSize(bytes, out width, out height, out mime))
            {
                if (opts != null)
                {
                    opts.OutWidth = -1;
                    opts.OutHeight = -1;
                }
                return null;
            }
            // InDensity and InTargetDensity are ignored here; Android also scales the result by
            // them when both are set and its inScaled option is on.
            int sample = opts == null || opts.InSampleSize < 1 ? 1 : opts.InSampleSize;
            if (opts != null)
            {
                opts.OutWidth = width / sample;
                opts.OutHeight = height / sample;
                opts.OutMimeType = mime;
                if (opts.InJustDecodeBounds)
                {
                    return null;
                }
            }
            return new Bitmap(width / sample, height / sample, opts == null ? Bitmap.Config.Argb8888 : opts.InPreferredConfig, bytes);
        }

        public static Bitmap DecodeStream(Stream stream)
        {
            return DecodeStream(stream, null, null);
        }

        public static Bitmap DecodeStream(Stream stream, Rect outPadding, Options opts)
        {
            using (var memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                var bytes = memory.ToArray();
                return DecodeByteArray(bytes, 0, bytes.Length, opts);
            }
        }

        public static Bitmap DecodeFile(string pathName)
        {
            return DecodeFile(pathName, null);
        }

        public static Bitmap DecodeFile(string pathName, Options opts)
        {
            var bytes = File.ReadAllBytes(pathName);
            return DecodeByteArray(bytes, 0, bytes.Length, opts);
        }

        public static Bitmap DecodeFileDescriptor(Java.IO.FileDescriptor fd, Rect outPadding, Options opts)
        {
            return DecodeFile(fd.Path, opts);
        }

        public static Bitmap DecodeResource(Android.Content.Res.Resources res, int id)
        {
            return DecodeResource(res, id, null);
        }

        public static Bitmap DecodeResource(Android.Content.Res.Resources res, int id, Options opts)
        {
            return DecodeFile(Android.StandIn.ResourceTable.FilePath(id), opts);
        }

        /// <summary>
        /// Reads width and height from a PNG IHDR or a JPEG start-of-frame marker.
        /// </summary>
        internal static bool ReadSize(byte[] b, out int width, out int height, out string mime)
        {
            width = height = 0;
            mime = null;
            if (b.Length >= 24 && b[0] == 137 && b[1] == 80 && b[2] == 78 && b[3] == 71)
            {
                width = (b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19];
                height = (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23];
                mime = "image/png";
                return true;
            }
            if (b.Length >= 4 && b[0] == 0xff && b[1] == 0xd8)
            {
                int i = 2;
                while (i + 9 < b.Length)
                {
                    if (b[i] != 0xff)
                    {
                        i++;
                        continue;
                    }
                    int marker = b[i + 1];
                    if (marker == 0xff)
                    {
                        i++;
                        continue;
                    }
                    int segment = (b[i + 2] << 8) | b[i + 3];
                    if (marker >= 0xc0 && marker <= 0xcf && marker != 0xc4 && marker != 0xc8 && marker != 0xcc)
                    {
                        height = (b[i + 5] << 8) | b[i + 6];
                        width = (b[i + 7] << 8) | b[i + 8];
                        mime = "image/jpeg";
                        return true;
                    }
                    i += 2 + segment;
                }
            }
            return false;
        }
    }
}
