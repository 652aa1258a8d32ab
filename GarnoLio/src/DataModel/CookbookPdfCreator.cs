/*
 * Lays out a cookbook into an Android PdfDocument by giving one PdfCanvasCookbookRenderer to a
 * CookbookCreator that draws through it. Before each CreateCookbook call the renderer's
 * isFirstPass flag must be set to the same value passed to the creator. On a first pass the
 * renderer draws to a detached canvas, and only a later pass starts real PDF pages. Cancellation
 * is polled through a delegate that wraps the optional Android CancellationSignal.
 */
using System.Threading;
using Android.Graphics;
using Android.Graphics.Pdf;
using GarnoLio.Core.DataModel;

namespace GarnoLio.DataModel
{
    public class CookbookPdfCreator
    {
        PdfCanvasCookbookRenderer canvasCookbookRenderer;
        CookbookCreator cookbookCreator;

        /// <summary>
        /// No page size is passed here, so CookbookCreator decides it; the other constructor passes
        /// explicit page dimensions, such as those of a PrintedPdfDocument.
        /// </summary>
        public CookbookPdfCreator(PdfDocument pdfDocument, Cookbook cookbook, string scale)
        {
            canvasCookbookRenderer = new PdfCanvasCookbookRenderer(pdfDocument);
            cookbookCreator = new CookbookCreator(cookbook, scale, canvasCookbookRenderer, CookbookPrint.dpi);
        }

        public CookbookPdfCreator(PdfDocument pdfDocument, Cookbook cookbook, string scale, int pageWidth, int pageHeight)
        {
            canvasCookbookRenderer = new PdfCanvasCookbookRenderer(pdfDocument);
            cookbookCreator = new CookbookCreator(cookbook, scale, pageWidth, pageHeight, CookbookPrint.dpi, canvasCookbookRenderer);
        }

        /// <summary>
        /// Unless there is no table of contents, a first layout pass works out page numbers for
        /// it and the second pass draws the pages.
        /// </summary>
        public void CreatePDFDocumentFromCookbook(CancellationTokenSource cancellationTokenSource, Android.OS.CancellationSignal cancellationSignal)
        {
            var passCount = cookbookCreator.cookbook.TableOfContentsLayout == CookbookTableOfContentsLayout.None ? 1 : 2;
            for (int i = 0; i < passCount; i++)
            {
                // Only the last pass draws pages: with two passes, i = 0 gives true and i = 1
                // gives false; with one pass, 0 < 0 gives false, so that single pass draws.
                bool isFirstPass = i < (passCount - 1);
                canvasCookbookRenderer.isFirstPass = isFirstPass;
                cookbookCreator.CreateCookbook(
                    cancellationTokenSource,
                    isFirstPass,
                    () => { return (cancellationSignal != null) && cancellationSignal.IsCanceled; },
                    true, true, true);
            }
        }
    }
}
