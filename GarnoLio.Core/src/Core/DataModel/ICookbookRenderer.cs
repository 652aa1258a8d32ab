using System.Collections.Generic;
using GarnoLio.Core.Interface.DataModel;

namespace GarnoLio.Core.DataModel
{
    /// <summary>
    /// Draws the pages that CookbookCreator lays out, on a PDF, a preview or a screen. Text is
    /// collected by the Add calls and drawn by PrintText; sizes and positions are in pixels.
    /// </summary>
    public interface ICookbookRenderer
    {
        /// <summary>
        /// True to draw the full-size cover photo, false for its thumbnail.
        /// </summary>
        bool UseFullSizeCoverPagePhoto { get; }

        void Initialise(CookbookCreator cookbookCreator);
        void CreatePage(bool includePageNumber);
        void FinishPage();
        void PrintText(bool includePageNumber);

        void AddBoldCenteredText(string text, double fontSize, PortableColor portableColor, double x, double y, double width, double height);
        void AddBottomRightAlignedText(string text, double fontSize, PortableColor portableColor, double x, double y, double width, double height);
        void AddTextColumn(int column, List<AttributedString> attributedStringText, double fontSize, PortableColor textColour,
            PortableColor boldTextColour, bool isAllBold, double x, double y, double lineSpacing, double width, CookbookTextAlignment cookbookTextAlignment);

        void DrawRectangleFilled(PortableColor portableColor, double x, double y, double width, double height, double alpha);
        void DrawRectangleBorder(PortableColor portableColor, double x, double y, double width, double height, double borderWidth);
        void DrawEllipseFilled(PortableColor portableColor, double x, double y, double diameter, double alpha);
        void DrawEllipseBorder(PortableColor portableColor, double x, double y, double diameter, double borderWidth);

        void AddPhotoCroppedToSquare(byte[] photo, double x, double y, double photoWidth, double photoHeight);
        void AddPhotoCroppedToDestination(byte[] photo, double x, double y, double photoWidth, double photoHeight);
        void AddPhotoScaledToFit(byte[] photo, double x, double y, double photoWidth, double photoHeight);
    }
}
