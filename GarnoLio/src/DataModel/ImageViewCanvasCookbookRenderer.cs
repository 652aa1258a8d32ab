using Android.Graphics;
using Android.Widget;
using GarnoLio.Core.DataModel;

namespace GarnoLio.DataModel
{
    /// <summary>
    /// The cookbook renderer converts all text lines to the attributed string implementation that Android needs and stores it in the
    /// specified generic list. It then calls the CookBookCreator create pages function and here we implement the code to output
    /// this information on an ImageView.
    /// </summary>
    public class ImageViewCanvasCookbookRenderer : CanvasCookbookRenderer, ICookbookRenderer
    {
        // Ideally this would be an Android canvas or a view which parses the Xaml information like the Xamarin/UWP canvas does, but cannot find anything to do that.
        // Instead I generate a bitmap and put that on the ImageView it is passed.
        private ImageView imageView;

        private Bitmap bitmap;
        private Canvas firstPageCanvas;
        private Canvas otherPagesCanvas;
        private bool isFirstPage;

        // Convert individual photos to the image view and add them as bitmaps to get the speed as fast as possible
        public override bool UseFullSizeCoverPagePhoto { get { return false; } }

        public ImageViewCanvasCookbookRenderer(ImageView imageView)
        {
            this.imageView = imageView;
        }

        /// <summary>
        /// Reuses the page-sized bitmap when the page size has not changed, and only clears it to
        /// transparent. Otherwise it recycles the old bitmap and builds a new one together with
        /// both canvases. Every cookbook must call this before CreatePage.
        /// </summary>
        public void Initialise()
        {
            isFirstPage = true;
            // The canvases are only created in the else branch. This means the first call always
            // takes that branch, because bitmap starts as null.
            if (bitmap != null && bitmap.Width == cookbookCreator.pageWidth && bitmap.Height == cookbookCreator.pageHeight)
            {
                bitmap.EraseColor(Android.Graphics.Color.Transparent);
            }
            else
            {
                if (bitmap != null)
                {
                    bitmap.Recycle();
                }

                bitmap = Bitmap.CreateBitmap(cookbookCreator.pageWidth, cookbookCreator.pageHeight, Bitmap.Config.Argb8888);
                firstPageCanvas = new Canvas(bitmap);
                // The later-pages canvas has no bitmap behind it. Only the first page ends up on
                // the ImageView, so later pages draw nothing visible.
                otherPagesCanvas = new Canvas();
            }

            // With a null canvas, FinishPage does nothing until CreatePage has supplied the first
            // page.
            currentPageCanvas = null;
        }

        public void CreatePage(bool includePageNumber)
        {
            // Closes the page before it first, so the finished first page reaches the ImageView
            // before drawing moves to the other canvas.
            FinishPage();

            if (isFirstPage)
            {
                currentPageCanvas = firstPageCanvas;
                // Only the first page gets a white background, because it is the only one shown.
                currentPageCanvas.DrawColor(Android.Graphics.Color.White);
            }
            else
            {
                currentPageCanvas = otherPagesCanvas;
            }
        }

        public void FinishPage()
        {
            // Runs just once per Initialise. After that, isFirstPage stays false, so later pages
            // never replace the preview.
            if (isFirstPage && currentPageCanvas != null)
            {
                imageView.SetImageBitmap(bitmap);
                isFirstPage = false;
            }
        }
    }
}
