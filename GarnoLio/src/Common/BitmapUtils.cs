using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Widget;

namespace GarnoLio.Common
{
    /// <summary>
    /// Bitmaps shown in image views: decoding into a view and freeing the decoded bitmap when the
    /// view is reused or closed.
    /// </summary>
    public static class BitmapUtils
    {
        /// <summary>
        /// Frees the bitmap the view shows; the caller keeps shared bitmaps (the default images) out.
        /// </summary>
        public static void RecycleBitmap(this ImageView imageView)
        {
            var bitmapDrawable = imageView?.Drawable as BitmapDrawable;
            if (bitmapDrawable != null && bitmapDrawable.Bitmap != null)
            {
                bitmapDrawable.Bitmap.Recycle();
            }
        }

        public static void SetImageViewBitmapFromData(this ImageView imageView, byte[] photo, int displayPhotoSizePixels, Bitmap.Config bitmapConfig)
        {
            ImageUtils.SetImageViewBitmapFromData(imageView, photo, displayPhotoSizePixels, bitmapConfig);
        }
    }
}
