// Stand-in for Android.Content.Res: the app's resources (values, layouts, raw files) read from its Resources folder, and themes.
using System;
using System.IO;
using Android.StandIn;

namespace Android.Content.Res
{
    /// <summary>
    /// Values of the app's resources by id: bools, integers, dimensions, colours and strings from
    /// Resources/values; raw files from Resources/raw or drawable.
    /// </summary>
    public partial class Resources : Java.Lang.Object
    {
        readonly Android.Util.DisplayMetrics displayMetrics = new Android.Util.DisplayMetrics();
        readonly Configuration configuration = new Configuration();

        public Android.Util.DisplayMetrics DisplayMetrics
        {
            get { return displayMetrics; }
        }

        public Configuration Configuration
        {
            get { return configuration; }
        }

        public bool GetBoolean(int id)
        {
            return string.Equals(ResourceTable.Value(id), "true", StringComparison.OrdinalIgnoreCase);
        }

        public int GetInteger(int id)
        {
            return int.Parse(ResourceTable.Value(id), System.Globalization.CultureInfo.InvariantCulture);
        }

        public string GetString(int id)
        {
            return ResourceTable.Value(id);
        }

        public int GetColor(int id)
        {
            return Android.Graphics.Color.ParseColor(ResourceTable.Value(id)).ToArgb();
        }

        /// <summary>
        /// A dimension in pixels: dp and sp scale by the density, px stays.
        /// </summary>
        public float GetDimension(int id)
        {
            return ResourceTable.Dimension(ResourceTable.Value(id), displayMetrics);
        }

        public int GetDimensionPixelSize(int id)
        {
            return (int)Math.Round(GetDimension(id));
        }

        /// <summary>
        /// The id of a resource by name and type; 0 when the app has none ("android" names are the device's, which has none here).
        /// </summary>
        public int GetIdentifier(string name, string defType, string defPackage)
        {
            if (defPackage == "android")
            {
                return 0;
            }
            return ResourceTable.Id(defType, name);
        }

        public Stream OpenRawResource(int id)
        {
            return File.OpenRead(ResourceTable.FilePath(id));
        }

        /// <summary>
        /// A theme: its style id and the attributes it resolves.
        /// </summary>
        public class Theme : Java.Lang.Object
        {
            readonly Resources resources;

            public Theme(Resources resources)
            {
                this.resources = resources;
            }

            public int StyleId { get; set; }

            /// <summary>
            /// Resolves a theme attribute to the style item of the same name; false when the style has none.
            /// </summary>
            public bool ResolveAttribute(int resid, Android.Util.TypedValue outValue, bool resolveRefs)
            {
                var value = ResourceTable.StyleItem(StyleId, resid);
                if (value == null)
                {
                    return false;
                }
                outValue.Set(value, resources.DisplayMetrics);
                return true;
            }
        }
    }

    public class Configuration : Java.Lang.Object
    {
        public Orientation Orientation { get; set; } = Orientation.Portrait;
    }

    public enum Orientation
    {
        Undefined = 0,
        Portrait = 1,
        Landscape = 2,
    }
}

namespace Android.Content.Res
{
    public partial class Resources
    {
        /// <summary>
        /// A resource the app does not have.
        /// </summary>
        public class NotFoundException : Java.Lang.Exception
        {
            public NotFoundException(string name)
                : base(name)
            {
            }
        }
    }

    public class ColorStateList : Java.Lang.Object
    {
        ColorStateList(Android.Graphics.Color color)
        {
            DefaultColor = color.ToArgb();
        }

        public int DefaultColor { get; private set; }

        public static ColorStateList ValueOf(Android.Graphics.Color color)
        {
            return new ColorStateList(color);
        }
    }
}
