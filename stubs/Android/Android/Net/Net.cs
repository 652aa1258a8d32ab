// Stand-in for Android.Net.Uri and ConnectivityManager: uris parsed with System.Uri; the device is online.
using System;

namespace Android.Net
{
    /// <summary>
    /// A uri: scheme, host, path and query of its text; a file uri's path is the file's.
    /// </summary>
    public class Uri : Java.Lang.Object, Android.OS.IParcelable
    {
        public int DescribeContents()
        {
            return 0;
        }

        /// <summary>
        /// Writes nothing to the parcel, unlike Android's Uri.
        /// </summary>
        public void WriteToParcel(Android.OS.Parcel dest, Android.OS.ParcelableWriteFlags flags)
        {
        }

        readonly string text;
        readonly System.Uri parsed;

        Uri(string text)
        {
            this.text = text;
            System.Uri.TryCreate(text, UriKind.Absolute, out parsed);
        }

        public static Uri Parse(string uriString)
        {
            return new Uri(uriString);
        }

        public static Uri FromFile(Java.IO.File file)
        {
            return new Uri(new System.Uri(System.IO.Path.GetFullPath(file.Path)).AbsoluteUri);
        }

        public string Scheme
        {
            get { return parsed != null ? parsed.Scheme : null; }
        }

        public string Host
        {
            get { return parsed != null ? parsed.Host : null; }
        }

        public string Path
        {
            get { return parsed != null ? System.Uri.UnescapeDataString(parsed.AbsolutePath) : text; }
        }

        public string Query
        {
            get { return parsed != null && parsed.Query.Length > 0 ? System.Uri.UnescapeDataString(parsed.Query.Substring(1)) : null; }
        }

        public override string ToString()
        {
            return text;
        }

        public override bool Equals(object obj)
        {
            var other = obj as Uri;
            return other != null && other.text == text;
        }

        public override int GetHashCode()
        {
            return text.GetHashCode();
        }
    }

    /// <summary>
    /// Network state: connected (the device's network is the host's).
    /// </summary>
    public class ConnectivityManager : Java.Lang.Object
    {
        public const string ConnectivityAction = "android.net.conn.CONNECTIVITY_CHANGE";

        /// <summary>
        /// Always a new connected NetworkInfo; Android gives null when there is no active network.
        /// </summary>
        public NetworkInfo ActiveNetworkInfo
        {
            get { return new NetworkInfo(); }
        }
    }

    public class NetworkInfo : Java.Lang.Object
    {
        public bool IsConnected
        {
            get { return true; }
        }

    }
}
