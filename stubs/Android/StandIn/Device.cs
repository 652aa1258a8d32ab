// Stand-in for the Android device and its activity manager: the back stack of activities, the window stack of dialogs,
// toasts, the clipboard, broadcasts and the folders of the app's resources and data. The host drives it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.OS;

namespace Android.StandIn
{
    /// <summary>
    /// The device: starts activities the intents name and runs their lifecycle on the UI thread's looper,
    /// keeps the back stack and the window stack, and records what the app shows outside its pages
    /// (toasts, intents for other apps).
    /// </summary>
    public static class Device
    {
        static string resourcesFolder;
        static string dataFolder;
        static Android.Content.Res.Resources resources;

        /// <summary>The activities, bottom first.</summary>
        public static readonly List<Activity> Activities = new List<Activity>();

        /// <summary>The dialogs and popups shown, top last.</summary>
        public static readonly List<Dialog> Windows = new List<Dialog>();

        /// <summary>The texts of the toasts shown, in order.</summary>
        public static readonly List<string> Toasts = new List<string>();

        /// <summary>Intents meant for other apps (share, view, pick), which this device has none of.</summary>
        public static readonly List<Intent> ExternalIntents = new List<Intent>();

        /// <summary>
        /// The file the document picker (an open-document intent) hands back as if the user chose it;
        /// while null the picker is cancelled.
        /// </summary>
        public static string PickedDocument { get; set; }

        /// <summary>
        /// The file the camera's picture is taken from, as if the lens saw it; while null the device has no camera.
        /// </summary>
        public static string CameraPhoto { get; set; }

        internal static readonly List<Tuple<BroadcastReceiver, IntentFilter>> Receivers = new List<Tuple<BroadcastReceiver, IntentFilter>>();

        public static readonly ClipboardManager Clipboard = new ClipboardManager();

        public static string PackageName { get; set; } = "com.garnolio";

        public static string VersionName { get; set; } = "1.0";

        /// <summary>
        /// The app's Resources folder (layout, menu, values, drawable); by default Resources beside the program.
        /// </summary>
        public static string ResourcesFolder
        {
            get { return resourcesFolder ?? Path.Combine(AppContext.BaseDirectory, "Resources"); }
            set { resourcesFolder = value; }
        }

        /// <summary>
        /// The folder that holds the app's private data (files, databases, preferences, cache).
        /// </summary>
        public static string DataFolder
        {
            get { return dataFolder ?? Path.Combine(Path.GetTempPath(), "garnolio-device"); }
            set { dataFolder = value; }
        }

        public static Android.Content.Res.Resources Resources
        {
            get { return resources ?? (resources = new Android.Content.Res.Resources()); }
        }

        /// <summary>
        /// A subfolder of the data folder, made if missing.
        /// </summary>
        public static string Folder(string name)
        {
            var path = Path.Combine(DataFolder, name);
            Directory.CreateDirectory(path);
            return path;
        }

        public static Activity TopActivity
        {
            get { return Activities.Count == 0 ? null : Activities[Activities.Count - 1]; }
        }

        public static Dialog TopWindow
        {
            get { return Windows.Count == 0 ? null : Windows[Windows.Count - 1]; }
        }

        /// <summary>
        /// Makes the calling thread the UI thread (if none is yet), creates the app's Application class and runs its OnCreate.
        /// </summary>
        public static Application StartApplication(Type applicationType)
        {
            // The first use of the main looper makes the calling thread the UI thread.
            var uiLooper = Looper.MainLooper;
            // A Xamarin application class may have only the constructor the runtime calls with a Java handle.
            var application = applicationType.GetConstructor(Type.EmptyTypes) != null
                ? (Application)Activator.CreateInstance(applicationType)
                : (Application)Activator.CreateInstance(applicationType, IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer);
            application.OnCreate();
            return application;
        }

        /// <summary>
        /// The activity of an assembly that the manifest would launch: the one marked MainLauncher.
        /// </summary>
        public static Type MainLauncher(Assembly assembly)
        {
            return assembly.GetTypes().FirstOrDefault(t =>
            {
                var attribute = t.GetCustomAttribute<ActivityAttribute>();
                return attribute != null && attribute.MainLauncher;
            });
        }

        /// <summary>
        /// The app's activity whose intent filter takes the intent's action (and scheme or mime type).
        /// </summary>
        public static Type ResolveActivity(Intent intent)
        {
            if (intent.ComponentType != null)
            {
                return intent.ComponentType;
            }
            var app = Application.Current == null ? null : Application.Current.GetType().Assembly;
            if (app == null)
            {
                return null;
            }
            foreach (var type in app.GetTypes().Where(t => typeof(Activity).IsAssignableFrom(t)))
            {
                foreach (var filter in type.GetCustomAttributes<IntentFilterAttribute>())
                {
                    if (filter.Actions == null || !filter.Actions.Contains(intent.Action))
                    {
                        continue;
                    }
                    var scheme = intent.Data == null ? null : intent.Data.Scheme;
                    bool schemeOk = filter.DataScheme == null || filter.DataScheme == scheme;
                    bool typeOk = filter.DataMimeType == null || MimeMatches(filter.DataMimeType, intent.Type);
                    if (schemeOk && typeOk)
                    {
                        return type;
                    }
                }
            }
            return null;
        }

        static bool MimeMatches(string pattern, string type)
        {
            if (type == null)
            {
                return false;
            }
            if (pattern == "*/*")
            {
                return true;
            }
            return pattern.EndsWith("/*", StringComparison.Ordinal)
                ? type.StartsWith(pattern.Substring(0, pattern.Length - 1), StringComparison.Ordinal)
                : pattern == type;
        }

        /// <summary>
        /// Queues the start of the activity the intent names (directly or by intent filter); an intent for
        /// another app is recorded in ExternalIntents and answered with a cancelled result (the document
        /// picker or a gallery, also through a chooser, with PickedDocument when one is set).
        /// </summary>
        public static void StartActivity(Intent intent, Activity caller, int requestCode)
        {
            Looper.MainLooper.Enqueue(() => Launch(intent, caller, requestCode), 0);
        }

        static void Launch(Intent intent, Activity caller, int requestCode)
        {
            var type = ResolveActivity(intent);
            if (type == null)
            {
                ExternalIntents.Add(intent);
                if (caller != null && requestCode >= 0 && Activities.Contains(caller))
                {
                    // A chooser hands on the intent it wraps; a gallery (GET_CONTENT) picks as the document picker does.
                    var asked = intent.Action == Intent.ActionChooser ? (Intent)intent.GetParcelableExtra(Intent.ExtraIntent) : intent;
                    var picked = (asked.Action == Intent.ActionOpenDocument || asked.Action == Intent.ActionGetContent) && PickedDocument != null ? new Intent().SetData(Android.Net.Uri.FromFile(new Java.IO.File(PickedDocument))) : null;
                    caller.OnActivityResult(requestCode, picked != null ? Result.Ok : Result.Canceled, picked);
                }
                return;
            }
            var attribute = type.GetCustomAttribute<ActivityAttribute>();
            var launchMode = attribute == null ? Android.Content.PM.LaunchMode.Multiple : attribute.LaunchMode;
            var flags = intent.Flags;

            if ((flags & ActivityFlags.ClearTask) != 0 && (flags & ActivityFlags.NewTask) != 0)
            {
                foreach (var activity in Activities.ToList())
                {
                    Destroy(activity);
                }
            }

            var existing = Activities.LastOrDefault(a => a.GetType() == type);
            if (existing != null && ((flags & ActivityFlags.ClearTop) != 0 || launchMode == Android.Content.PM.LaunchMode.SingleTask))
            {
                foreach (var above in Activities.Skip(Activities.IndexOf(existing) + 1).Reverse().ToList())
                {
                    Destroy(above);
                }
                bool reuse = (flags & ActivityFlags.SingleTop) != 0 || launchMode != Android.Content.PM.LaunchMode.Multiple;
                if (reuse)
                {
                    Deliver(existing, intent);
                    return;
                }
                Destroy(existing);
            }
            else if (existing != null && existing == TopActivity
                && ((flags & ActivityFlags.SingleTop) != 0 || launchMode == Android.Content.PM.LaunchMode.SingleTop))
            {
                Deliver(existing, intent);
                return;
            }

            var previous = TopActivity;
            if (previous != null && previous.IsResumed)
            {
                previous.PerformPause();
            }
            var created = (Activity)Activator.CreateInstance(type, true);
            created.Intent = intent;
            created.ResultTo = requestCode >= 0 ? caller : null;
            created.RequestCode = requestCode;
            created.NoHistory = (attribute != null && attribute.NoHistory) || (flags & ActivityFlags.NoHistory) != 0;
            if (attribute != null && attribute.Theme != null)
            {
                created.SetTheme(ResourceTable.Reference(attribute.Theme));
            }
            Activities.Add(created);
            created.PerformCreate();
            if (previous != null && Activities.Contains(previous))
            {
                previous.PerformStop();
                if (previous.NoHistory)
                {
                    Destroy(previous);
                }
            }
        }

        static void Deliver(Activity activity, Intent intent)
        {
            var top = TopActivity;
            if (top != activity && top != null && top.IsResumed)
            {
                top.PerformPause();
            }
            activity.Intent = intent;
            activity.PerformNewIntent(intent);
        }

        /// <summary>
        /// Queues the removal of a finishing activity: the one below it gets its result and comes back.
        /// </summary>
        internal static void Finish(Activity activity)
        {
            Looper.MainLooper.Enqueue(() => Remove(activity), 0);
        }

        static void Remove(Activity activity)
        {
            if (!Activities.Contains(activity))
            {
                return;
            }
            bool wasTop = activity == TopActivity;
            if (activity.IsResumed)
            {
                activity.PerformPause();
            }
            Activities.Remove(activity);
            if (activity.ResultTo != null && Activities.Contains(activity.ResultTo))
            {
                activity.ResultTo.OnActivityResult(activity.RequestCode, activity.ResultCode, activity.ResultData);
            }
            if (wasTop && TopActivity != null && !TopActivity.IsResumed)
            {
                TopActivity.PerformRestart();
            }
            activity.PerformStop();
            activity.PerformDestroy();
        }

        internal static void Recreate(Activity activity)
        {
            Looper.MainLooper.Enqueue(() =>
            {
                int index = Activities.IndexOf(activity);
                if (index < 0)
                {
                    return;
                }
                bool wasResumed = activity.IsResumed;
                if (wasResumed)
                {
                    activity.PerformPause();
                }
                activity.PerformStop();
                activity.PerformDestroy();
                var created = (Activity)Activator.CreateInstance(activity.GetType(), true);
                created.Intent = activity.Intent;
                created.ResultTo = activity.ResultTo;
                created.RequestCode = activity.RequestCode;
                created.NoHistory = activity.NoHistory;
                Activities[index] = created;
                created.PerformCreate(activity.SavedState);
                if (!wasResumed && created.IsResumed)
                {
                    created.PerformPause();
                    created.PerformStop();
                }
            }, 0);
        }

        static void Destroy(Activity activity)
        {
            if (activity.IsResumed)
            {
                activity.PerformPause();
            }
            Activities.Remove(activity);
            activity.PerformStop();
            activity.PerformDestroy();
        }

        /// <summary>
        /// The back key: cancels the top dialog, else goes to the top activity's OnBackPressed.
        /// </summary>
        public static void Back()
        {
            Looper.MainLooper.Enqueue(() =>
            {
                var window = TopWindow;
                if (window != null)
                {
                    if (window.Cancelable)
                    {
                        window.Cancel();
                    }
                }
                else if (TopActivity != null)
                {
                    TopActivity.OnBackPressed();
                }
            }, 0);
        }

        /// <summary>
        /// Runs the UI thread's queued work until it has been quiet for the given time.
        /// </summary>
        public static void RunUntilIdle(int quietMilliseconds = 200)
        {
            Looper.MainLooper.RunUntilIdle(quietMilliseconds);
        }

        internal static void SendBroadcast(Context context, Intent intent)
        {
            Looper.MainLooper.Enqueue(() =>
            {
                foreach (var receiver in Receivers.ToList())
                {
                    if (receiver.Item2 == null || receiver.Item2.HasAction(intent.Action))
                    {
                        receiver.Item1.OnReceive(context, intent);
                    }
                }
            }, 0);
        }
    }
}
