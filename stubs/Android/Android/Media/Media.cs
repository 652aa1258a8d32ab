// Stand-in for Android.Media: the shutter sound (silent here), thumbnails of bitmaps and the EXIF orientation values.
namespace Android.Media
{
    public enum MediaActionSoundType
    {
        ShutterClick = 0,
        FocusComplete = 1,
        StartVideoRecording = 2,
        StopVideoRecording = 3,
    }

    /// <summary>
    /// Plays the camera sounds; this device is silent.
    /// </summary>
    public class MediaActionSound : Java.Lang.Object
    {
        public void Load(MediaActionSoundType soundName)
        {
        }

        public void Play(MediaActionSoundType soundName)
        {
        }

        public void Release()
        {
        }
    }

    public enum ThumnailExtractOptions
    {
        None = 0,
        RecycleInput = 2,
    }

    public static class ThumbnailUtils
    {
        /// <summary>
        /// A bitmap of the given size made from the source (which is recycled if asked).
        /// </summary>
        public static Android.Graphics.Bitmap ExtractThumbnail(Android.Graphics.Bitmap source, int width, int height, ThumnailExtractOptions options)
        {
            var thumbnail = Android.Graphics.Bitmap.CreateScaledBitmap(source, width, height, true);
            if (options == ThumnailExtractOptions.RecycleInput)
            {
                source.Recycle();
            }
            return thumbnail;
        }

        public static Android.Graphics.Bitmap ExtractThumbnail(Android.Graphics.Bitmap source, int width, int height)
        {
            return ExtractThumbnail(source, width, height, ThumnailExtractOptions.None);
        }
    }

    public enum Orientation
    {
        Undefined = 0,
        Normal = 1,
        Rotate180 = 3,
        Rotate90 = 6,
        Rotate270 = 8,
    }
}
