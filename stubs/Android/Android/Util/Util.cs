// Stand-in for Android.Util: DisplayMetrics of the device's screen, TypedValue, ComplexUnitType and Base64.
using System;

namespace Android.Util
{
    /// <summary>
    /// The screen: a phone of 1080 x 1920 pixels at 2.625 dp per pixel unless the host sets otherwise.
    /// </summary>
    public class DisplayMetrics : Java.Lang.Object
    {
        public int WidthPixels { get; set; } = 1080;
        public int HeightPixels { get; set; } = 1920;
        public float Density { get; set; } = 2.625f;
        public float ScaledDensity { get; set; } = 2.625f;
        public float Xdpi { get; set; } = 420;

    }

    public enum ComplexUnitType
    {
        Px = 0,
        Dip = 1,
        Sp = 2,
        Pt = 3,
        In = 4,
        Mm = 5,
    }

    /// <summary>
    /// A resolved resource value: data (a colour, or a dimension in pixels) or a resource id.
    /// </summary>
    public class TypedValue : Java.Lang.Object
    {
        public int Data;
        public int ResourceId;
        public string String;

        internal void Set(string value, DisplayMetrics metrics)
        {
            ResourceId = Android.StandIn.ResourceTable.Reference(value);
            value = Android.StandIn.ResourceTable.Resolve(value);
            String = value;
            if (value.StartsWith("#", StringComparison.Ordinal))
            {
                Data = Android.Graphics.Color.ParseColor(value).ToArgb();
            }
            else
            {
                try
                {
                    Data = (int)Android.StandIn.ResourceTable.Dimension(value, metrics);
                }
                catch (FormatException)
                {
                    Data = 0;
                }
            }
        }

        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics)
        {
            switch (unit)
            {
                case ComplexUnitType.Dip:
                    return value * metrics.Density;
                case ComplexUnitType.Sp:
                    return value * metrics.ScaledDensity;
                case ComplexUnitType.Pt:
                    return value * metrics.Xdpi / 72;
                case ComplexUnitType.In:
                    return value * metrics.Xdpi;
                case ComplexUnitType.Mm:
                    return value * metrics.Xdpi / 25.4f;
                default:
                    return value;
            }
        }

        /// <summary>
        /// Here a resolved dimension's data is already in pixels.
        /// </summary>
        public static int ComplexToDimensionPixelSize(int data, DisplayMetrics metrics)
        {
            // Android decodes a packed complex dimension here and rounds a nonzero size to at
            // least one pixel; this stub returns the data as it is.
            return data;
        }
    }

    [Flags]
    public enum Base64Flags
    {
        Default = 0,
        NoPadding = 1,
        NoWrap = 2,
        UrlSafe = 8,
    }

    public static class Base64
    {
        public static string EncodeToString(byte[] input, Base64Flags flags)
        {
            // Convert.ToBase64String adds no line breaks, so this stub gives one line whatever the
            // flags. Android's Default flag ends every 76-character line, and the text itself,
            // with a newline.
            var text = Convert.ToBase64String(input);
            if ((flags & Base64Flags.UrlSafe) != 0)
            {
                text = text.Replace('+', '-').Replace('/', '_');
            }
            if ((flags & Base64Flags.NoPadding) != 0)
            {
                text = text.TrimEnd('=');
            }
            return text;
        }

    }
}
