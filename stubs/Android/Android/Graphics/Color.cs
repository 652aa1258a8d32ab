// Stand-in for Android.Graphics.Color, Rect, RectF, Matrix, Typeface, PorterDuff and colour filters: plain values.
using System;
using System.Globalization;

namespace Android.Graphics
{
    /// <summary>
    /// An ARGB colour.
    /// </summary>
    public struct Color : IEquatable<Color>
    {
        int argb;

        public Color(int argb)
        {
            this.argb = argb;
        }

        public Color(int r, int g, int b)
            : this(r, g, b, 255)
        {
        }

        public Color(int r, int g, int b, int a)
        {
            argb = ((a & 0xff) << 24) | ((r & 0xff) << 16) | ((g & 0xff) << 8) | (b & 0xff);
        }

        public Color(byte r, byte g, byte b, byte a)
            : this((int)r, g, b, a)
        {
        }

        public byte A { get { return (byte)(argb >> 24); } set { argb = (argb & 0x00ffffff) | (value << 24); } }
        public byte R { get { return (byte)(argb >> 16); } set { argb = (int)((argb & 0xff00ffff) | ((uint)value << 16)); } }
        public byte G { get { return (byte)(argb >> 8); } set { argb = (int)((argb & 0xffff00ff) | ((uint)value << 8)); } }
        public byte B { get { return (byte)argb; } set { argb = (int)((argb & 0xffffff00) | value); } }

        public static implicit operator int(Color color)
        {
            return color.argb;
        }

        public static Color Transparent { get { return new Color(0); } }
        public static Color Black { get { return new Color(0, 0, 0); } }
        public static Color White { get { return new Color(255, 255, 255); } }
        public static Color Red { get { return new Color(255, 0, 0); } }
        public static Color Green { get { return new Color(0, 255, 0); } }
        public static Color Blue { get { return new Color(0, 0, 255); } }

        public int ToArgb()
        {
            return argb;
        }

        /// <summary>
        /// Parses #RGB, #RRGGBB or #AARRGGBB.
        /// </summary>
        public static Color ParseColor(string colorString)
        {
            // Whitespace and any leading '#' are trimmed, and #RGB is doubled per digit (f80
            // becomes ff8800, then ffff8800). Android needs the '#', has no #RGB form and accepts
            // names such as "red", which here are read as hex and fail to parse.
            var hex = colorString.Trim().TrimStart('#');
            if (hex.Length == 3)
            {
                hex = new string(new[] { hex[0], hex[0], hex[1], hex[1], hex[2], hex[2] });
            }
            if (hex.Length == 6)
            {
                hex = "ff" + hex;
            }
            if (hex.Length != 8)
            {
                throw new ArgumentException("Unknown color: " + colorString);
            }
            return new Color((int)uint.Parse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture));
        }

        public bool Equals(Color other)
        {
            return argb == other.argb;
        }

        public override bool Equals(object obj)
        {
            return obj is Color && Equals((Color)obj);
        }

        public override int GetHashCode()
        {
            return argb;
        }

        public static bool operator ==(Color left, Color right)
        {
            return left.argb == right.argb;
        }

        public static bool operator !=(Color left, Color right)
        {
            return left.argb != right.argb;
        }

        public override string ToString()
        {
            return "#" + argb.ToString("x8");
        }
    }

    public class Rect : Java.Lang.Object
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;

        public Rect()
        {
        }

        public Rect(int left, int top, int right, int bottom)
        {
            Set(left, top, right, bottom);
        }

        public int Width() { return Right - Left; }
        public int Height() { return Bottom - Top; }

        public void Set(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }
    }

    public class RectF : Java.Lang.Object
    {
        public float Left;
        public float Top;
        public float Right;
        public float Bottom;

        public RectF()
        {
        }

        public RectF(float left, float top, float right, float bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public float Width() { return Right - Left; }
        public float Height() { return Bottom - Top; }
    }

    /// <summary>
    /// A transform; only rotation and scale are kept (for bitmaps they turn the size).
    /// </summary>
    public class Matrix : Java.Lang.Object
    {
        public float Rotation { get; private set; }
        public float ScaleX { get; private set; } = 1;
        public float ScaleY { get; private set; } = 1;

        public bool PostRotate(float degrees)
        {
            // Only the angle accumulates, using the C# remainder (270 + 180 gives 90, and -90
            // stays -90), where Android composes a full matrix.
            Rotation = (Rotation + degrees) % 360;
            return true;
        }

        public bool PostRotate(float degrees, float px, float py)
        {
            // The pivot is dropped, so no translation is recorded, unlike Android's rotation about
            // (px, py).
            return PostRotate(degrees);
        }

        /// <summary>
        /// Rotation is kept here, while Android's SetScale replaces the whole matrix.
        /// </summary>
        public void SetScale(float sx, float sy)
        {
            ScaleX = sx;
            ScaleY = sy;
        }
    }

    public enum TypefaceStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldItalic = 3,
    }

    /// <summary>
    /// A font by family (or file) and style.
    /// </summary>
    public class Typeface : Java.Lang.Object
    {
        Typeface(string family, TypefaceStyle style)
        {
            Family = family;
            Style = style;
        }

        public string Family { get; private set; }

        public TypefaceStyle Style { get; private set; }

        public bool IsBold
        {
            get { return (Style & TypefaceStyle.Bold) != 0; }
        }

        public static Typeface Default { get; } = new Typeface("sans-serif", TypefaceStyle.Normal);

        public static Typeface Create(Typeface family, TypefaceStyle style)
        {
            return new Typeface((family ?? Default).Family, style);
        }

        public static Typeface Create(string familyName, TypefaceStyle style)
        {
            return new Typeface(familyName, style);
        }

        public static Typeface CreateFromFile(string path)
        {
            // No font is loaded from the file, unlike Android. The file name without its extension
            // becomes the family, with Normal style.
            return new Typeface(System.IO.Path.GetFileNameWithoutExtension(path), TypefaceStyle.Normal);
        }
    }

    public class PorterDuff : Java.Lang.Object
    {
        public enum Mode
        {
            Clear = 0,
            Src = 1,
            SrcOver = 3,
            SrcIn = 5,
            SrcAtop = 9,
            Multiply = 13,
        }
    }

    public class ColorFilter : Java.Lang.Object
    {
    }

    public class PorterDuffColorFilter : ColorFilter
    {
        public PorterDuffColorFilter(Color color, PorterDuff.Mode mode)
        {
            Color = color;
            Mode = mode;
        }

        public Color Color { get; private set; }

        public PorterDuff.Mode Mode { get; private set; }
    }
}
