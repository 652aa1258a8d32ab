/*
 * Draws cookbook pages into in-memory bitmaps for previews and keeps each finished page's bitmap
 * and canvas in parallel lists. Callers must call InitialisePages before each pass to reset both
 * lists. On a first pass one bitmap and canvas are created and then reused for every page, so the
 * list holds repeated references to the same bitmap. Other passes allocate a new bitmap filled
 * with white for each page.
 */
using System.Collections.Generic;

using Android.Graphics;

using GarnoLio.Core.DataModel;
using GarnoLio.Core.Interface;

namespace GarnoLio.DataModel
{
    public class PreviewCanvasCookbookRenderer : CanvasCookbookRenderer, ICookbookRenderer
    {
        List<Bitmap> bitmaps;
        List<Canvas>pages;
        Bitmap currentPageBitmap;
        Canvas firstPassCurrentPageCanvas;
        Bitmap firstPassCurrentPageBitmap;

        public List<Canvas> Pages
        {
            get
            {
                return pages;
            }
        }

        public List<Bitmap> Bitmaps
        {
            get
            {
                return bitmaps;
            }
        }

        public override bool UseFullSizeCoverPagePhoto
        {
            get
            {
                return false;
            }
        }

        public void InitialisePages()
        {
            bitmaps = new List<Bitmap>();
            pages = new List<Canvas>();
            currentPageBitmap = null;
            // Clearing the canvas stops the next CreatePage from adding a page left over from an
            // earlier pass through FinishPage.
            currentPageCanvas = null;
        }

        public void CreatePage(bool includePageNumber)
        {
            // Stores the previous page, if any, before starting a new one; the last page of a run
            // is stored only by an explicit FinishPage call.
            FinishPage();
            if (isFirstPass)
            {// Not going to use this for the initial page count
                if (firstPassCurrentPageBitmap == null)
                {
                    // ARGB_8888 uses four bytes per pixel, e.g. 612 x 792 x 4 is about 1.9 MB, so
                    // reusing one bitmap keeps layout memory to a single page; it survives
                    // InitialisePages.
                    firstPassCurrentPageBitmap = Bitmap.CreateBitmap(cookbookCreator.pageWidth, cookbookCreator.pageHeight, Bitmap.Config.Argb8888);
                    firstPassCurrentPageCanvas = new Canvas(firstPassCurrentPageBitmap);
                }
                currentPageBitmap = firstPassCurrentPageBitmap;
                currentPageCanvas = firstPassCurrentPageCanvas;
            }
            else
            {
                currentPageBitmap = Bitmap.CreateBitmap(cookbookCreator.pageWidth, cookbookCreator.pageHeight, Bitmap.Config.Argb8888);
                currentPageCanvas = new Canvas(currentPageBitmap);
                // Pixels of a new bitmap start transparent, so the white fill gives the page a
                // paper background.
                currentPageCanvas.DrawColor(Color.White);
            }
        }

        public void FinishPage()
        {
            // A null canvas means no page is open, so repeated calls add nothing.
            if (currentPageCanvas != null)
            {
                bitmaps.Add(currentPageBitmap);
                pages.Add(currentPageCanvas);
                currentPageCanvas = null;
            }
        }
    }
}
