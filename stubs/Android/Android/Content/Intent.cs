// Stand-in for Android.Content.Intent, ActivityFlags, ClipData and IntentFilter: a request to start a page or share data.
using System;
using System.Collections.Generic;
using Android.OS;

namespace Android.Content
{
    /// <summary>
    /// Names the activity class to start (or an action with data and type) and carries extras.
    /// </summary>
    public class Intent : Java.Lang.Object
    {
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionSendMultiple = "android.intent.action.SEND_MULTIPLE";
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionOpenDocument = "android.intent.action.OPEN_DOCUMENT";
        public const string ActionGetContent = "android.intent.action.GET_CONTENT";
        public const string ActionMediaScannerScanFile = "android.intent.action.MEDIA_SCANNER_SCAN_FILE";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
        public const string CategoryOpenable = "android.intent.category.OPENABLE";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraStream = "android.intent.extra.STREAM";
        public const string ExtraTitle = "android.intent.extra.TITLE";
        public const string ExtraIntent = "android.intent.extra.INTENT";

        Bundle extras = new Bundle();
        readonly List<string> categories = new List<string>();

        public Intent()
        {
        }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Android.Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        /// <summary>
        /// The package context is ignored, and only the class is kept. On Android, this constructor
        /// names a component built from the context's package and the class.
        /// </summary>
        public Intent(Context packageContext, Type type)
        {
            ComponentType = type;
        }

        /// <summary>
        /// The activity class this intent names; null for an implicit intent.
        /// </summary>
        public Type ComponentType { get; set; }

        public string Action { get; set; }

        public Android.Net.Uri Data { get; set; }

        public string Type { get; set; }

        public ActivityFlags Flags { get; set; }

        public ClipData ClipData { get; set; }

        public ICollection<string> Categories
        {
            get { return categories; }
        }

        public Bundle Extras
        {
            get { return extras; }
        }

        public Intent SetAction(string action)
        {
            Action = action;
            return this;
        }

        public Intent SetType(string type)
        {
            Type = type;
            return this;
        }

        public Intent SetData(Android.Net.Uri data)
        {
            Data = data;
            return this;
        }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        public Intent AddCategory(string category)
        {
            // Categories are kept in a list, so adding the same category twice stores it twice,
            // unlike Android, whose intents hold categories as a set.
            categories.Add(category);
            return this;
        }

        public Intent PutExtra(string name, string value) { extras.PutString(name, value); return this; }
        public Intent PutExtra(string name, bool value) { extras.PutBoolean(name, value); return this; }
        public Intent PutExtra(string name, int value) { extras.PutInt(name, value); return this; }
        public Intent PutExtra(string name, long value) { extras.PutLong(name, value); return this; }
        public Intent PutExtra(string name, double value) { extras.PutDouble(name, value); return this; }
        public Intent PutExtra(string name, byte[] value) { extras.PutByteArray(name, value); return this; }
        public Intent PutExtra(string name, string[] value) { extras.PutStringArray(name, value); return this; }
        public Intent PutExtra(string name, IParcelable value) { extras.Values[name] = value; return this; }

        public Intent PutParcelableArrayListExtra(string name, IList<IParcelable> value)
        {
            extras.PutParcelableArrayList(name, value);
            return this;
        }

        public string GetStringExtra(string name) { return extras.GetString(name); }
        public bool GetBooleanExtra(string name, bool defaultValue) { return extras.GetBoolean(name, defaultValue); }
        public Java.Lang.Object GetParcelableExtra(string name) { return extras.Get<Java.Lang.Object>(name, null); }
        public IList<IParcelable> GetParcelableArrayListExtra(string name) { return extras.GetParcelableArrayList(name); }

        /// <summary>
        /// Wraps the intent in the device's chooser; here the chooser passes the target on as it is.
        /// </summary>
        public static Intent CreateChooser(Intent target, string title)
        {
            var chooser = new Intent(ActionChooser);
            chooser.extras.Values[ExtraIntent] = target;
            chooser.PutExtra(ExtraTitle, title);
            return chooser;
        }
    }

    [Flags]
    public enum ActivityFlags
    {
        GrantReadUriPermission = 0x1,
        GrantWriteUriPermission = 0x2,
        NoHistory = 0x40000000,
        SingleTop = 0x20000000,
        NewTask = 0x10000000,
        ClearTop = 0x04000000,
        NoAnimation = 0x00010000,
        ClearTask = 0x00008000,
        ReorderToFront = 0x00020000,
        NewDocument = 0x00080000,
        MultipleTask = 0x08000000,
    }

    /// <summary>
    /// Data on the clipboard or shared with an intent: items of text or a uri.
    /// </summary>
    public class ClipData : Java.Lang.Object
    {
        readonly List<Item> items = new List<Item>();

        public ClipData(string label, string[] mimeTypes, Item item)
        {
            Description = new ClipDescription(label, mimeTypes);
            items.Add(item);
        }

        public string Label
        {
            get { return Description.Label; }
        }

        public ClipDescription Description { get; private set; }

        public int ItemCount
        {
            get { return items.Count; }
        }

        public Item GetItemAt(int index)
        {
            return items[index];
        }

        public void AddItem(Item item)
        {
            items.Add(item);
        }

        public static ClipData NewPlainText(string label, string text)
        {
            return new ClipData(label, new[] { "text/plain" }, new Item(text));
        }

        public static ClipData NewUri(ContentResolver resolver, string label, Android.Net.Uri uri)
        {
            return new ClipData(label, new[] { resolver.GetType(uri) ?? "text/uri-list" }, new Item(uri));
        }

        public class Item : Java.Lang.Object
        {
            public Item(string text)
            {
                Text = text;
            }

            public Item(Android.Net.Uri uri)
            {
                Uri = uri;
            }

            public string Text { get; private set; }

            public Android.Net.Uri Uri { get; private set; }

            public Java.Lang.ICharSequence TextFormatted
            {
                get { return Text == null ? null : new Java.Lang.String(Text); }
            }

            public string CoerceToText(Context context)
            {
                // The context is ignored, and a uri item gives just the uri's text. Android's
                // CoerceToText first tries to open the uri's content and read it as text, and
                // falls back to the uri string only when that fails.
                return Text ?? (Uri == null ? null : Uri.ToString());
            }
        }
    }

    /// <summary>
    /// The label and mime types of clip data.
    /// </summary>
    public class ClipDescription : Java.Lang.Object
    {
        readonly string[] mimeTypes;

        public ClipDescription(string label, string[] mimeTypes)
        {
            Label = label;
            this.mimeTypes = mimeTypes ?? new string[0];
        }

        public string Label { get; private set; }

        public bool HasMimeType(string mimeType)
        {
            return System.Array.IndexOf(mimeTypes, mimeType) >= 0;
        }
    }

    /// <summary>
    /// The device's clipboard.
    /// </summary>
    public class ClipboardManager : Java.Lang.Object
    {
        public ClipData PrimaryClip { get; set; }

        public ClipDescription PrimaryClipDescription
        {
            get { return PrimaryClip == null ? null : PrimaryClip.Description; }
        }

        public bool HasPrimaryClip
        {
            get { return PrimaryClip != null; }
        }

        public string Text
        {
            // This gives only the first item's own text, so a clip whose first item is a uri gives
            // null. Android's Text coerces the first item to text, which gives the uri string at
            // least.
            get { return PrimaryClip == null || PrimaryClip.ItemCount == 0 ? null : PrimaryClip.GetItemAt(0).Text; }
            set { PrimaryClip = ClipData.NewPlainText(string.Empty, value); }
        }
    }

    /// <summary>
    /// Receives broadcast intents (e.g. network changes).
    /// </summary>
    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    /// <summary>
    /// Which broadcast actions a receiver wants.
    /// </summary>
    public class IntentFilter : Java.Lang.Object
    {
        readonly List<string> actions = new List<string>();

        public IntentFilter()
        {
        }

        public IntentFilter(string action)
        {
            actions.Add(action);
        }

        public bool HasAction(string action)
        {
            return actions.Contains(action);
        }
    }
}
