// Stand-in for Android.Content.Context (with ContextWrapper): the app's window on the device's services and resources.
using System;
using System.IO;
using Android.StandIn;

namespace Android.Content
{
    /// <summary>
    /// Gives resources, system services, the content resolver, files and activity starts. Every context
    /// shares the one device.
    /// </summary>
    public class Context : Java.Lang.Object
    {
        public const string LayoutInflaterService = "layout_inflater";
        public const string InputMethodService = "input_method";
        public const string PrintService = "print";
        public const string ClipboardService = "clipboard";
        public const string DownloadService = "download";
        public const string ConnectivityService = "connectivity";

        Res.Resources.Theme theme;

        public Context()
        {
        }

        public Context(IntPtr handle, Android.Runtime.JniHandleOwnership transfer)
            : base(handle, transfer)
        {
        }

        public virtual Res.Resources Resources
        {
            get { return Device.Resources; }
        }

        public virtual Res.Resources.Theme Theme
        {
            get { return theme ?? (theme = new Res.Resources.Theme(Resources)); }
        }

        public virtual void SetTheme(int resid)
        {
            Theme.StyleId = resid;
        }

        public virtual Context ApplicationContext
        {
            get { return (Context)Android.App.Application.Context ?? this; }
        }

        public virtual string PackageName
        {
            get { return Device.PackageName; }
        }

        public virtual PM.PackageManager PackageManager
        {
            get { return new PM.PackageManager(); }
        }

        public virtual ContentResolver ContentResolver
        {
            get { return new ContentResolver(); }
        }

        public virtual Java.IO.File GetDatabasePath(string name)
        {
            return new Java.IO.File(Path.Combine(Device.Folder("databases"), name));
        }

        public string GetString(int resId)
        {
            return Resources.GetString(resId);
        }

        /// <summary>
        /// Answers the service the name asks for; null for a service this device lacks.
        /// </summary>
        public virtual Java.Lang.Object GetSystemService(string name)
        {
            switch (name)
            {
                case LayoutInflaterService:
                    return new Android.Views.LayoutInflater(this);
                case InputMethodService:
                    return new Android.Views.InputMethods.InputMethodManager();
                case ClipboardService:
                    return Device.Clipboard;
                case PrintService:
                    return new Android.Print.PrintManager(this);
                case ConnectivityService:
                    return new Android.Net.ConnectivityManager();
                case DownloadService:
                    return new Android.App.DownloadManager();
            }
            return null;
        }

        /// <summary>
        /// The mode argument is ignored, and preferences are opened by name alone, whereas Android
        /// creates the file with the given mode.
        /// </summary>
        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
        {
            return SharedPreferences.Open(name);
        }

        public virtual void StartActivity(Intent intent)
        {
            Device.StartActivity(intent, null, -1);
        }

        public virtual void SendBroadcast(Intent intent)
        {
            Device.SendBroadcast(this, intent);
        }
    }

    public enum FileCreationMode
    {
        Private = 0,
    }
}
