/*
 * Reads photo metadata from two sources: MediaStore columns queried through the ContentResolver,
 * and EXIF orientation read either from a file path or from a content URI stream. Every public
 * method catches all exceptions and returns a neutral value (0 or null), so callers cannot tell a
 * failed read from a photo without that data. Both EXIF readers share one private mapping from the
 * orientation tag to a clockwise angle in degrees.
 */
using Android.Content;
using Android.Net;
using AndroidX.ExifInterface.Media;

namespace GarnoLio.Common
{
    public static class MediaUtils
    {
        /// <summary>
        /// Returns the date taken when the row has a positive value, otherwise date_added, and 0
        /// when the query fails, returns no row or throws.
        /// </summary>
        public static long GetMediaStoreDateTaken(Context context, Android.Net.Uri uri)
        {
            try
            {
                string[] projection =
                {
            Android.Provider.MediaStore.MediaColumns.DateTaken,   // "datetaken"
            Android.Provider.MediaStore.MediaColumns.DateAdded    // "date_added"
        };

                using (var cursor = context.ContentResolver.Query(uri, projection, null, null, null))
                {
                    if (cursor != null && cursor.MoveToFirst())
                    {
                        // GetColumnIndex returns -1 when the provider does not supply the column;
                        // that case is read as 0 instead of passing -1 to GetLong.
                        int dateTakenIndex = cursor.GetColumnIndex(Android.Provider.MediaStore.MediaColumns.DateTaken);
                        int dateAddedIndex = cursor.GetColumnIndex(Android.Provider.MediaStore.MediaColumns.DateAdded);

                        long dateTakenMs = dateTakenIndex != -1 ? cursor.GetLong(dateTakenIndex) : 0L;
                        long dateAdded = dateAddedIndex != -1 ? cursor.GetLong(dateAddedIndex) : 0L;

                        // Example: datetaken 0 and date_added 1700 give 1700; datetaken 5 gives 5
                        // regardless of date_added.
                        return dateTakenMs > 0 ? dateTakenMs : dateAdded;
                    }
                }
            }
            catch
            {
            }

            return 0L;
        }

        /// <summary>
        /// Returns the display name of the first row, or null when the query fails, returns no rows
        /// or lacks the column.
        /// </summary>
        public static string? GetMediaStoreFileName(Context context, Android.Net.Uri uri)
        {
            try
            {
                string[] projection = { Android.Provider.MediaStore.MediaColumns.DisplayName }; // "_display_name"

                using (var cursor = context.ContentResolver.Query(uri, projection, null, null, null))
                {
                    if (cursor != null && cursor.MoveToFirst())
                    {
                        int fileNameColumnIndex = cursor.GetColumnIndex(Android.Provider.MediaStore.MediaColumns.DisplayName);
                        if (fileNameColumnIndex != -1)
                        {
                            return cursor.GetString(fileNameColumnIndex);
                        }
                    }
                }
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// Uses the platform ExifInterface on a file path; a missing tag defaults to Normal, which
        /// maps to 0.
        /// </summary>
        public static int GetImageRotationFromFileExif(string path)
        {
            try
            {
                var exif = new Android.Media.ExifInterface(path);
                int orientation = exif.GetAttributeInt(Android.Media.ExifInterface.TagOrientation, (int)Android.Media.Orientation.Normal);

                return GetImageRotationFromOrientation(orientation);
            }
            catch
            {
            }

            return 0;
        }

        /// <summary>
        /// Uses the AndroidX ExifInterface, which reads from a stream, so content URIs that have no
        /// file path can still be inspected.
        /// </summary>
        public static int GetImageRotationFromUriExif(Context context, Android.Net.Uri uri)
        {
            try
            {
                var inputStream = context.ContentResolver.OpenInputStream(uri);
                var exif = new ExifInterface(inputStream);
                int orientation = exif.GetAttributeInt(ExifInterface.TagOrientation, (int)Android.Media.Orientation.Normal);

                // Reached only when reading succeeds; when an exception is thrown the catch
                // returns 0.
                inputStream.Close();

                return GetImageRotationFromOrientation(orientation);
            }
            catch
            {
            }

            return 0;
        }


        /// <summary>
        /// Only the three pure rotations map to angles; Normal, Undefined and every mirrored or
        /// transposed orientation fall through to 0.
        /// </summary>
        private static int GetImageRotationFromOrientation(int orientation)
        {
            switch ((Android.Media.Orientation) orientation)
            {
                case Android.Media.Orientation.Rotate90:
                    return 90;
                case Android.Media.Orientation.Rotate180:
                    return 180;
                case Android.Media.Orientation.Rotate270:
                    return 270;
            }

            return 0;
        }
    }
}
