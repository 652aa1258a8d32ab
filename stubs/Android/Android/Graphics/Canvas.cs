// Stand-in for Android.Graphics.Canvas and Paint: a canvas records what is drawn on it (as lines of text), nothing is rendered.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Android.Graphics
{
    /// <summary>
    /// Records each drawing call as a line ("text x y: ...", "rect ...", "bitmap ..."); Texts holds the text drawn.
    /// </summary>
    public class Canvas : Java.Lang.Object
    {
        readonly List<string> drawn;
        readonly List<string> texts = new List<string>();
        float translateX;
        float translateY;
        readonly Stack<Tuple<float, float>> saved = new Stack<Tuple<float, float>>();

        public Canvas()
        {
            drawn = new List<string>();
        }

        public Canvas(Bitmap bitmap)
        {
            Bitmap = bitmap;
            drawn = bitmap.Drawn;
            Width = bitmap.Width;
            Height = bitmap.Height;
        }

        internal Canvas(int width, int height)
            : this()
        {
            Width = width;
            Height = height;
        }

        public Bitmap Bitmap { get; private set; }

        public int Width { get; private set; }

        public int Height { get; private set; }

        /// <summary>Every drawing call, in order.</summary>
        public IList<string> Drawn
        {
            get { return drawn; }
        }

        /// <summary>The texts drawn, in order.</summary>
        public IList<string> Texts
        {
            get { return texts; }
        }

        static string F(float value)
        {
            return value.ToString("0.#", CultureInfo.InvariantCulture);
        }

        void Record(string line)
        {
            drawn.Add(line);
        }

        internal void RecordText(string text, float x, float y)
        {
            texts.Add(text);
            Record("text " + F(x + translateX) + " " + F(y + translateY) + ": " + text);
        }

        public void DrawText(string text, float x, float y, Paint paint)
        {
            RecordText(text, x, y);
        }

        public void DrawRect(float left, float top, float right, float bottom, Paint paint)
        {
            Record("rect " + F(left + translateX) + " " + F(top + translateY) + " " + F(right - left) + "x" + F(bottom - top) + " " + paint.Color);
        }

        public void DrawRect(RectF rect, Paint paint)
        {
            DrawRect(rect.Left, rect.Top, rect.Right, rect.Bottom, paint);
        }

        public void DrawRect(Rect rect, Paint paint)
        {
            DrawRect(rect.Left, rect.Top, rect.Right, rect.Bottom, paint);
        }

        public void DrawOval(RectF oval, Paint paint)
        {
            Record("oval " + F(oval.Left + translateX) + " " + F(oval.Top + translateY) + " " + F(oval.Width()) + "x" + F(oval.Height()) + " " + paint.Color);
        }

        public void DrawColor(Color color)
        {
            Record("color " + color);
        }

        public void DrawBitmap(Bitmap bitmap, float left, float top, Paint paint)
        {
            Record("bitmap " + F(left + translateX) + " " + F(top + translateY) + " " + bitmap.Width + "x" + bitmap.Height);
        }

        public void DrawBitmap(Bitmap bitmap, Rect src, Rect dst, Paint paint)
        {
            Record("bitmap " + F(dst.Left + translateX) + " " + F(dst.Top + translateY) + " " + dst.Width() + "x" + dst.Height());
        }

        public void DrawBitmap(Bitmap bitmap, Rect src, RectF dst, Paint paint)
        {
            Record("bitmap " + F(dst.Left + translateX) + " " + F(dst.Top + translateY) + " " + F(dst.Width()) + "x" + F(dst.Height()));
        }

        public int Save()
        {
            // Only the translation is saved; Android also saves the matrix and clip.
            saved.Push(Tuple.Create(translateX, translateY));
            return saved.Count;
        }

        public void Restore()
        {
            // A Restore with nothing saved is ignored here, where Android throws an
            // IllegalStateException.
            if (saved.Count > 0)
            {
                var state = saved.Pop();
                translateX = state.Item1;
                translateY = state.Item2;
            }
        }

        public void Translate(float dx, float dy)
        {
            translateX += dx;
            translateY += dy;
        }

        public void Rotate(float degrees)
        {
            // Rotation and scale are only recorded and do not change the coordinates of later
            // calls, unlike Translate here and unlike Android, where they transform all later
            // drawing.
            Record("rotate " + F(degrees));
        }

        public void Scale(float sx, float sy)
        {
            Record("scale " + F(sx) + " " + F(sy));
        }

    }

    [Flags]
    public enum PaintFlags
    {
        AntiAlias = 1,
        FilterBitmap = 2,
        Dither = 4,
        UnderlineText = 8,
        StrikeThruText = 16,
        FakeBoldText = 32,
    }

    /// <summary>
    /// How to draw: colour, style, stroke, text size and typeface. Text is measured at half its size per character.
    /// </summary>
    public class Paint : Java.Lang.Object
    {
        public Paint()
        {
            Color = Color.Black;
        }

        public Paint(PaintFlags flags)
            : this()
        {
            Flags = flags;
        }

        public Color Color { get; set; }

        public PaintFlags Flags { get; set; }

        public float StrokeWidth { get; set; }

        public float TextSize { get; set; } = 12;

        public bool AntiAlias { get; set; }

        public int Alpha { get; set; } = 255;

        public Typeface Typeface { get; private set; }

        public ColorFilter ColorFilter { get; private set; }

        public Style PaintStyle { get; private set; }

        public void SetStyle(Style style)
        {
            PaintStyle = style;
        }

        public Typeface SetTypeface(Typeface typeface)
        {
            Typeface = typeface;
            return typeface;
        }

        public ColorFilter SetColorFilter(ColorFilter filter)
        {
            ColorFilter = filter;
            return filter;
        }

        public class Style : Java.Lang.Object
        {
            public static readonly Style Fill = new Style();
            public static readonly Style Stroke = new Style();
        }
    }
}
