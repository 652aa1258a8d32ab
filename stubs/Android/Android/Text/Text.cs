// Stand-in for Android.Text: editable and spannable text, input filters and types, text events, TextPaint and
// StaticLayout (text broken into lines by an estimated character width), and the spans of Android.Text.Style.
using System;
using System.Collections.Generic;
using Android.Graphics;

namespace Android.Text
{
    public interface IEditable : Java.Lang.ICharSequence
    {
    }

    public interface ISpannable : Java.Lang.ICharSequence
    {
        void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags);
    }

    public interface IInputFilter : Android.Runtime.IJavaObject
    {
    }

    /// <summary>
    /// Limits the text to a length.
    /// </summary>
    public class InputFilterLengthFilter : Java.Lang.Object, IInputFilter
    {
        /// <summary>
        /// The filter only stores Max in this stub and never shortens text, unlike Android's length
        /// filter, which cuts input to the limit.
        /// </summary>
        public InputFilterLengthFilter(int max)
        {
            Max = max;
        }

        public int Max { get; private set; }
    }

    [Flags]
    public enum SpanTypes
    {
        InclusiveExclusive = 17,
        InclusiveInclusive = 18,
        ExclusiveExclusive = 33,
        ExclusiveInclusive = 34,
    }

    [Flags]
    public enum InputTypes
    {
        Null = 0,
        ClassText = 1,
        ClassNumber = 2,
        ClassPhone = 3,
        NumberFlagDecimal = 8192,
        TextFlagCapSentences = 16384,
        TextFlagMultiLine = 131072,
        TextVariationEmailAddress = 32,
        TextVariationPassword = 128,
    }

    /// <summary>
    /// Text with spans (styles and colours) over ranges.
    /// </summary>
    public class SpannableStringBuilder : Java.Lang.Object, IEditable, ISpannable
    {
        readonly System.Text.StringBuilder text;
        readonly List<Tuple<Java.Lang.Object, int, int>> spans = new List<Tuple<Java.Lang.Object, int, int>>();

        public SpannableStringBuilder()
            : this(string.Empty)
        {
        }

        public SpannableStringBuilder(string text)
        {
            this.text = new System.Text.StringBuilder(text ?? string.Empty);
        }

        public IList<Tuple<Java.Lang.Object, int, int>> Spans
        {
            get { return spans; }
        }

        /// <summary>
        /// The flags are ignored and the same span object set twice is listed twice in this stub,
        /// unlike Android, which moves a span that is already attached to its new range.
        /// </summary>
        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags)
        {
            spans.Add(Tuple.Create(what, start, end));
        }

        public SpannableStringBuilder Append(string value)
        {
            text.Append(value);
            return this;
        }

        public char CharAt(int index)
        {
            return text[index];
        }

        public int Length()
        {
            return text.Length;
        }

        /// <summary>
        /// The part of the text with the spans that fall in it.
        /// </summary>
        public Java.Lang.ICharSequence SubSequenceFormatted(int start, int end)
        {
            var part = new SpannableStringBuilder(text.ToString(start, end - start));
            foreach (var span in spans)
            {
                int s = Math.Max(span.Item2, start), e = Math.Min(span.Item3, end);
                if (s < e)
                {
                    part.spans.Add(Tuple.Create(span.Item1, s - start, e - start));
                }
            }
            return part;
        }

        public override string ToString()
        {
            return text.ToString();
        }
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(Java.Lang.ICharSequence text, int start, int before, int after)
        {
            Text = text == null ? null : text.ToString();
            Start = start;
            BeforeCount = before;
            AfterCount = after;
        }

        public string Text { get; private set; }
        public int Start { get; private set; }
        public int BeforeCount { get; private set; }
        public int AfterCount { get; private set; }
    }

    public class AfterTextChangedEventArgs : EventArgs
    {
        public AfterTextChangedEventArgs(IEditable editable)
        {
            Editable = editable;
        }

        public IEditable Editable { get; private set; }
    }

    public class TextPaint : Paint
    {
        public TextPaint()
        {
        }

        public TextPaint(PaintFlags flags)
            : base(flags)
        {
        }
    }

    /// <summary>
    /// Base of text layouts.
    /// </summary>
    public abstract class Layout : Java.Lang.Object
    {
        public enum Alignment
        {
            AlignNormal = 0,
            AlignOpposite = 1,
            AlignCenter = 2,
        }
    }

    /// <summary>
    /// Text broken into lines that fit the width: words are kept whole where they fit, and each character is
    /// taken as half the text size wide; a line is the text size times 1.2 high, times the spacing.
    /// </summary>
    public class StaticLayout : Layout
    {
        readonly Java.Lang.ICharSequence source;
        readonly List<int> lineStarts = new List<int>();
        readonly float lineHeight;
        readonly Alignment alignment;
        readonly int width;

        public StaticLayout(Java.Lang.ICharSequence source, TextPaint paint, int width, Alignment align, float spacingmult, float spacingadd, bool includepad)
        {
            this.source = source;
            this.width = width;
            alignment = align;
            // The padding flag is ignored, and the line height comes from the text size rather
            // than from the font's measures as in Android.
            lineHeight = paint.TextSize * 1.2f * spacingmult + spacingadd;
            var text = source.ToString();
            float charWidth = Math.Max(1, paint.TextSize / 2);
            int perLine = Math.Max(1, (int)(width / charWidth));
            int start = 0;
            lineStarts.Add(0);
            while (start < text.Length)
            {
                int newline = text.IndexOf('\n', start);
                int end = Math.Min(text.Length, start + perLine);
                if (newline >= 0 && newline < end)
                {
                    end = newline + 1;
                }
                else if (end < text.Length)
                {
                    int space = text.LastIndexOf(' ', end - 1, end - start);
                    if (space > start)
                    {
                        end = space + 1;
                    }
                }
                if (end >= text.Length)
                {
                    break;
                }
                lineStarts.Add(end);
                start = end;
            }
        }

        public StaticLayout(string source, TextPaint paint, int width, Alignment align, float spacingmult, float spacingadd, bool includepad)
            : this(new Java.Lang.String(source ?? string.Empty), paint, width, align, spacingmult, spacingadd, includepad)
        {
        }

        public int LineCount
        {
            get { return lineStarts.Count; }
        }

        public int Height
        {
            get { return (int)Math.Ceiling(lineStarts.Count * lineHeight); }
        }

        public int Width
        {
            get { return width; }
        }

        public int GetLineStart(int line)
        {
            return lineStarts[line];
        }

        public int GetLineEnd(int line)
        {
            return line + 1 < lineStarts.Count ? lineStarts[line + 1] : source.Length();
        }

        public int GetLineForVertical(int vertical)
        {
            return Math.Max(0, Math.Min(lineStarts.Count - 1, (int)(vertical / lineHeight)));
        }

        public int GetLineTop(int line)
        {
            return (int)(line * lineHeight);
        }

        /// <summary>
        /// Draws the text, a line at a time.
        /// </summary>
        public void Draw(Canvas canvas)
        {
            var text = source.ToString();
            for (int line = 0; line < LineCount; line++)
            {
                int start = GetLineStart(line), end = GetLineEnd(line);
                // Every line is drawn from the left edge at x 0; the alignment is stored but not
                // used here, unlike Android, which centres or right-aligns lines as asked.
                canvas.RecordText(text.Substring(start, end - start).TrimEnd('\n', '\r'), 0, GetLineTop(line));
            }
        }
    }
}

namespace Android.Text.Style
{
    public class StyleSpan : Java.Lang.Object
    {
        public StyleSpan(TypefaceStyle style)
        {
            Style = style;
        }

        public TypefaceStyle Style { get; private set; }
    }

    public class ForegroundColorSpan : Java.Lang.Object
    {
        public ForegroundColorSpan(Color color)
        {
            ForegroundColor = color;
        }

        public Color ForegroundColor { get; private set; }
    }
}

namespace Android.Text.Util
{
    [Flags]
    public enum MatchOptions
    {
        WebUrls = 1,
        EmailAddresses = 2,
        PhoneNumbers = 4,
        All = 15,
    }
}
