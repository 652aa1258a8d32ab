// Stand-in for Android.Graphics.Pdf.PdfDocument: pages with canvases; WriteTo writes a PDF holding each page's recorded text.
// And for Android.Graphics.Pdf.PdfRenderer: a PDF's pages rendered to bitmaps by Debian's poppler-utils (pdfinfo, pdftoppm).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Android.StandIn;

namespace Android.Graphics.Pdf
{
    /// <summary>
    /// A document of pages; each page's canvas records what is drawn and WriteTo puts the drawn text of each
    /// page, line by line, into a plain PDF.
    /// </summary>
    public class PdfDocument : Java.Lang.Object
    {
        readonly List<Page> pages = new List<Page>();
        Page current;

        public IList<PageInfo> Pages
        {
            get { return pages.ConvertAll(p => p.Info); }
        }

        public Page StartPage(PageInfo pageInfo)
        {
            if (current != null)
            {
                throw new InvalidOperationException("current page not finished!");
            }
            current = new Page(pageInfo);
            return current;
        }

        public void FinishPage(Page page)
        {
            if (page != current)
            {
                throw new InvalidOperationException("invalid page");
            }
            pages.Add(page);
            current = null;
        }

        public void WriteTo(Stream output)
        {
            var objects = new List<string>();
            var kids = new StringBuilder();
            objects.Add("<< /Type /Catalog /Pages 2 0 R >>");
            objects.Add(null);
            objects.Add("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>");
            foreach (var page in pages)
            {
                var content = new StringBuilder("BT /F1 10 Tf 12 TL 36 " + (page.Info.PageHeight - 36) + " Td\n");
                foreach (var text in page.Canvas.Texts)
                {
                    foreach (var line in text.Replace("\r", string.Empty).Split('\n'))
                    {
                        content.Append('(').Append(Escape(line)).Append(") Tj T*\n");
                    }
                }
                content.Append("ET");
                int pageNumber = objects.Count + 1;
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 " + page.Info.PageWidth + " " + page.Info.PageHeight + "] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (pageNumber + 1) + " 0 R >>");
                var stream = content.ToString();
                objects.Add("<< /Length " + Encoding.Latin1.GetByteCount(stream) + " >>\nstream\n" + stream + "\nendstream");
                kids.Append(pageNumber).Append(" 0 R ");
            }
            objects[1] = "<< /Type /Pages /Kids [" + kids.ToString().Trim() + "] /Count " + pages.Count + " >>";
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            foreach (var body in objects)
            {
                offsets.Add(Encoding.Latin1.GetByteCount(pdf.ToString()));
                pdf.Append(offsets.Count).Append(" 0 obj\n").Append(body).Append("\nendobj\n");
            }
            int xref = Encoding.Latin1.GetByteCount(pdf.ToString());
            pdf.Append("xref\n0 ").Append(objects.Count + 1).Append("\n0000000000 65535 f \n");
            foreach (var offset in offsets)
            {
                pdf.Append(offset.ToString("D10", CultureInfo.InvariantCulture)).Append(" 00000 n \n");
            }
            pdf.Append("trailer\n<< /Size ").Append(objects.Count + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            var bytes = Encoding.Latin1.GetBytes(pdf.ToString());
            output.Write(bytes, 0, bytes.Length);
        }

        static string Escape(string text)
        {
            var result = new StringBuilder();
            foreach (var c in text)
            {
                if (c == '(' || c == ')' || c == '\\')
                {
                    result.Append('\\');
                }
                result.Append(c > 255 ? '?' : c);
            }
            return result.ToString();
        }

        /// <summary>
        /// Close does nothing, so the document stays usable afterwards, whereas Android makes later
        /// calls throw.
        /// </summary>
        public void Close()
        {
        }

        public class Page : Java.Lang.Object
        {
            internal Page(PageInfo info)
            {
                Info = info;
                Canvas = new Canvas(info.PageWidth, info.PageHeight);
            }

            public PageInfo Info { get; private set; }

            public Canvas Canvas { get; private set; }
        }

        public class PageInfo : Java.Lang.Object
        {
            internal PageInfo(int width, int height, int number)
            {
                PageWidth = width;
                PageHeight = height;
                PageNumber = number;
            }

            public int PageWidth { get; private set; }

            public int PageHeight { get; private set; }

            public int PageNumber { get; private set; }

            public class Builder : Java.Lang.Object
            {
                readonly int width;
                readonly int height;
                readonly int number;

                public Builder(int pageWidth, int pageHeight, int pageNumber)
                {
                    width = pageWidth;
                    height = pageHeight;
                    number = pageNumber;
                }

                public PageInfo Create()
                {
                    return new PageInfo(width, height, number);
                }
            }
        }
    }

    public enum PdfRenderMode
    {
        ForDisplay = 1,
        ForPrint = 2,
    }

    /// <summary>
    /// The pages of an open PDF file: pdfinfo counts and measures them, pdftoppm draws one as a PNG
    /// image the size of the bitmap it is rendered to.
    /// </summary>
    public class PdfRenderer : Java.Lang.Object
    {
        readonly string path;

        public PdfRenderer(Android.OS.ParcelFileDescriptor input)
        {
            path = input.FileDescriptor.Path;
            PageCount = int.Parse(Info(null, @"^Pages:\s*(\d+)").Groups[1].Value);
        }

        public int PageCount { get; private set; }

        /// <summary>
        /// Android allows one open page at a time and throws while another is unclosed; this stub
        /// keeps no such count, and Page.Close does nothing.
        /// </summary>
        public Page OpenPage(int index)
        {
            if (index < 0 || index >= PageCount)
            {
                throw new ArgumentOutOfRangeException(nameof(index), "Invalid page index");
            }
            var size = Info(index + 1, @"^Page\s+\d+\s+size:\s*([\d.]+)\s*x\s*([\d.]+)");
            return new Page(this, index, (int)Math.Round(double.Parse(size.Groups[1].Value, CultureInfo.InvariantCulture)), (int)Math.Round(double.Parse(size.Groups[2].Value, CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// Does nothing, whereas Android closes the file descriptor here.
        /// </summary>
        public void Close()
        {
        }

        Match Info(int? page, string pattern)
        {
            var arguments = page == null ? new[] { path } : new[] { "-f", page.ToString(), "-l", page.ToString(), path };
            var info = Encoding.UTF8.GetString(PackageCommand.Run("pdfinfo", "poppler-utils", null, arguments));
            var match = Regex.Match(info, pattern, RegexOptions.Multiline);
            if (!match.Success)
            {
                throw new IOException("not a PDF document: " + path);
            }
            return match;
        }

        /// <summary>
        /// A page, measured in points.
        /// </summary>
        public class Page : Java.Lang.Object
        {
            readonly PdfRenderer renderer;

            internal Page(PdfRenderer renderer, int index, int width, int height)
            {
                this.renderer = renderer;
                Index = index;
                Width = width;
                Height = height;
            }

            public int Index { get; private set; }

            public int Width { get; private set; }

            public int Height { get; private set; }

            /// <summary>
            /// Draws the whole page over the bitmap, scaled to its size.
            /// </summary>
            public void Render(Bitmap destination, Rect destClip, Matrix transform, PdfRenderMode renderMode)
            {
                // The clip, transform and render mode are ignored, and the page is always scaled
                // to the bitmap's whole size, where Android applies the transform and clip.
                var number = (Index + 1).ToString(CultureInfo.InvariantCulture);
                destination.SourceBytes = PackageCommand.Run("pdftoppm", "poppler-utils", null, "-f", number, "-l", number, "-singlefile", "-png",
                    "-scale-to-x", destination.Width.ToString(CultureInfo.InvariantCulture), "-scale-to-y", destination.Height.ToString(CultureInfo.InvariantCulture), renderer.path);
            }

            public void Close()
            {
            }
        }
    }
}
