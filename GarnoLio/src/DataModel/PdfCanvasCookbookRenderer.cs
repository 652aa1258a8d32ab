/*
 * Draws cookbook pages into an Android PdfDocument while a CookbookCreator drives it through the
 * ICookbookRenderer methods. On a first pass every page goes to one detached Canvas that is
 * reused, so layout can run without adding PDF pages. On other passes each CreatePage closes the
 * previous PDF page and starts a new one.
 */
using Android.Graphics;
using Android.Graphics.Pdf;

using GarnoLio.Core.DataModel;
using GarnoLio.Core.Interface;

namespace GarnoLio.DataModel
{
    public class PdfCanvasCookbookRenderer : CanvasCookbookRenderer, ICookbookRenderer
    {
        PdfDocument pdfDocument;
        /// <summary>
        /// Incremented before each page is started, so the first page gets number 1.
        /// </summary>
        int pdfPageNumber;
        PdfDocument.Page currentPage;

        public PdfCanvasCookbookRenderer(PdfDocument pdfDocument)
        {
            this.pdfDocument = pdfDocument;
        }

        public void CreatePage(bool includePageNumber)
        {
            if (isFirstPass)
            {// Not going to use this for the initial page count
                if (currentPageCanvas == null)
                {
                    currentPageCanvas = new Canvas();
                }
            }
            else
            {
                // Closes the open page first, because a PdfDocument can have only one page open at
                // a time.
                FinishPage();
                pdfPageNumber++;
                PdfDocument.PageInfo pageInfo = new PdfDocument.PageInfo.Builder(cookbookCreator.pageWidth, cookbookCreator.pageHeight, pdfPageNumber).Create();
                currentPage = pdfDocument.StartPage(pageInfo);
                currentPageCanvas = currentPage.Canvas;
            }
        }

        public void FinishPage()
        {
            // Does nothing on a first pass or when no page is open, so calling it twice is
            // harmless.
            if (!isFirstPass && currentPage != null)
            {
                pdfDocument.FinishPage(currentPage);
                currentPage = null;
            }
        }
    }
}
