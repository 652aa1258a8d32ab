// Stand-in for Android.Content.ContentResolver and Android.Database.ICursor: content and file uris opened as the device's files.
using System;
using System.Collections.Generic;
using System.IO;

namespace Android.Content
{
    /// <summary>
    /// Opens the file a file: or content: uri names (a content uri's path is a file path on this device).
    /// </summary>
    public class ContentResolver : Java.Lang.Object
    {
        internal static string FilePath(Android.Net.Uri uri)
        {
            return uri.Path;
        }

        public Stream OpenInputStream(Android.Net.Uri uri)
        {
            return File.OpenRead(FilePath(uri));
        }

        public Android.OS.ParcelFileDescriptor OpenFileDescriptor(Android.Net.Uri uri, string mode)
        {
            // The mode argument is ignored, and the descriptor always names the file at the uri's
            // path, whereas Android opens it with the mode asked for, such as read or write.
            return new Android.OS.ParcelFileDescriptor(new Java.IO.FileDescriptor(FilePath(uri)));
        }

        public string GetType(Android.Net.Uri uri)
        {
            return Android.Webkit.MimeTypeMap.Singleton.GetMimeTypeFromExtension(Path.GetExtension(uri.Path).TrimStart('.').ToLowerInvariant());
        }

        /// <summary>
        /// One row of the file's columns: display name, size and the dates (milliseconds since 1970).
        /// </summary>
        public Android.Database.ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
        {
            // Projection, selection, selection arguments and sort order are all ignored, so the
            // row always has the same four columns. Android's resolver passes these to the content
            // provider, which returns only the projected columns.
            var path = FilePath(uri);
            if (!File.Exists(path))
            {
                return null;
            }
            var info = new FileInfo(path);
            long time = new DateTimeOffset(info.LastWriteTimeUtc).ToUnixTimeMilliseconds();
            var row = new Dictionary<string, object>
            {
                { Android.Provider.OpenableColumns.DisplayName, info.Name },
                { Android.Provider.OpenableColumns.Size, info.Length },
                { Android.Provider.MediaStore.MediaColumns.DateTaken, time },
                { Android.Provider.MediaStore.MediaColumns.DateAdded, time / 1000 },
            };
            return new Android.Database.RowCursor(row);
        }
    }
}

namespace Android.Database
{
    public interface ICursor : IDisposable
    {
        int Count { get; }
        bool MoveToFirst();
        int GetColumnIndex(string columnName);
        string GetString(int columnIndex);
        long GetLong(int columnIndex);
        void Close();
    }

    internal sealed class RowCursor : Java.Lang.Object, ICursor
    {
        readonly List<string> names;
        readonly List<object> values;

        public RowCursor(Dictionary<string, object> row)
        {
            names = new List<string>(row.Keys);
            values = new List<object>(row.Values);
        }

        public int Count
        {
            get { return 1; }
        }

        public bool MoveToFirst()
        {
            return true;
        }

        public int GetColumnIndex(string columnName)
        {
            return names.IndexOf(columnName);
        }

        public string GetString(int columnIndex)
        {
            return Convert.ToString(values[columnIndex], System.Globalization.CultureInfo.InvariantCulture);
        }

        public long GetLong(int columnIndex)
        {
            return Convert.ToInt64(values[columnIndex]);
        }

        public void Close()
        {
        }
    }
}
