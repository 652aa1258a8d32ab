// Stand-in for Android.Print: the print manager runs a print job's adapter (start, layout, write, finish) into a
// PDF file in the device's print folder.
using System;
using System.Collections.Generic;
using System.IO;
using Android.Content;
using Android.OS;
using Android.StandIn;

namespace Android.Print
{
    /// <summary>
    /// Prints to a file: each job's document is written to print/&lt;job name&gt;.pdf in the data folder.
    /// </summary>
    public class PrintManager : Java.Lang.Object
    {
        /// <summary>The files of the jobs printed, in order.</summary>
        public static readonly List<string> PrintedFiles = new List<string>();

        readonly Context context;

        public PrintManager(Context context)
        {
            this.context = context;
        }

        public PrintJob Print(string printJobName, PrintDocumentAdapter documentAdapter, PrintAttributes attributes)
        {
            attributes = attributes ?? new PrintAttributes.Builder().Build();
            var job = new PrintJob(printJobName);
            // Nothing cancels this signal here, so the adapter never sees a cancellation.
            var signal = new CancellationSignal();
            documentAdapter.OnStart();
            var layout = new LayoutResultCallback();
            documentAdapter.OnLayout(null, attributes, signal, layout, null);
            if (layout.Info != null)
            {
                var path = Path.Combine(Device.Folder("print"), string.Join("_", printJobName.Split(Path.GetInvalidFileNameChars())) + ".pdf");
                var write = new WriteResultCallback();
                // The descriptor names a file path on the host rather than an open file, and the
                // page range is always all pages, not a range the user chose.
                documentAdapter.OnWrite(new[] { PageRange.AllPages }, new ParcelFileDescriptor(new Java.IO.FileDescriptor(path)), signal, write);
                if (write.Finished)
                {
                    PrintedFiles.Add(path);
                    job.IsCompleted = true;
                }
                job.Error = write.Error;
            }
            else
            {
                job.Error = layout.Error;
            }
            documentAdapter.OnFinish();
            return job;
        }
    }

    public class PrintJob : Java.Lang.Object
    {
        internal PrintJob(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public bool IsCompleted { get; internal set; }

        public string Error { get; internal set; }
    }

    public abstract class PrintDocumentAdapter : Java.Lang.Object
    {
        public virtual void OnStart()
        {
        }

        public abstract void OnLayout(PrintAttributes oldAttributes, PrintAttributes newAttributes, CancellationSignal cancellationSignal, LayoutResultCallback callback, Bundle extras);

        public abstract void OnWrite(PageRange[] pages, ParcelFileDescriptor destination, CancellationSignal cancellationSignal, WriteResultCallback callback);

        public virtual void OnFinish()
        {
        }
    }

    public class LayoutResultCallback : Java.Lang.Object
    {
        internal PrintDocumentInfo Info { get; private set; }
        internal string Error { get; private set; }

        public virtual void OnLayoutFinished(PrintDocumentInfo info, bool changed)
        {
            Info = info;
        }

        public virtual void OnLayoutFailed(string error)
        {
            Error = error;
        }

        public virtual void OnLayoutCancelled()
        {
            Error = "cancelled";
        }
    }

    public class WriteResultCallback : Java.Lang.Object
    {
        internal bool Finished { get; private set; }
        internal string Error { get; private set; }

        public virtual void OnWriteFinished(PageRange[] pages)
        {
            Finished = true;
        }

        public virtual void OnWriteFailed(string error)
        {
            Error = error;
        }

    }

    public class PageRange : Java.Lang.Object
    {
        public static readonly PageRange AllPages = new PageRange(0, int.MaxValue);

        public PageRange(int start, int end)
        {
            Start = start;
            End = end;
        }

        public int Start { get; private set; }

        public int End { get; private set; }
    }

    public enum PrintContentType
    {
        Unknown = -1,
        Document = 0,
        Photo = 1,
    }

    public class PrintDocumentInfo : Java.Lang.Object
    {
        public string Name { get; private set; }
        public int PageCount { get; private set; }
        public PrintContentType ContentType { get; private set; }

        public class Builder : Java.Lang.Object
        {
            readonly PrintDocumentInfo info = new PrintDocumentInfo();

            public Builder(string name)
            {
                info.Name = name;
            }

            public Builder SetContentType(PrintContentType type)
            {
                info.ContentType = type;
                return this;
            }

            public Builder SetPageCount(int pageCount)
            {
                info.PageCount = pageCount;
                return this;
            }

            public PrintDocumentInfo Build()
            {
                return info;
            }
        }
    }

    /// <summary>
    /// The paper of a print: its size in mils (thousandths of an inch).
    /// </summary>
    public class PrintAttributes : Java.Lang.Object
    {
        /// <summary>
        /// Attributes built without a media size get letter paper in this stub, unlike Android,
        /// where the unset media size is null.
        /// </summary>
        public MediaSize Size { get; private set; } = MediaSize.NaLetter;

        public class MediaSize : Java.Lang.Object
        {
            MediaSize(string id, int widthMils, int heightMils)
            {
                Id = id;
                WidthMils = widthMils;
                HeightMils = heightMils;
            }

            public string Id { get; private set; }
            public int WidthMils { get; private set; }
            public int HeightMils { get; private set; }

            /// <summary>
            /// The same paper turned: width and height swapped when portrait.
            /// </summary>
            public MediaSize AsLandscape()
            {
                return WidthMils > HeightMils ? this : new MediaSize(Id, HeightMils, WidthMils);
            }

            public static MediaSize NaLetter { get; } = new MediaSize("NA_LETTER", 8500, 11000);
            public static MediaSize IsoA4 { get; } = new MediaSize("ISO_A4", 8268, 11693);
            public static MediaSize IsoA5 { get; } = new MediaSize("ISO_A5", 5827, 8268);
            public static MediaSize NaIndex4x6 { get; } = new MediaSize("NA_INDEX_4X6", 4000, 6000);
            public static MediaSize NaIndex3x5 { get; } = new MediaSize("NA_INDEX_3X5", 3000, 5000);
        }

        public class Builder : Java.Lang.Object
        {
            readonly PrintAttributes attributes = new PrintAttributes();

            public Builder SetMediaSize(MediaSize mediaSize)
            {
                attributes.Size = mediaSize;
                return this;
            }

            public PrintAttributes Build()
            {
                return attributes;
            }
        }
    }
}

namespace Android.Print.Pdf
{
    /// <summary>
    /// A PDF document with pages of the print's paper size (in points).
    /// </summary>
    public class PrintedPdfDocument : Android.Graphics.Pdf.PdfDocument
    {
        int nextPage;

        public PrintedPdfDocument(Context context, PrintAttributes attributes)
        {
            PageWidth = attributes.Size.WidthMils * 72 / 1000;
            PageHeight = attributes.Size.HeightMils * 72 / 1000;
        }

        public int PageWidth { get; private set; }

        public int PageHeight { get; private set; }

        public Page StartPage(int pageNumber)
        {
            nextPage = pageNumber;
            return StartPage(new PageInfo.Builder(PageWidth, PageHeight, pageNumber).Create());
        }
    }
}
