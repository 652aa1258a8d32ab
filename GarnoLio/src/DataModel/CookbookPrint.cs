/*
 * Prints, saves as PDF or previews a cookbook at a scale string, which defaults to "1". Printing
 * hands a nested PrintDocumentAdapter to Android's PrintManager, with a media size matched from
 * the cookbook's page dimensions. The adapter builds the whole PDF in OnLayout, streams that
 * stored document in OnWrite and closes it in OnFinish, so those callbacks depend on that order.
 * Save as PDF fills a PdfDocument directly and writes it to the public Downloads folder, and a
 * preview sizes pages as inches times dpi.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

using Android.Content;
using Android.Graphics;
using Android.Graphics.Pdf;
using Android.OS;
using Android.Print;
using Android.Print.Pdf;
using Android.Runtime;
using Android.Support.V7.App;

using GarnoLio.Core.DataModel;

namespace GarnoLio.DataModel
{
    public class CookbookPrint
    {
        /// <summary>
        /// PdfDocument page sizes are in PostScript points (1/72 inch), so inches times this gives
        /// page dimensions, e.g. 8.5 x 72 = 612.
        /// </summary>
        public const int dpi = 72;

        AppCompatActivity activity;
        Cookbook cookbook;
        string scale;

        /// <summary>
        /// Public Downloads directory; CreatePDF writes there under the name from
        /// CookbookFormatting.
        /// </summary>
        string CookbookPrintFolder
        {
			get
			{
				return Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDownloads).Path;
			}
		}

        public CookbookPrint(AppCompatActivity activity, Cookbook cookbook) : this(activity, cookbook, "1")
        {
        }

        public CookbookPrint(AppCompatActivity activity, Cookbook cookbook, string scale)
        {
            this.activity = activity;
            this.cookbook = cookbook;
            this.scale = scale;
        }

        public void PrintCookbook()
        {
            Print(cookbook.CookbookPrintJobName());
        }

        public void PrintRecipe()
        {
            Print(cookbook.RecipePrintJobName());
        }

        public void Print(string printJobName)
        {
            var printManager = (PrintManager)activity.GetSystemService(Context.PrintService);

            // Setup the job and adapter
            var builder = new PrintAttributes.Builder();
            // Only a suggested size; if the user changes paper in the print dialog, OnLayout
            // receives the new attributes.
            builder.SetMediaSize(MediaSizeFromCookbook(cookbook));
            var printAttributes = builder.Build();

            printManager.Print(printJobName, new CookbookPrintDocumentAdapter(activity, cookbook, scale), printAttributes);
        }

        // Used for 'Save as PDF' function
        public string CreatePDF(CancellationTokenSource cancellationTokenSource)
        {
            PdfDocument document = new PdfDocument();
            CookbookPdfCreator cookbookPdfCreator = new CookbookPdfCreator(document, cookbook, scale);

            // Passing a null signal leaves cancellation to the token source alone.
            cookbookPdfCreator.CreatePDFDocumentFromCookbook(cancellationTokenSource, null);

            string exportFile = Path.Combine(CookbookPrintFolder, CookbookFormatting.CookbookPrintFileName(cookbook));

            // File.Create replaces any existing file with the same name.
            using (var stream = File.Create(exportFile))
            {
                document.WriteTo(stream);
            }
            document.Close();

            return exportFile;
        }

        public (List<Bitmap> bitmaps, int coverPageCount) CreateCookbookPreview(CancellationTokenSource cts)
        {
            // Pixel size equals points at 72 dpi; adjusted dimensions of 8.5 by 11 inches give 612
            // x 792, with any fraction truncated by the cast.
            var cookbookPreviewCreator = new CookbookPreviewCreator(cookbook, scale, (int)(cookbook.OrientationAdjustedPageWidthInches * dpi), (int)(cookbook.OrientationAdjustedPageHeightInches * dpi));
            return cookbookPreviewCreator.CreateCookbookPreview(cts);
        }

        private PrintAttributes.MediaSize MediaSizeFromCookbook(Cookbook cookbook)
        {
            // A size that matches none of the branches below falls back to US Letter, e.g. 6 x 9
            // inches prints as Letter.
            var mediaSize = PrintAttributes.MediaSize.NaLetter;
            
            // The comparisons are exact double equality, so a size matches only if it equals these
            // literals.
            if (cookbook.PageWidthInches == 8.5 && 
                    cookbook.PageHeightInches == 11)
            {
                mediaSize = PrintAttributes.MediaSize.NaLetter;
            }
            else if (cookbook.PageWidthInches == 8.27 &&
                    cookbook.PageHeightInches == 11.69)
            {
				mediaSize = PrintAttributes.MediaSize.IsoA4;
			}
            else if (cookbook.PageWidthInches == 5.83 &&
                    cookbook.PageHeightInches == 8.27)
            {
				mediaSize = PrintAttributes.MediaSize.IsoA5;
			}
            else if (cookbook.PageWidthInches == 4 &&
                    cookbook.PageHeightInches == 6)
            {
				mediaSize = PrintAttributes.MediaSize.NaIndex4x6;
			}
            else if (cookbook.PageWidthInches == 3 &&
                    cookbook.PageHeightInches == 5)
            {
				mediaSize = PrintAttributes.MediaSize.NaIndex3x5;
			}

            // Any orientation other than Portrait turns the chosen size with AsLandscape.
            if (cookbook.PageOrientation != CookbookPageOrientation.Portrait)
            {
                return mediaSize.AsLandscape();
            }
            return mediaSize;
        }

        /// <summary>
        /// The adapter creates pdfDocument during layout and keeps it until OnFinish, so that
        /// OnWrite can stream the pages that were already drawn.
        /// </summary>
        public class CookbookPrintDocumentAdapter : PrintDocumentAdapter
        {
            Context context;
            Cookbook cookbook;
            string scale;
            PrintedPdfDocument pdfDocument;

            public CookbookPrintDocumentAdapter(Context context, Cookbook cookbook, string scale)
            {
                this.context = context;
                this.cookbook = cookbook;
                this.scale = scale;
            }

            public override void OnStart()
            {
            }

            public override void OnLayout(PrintAttributes oldAttributes, PrintAttributes newAttributes,
                    Android.OS.CancellationSignal cancellationSignal, LayoutResultCallback callback, Bundle extras)
            {
                try
                {
                    // A new PrintedPdfDocument is created for every layout call and sized from the
                    // new attributes; its PageWidth and PageHeight go to the creator so pages
                    // match the selected paper.
                    pdfDocument = new PrintedPdfDocument(context, newAttributes);

                    try
                    {
                        CookbookPdfCreator cookbookPdfCreator = new CookbookPdfCreator(pdfDocument, cookbook, scale, pdfDocument.PageWidth, pdfDocument.PageHeight);
                        // Blocks until every pass finishes; print-dialog cancellation arrives only
                        // through cancellationSignal, because nothing cancels this new token
                        // source.
                        cookbookPdfCreator.CreatePDFDocumentFromCookbook(new System.Threading.CancellationTokenSource(), cancellationSignal);
                    }
                    catch (System.OperationCanceledException)
                    {
                        // Cancellation is reported as a cancelled layout rather than a failure.
                        callback.OnLayoutCancelled();
                        return;
                    }

                    var pageCount = pdfDocument.Pages.Count();
                    // A document with zero pages is reported as a printer error.
                    if (pageCount > 0)
                    {
                        var printInfo = new PrintDocumentInfo.Builder(CookbookFormatting.CookbookPrintFileName(cookbook))
                            .SetContentType(PrintContentType.Document)
                            .SetPageCount(pageCount)
                            .Build();
                        // Passing true marks the layout as changed, so the framework knows the
                        // content must be written again.
                        callback.OnLayoutFinished(printInfo, true);
                    }
                    else
                    {
                        callback.OnLayoutFailed(Localization.Core.AppResources.Print_Printer_error);
                    }
                }
                catch (System.Exception e)
                {
                    // A Java OutOfMemoryError is shown as a localized message; any other exception
                    // reports its own Message.
                    string message = (e is Java.Lang.OutOfMemoryError) ? Localization.Core.AppResources.Recipe_Print_Not_enough_memory_to_complete_print_operation : e.Message;
                    callback.OnLayoutFailed(message);
                }
            }

            public override void OnWrite(PageRange[] pages, ParcelFileDescriptor destination, CancellationSignal cancellationSignal, WriteResultCallback callback)
            {
                try
                {
                    using (var fileOutputStream = new Java.IO.FileOutputStream(destination.FileDescriptor))
                    using (var outputStreamInvoker = new OutputStreamInvoker(fileOutputStream))
                    {
                        // The whole document is written in a single call, whatever ranges were
                        // requested.
                        pdfDocument.WriteTo(outputStreamInvoker);
                    }
                }
                catch (System.Exception e)
                {
                    callback.OnWriteFailed(e.Message);
                    return;
                }

                // Reports a single range that starts at page 0 and ends at the document's page
                // count.
                callback.OnWriteFinished(new PageRange[] { new PageRange(0, pdfDocument.Pages.Count) });
            }

            public override void OnFinish()
            {
                try
                {
                    // Errors from Close are swallowed, and the reference is cleared so the next
                    // layout starts from a new document.
                    pdfDocument.Close();
                }
                catch
                {
                }

                pdfDocument = null;
            }
        }
    }
}
