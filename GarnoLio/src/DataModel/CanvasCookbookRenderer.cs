using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using Java.Lang;
using GarnoLio.Common;
using GarnoLio.Core.DataModel;
using GarnoLio.Core.Interface.DataModel;
using System.Collections.Generic;
using System.Linq;
using Color = Android.Graphics.Color;
using ICharSequence = Java.Lang.ICharSequence;

namespace GarnoLio.DataModel
{
    /// <summary>
    /// The cookbook renderer converts all text lines to the attributed string implementation that Android needs and stores it in the
    /// specified generic list. It then calls the CookBookCreator create pages function and here we implement the code to output
    /// this information on an Android Canvas object.
    /// </summary>
    public abstract class CanvasCookbookRenderer
    {
        /// <summary>
        /// The bitmap that will be printed to for each page.
        /// </summary>
        protected Canvas currentPageCanvas;

        // Variables local to all cookbook renderers
        private class TextToWrite
        {
            public ICharSequence spannableString;
            public double fontSize;
            public int x, y, width;
            public Layout.Alignment alignment;
        }

        // The text Writer - adds text to these lists in the add blah to bookcover etc functions, then when print text is called in the cookbook creator, this renderer does the work

        private List<TextToWrite> textToWriteColumn1;
        private List<TextToWrite> textToWriteColumn2;

        // Platform Specific variables
        private Android.Graphics.Typeface defaultTypeface;

        private Android.Graphics.Typeface boldTypeface;
        private TextPaint textPaint;

        protected CookbookCreator cookbookCreator;

        public bool isFirstPass;

        public virtual bool UseFullSizeCoverPagePhoto { get { return true; } }

        // Initialise call must be called each time a new cookbook is made and this is like calling an overridden new function, but we classes like this
        // ImageView Renderer where we only have one page per cookbook so we do not want to init the renderer each time round.
        public void Initialise(CookbookCreator cookbookCreator)
        {
            // Must come before the typeface lookups and every text paint call, because they all
            // read from this creator.
            this.cookbookCreator = cookbookCreator;
            defaultTypeface = FontUtils.TypefaceFromCookbookfont(this.cookbookCreator.cookbook.Font);
            boldTypeface = Typeface.Create(defaultTypeface, TypefaceStyle.Bold);
            ClearText();
        }

        // Adds text to the bookcover ready for when the finish page is called. Usually called by the cookbook creator class
        public void AddBoldCenteredText(string text, double fontSize, PortableColor portableColor, double x, double y, double width, double height)
        {
            // The same TextPaint object is shared by every Get*TextPaint call. Each call resets
            // its size, typeface and colour, so set the colour after taking the paint.
            TextPaint textPaint = GetBoldTextPaint(fontSize);
            textPaint.Color = UI.ColorFromPortableColour(portableColor);

            // Resize the font to fit it in.
            for (double testSize = fontSize; testSize > 0; testSize -= testSize > 10 ? 5 : 2)
            {
                textPaint.TextSize = (float)testSize;
                StaticLayout staticLayout = new StaticLayout(text, textPaint, (int)width, Layout.Alignment.AlignCenter, 1.0f, 0, false);
                if (staticLayout.Height <= height)
                {
                    // Check that we do not split words between lines, we must only split words on whitespace.
                    bool wouldSplitWords = false;
                    // The last line is skipped because nothing follows it. A line end at or past
                    // the text length ends the text.
                    for (int i = 0; i < staticLayout.LineCount - 1; i++)
                    {
                        int lineEnd = staticLayout.GetLineEnd(i);
                        if (lineEnd < text.Length)
                        {
                            char lastChar = text[lineEnd - 1];
                            char firstCharOnLine = text[lineEnd];
                            if (!char.IsWhiteSpace(lastChar) && !char.IsWhiteSpace(firstCharOnLine))
                            {
                                wouldSplitWords = true;
                                break;
                            }
                        }
                    }

                    if (!wouldSplitWords)
                    {
                        // Centres the block vertically in the box. If the text is taller than the
                        // box, it is pinned to the top instead of going above y.
                        AddTextToCanvas(x, y + System.Math.Max(0, (height - staticLayout.Height) / 2), staticLayout);
                        return;
                    }
                }
            }
        }

        public void AddBottomRightAlignedText(string text, double fontSize, PortableColor portableColor, double x, double y, double width, double height)
        {
            TextPaint textPaint = GetTextPaint(fontSize);
            textPaint.Color = UI.ColorFromPortableColour(portableColor);

            var staticLayout = new StaticLayout(text, textPaint, (int)width, Layout.Alignment.AlignOpposite, 1.0f, 0, false);
            // Bottom-aligns the block within the box. A block taller than the box starts above y.
            AddTextToCanvas(x, y + height - staticLayout.Height, staticLayout);
        }

        private TextPaint GetTextPaint(double textSize)
        {
            TextPaint textPaint = GetDefaultTextPaint();
            textPaint.TextSize = (float)textSize;
            return textPaint;
        }

        private TextPaint GetDefaultTextPaint()
        {
            TextPaint textPaint = CreateTextPaint();
            textPaint.TextSize = (int)cookbookCreator.NormalFontSize;
            textPaint.SetTypeface(defaultTypeface);
            textPaint.Color = Color.Black;
            return textPaint;
        }

        private TextPaint GetBoldTextPaint(double fontSize)
        {
            TextPaint textPaint = GetBoldTextPaint();
            textPaint.TextSize = (float)fontSize;
            return textPaint;
        }

        private TextPaint GetBoldTextPaint()
        {
            TextPaint textPaint = CreateTextPaint();
            textPaint.TextSize = (int)cookbookCreator.NormalFontSize;
            textPaint.SetTypeface(boldTypeface);
            textPaint.Color = Color.Black;
            return textPaint;
        }

        private TextPaint CreateTextPaint()
        {
            // Created once and then handed out again, so every caller gets the same paint object.
            if (this.textPaint == null)
            {
                textPaint = new TextPaint();
            }

            return textPaint;
        }

        private void ClearText()
        {
            // New lists replace the old ones, so text left from an earlier cookbook is dropped.
            textToWriteColumn1 = new List<TextToWrite>();
            textToWriteColumn2 = new List<TextToWrite>();
        }

        public void AddTextColumn(int column, List<AttributedString> attributedStringText, double fontSize, PortableColor textColour,
            PortableColor boldTextColour, bool isAllBold, double x, double y, double lineSpacing, double width, CookbookTextAlignment cookbookTextAlignment)
        {
            // Any column number other than 1 goes to the second column.
            List<TextToWrite> textToWriteColumn = (column == 1) ? textToWriteColumn1 : textToWriteColumn2;

            foreach (AttributedString attributedString in attributedStringText)
            {
                TextToWrite textToWrite = new TextToWrite
                {
                    spannableString = StringUtils.GetSpannableString(attributedString, isAllBold, textColour, boldTextColour),
                    fontSize = fontSize,
                    x = (int)x,
                    y = (int)y,
                    width = (int)width,
                    alignment = AlignmentFromCookbookTextAlignment(cookbookTextAlignment)
                };

                textToWriteColumn.Add(textToWrite);
                y = lineSpacing;
            }
        }

        private Layout.Alignment AlignmentFromCookbookTextAlignment(CookbookTextAlignment cookbookTextAlignment)
        {
            switch (cookbookTextAlignment)
            {
                case CookbookTextAlignment.LeftAligned:
                    return Layout.Alignment.AlignNormal;

                case CookbookTextAlignment.Centered:
                    return Layout.Alignment.AlignCenter;

                case CookbookTextAlignment.RightAligned:
                    return Layout.Alignment.AlignOpposite;

                default:
                    return Layout.Alignment.AlignNormal;
            }
        }

        public void DrawRectangleFilled(PortableColor portableColor, double x, double y, double width, double height, double alpha)
        {
            Color color = UI.ColorFromPortableColour(portableColor);
            // Alpha ranges from 0 to 1 and becomes 0 to 255. For example, 0.5 gives 127 after
            // truncation.
            color.A = (byte)((double)255 * alpha);
            Paint paint = new Paint()
            {
                Color = color
            };

            currentPageCanvas.DrawRect((float)x, (float)y, (float)(x + width), (float)(y + height), paint);
        }

        public void DrawRectangleBorder(PortableColor portableColor, double x, double y, double width, double height, double borderWidth)
        {
            Paint paint = new Paint()
            {
                Color = UI.ColorFromPortableColour(portableColor)
            };

            paint.SetStyle(Paint.Style.Stroke);
            paint.StrokeWidth = (float)borderWidth;

            // A stroke is centred on its path, so the rectangle is inset by half the border width.
            // This keeps the whole border inside width by height. For example, with a border of 4
            // the rectangle is inset by 2.
            currentPageCanvas.DrawRect((float)(x + borderWidth / 2), (float)(y + borderWidth / 2), (float)(x + width - borderWidth / 2), (float)(y + height - borderWidth / 2), paint);
        }

        public void DrawEllipseFilled(PortableColor portableColor, double x, double y, double diameter, double alpha)
        {
            Color color = UI.ColorFromPortableColour(portableColor);
            color.A = (byte)((double)255 * alpha);
            Paint paint = new Paint()
            {
                Color = color
            };

            paint.SetStyle(Paint.Style.Fill);

            currentPageCanvas.DrawOval(new RectF((float)x, (float)y, (float)(x + diameter), (float)(y + diameter)), paint);
        }

        public void DrawEllipseBorder(PortableColor portableColor, double x, double y, double diameter, double borderWidth)
        {
            Paint paint = new Paint()
            {
                Color = UI.ColorFromPortableColour(portableColor)
            };

            paint.SetStyle(Paint.Style.Stroke);
            paint.StrokeWidth = (float)borderWidth;

            // As with the rectangle border, the oval is inset by half the stroke so it stays
            // inside the diameter.
            currentPageCanvas.DrawOval(new RectF((float)(x + borderWidth / 2), (float)(y + borderWidth / 2), (float)(x + diameter - borderWidth / 2), (float)(y + diameter - borderWidth / 2)), paint);
        }

        public void AddPhotoCroppedToSquare(byte[] photo, double x, double y, double photoWidth, double photoHeight)
        {
            // Photos are skipped on the first pass, which avoids decoding them there.
            if (isFirstPass)
            {
                return;
            }

            Bitmap bitmap = BitmapFactory.DecodeByteArray(photo, 0, photo.Length);

            int srcX, srcY, srcWidth, srcHeight;
            // Takes the centred square of the shorter side. For example, a 400x300 photo uses x 50
            // to 350 and the full height.
            if (bitmap.Width > bitmap.Height)
            {
                srcX = (bitmap.Width - bitmap.Height) / 2;
                srcY = 0;
                srcWidth = bitmap.Height;
                srcHeight = bitmap.Height;
            }
            else
            {
                srcX = 0;
                srcY = (bitmap.Height - bitmap.Width) / 2;
                srcWidth = bitmap.Width;
                srcHeight = bitmap.Width;
            }

            // The source bitmap is recycled right after drawing, so it must not be kept anywhere.
            currentPageCanvas.DrawBitmap(bitmap, new Rect(srcX, srcY, srcX + srcWidth, srcY + srcHeight), new Rect((int)x, (int)y, (int)(x + photoWidth), (int)(y + photoHeight)), null);

            bitmap.Recycle();
            bitmap.Dispose();
        }

        public void AddPhotoCroppedToDestination(byte[] photo, double x, double y, double photoWidth, double photoHeight)
        {
            if (isFirstPass)
            {
                return;
            }

            Bitmap bitmap = BitmapFactory.DecodeByteArray(photo, 0, photo.Length);

            double scaleX = photoWidth / bitmap.Width;
            double scaleY = photoHeight / bitmap.Height;

            int srcX, srcY, srcWidth, srcHeight;

            // Keeps the destination aspect ratio by cropping the axis that overflows. For example,
            // a 200x100 photo into 100x100 gives scaleX 0.5 and scaleY 1, so the else branch keeps
            // the centred 100 wide strip starting at x 50.
            if (scaleX > scaleY)
            {
                double heightOfScaledPhoto = photoHeight / scaleX;
                double heightFromTop = (bitmap.Height - heightOfScaledPhoto) / 2;
                srcX = 0;
                srcY = (int)heightFromTop;
                srcWidth = bitmap.Width;
                srcHeight = (int)heightOfScaledPhoto;
            }
            else
            {
                double widthOfScaledPhoto = photoWidth / scaleY;
                srcX = (int)((bitmap.Width - widthOfScaledPhoto) / 2);
                srcY = 0;
                srcWidth = (int)widthOfScaledPhoto;
                srcHeight = bitmap.Height;
            }

            currentPageCanvas.DrawBitmap(bitmap, new Rect(srcX, srcY, srcX + srcWidth, srcY + srcHeight), new Rect((int)x, (int)y, (int)(x + photoWidth), (int)(y + photoHeight)), null);

            bitmap.Recycle();
            bitmap.Dispose();
        }

        public void AddPhotoScaledToFit(byte[] photo, double x, double y, double photoWidth, double photoHeight)
        {
            if (isFirstPass)
            {
                return;
            }

            Bitmap bitmap = BitmapFactory.DecodeByteArray(photo, 0, photo.Length);

            double scaleX = (double)photoWidth / bitmap.Width;
            double scaleY = (double)photoHeight / bitmap.Height;

            // The smaller scale keeps the whole photo visible, and it is centred with equal
            // padding. For example, a 200x100 photo into 100x100 gives 0.5, so it is drawn 100x50
            // with 25 padding above and below.
            double scaleToUse = System.Math.Min(scaleX, scaleY);

            double scaledWidth = bitmap.Width * scaleToUse;
            double scaledHeight = bitmap.Height * scaleToUse;

            double xPadding = (photoWidth - scaledWidth) / 2;
            double yPadding = (photoHeight - scaledHeight) / 2;

            currentPageCanvas.DrawBitmap(bitmap, new Rect(0, 0, bitmap.Width, bitmap.Height), new Rect((int)(x + (int)xPadding), (int)(y + (int)yPadding), (int)(x + (int)xPadding + (int)scaledWidth), (int)(y + (int)yPadding + (int)scaledHeight)), null);

            bitmap.Recycle();
            bitmap.Dispose();
        }

        public void PrintText(bool includePageNumber)
        {
            // Writes both columns in step, one item each per pass, so the text flows down both
            // columns like a magazine. An item stays at the head of its list until its text is
            // fully drawn.
            while (textToWriteColumn1.Any() || textToWriteColumn2.Any())
            {
                TextToWrite firstColumn1 = textToWriteColumn1.FirstOrDefault();
                if (firstColumn1 != null)
                {
                    WriteToColumn(firstColumn1, cookbookCreator.columnLayout1);
                }

                TextToWrite firstColumn2 = textToWriteColumn2.FirstOrDefault();
                if (firstColumn2 != null)
                {
                    WriteToColumn(firstColumn2, cookbookCreator.columnLayout2);
                }

                // Check if we need to create new pages
                if ((firstColumn1 != null && cookbookCreator.columnLayout1.needsNewPage && firstColumn2 != null && cookbookCreator.columnLayout2.needsNewPage) ||
                    (firstColumn1 != null && cookbookCreator.columnLayout1.needsNewPage && firstColumn2 == null) ||
                    (firstColumn2 != null && cookbookCreator.columnLayout2.needsNewPage && firstColumn1 == null))
                {
                    cookbookCreator.CreatePage(includePageNumber);
                }

                // Clean up spannableString of text written that has been drawn to the page. We need this because the spannableString
                // is used to write down both columns, so it needs to go from both lists when both columns are done first and it is done like this
                // because we need to draw down both columns at the same times like a magazine so that the pages are filled as full as possible.

                if (firstColumn1 != null && firstColumn1.spannableString == null)
                {
                    textToWriteColumn1.Remove(firstColumn1);
                }

                if (firstColumn2 != null && firstColumn2.spannableString == null)
                {
                    textToWriteColumn2.Remove(firstColumn2);
                }
            }
        }

        /// <summary>
        /// An item that fits is drawn whole. One that overflows is split at a line boundary and
        /// keeps the remainder for the next page. If not even one line fits, the column is marked
        /// as needing a new page. Setting y to 0 drops the item's top spacing at the top of that
        /// new page.
        /// </summary>
        private void WriteToColumn(TextToWrite t, CookbookColumnLayout columnLayout)
        {
            if (t == null)
            {
                return;
            }

            TextPaint textPaint = GetTextPaint(t.fontSize);
            // The item's top offset alone already passes the printable height, so nothing of it
            // can go on this page.
            if (columnLayout.yPos + t.y >= (cookbookCreator.printableContentPageHeight))
            {
                columnLayout.needsNewPage = true;
                t.y = 0;
                return;
            }

            double yPos = columnLayout.yPos + t.y;
            var textLayout = new StaticLayout(t.spannableString, textPaint, t.width, t.alignment, 1.0f, 0.0f, false);

            if (yPos + textLayout.Height <= cookbookCreator.printableContentPageHeight)
            {
                AddTextToCanvas(cookbookCreator.pageMargin + t.x, cookbookCreator.pageMargin + (int)yPos, textLayout);
                columnLayout.yPos += t.y + textLayout.Height;
                t.spannableString = null;
            }
            else
            {
                // We need to see if we can split the text at all and still have them both not be blank, we also need to make sure that both
                // parts are on a space or punctionation and not mid word and only worth noting if we are low down the page.
                double spaceWithYContent = cookbookCreator.printableContentPageHeight - yPos;
                // Finds the line that holds the bottom of the available space. That line and
                // everything after it move to the next page, so only whole lines are drawn here.
                int lineWithText = textLayout.GetLineForVertical((int)spaceWithYContent);

                // Line 0 means not even the first line fits. Splitting there would leave an empty
                // first part, so the whole item waits for a new page.
                if (lineWithText > 0)
                {
                    int splitStart = textLayout.GetLineStart(lineWithText);
                    ICharSequence appendedPart = (ICharSequence)t.spannableString.SubSequenceFormatted(0, splitStart);
                    ICharSequence remainingPart = (ICharSequence)t.spannableString.SubSequenceFormatted(splitStart, t.spannableString.Length());

                    textLayout = new StaticLayout(appendedPart, textPaint, t.width, t.alignment, 1.0f, 0.0f, false);

                    AddTextToCanvas(cookbookCreator.pageMargin + t.x, cookbookCreator.pageMargin + (int)yPos, textLayout);
                    columnLayout.yPos += t.y + textLayout.Height;
                    t.spannableString = remainingPart;
                }
                else
                {
                    columnLayout.needsNewPage = true;
                    t.y = 0;
                }
            }
        }

        private void AddTextToCanvas(double x, double y, StaticLayout staticLayout)
        {
            // Save and Restore bracket the Translate, so the offset applies only to this layout.
            currentPageCanvas.Save();
            currentPageCanvas.Translate((float)x, (float)y); // Move to the x,y position (so 0,0 on the layout is x,y)
            staticLayout.Draw(currentPageCanvas);
            currentPageCanvas.Restore(); // Put back the position so other things draw proper on the bitmap
        }
    }
}
