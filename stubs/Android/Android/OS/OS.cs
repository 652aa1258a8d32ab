// Stand-in for Android.OS: Build, Environment, CancellationSignal, IParcelable, Parcel and ParcelFileDescriptor.
using System;

namespace Android.OS
{
    public enum BuildVersionCodes
    {
        Honeycomb = 11,
        Kitkat = 19,
        Lollipop = 21,
        LollipopMr1 = 22,
        M = 23,
        N = 24,
        NMr1 = 25,
        O = 26,
        OMr1 = 27,
        P = 28,
        Q = 29,
        R = 30,
        S = 31,
        SV2 = 32,
        Tiramisu = 33,
        UpsideDownCake = 34,
    }

    /// <summary>
    /// The device's build: Android 14 (API 34).
    /// </summary>
    public static class Build
    {
        public static string Serial { get; } = "unknown";

        public static class VERSION
        {
            public static BuildVersionCodes SdkInt { get; set; } = BuildVersionCodes.UpsideDownCake;
            public static string Release { get; } = "14";
        }
    }

    /// <summary>
    /// The device's shared storage: folders under the data folder.
    /// </summary>
    public static class Environment
    {
        public static string DirectoryDownloads { get; } = "Download";
        public static string DirectoryPictures { get; } = "Pictures";

        public static Java.IO.File GetExternalStoragePublicDirectory(string type)
        {
            var path = System.IO.Path.Combine(Android.StandIn.Device.Folder("storage"), type);
            System.IO.Directory.CreateDirectory(path);
            return new Java.IO.File(path);
        }
    }

    /// <summary>
    /// Tells a long task it was cancelled.
    /// </summary>
    public class CancellationSignal : Java.Lang.Object
    {
        public event EventHandler CancelEvent;

        public bool IsCanceled { get; private set; }

        public void Cancel()
        {
            if (!IsCanceled)
            {
                IsCanceled = true;
                CancelEvent?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    public interface IParcelable : Android.Runtime.IJavaObject
    {
        int DescribeContents();
        void WriteToParcel(Parcel dest, ParcelableWriteFlags flags);
    }

    [Flags]
    public enum ParcelableWriteFlags
    {
        None = 0,
        ReturnValue = 1,
    }

    public class Parcel : Java.Lang.Object
    {
    }

    /// <summary>
    /// An open file: its descriptor names the file on the host.
    /// </summary>
    public class ParcelFileDescriptor : Java.Lang.Object
    {
        public ParcelFileDescriptor(Java.IO.FileDescriptor fileDescriptor)
        {
            FileDescriptor = fileDescriptor;
        }

        public Java.IO.FileDescriptor FileDescriptor { get; private set; }

        public void Close()
        {
        }
    }
}
