// Stand-in for Android.Manifest: the names of the permissions the app asks for.
namespace Android
{
    public sealed class Manifest
    {
        public sealed class Permission
        {
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
            public const string Camera = "android.permission.CAMERA";
        }
    }
}
