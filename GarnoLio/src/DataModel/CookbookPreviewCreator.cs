/*
 * Builds cookbook preview bitmaps by running CreateCookbook three times on one
 * PreviewCanvasCookbookRenderer. InitialisePages is called before each run so that each run's
 * Bitmaps list starts empty and is kept separately. A first-pass run only counts pages, a drawing
 * run passes MaxPagesToRender as a page limit, and a third run uses different flags. The returned
 * list puts the third run's bitmaps before the second run's.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.Graphics;
using GarnoLio.Core.DataModel;

namespace GarnoLio.DataModel
{
    public class CookbookPreviewCreator
    {
        const int MaxPagesToRender = 100;  // Rendering more than this on Android results in out of memory error

        PreviewCanvasCookbookRenderer canvasCookbookRenderer;
        CookbookCreator cookbookCreator;

        public CookbookPreviewCreator(Cookbook cookbook, string scale, int pageWidth, int pageHeight)
        {
            canvasCookbookRenderer = new PreviewCanvasCookbookRenderer();
            cookbookCreator = new CookbookCreator(cookbook, scale, pageWidth, pageHeight, CookbookPrint.dpi, canvasCookbookRenderer);
        }

        public (List<Bitmap> bitmaps, int coverPageCount) CreateCookbookPreview(CancellationTokenSource cancellationTokenSource)
        {
            // Get the cover page count
            canvasCookbookRenderer.InitialisePages();
            canvasCookbookRenderer.isFirstPass = true;
            cookbookCreator.CreateCookbook(cancellationTokenSource, true, null, false, false, true);
            // On a first pass the renderer reuses one bitmap but still adds it once per finished
            // page, so this count equals the number of pages laid out.
            var coverPageCount = canvasCookbookRenderer.Bitmaps.Count;

            // Get the cookbook cover images
            canvasCookbookRenderer.InitialisePages();
            canvasCookbookRenderer.isFirstPass = false;
            cookbookCreator.CreateCookbook(cancellationTokenSource, false, null, false, false, true, MaxPagesToRender);
            var coverImages = canvasCookbookRenderer.Bitmaps;

            // Get the rendered pages
            canvasCookbookRenderer.InitialisePages();
            cookbookCreator.CreateCookbook(cancellationTokenSource, false, null, true, true, false);
            var renderedCookbookImages = canvasCookbookRenderer.Bitmaps;

            // The second tuple item adds the third run's count to the first run's count; e.g. 8
            // rendered pages and 2 counted pages give 10.
            return (renderedCookbookImages.Concat(coverImages).ToList(), renderedCookbookImages.Count + coverPageCount);
        }
    }
}
