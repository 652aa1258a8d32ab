// Stand-in for AndroidX.Core (ContextCompat, ActivityCompat, DrawableCompat, ViewCompat, WindowInsetsCompat),
// AndroidX.ConstraintLayout, AndroidX.ExifInterface and AndroidX.Camera (a camera that takes its picture from a file).
using System;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;

namespace AndroidX.Core.Content
{
    public class ContextCompat : Java.Lang.Object
    {
        public static int GetColor(Context context, int id)
        {
            return context.Resources.GetColor(id);
        }

        public static Drawable GetDrawable(Context context, int id)
        {
            return Drawable.FromResource(id);
        }

        /// <summary>
        /// Every permission the app asks for is granted on this device.
        /// </summary>
        public static Android.Content.PM.Permission CheckSelfPermission(Context context, string permission)
        {
            // Unlike AndroidX, which returns Denied for a permission the user has not granted,
            // this never looks at the permission or the context.
            return Android.Content.PM.Permission.Granted;
        }

        public static Java.Util.Concurrent.IExecutor GetMainExecutor(Context context)
        {
            return new Java.Util.Concurrent.MainExecutor();
        }
    }
}

namespace AndroidX.Core.App
{
    public class ActivityCompat : AndroidX.Core.Content.ContextCompat
    {
        /// <summary>
        /// Empty here: no dialog is shown and OnRequestPermissionsResult is never called back,
        /// whereas AndroidX asks the user and then reports the result to the activity.
        /// </summary>
        public static void RequestPermissions(Android.App.Activity activity, string[] permissions, int requestCode)
        {
        }
    }
}

namespace Java.Util.Concurrent
{
    public interface IExecutor : Android.Runtime.IJavaObject
    {
        void Execute(Java.Lang.IRunnable command);
    }

    /// <summary>
    /// Runs work on the UI thread's looper.
    /// </summary>
    internal sealed class MainExecutor : Java.Lang.Object, IExecutor
    {
        public void Execute(Java.Lang.IRunnable command)
        {
            new Android.OS.Handler().Post(command);
        }
    }
}

namespace AndroidX.Core.Graphics.Drawable
{
    public static class DrawableCompat
    {
        public static Android.Graphics.Drawables.Drawable Wrap(Android.Graphics.Drawables.Drawable drawable)
        {
            return drawable;
        }

        public static void SetTint(Android.Graphics.Drawables.Drawable drawable, int tint)
        {
            // Sets a SrcIn color filter instead of the tint AndroidX sets through the drawable's
            // own SetTint, so here it takes the place of any color filter already on the drawable.
            drawable.SetColorFilter(new Android.Graphics.Color(tint), Android.Graphics.PorterDuff.Mode.SrcIn);
        }
    }
}

namespace AndroidX.Core.View
{
    public interface IOnApplyWindowInsetsListener : Android.Runtime.IJavaObject
    {
        WindowInsetsCompat OnApplyWindowInsets(Android.Views.View v, WindowInsetsCompat insets);
    }

    public static class ViewCompat
    {
        /// <summary>
        /// The listener gets the window's insets at once (none on this device).
        /// </summary>
        public static void SetOnApplyWindowInsetsListener(Android.Views.View v, IOnApplyWindowInsetsListener listener)
        {
            // Calls the listener once, during this call; AndroidX stores it and calls it each time
            // the view is given insets, and a null listener there removes the one set before.
            if (listener != null)
            {
                listener.OnApplyWindowInsets(v, new WindowInsetsCompat());
            }
        }
    }

    /// <summary>
    /// Insets of the system bars: none on this device.
    /// </summary>
    public class WindowInsetsCompat : Java.Lang.Object
    {
        public static WindowInsetsCompat Consumed { get; } = new WindowInsetsCompat();

        public AndroidX.Core.Graphics.Insets GetInsets(int typeMask)
        {
            // The type mask is ignored here and all four sides stay zero, whatever the mask asks
            // for.
            return new AndroidX.Core.Graphics.Insets();
        }

        public static class Type
        {
            public static int SystemBars()
            {
                return 7;
            }

            public static int Ime()
            {
                return 8;
            }
        }
    }
}

namespace AndroidX.Core.Graphics
{
    public class Insets : Java.Lang.Object
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;
    }
}

namespace AndroidX.ConstraintLayout.Widget
{
    public class ConstraintLayout : ViewGroup
    {
        public ConstraintLayout(Context context)
            : base(context)
        {
        }

        public ConstraintLayout(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }
    }
}

namespace AndroidX.ExifInterface.Media
{
    /// <summary>
    /// The EXIF tags of a JPEG file; only the orientation is read (from the APP1 segment), else undefined.
    /// </summary>
    public class ExifInterface : Java.Lang.Object
    {
        public const string TagOrientation = "Orientation";
        public const int OrientationUndefined = 0;

        readonly int orientation;

        public ExifInterface(string filename)
            : this(System.IO.File.ReadAllBytes(filename))
        {
        }

        public ExifInterface(System.IO.Stream inputStream)
            : this(ReadAll(inputStream))
        {
        }

        public ExifInterface(Java.IO.FileDescriptor fileDescriptor)
            : this(fileDescriptor.Path)
        {
        }

        ExifInterface(byte[] data)
        {
            orientation = ReadOrientation(data);
        }

        static byte[] ReadAll(System.IO.Stream stream)
        {
            using (var memory = new System.IO.MemoryStream())
            {
                stream.CopyTo(memory);
                return memory.ToArray();
            }
        }

        public int GetAttributeInt(string tag, int defaultValue)
        {
            return tag == TagOrientation && orientation != OrientationUndefined ? orientation : defaultValue;
        }

        static int ReadOrientation(byte[] b)
        {
            // Only JPEG is read here; AndroidX's ExifInterface also reads EXIF from other formats
            // such as PNG and WebP, which give undefined in this stub.
            if (b.Length < 4 || b[0] != 0xff || b[1] != 0xd8)
            {
                return OrientationUndefined;
            }
            int i = 2;
            while (i + 4 < b.Length && b[i] == 0xff)
            {
                int marker = b[i + 1];
                int length = (b[i + 2] << 8) | b[i + 3];
                if (marker == 0xe1 && i + 10 < b.Length && b[i + 4] == 'E' && b[i + 5] == 'x' && b[i + 6] == 'i' && b[i + 7] == 'f')
                {
                    int tiff = i + 10;
                    bool little = b[tiff] == 'I';
                    Func<int, int> u16 = p => little ? b[p] | (b[p + 1] << 8) : (b[p] << 8) | b[p + 1];
                    Func<int, int> u32 = p => little ? b[p] | (b[p + 1] << 8) | (b[p + 2] << 16) | (b[p + 3] << 24) : (b[p] << 24) | (b[p + 1] << 16) | (b[p + 2] << 8) | b[p + 3];
                    int ifd = tiff + u32(tiff + 4);
                    if (ifd + 2 > b.Length)
                    {
                        return OrientationUndefined;
                    }
                    int count = u16(ifd);
                    for (int n = 0; n < count && ifd + 2 + n * 12 + 12 <= b.Length; n++)
                    {
                        int entry = ifd + 2 + n * 12;
                        if (u16(entry) == 0x0112)
                        {
                            return u16(entry + 8);
                        }
                    }
                    return OrientationUndefined;
                }
                i += 2 + length;
            }
            return OrientationUndefined;
        }
    }
}

namespace AndroidX.Camera.Core
{
    public class CameraSelector : Java.Lang.Object
    {
        public static CameraSelector DefaultBackCamera { get; } = new CameraSelector();
    }

    public class ImageCaptureException : Java.Lang.Exception
    {
        public ImageCaptureException(string message)
            : base(message)
        {
        }
    }

    public class ImageCapture : Java.Lang.Object
    {
        public interface IOnImageSavedCallback : Android.Runtime.IJavaObject
        {
            void OnImageSaved(OutputFileResults outputFileResults);
            void OnError(ImageCaptureException exception);
        }

        public class OutputFileResults : Java.Lang.Object
        {
            public Android.Net.Uri SavedUri { get; internal set; }
        }

        public class OutputFileOptions : Java.Lang.Object
        {
            public Java.IO.File File { get; private set; }

            public class Builder : Java.Lang.Object
            {
                readonly Java.IO.File file;

                public Builder(Java.IO.File file)
                {
                    this.file = file;
                }

                public OutputFileOptions Build()
                {
                    return new OutputFileOptions { File = file };
                }
            }
        }
    }
}

namespace AndroidX.Camera.View
{
    /// <summary>
    /// The device's camera: taking a picture copies Device.CameraPhoto to the file the app asked for, or
    /// reports an error while the device has no picture to take.
    /// </summary>
    public class LifecycleCameraController : Java.Lang.Object
    {
        public LifecycleCameraController(Context context)
        {
        }

        public AndroidX.Camera.Core.CameraSelector CameraSelector { get; set; }

        /// <summary>
        /// Empty here: no camera is opened or tied to the lifecycle.
        /// </summary>
        public void BindToLifecycle(Java.Lang.Object lifecycleOwner)
        {
        }

        public void TakePicture(AndroidX.Camera.Core.ImageCapture.OutputFileOptions outputFileOptions, Java.Util.Concurrent.IExecutor executor, AndroidX.Camera.Core.ImageCapture.IOnImageSavedCallback imageSavedCallback)
        {
            var photo = Android.StandIn.Device.CameraPhoto;
            if (photo == null)
            {
                executor.Execute(new Java.Lang.Runnable(() => imageSavedCallback.OnError(new AndroidX.Camera.Core.ImageCaptureException("This device has no camera."))));
                return;
            }
            var file = outputFileOptions.File;
            // The copy runs synchronously on the calling thread and only the callback goes through
            // the executor, whereas CameraX captures and saves in the background; an I/O failure
            // here throws to the caller instead of reaching OnError.
            System.IO.File.Copy(photo, file.AbsolutePath, true);
            var results = new AndroidX.Camera.Core.ImageCapture.OutputFileResults { SavedUri = Android.Net.Uri.FromFile(file) };
            executor.Execute(new Java.Lang.Runnable(() => imageSavedCallback.OnImageSaved(results)));
        }
    }

    public class PreviewView : Android.Widget.FrameLayout
    {
        public PreviewView(Context context)
            : base(context)
        {
        }

        public PreviewView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public LifecycleCameraController Controller { get; set; }
    }
}
