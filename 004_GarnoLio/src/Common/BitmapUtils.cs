using Android.Graphics.Drawables;

namespace GarnoLio.Common
{
    /// <summary>
    /// Frees the memory of bitmaps shown in image views that are done with.
    /// </summary>
    public static class BitmapUtils
    {
        /// <summary>
        /// Clears the view's image and recycles its bitmap.
        /// </summary>
        public static void RecycleBitmap(ImageView imageView)
        {
            var bitmap = (imageView?.Drawable as BitmapDrawable)?.Bitmap;
            imageView?.SetImageDrawable(null);
            bitmap?.Recycle();
        }
    }
}
