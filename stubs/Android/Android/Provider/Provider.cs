// Stand-in for Android.Provider: the column names of opened files and media, MediaStore's intents and Settings.Secure.
namespace Android.Provider
{
    public static class OpenableColumns
    {
        public const string DisplayName = "_display_name";
        public const string Size = "_size";
    }

    public static class MediaStore
    {
        public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE";
        public const string ExtraOutput = "output";

        public static class MediaColumns
        {
            public const string DisplayName = "_display_name";
            public const string DateTaken = "datetaken";
            public const string DateAdded = "date_added";
            public const string Size = "_size";
        }
    }

    public static class Settings
    {
        public static class Secure
        {
            public const string AndroidId = "android_id";

            /// <summary>
            /// The device's id is a fixed text of this stand-in; other settings are unset.
            /// </summary>
            public static string GetString(Android.Content.ContentResolver resolver, string name)
            {
                return name == AndroidId ? "standin00000000" : null;
            }
        }
    }
}
