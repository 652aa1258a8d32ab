/*
 * Lays out a printed cookbook page by page and passes every drawing call to an ICookbookRenderer.
 * The constructor converts the cookbook's page size, margin and dpi into dots. CreateCookbook then
 * walks through the cover page, the table of contents and each cookbook item. Text pages follow
 * CreatePage, queue text columns, PrintText, FinishPage. Two column layouts hold each text
 * column's vertical position: CreatePage resets them, and EqualiseColumnHeights lines them up
 * before the next block. Chapter and recipe pages append contents entries, but the contents page
 * only reads them, so its entries come from an earlier run or from the TableOfContentsItems
 * setter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Localization.Core;
using GarnoLio.Core.Common;
using GarnoLio.Core.Interface.DataModel;

namespace GarnoLio.Core.DataModel
{
    /// <summary>
    /// Holds the page geometry, the running page number and the contents list shared by all the
    /// page builders. Every dimension is in dots, that is inches times dpi.
    /// </summary>
    public class CookbookCreator
    {
        /// <summary>
        /// Cookbook settings read on every page. Several size properties dereference it, so it must
        /// be set before any of them is read.
        /// </summary>
        public Cookbook cookbook;
        /// <summary>
        /// Receives every page, text, photo and shape call. The constructor hands this creator to
        /// it through Initialise once the geometry is filled in.
        /// </summary>
        private ICookbookRenderer cookbookRenderer;
        /// <summary>
        /// Contents entries, appended in page order by chapter and recipe pages when populating is
        /// requested. AddTableOfContentsPage only reads them.
        /// </summary>
        private List<CookbookTableOfContentsItem> tableOfContentsItems;

        /// <summary>
        /// Full page size in dots, plus the dots per inch used to convert inch settings. A letter
        /// page at 72 dpi is 612 by 792.
        /// </summary>
        public int pageWidth, pageHeight, dpi;
        /// <summary>
        /// Ratio of the page's shorter side to 8.5 inches. Margins and spacings are multiplied by
        /// it so they follow the paper size; letter size gives 1.
        /// </summary>
        public double pageSizeScale;
        /// <summary>
        /// pageMargin is the margin on each side in dots, and the printable sizes are the page less
        /// two margins. printableContentPageHeight also drops the page number band when page
        /// numbers are on. cookbookPageNumber counts numbered pages only.
        /// </summary>
        public int pageMargin, printablePageWidth, printablePageHeight,
                printableContentPageHeight, cookbookPageNumber;

        /// <summary>
        /// Vertical position and new-page flag for the two text columns. CreatePage zeroes both,
        /// EqualiseColumnHeights raises the upper one to the lower, and this class also moves
        /// columnLayout1.yPos past photos.
        /// </summary>
        public CookbookColumnLayout columnLayout1;
        public CookbookColumnLayout columnLayout2;

        /// <summary>
        /// Margins and spacings scale with both dpi and paper size. At 72 dpi on letter paper
        /// MediumMargin is 0.3125 × 72 = 22.5 dots and SmallMargin is 11.25.
        /// </summary>
        public double MediumMargin => 0.3125 * dpi * pageSizeScale;
        public double SmallMargin => 0.15625 * dpi * pageSizeScale;
        public double CoverPageMediumMargin => 0.625 / 2 * dpi * pageSizeScale;
        public double CoverPageSmallMargin => 0.3125 / 2 * dpi * pageSizeScale;
        /// <summary>
        /// A twelfth of an inch at letter scale, 6 dots at 72 dpi. The cover photo frame is drawn
        /// one such width outside the photo on each side.
        /// </summary>
        public double CoverPageOutlineWidth => 1 / 12d * dpi * pageSizeScale;
        public double CoverPageOuterFilledBorderWidth => 0.3125 * dpi * pageSizeScale;
        public double IngredientLineSpacing => 1 / 19.2d * dpi * pageSizeScale;
        public double TableOfContentsRecipeLineSpacing => 1 / 48d * dpi * pageSizeScale;
        /// <summary>
        /// Width reserved at the right of the contents page for page numbers: 52.5 dots at 72 dpi
        /// on letter paper.
        /// </summary>
        public double TableOfContentPageNumberColumnWidth => 0.7291666666666666 * dpi * pageSizeScale;
        public double PageNumberHeight => 0.3125 * dpi * pageSizeScale;
        /// <summary>
        /// Body and heading fonts follow dpi and the cookbook's text size factor, but not the paper
        /// size. At 72 dpi with factor 1 the normal size is 11.25 and the header size about 20.
        /// </summary>
        public double NormalFontSize => 10d / 64 * dpi * cookbook.TextSizeItem.FontSizeScaleFactor;
        public double HeaderFontSize => 17.778 / 64 * dpi * cookbook.TextSizeItem.FontSizeScaleFactor;
        public double SubHeaderFontSize => 10d / 48 * dpi * cookbook.TextSizeItem.FontSizeScaleFactor;
        /// <summary>
        /// Cover and chapter title fonts depend on dpi alone, ignoring both the text size factor
        /// and the paper scale. At 72 dpi the cover title is 90 and the subtitle 33.75.
        /// </summary>
        public double CoverPageTitleFontSize => 80d / 64 * dpi;
        public double CoverPageSubtitleFontSize => 30d / 64 * dpi;
        /// <summary>
        /// Contents headings reuse the recipe fonts. A chapter heading is set smaller when recipes
        /// are listed under it than in a chapters-only list.
        /// </summary>
        public double TableOfContentsHeaderFontSize => HeaderFontSize;
        public double TableOfContentsChapterWithRecipesFontSize => SubHeaderFontSize;
        public double TableOfContentsChapterWithoutRecipesFontSize => HeaderFontSize;
        public double TableOfContentsRecipeFontSize => NormalFontSize;
        public double ChapterTitleFontSize => 40d / 64 * dpi;

        /// <summary>
        /// One star character per rating point: 3 gives three stars and 0 gives an empty string.
        /// </summary>
        public string RatingStars(int rating) => new string('★', rating);

        /// <summary>
        /// True when the photo is centred or large. In both cases the photo sits above the text, so
        /// the title and properties are centred instead of placed beside it.
        /// </summary>
        public bool IsCentredHeader
        {
            get
            {
                return cookbook.PhotoPosition == CookbookPhotoPosition.Centre ||
                    cookbook.PhotoSize == CookbookPhotoSize.Large;
            }
        }

        /// <summary>
        /// Side-by-side layouts put ingredients in a narrow first column and directions in a second
        /// one; any other layout stacks them in one column.
        /// </summary>
        public bool IsTwoColumnLayout
        {
            get
            {
                return cookbook.IngredientsDirectionsLayout == CookbookIngredientsDirectionsLayout.SideBySideIngredientsLeftAligned ||
                    cookbook.IngredientsDirectionsLayout == CookbookIngredientsDirectionsLayout.SideBySideIngredientsRightAligned;
            }
        }

        /// <summary>
        /// Left for either left-aligned layout, right only for the right-aligned side-by-side
        /// layout, and centred for every other layout value.
        /// </summary>
        public CookbookTextAlignment IngredientsTextAlignment
        {
            get
            {
                if (cookbook.IngredientsDirectionsLayout == CookbookIngredientsDirectionsLayout.SideBySideIngredientsLeftAligned ||
                    cookbook.IngredientsDirectionsLayout == CookbookIngredientsDirectionsLayout.TopBottomIngredientsLeftAligned)
                {
                    return CookbookTextAlignment.LeftAligned;
                }
                else if (cookbook.IngredientsDirectionsLayout == CookbookIngredientsDirectionsLayout.SideBySideIngredientsRightAligned)
                {
                    return CookbookTextAlignment.RightAligned;
                }
                return CookbookTextAlignment.Centered;
            }
        }

        /// <summary>
        /// Nutrition is right aligned only in the right-aligned side-by-side layout; every other
        /// layout gives left alignment.
        /// </summary>
        public CookbookTextAlignment NutritionTextAlignment
        {
            get
            {
                if (cookbook.IngredientsDirectionsLayout == CookbookIngredientsDirectionsLayout.SideBySideIngredientsRightAligned)
                {
                    return CookbookTextAlignment.RightAligned;
                }
                return CookbookTextAlignment.LeftAligned;
            }
        }

        /// <summary>
        /// The full printable width when large; otherwise a square side derived from the whole
        /// page's shorter edge.
        /// </summary>
        public double PhotoWidth
        {
            get
            {
                if (cookbook.PhotoSize == CookbookPhotoSize.Large)
                {
                    return printablePageWidth;
                }
                else if (cookbook.PhotoSize == CookbookPhotoSize.Medium)
                {
                    return MediumPhotoSize;
                }
                return SmallPhotoSize;
            }
        }

        /// <summary>
        /// Large photos are wide and short: 60% of the printable width, never taller than the
        /// printable height. At 540 printable dots that is 324. Medium and small photos are square.
        /// </summary>
        public double PhotoHeight
        {
            get
            {
                if (cookbook.PhotoSize == CookbookPhotoSize.Large)
                {
                    return LargePhotoHeight;
                }
                else if (cookbook.PhotoSize == CookbookPhotoSize.Medium)
                {
                    return MediumPhotoSize;
                }
                return SmallPhotoSize;
            }
        }

        public double AdditionalPhotoSize => SmallPhotoSize;

        private double LargePhotoHeight
        {
            get
            {
                return Math.Min(printablePageWidth * 0.6, printablePageHeight);
            }
        }

        /// <summary>
        /// A third of the page's shorter side, margins included. A 612 dot page gives 201.96, which
        /// AddHeader truncates to 201.
        /// </summary>
        private double MediumPhotoSize
        {
            get
            {
                return Math.Min(pageWidth, pageHeight) * 0.33;
            }
        }

        /// <summary>
        /// A fifth of the shorter side, 122.4 for a 612 dot page. It is also the size of every
        /// additional photo.
        /// </summary>
        private double SmallPhotoSize
        {
            get
            {
                return Math.Min(pageWidth, pageHeight) * 0.2;
            }
        }

        /// <summary>
        /// With a cover photo the fill is the background colour as is. Without one it is the
        /// background tinted by 0.93, so it differs from the full-page background drawn in that
        /// same colour.
        /// </summary>
        public PortableColor CoverPageFillPortableColour => cookbook.HasCoverPagePhoto ? cookbook.CoverPageBackgroundPortableColour :
            PortableColor.TintColour(cookbook.CoverPageBackgroundPortableColour, 0.93);

        /// <summary>
        /// Passes "1" as the scale, for recipes that are not scaled.
        /// </summary>
        public CookbookCreator(Cookbook cookbook, ICookbookRenderer cookbookRenderer, int dpi)
            : this(cookbook, "1", cookbookRenderer, dpi)
        {

        }

        /// <summary>
        /// Page size in dots is the orientation-adjusted inches times dpi, truncated. 8.5 by 11
        /// inches at 72 dpi gives 612 by 792.
        /// </summary>
        public CookbookCreator(Cookbook cookbook, string scale, ICookbookRenderer cookbookRenderer, int dpi)
            : this(cookbook, scale, (int)(cookbook.OrientationAdjustedPageWidthInches * dpi), (int)(cookbook.OrientationAdjustedPageHeightInches * dpi), dpi, cookbookRenderer)
        {

        }

        /// <summary>
        /// Order matters here. cookbook must be set before pageSizeScale is read, pageSizeScale
        /// before the margin and PageNumberHeight, and Initialise comes last so the renderer sees
        /// finished geometry.
        /// </summary>
        public CookbookCreator(Cookbook cookbook, string scale, int pageWidth, int pageHeight, int dpi, 
            ICookbookRenderer cookbookRenderer)
        {
            this.cookbook = cookbook;
            this.scale = scale;
            this.pageWidth = pageWidth;
            this.pageHeight = pageHeight;
            this.dpi = dpi;

            pageSizeScale = PageSizeScaleRelativeToLetterPageSize;

            this.cookbookRenderer = cookbookRenderer;
            // Truncated to whole dots. A 0.5 inch margin at 72 dpi on letter paper is 36 dots,
            // leaving 540 by 720 printable.
            pageMargin = (int)(this.cookbook.PageMarginSizeItem.SizeInches * this.dpi * pageSizeScale);
            printablePageWidth = this.pageWidth - pageMargin * 2;
            printablePageHeight = this.pageHeight - pageMargin * 2;
            // With page numbers on, PageNumberHeight (22.5 at 72 dpi on letter) is taken off, so
            // 720 becomes 697 after truncation.
            printableContentPageHeight = (int)(printablePageHeight - (this.cookbook.PageNumbers == CookbookPageNumbers.Included ? PageNumberHeight : 0));
            columnLayout1 = new CookbookColumnLayout();
            columnLayout2 = new CookbookColumnLayout();
            tableOfContentsItems = new List<CookbookTableOfContentsItem>();

            this.cookbookRenderer.Initialise(this);
        }

        /// <summary>
        /// Uses the unadjusted width and height, whose minimum is the same either way round. A4 at
        /// 8.27 inches gives about 0.973.
        /// </summary>
        public double PageSizeScaleRelativeToLetterPageSize => Math.Min(cookbook.PageWidthInches, 
                    cookbook.PageHeightInches) / 8.5;

        /// <summary>
        /// Lets a caller supply entries from an earlier pass, or read them after one, so the
        /// contents page can list page numbers.
        /// </summary>
        public List<CookbookTableOfContentsItem> TableOfContentsItems
        {
            get { return tableOfContentsItems; }
            set { tableOfContentsItems = value; }
        }

        /// <summary>
        /// Opacity for filled cover squares and bands drawn over a photo or background. The filled
        /// circle uses 1 instead.
        /// </summary>
        public double CoverPageFillAlpha = 0.8;

        /// <summary>
        /// Renders with no page limit by passing int.MaxValue.
        /// </summary>
        public void CreateCookbook(System.Threading.CancellationTokenSource cancellationTokenSource, 
            bool populateTableOfContentsItems, Func<bool> additionalCancellationExpression, 
            bool includeCoverPage, bool includeTableOfContents, bool includeRecipes)
        {
            CreateCookbook(cancellationTokenSource, populateTableOfContentsItems, additionalCancellationExpression, 
                includeCoverPage, includeTableOfContents, includeRecipes, int.MaxValue);
        }

        /// <summary>
        /// Numbering restarts at 1 for the first numbered page on each call. Cover and contents
        /// pages are unnumbered and never count towards maxPages.
        /// </summary>
        public void CreateCookbook(System.Threading.CancellationTokenSource cancellationTokenSource, 
            bool populateTableOfContentsItems, Func<bool> additionalCancellationExpression, 
            bool includeCoverPage, bool includeTableOfContents, bool includeRecipes, int maxPages)
        {
            cookbookPageNumber = 0;
            // Both the caller's flag and the cookbook must ask for a cover.
            if (includeCoverPage && cookbook.HasCoverPage)
            {
                AddCoverPage();
            }
            // Any other contents layout value means no contents page is made.
            if (includeTableOfContents &&
                (cookbook.TableOfContentsLayout == CookbookTableOfContentsLayout.ChaptersAndRecipes ||
                cookbook.TableOfContentsLayout == CookbookTableOfContentsLayout.ChaptersOnly))
            {
                AddTableOfContentsPage();
            }
            if (includeRecipes)
            {
                foreach (var cookbookItem in cookbook.CookbookItems)
                {
                    // Checked before each item, so cancellation takes effect between items and
                    // never inside a page.
                    cancellationTokenSource.Token.ThrowIfCancellationRequested();
                    // When the extra condition holds, the source is cancelled but the current item
                    // is still rendered. The throw comes at the next item's check, or not at all
                    // if this was the last item.
                    if (additionalCancellationExpression != null && additionalCancellationExpression())
                    {
                        cancellationTokenSource.Cancel();
                    }

                    if (cookbookItem.ItemType == CookbookItemType.Recipe)
                    {
                        AddRecipePage(cookbookItem, populateTableOfContentsItems);
                    }
                    else if (cookbookItem.ItemType == CookbookItemType.Chapter)
                    {
                        AddChapterPage(cookbookItem, populateTableOfContentsItems);
                    }
                    else if (cookbookItem.ItemType == CookbookItemType.TextPage)
                    {
                        AddTextPagePage(cookbookItem);
                    }
                    // Checked only after a whole item, so the count can pass maxPages. With
                    // maxPages 2 and a recipe whose photos run from page 2 to page 4, rendering
                    // stops with the count at 4. Item types other than the three above add
                    // nothing.
                    if (cookbookPageNumber >= maxPages)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Draws the cover in one of the cookbook's layouts, using whole-page coordinates rather
        /// than the printable area. The page is created and finished even when HasCoverPage is
        /// false, leaving nothing drawn on it.
        /// </summary>
        public void AddCoverPage()
        {
            // Unnumbered, so cookbookPageNumber is unchanged.
            CreatePage(false);
            if (cookbook.HasCoverPage)
            {
                SetCoverPageBackgroundColour(cookbook.CoverPageBackgroundPortableColour);
                // The renderer decides between the full photo and its thumbnail; the value is null
                // when there is no photo. The photo layouts below check HasCoverPagePhoto before
                // drawing it.
                var coverPagePhotoData = cookbook.HasCoverPagePhoto ? (cookbookRenderer.UseFullSizeCoverPagePhoto ? 
                    cookbook.CoverPagePhoto : cookbook.CoverPagePhotoThumbnail) : null;

                // Outside the three photo layouts, a cover photo fills the whole page, cropped,
                // behind the shapes and text drawn next.
                if (cookbook.HasCoverPagePhoto && cookbook.CoverPageLayout != CookbookCoverPageLayout.PhotoTop &&
                    cookbook.CoverPageLayout != CookbookCoverPageLayout.PhotoMiddle &&
                    cookbook.CoverPageLayout != CookbookCoverPageLayout.PhotoBottom)
                {
                    cookbookRenderer.AddPhotoCroppedToDestination(coverPagePhotoData, 0, 0, pageWidth, pageHeight);
                }

                // Title in the top half and subtitle in the bottom quarter, each inset by the
                // medium margin. pageHeight * 3/4 is integer arithmetic, so 792 gives a subtitle
                // top of 594 plus the margin.
                if (cookbook.CoverPageLayout == CookbookCoverPageLayout.Top)
                {
                    AddBoldCenteredText(cookbook.CoverPageTitle, (int)CoverPageTitleFontSize, cookbook.CoverPageTextPortableColour,
                        CoverPageMediumMargin, CoverPageMediumMargin, pageWidth - CoverPageMediumMargin * 2,
                        pageHeight / 2 - CoverPageMediumMargin * 2);
                    AddBoldCenteredText(cookbook.CoverPageSubtitle, (int)CoverPageSubtitleFontSize, cookbook.CoverPageTextPortableColour,
                        CoverPageMediumMargin, pageHeight * 3/4 + CoverPageMediumMargin, pageWidth - CoverPageMediumMargin * 2,
                        pageHeight / 4 - CoverPageMediumMargin * 2);
                }
                else if (cookbook.CoverPageLayout == CookbookCoverPageLayout.Middle)
                {
                    // The title box is the middle half of the page. For 792 dots it starts at (792
                    // − 396) / 2 = 198 and is 396 high.
                    AddBoldCenteredText(cookbook.CoverPageTitle, (int)CoverPageTitleFontSize, cookbook.CoverPageTextPortableColour,
                        CoverPageMediumMargin, (pageHeight - pageHeight / 2) / 2, pageWidth - CoverPageMediumMargin * 2,
                        pageHeight / 2);
                    AddBoldCenteredText(cookbook.CoverPageSubtitle, (int)CoverPageSubtitleFontSize, cookbook.CoverPageTextPortableColour,
                        CoverPageMediumMargin, pageHeight * 3/4 + CoverPageMediumMargin, pageWidth - CoverPageMediumMargin * 2,
                        pageHeight / 4 - CoverPageMediumMargin * 2);
                }
                else if (cookbook.CoverPageLayout == CookbookCoverPageLayout.Bottom)
                {
                    // Title and subtitle share the bottom half, with the title taking three
                    // quarters of it.
                    AddTitleAndSubtitle(0, pageHeight / 2, pageWidth, pageHeight / 2, 0.75, 
                        CoverPageMediumMargin, CoverPageSmallMargin);
                }
                else if (cookbook.CoverPageLayout == CookbookCoverPageLayout.TopOutlineBorder)
                {
                    // The outline is inset by one medium margin and the text by two, keeping the
                    // text inside the frame.
                    DrawCoverPageRectangleBorder(CoverPageMediumMargin, CoverPageMediumMargin, 
                        pageWidth - CoverPageMediumMargin * 2, pageHeight - CoverPageMediumMargin * 2, 
                        cookbook.CoverPageTextPortableColour, CoverPageOutlineWidth);
                    AddBoldCenteredText(cookbook.CoverPageTitle, (int)CoverPageTitleFontSize, cookbook.CoverPageTextPortableColour,
                        CoverPageMediumMargin * 2, CoverPageMediumMargin * 2, pageWidth - CoverPageMediumMargin * 4,
                        pageHeight / 2 - CoverPageMediumMargin * 4);
                    AddBoldCenteredText(cookbook.CoverPageSubtitle, (int)CoverPageSubtitleFontSize, cookbook.CoverPageTextPortableColour,
                        CoverPageMediumMargin * 2, pageHeight * 3/4 + CoverPageMediumMargin * 2, pageWidth - CoverPageMediumMargin * 4,
                        pageHeight / 4 - CoverPageMediumMargin * 4);
                }
                else if (cookbook.CoverPageLayout == CookbookCoverPageLayout.TopFilledBorder)
                {
                    // A wide band of the fill colour runs along the page edges. The text keeps the
                    // same double inset as the outline layout.
                    DrawCoverPageRectangleBorder(0, 0, pageWidth, pageHeight, 
                        CoverPageFillPortableColour, CoverPageOuterFilledBorderWidth);
                    AddBoldCenteredText(cookbook.CoverPageTitle, (int)CoverPageTitleFontSize, cookbook.CoverPageTextPortableColour,
                        CoverPageMediumMargin * 2, CoverPageMediumMargin * 2, pageWidth - CoverPageMediumMargin * 4,
                        pageHeight / 2 - CoverPageMediumMargin * 4);
                    AddBoldCenteredText(cookbook.CoverPageSubtitle, (int)CoverPageSubtitleFontSize, cookbook.CoverPageTextPortableColour,
                        CoverPageMediumMargin * 2, pageHeight * 3/4 + CoverPageMediumMargin * 2, pageWidth - CoverPageMediumMargin * 4,
                        pageHeight / 4 - CoverPageMediumMargin * 4);
                }
                else if (cookbook.CoverPageLayout == CookbookCoverPageLayout.CentreSquareOutline || 
                    cookbook.CoverPageLayout == CookbookCoverPageLayout.CentreSquareFilled)
                {
                    // Centred square half the shorter side. A 612 by 792 page gives size 306 at
                    // (153, 243).
                    int size = Math.Min(pageWidth, pageHeight) / 2;
                    var x = (pageWidth - size) / 2;
                    var y = (pageHeight - size) / 2;
                    if (cookbook.CoverPageLayout == CookbookCoverPageLayout.CentreSquareOutline)
                    {
                        DrawCoverPageRectangleBorder(x, y, size, size, cookbook.CoverPageTextPortableColour, CoverPageOutlineWidth);
                    }
                    else
                    {
                        DrawCoverPageRectangleFilled(x, y, size, size, CoverPageFillPortableColour, CoverPageFillAlpha);
                    }
                    AddTitleAndSubtitle(x, y, size, size, 0.75, CoverPageSmallMargin, CoverPageSmallMargin);
                }
                else if (cookbook.CoverPageLayout == CookbookCoverPageLayout.CentreCircleOutline || 
                    cookbook.CoverPageLayout == CookbookCoverPageLayout.CentreCircleFilled)
                {
                    int size = Math.Min(pageWidth, pageHeight) / 2;
                    var x = (pageWidth - size) / 2;
                    var y = (pageHeight - size) / 2;

                    // Side of the square inscribed in the circle, radius × √2, computed partly in
                    // integers. Radius 153 gives 153 × 153 / 2 = 11704, and √11704 × 2 ≈ 216.4,
                    // truncated to 216 and centred at (198, 288).
                    var textboxSize = (int)(2 * Math.Sqrt((size / 2) * (size / 2) / 2));
                    var textboxX = (pageWidth - textboxSize) / 2;
                    var textboxY = (pageHeight - textboxSize) / 2;
                    if (cookbook.CoverPageLayout == CookbookCoverPageLayout.CentreCircleOutline)
                    {
                        DrawCoverPageEllipseBorder(x, y, size, cookbook.CoverPageTextPortableColour, CoverPageOutlineWidth);
                    }
                    else
                    {
                        // The filled circle is opaque rather than using CoverPageFillAlpha.
                        DrawCoverPageEllipseFilled(x, y, size, CoverPageFillPortableColour, 1);

                    }
                    AddTitleAndSubtitle(textboxX, textboxY, textboxSize, textboxSize, 0.75, 
                        CoverPageSmallMargin, CoverPageSmallMargin);
                }
                else if ((cookbook.CoverPageLayout == CookbookCoverPageLayout.TopRectangleFilled ||
                    cookbook.CoverPageLayout == CookbookCoverPageLayout.MiddleRectangleFilled ||
                    cookbook.CoverPageLayout == CookbookCoverPageLayout.BottomRectangleFilled))
                {
                    // A quarter-height band across the full width. For 792 dots it is 198 high,
                    // with its top at 0, 297 or 594.
                    int rectangleHeight = pageHeight / 4;
                    var rectangleTop = cookbook.CoverPageLayout == CookbookCoverPageLayout.TopRectangleFilled ? 0 :
                        cookbook.CoverPageLayout == CookbookCoverPageLayout.MiddleRectangleFilled ? 
                        (pageHeight - rectangleHeight) / 2 : pageHeight - rectangleHeight;
                    DrawCoverPageRectangleFilled(0, rectangleTop, pageWidth, rectangleHeight, 
                        CoverPageFillPortableColour, CoverPageFillAlpha);
                    AddTitleAndSubtitle(0, rectangleTop, pageWidth, rectangleHeight, 0.66, 
                        CoverPageMediumMargin, CoverPageSmallMargin);
                }
                else if (cookbook.CoverPageLayout == CookbookCoverPageLayout.PhotoTop ||
                    cookbook.CoverPageLayout == CookbookCoverPageLayout.PhotoMiddle ||
                    cookbook.CoverPageLayout == CookbookCoverPageLayout.PhotoBottom)
                {
                    // Side of the square photo: the smaller of half the page height and the page
                    // width, less two medium margins. 612 by 792 at 72 dpi gives 396 − 45 = 351,
                    // centred at x 130.5.
                    double rectangleWidth = Math.Min(pageHeight / 2, pageWidth) - MediumMargin * 2;
                    double rectangleX = (pageWidth - rectangleWidth) / 2d;
                    // PhotoTop centres the square in the top half and then moves it down a margin
                    // (y 45). PhotoMiddle centres it on the page (y 220.5). PhotoBottom centres it
                    // in the bottom half and then moves it up a margin (y 396).
                    double rectangleY = cookbook.CoverPageLayout == CookbookCoverPageLayout.PhotoTop ?
                        (pageHeight / 2 - rectangleWidth) / 2d + MediumMargin :
                        cookbook.CoverPageLayout == CookbookCoverPageLayout.PhotoMiddle ?
                        (pageHeight - rectangleWidth) / 2d :
                        pageHeight / 2 + (pageHeight / 2 - rectangleWidth) / 2d - MediumMargin;
                    if (cookbook.HasCoverPagePhoto)
                    {
                        cookbookRenderer.AddPhotoCroppedToDestination(coverPagePhotoData, rectangleX, rectangleY,
                            rectangleWidth, rectangleWidth);
                        // The frame surrounds the photo and is one outline width larger on every
                        // side.
                        DrawCoverPageRectangleBorder(rectangleX - CoverPageOutlineWidth, rectangleY - CoverPageOutlineWidth,
                            rectangleWidth + CoverPageOutlineWidth * 2, rectangleWidth + CoverPageOutlineWidth * 2, cookbook.CoverPageTextPortableColour, CoverPageOutlineWidth);
                    }
                    // Text positions come from the square's position whether or not a photo was
                    // drawn. PhotoBottom puts the text above the square: height 792 − 396 = 396.
                    if (cookbook.CoverPageLayout == CookbookCoverPageLayout.PhotoBottom)
                    {
                        AddTitleAndSubtitle(0, 0, pageWidth, pageHeight - rectangleY, 0.75, 
                            CoverPageMediumMargin, CoverPageSmallMargin);
                    }
                    else if (cookbook.CoverPageLayout == CookbookCoverPageLayout.PhotoMiddle)
                    {
                        AddBoldCenteredText(cookbook.CoverPageTitle, (int)CoverPageTitleFontSize, cookbook.CoverPageTextPortableColour,
                            CoverPageMediumMargin, CoverPageMediumMargin, pageWidth - CoverPageMediumMargin * 2,
                            pageHeight / 4 - CoverPageMediumMargin * 2);
                        AddBoldCenteredText(cookbook.CoverPageSubtitle, (int)CoverPageSubtitleFontSize, cookbook.CoverPageTextPortableColour,
                            CoverPageMediumMargin, pageHeight * 3 / 4 + CoverPageMediumMargin, pageWidth - CoverPageMediumMargin * 2,
                            pageHeight / 4 - CoverPageMediumMargin * 2);
                    }
                    else if (cookbook.CoverPageLayout == CookbookCoverPageLayout.PhotoTop)
                    {
                        // PhotoTop puts the text in everything below the square, from 45 + 351 =
                        // 396 to the page bottom.
                        AddTitleAndSubtitle(0, rectangleY + rectangleWidth, pageWidth, pageHeight - rectangleY - rectangleWidth, 0.75,
                            CoverPageMediumMargin, CoverPageSmallMargin);
                    }
                }
            }
            cookbookRenderer.FinishPage();
        }

        /// <summary>
        /// Splits a box between title and subtitle by titleRatio, leaving verticalMargin above,
        /// below and between them. With a 306 box, ratio 0.75 and margin 11.25, the title gets
        /// 212.625 from 11.25 down and the subtitle 59.625 from 235.125. With only one string set
        /// it gets the whole inset box; with neither set, the subtitle branch runs.
        /// </summary>
        private void AddTitleAndSubtitle(double x, double y, double width, double height, double titleRatio,
            double horizontalMargin, double verticalMargin)
        {
            if (!string.IsNullOrEmpty(cookbook.CoverPageTitle) && !string.IsNullOrEmpty(cookbook.CoverPageSubtitle))
            {
                AddBoldCenteredText(cookbook.CoverPageTitle, (int)CoverPageTitleFontSize, cookbook.CoverPageTextPortableColour,
                    x + horizontalMargin, y + verticalMargin, width - horizontalMargin * 2,
                    height * titleRatio - verticalMargin * 1.5);
                AddBoldCenteredText(cookbook.CoverPageSubtitle, (int)CoverPageSubtitleFontSize, cookbook.CoverPageTextPortableColour,
                    x + horizontalMargin, y + height * titleRatio + verticalMargin / 2, width - horizontalMargin * 2,
                    height * (1 - titleRatio) - verticalMargin * 1.5);
            }
            else if (!string.IsNullOrEmpty(cookbook.CoverPageTitle))
            {
                AddBoldCenteredText(cookbook.CoverPageTitle, (int)CoverPageTitleFontSize, cookbook.CoverPageTextPortableColour,
                    x + horizontalMargin, y + verticalMargin, width - horizontalMargin * 2,
                    height - verticalMargin * 2);
            }
            else
            {
                AddBoldCenteredText(cookbook.CoverPageSubtitle, (int)CoverPageSubtitleFontSize, cookbook.CoverPageTextPortableColour,
                    x + horizontalMargin, y + verticalMargin, width - horizontalMargin * 2,
                    height - verticalMargin * 2);
            }
        }

        /// <summary>
        /// Starts a renderer page and sends both columns back to the top. Only numbered pages
        /// advance cookbookPageNumber, and the increment comes before AddPageNumber so the printed
        /// number is this page's.
        /// </summary>
        public void CreatePage(bool includePageNumber)
        {
            cookbookRenderer.CreatePage(includePageNumber);

            if (includePageNumber)
            {
                cookbookPageNumber++;
                if (cookbook.PageNumbers == CookbookPageNumbers.Included)
                {
                    AddPageNumber();
                }
            }

            // Without this reset, text on the new page would start where the previous page ended.
            columnLayout1.yPos = 0;
            columnLayout1.needsNewPage = false;
            columnLayout2.yPos = 0;
            columnLayout2.needsNewPage = false;
        }

        /// <summary>
        /// Lists chapters, and recipes when the layout asks, from tableOfContentsItems as they
        /// stood before this call. Each row sets the title in column 1 and, if page numbers are on,
        /// the number right aligned in column 2 inside the reserved strip. Printing and equalising
        /// after every row keeps title and number level and starts the next row below the taller of
        /// the two.
        /// </summary>
        private void AddTableOfContentsPage()
        {
            CreatePage(false);
            AddTextColumn(1, AppResources.Cookbook_Contents, (int)TableOfContentsHeaderFontSize, true, cookbook.SecondaryTextPortableColour,
                0, 0, 0, printablePageWidth, CookbookTextAlignment.Centered);
            cookbookRenderer.PrintText(false);
            EqualiseColumnHeights();

            var chapterFontSize = cookbook.TableOfContentsLayout == CookbookTableOfContentsLayout.ChaptersAndRecipes ?
                TableOfContentsChapterWithRecipesFontSize : TableOfContentsChapterWithoutRecipesFontSize;
            bool firstItem = true;
            foreach (var item in tableOfContentsItems)
            {
                // Only the first row gets an extra medium margin below the heading.
                var topMargin = firstItem ? MediumMargin : 0;
                if (item.IsChapter)
                {
                    // The title width leaves TableOfContentPageNumberColumnWidth free: 540 − 52.5
                    // = 487.5 at 72 dpi on letter.
                    AddTextColumn(1, item.Title, (int)chapterFontSize, true, cookbook.SecondaryTextPortableColour, 
                        0, topMargin + SmallMargin, 0, printablePageWidth - TableOfContentPageNumberColumnWidth,
                        CookbookTextAlignment.LeftAligned);
                    if (cookbook.PageNumbers == CookbookPageNumbers.Included)
                    {
                        AddTextColumn(2, item.PageNumber.ToString(), (int)chapterFontSize, true,
                            cookbook.SecondaryTextPortableColour, printablePageWidth - TableOfContentPageNumberColumnWidth,
                            topMargin + SmallMargin, 0, TableOfContentPageNumberColumnWidth, CookbookTextAlignment.RightAligned);
                    }
                }
                else if (cookbook.TableOfContentsLayout == CookbookTableOfContentsLayout.ChaptersAndRecipes)
                {
                    // Recipe rows are added only in the chapters-and-recipes layout, in plain body
                    // colour, with the smaller recipe line spacing above them.
                    AddTextColumn(1, item.Title, (int)TableOfContentsRecipeFontSize, false, cookbook.TextPortableColour,
                        0, topMargin + TableOfContentsRecipeLineSpacing, 0, printablePageWidth - TableOfContentPageNumberColumnWidth,
                        CookbookTextAlignment.LeftAligned);
                    if (cookbook.PageNumbers == CookbookPageNumbers.Included)
                    {
                        AddTextColumn(2, item.PageNumber.ToString(), (int)TableOfContentsRecipeFontSize, false, cookbook.TextPortableColour,
                            printablePageWidth - TableOfContentPageNumberColumnWidth,
                            topMargin + TableOfContentsRecipeLineSpacing, 0, TableOfContentPageNumberColumnWidth, CookbookTextAlignment.RightAligned);
                    }
                }
                cookbookRenderer.PrintText(false);
                EqualiseColumnHeights();

                firstItem = false;
            }
            cookbookRenderer.PrintText(false);
            cookbookRenderer.FinishPage();
        }

        /// <summary>
        /// Gives a chapter its own numbered page with its title centred in the top half of the
        /// printable area. The contents entry takes the page number CreatePage has just assigned.
        /// </summary>
        private void AddChapterPage(CookbookItem cookbookItem, bool populateTableOfContentsItems)
        {
            CreatePage(true);
            if (populateTableOfContentsItems)
            {
                tableOfContentsItems.Add(new CookbookTableOfContentsItem { IsChapter = true, Title = cookbookItem.Title,
                    PageNumber = cookbookPageNumber });
            }

            // AddBoldCenteredText takes page coordinates, so pageMargin is added here, whereas
            // text columns are given x from 0 across printablePageWidth.
            AddBoldCenteredText(cookbookItem.Title, (int)ChapterTitleFontSize, cookbook.SecondaryTextPortableColour, pageMargin, pageMargin,
                printablePageWidth, printablePageHeight / 2);
            cookbookRenderer.FinishPage();
        }

        /// <summary>
        /// The item's Title is the whole body of a text page, set as normal left-aligned text
        /// across the printable width. Text pages add no contents entry.
        /// </summary>
        private void AddTextPagePage(CookbookItem cookbookItem)
        {
            CreatePage(true);
            AddTextColumn(1, cookbookItem.Title, (int)NormalFontSize, false, cookbook.TextPortableColour, 0, 
                0, 0, printablePageWidth, CookbookTextAlignment.LeftAligned);
            cookbookRenderer.PrintText(true);
            cookbookRenderer.FinishPage();
        }

        /// <summary>
        /// Looks the recipe up by id through a new RecipeRepository. A missing recipe is skipped
        /// without creating a page or using a page number.
        /// </summary>
        private void AddRecipePage(CookbookItem cookbookItem, bool populateTableOfContentsItems)
        {
            var recipeRepository = new RecipeRepository();
            var recipe = recipeRepository.GetById(cookbookItem.RecipeId);
            if (recipe == null)
            {
                return;
            }

            AddRecipePage(recipe, populateTableOfContentsItems);
        }

        /// <summary>
        /// Builds one recipe's pages: header, body, then additional photos. The columns are
        /// equalised after each text block, so the body starts below both the header and any side
        /// photo.
        /// </summary>
        public void AddRecipePage(Recipe recipe, bool populateTableOfContentsItems)
        {
            CreatePage(true);
            if (populateTableOfContentsItems)
            {
                tableOfContentsItems.Add(new CookbookTableOfContentsItem { IsChapter = false, Title = recipe.Title,
                    PageNumber = cookbookPageNumber });
            }

            AddHeader(recipe);
            EqualiseColumnHeights();

            AddIngredientsDirectionsNotesAndNutrition(recipe);
            EqualiseColumnHeights();

            AddAdditionalPhotos(recipe);

            cookbookRenderer.FinishPage();
        }

        /// <summary>
        /// Places the main photo, then the title and recipe properties. Small and medium photos sit
        /// left, centre or right; large ones span the width above the text. indentPhotoWidth and
        /// availableTextWidth hold the room left beside a side photo, and buffer records the
        /// photo's bottom so column 1 can be moved past it afterwards.
        /// </summary>
        private void AddHeader(Recipe recipe)
        {
            double indentPhotoWidth = 0;
            double availableTextWidth = printablePageWidth;
            double buffer = 0;
            // Used to tell whether printing the header moved to another page, in which case the
            // photo's bottom no longer applies.
            var originalPage = cookbookPageNumber;

            //Add photo 
            if (recipe.HasPhoto && cookbook.IncludeMainPhoto)
            {
                double x = 0;
                double y = 0;
                // Truncated to whole dots, so a medium photo of 201.96 becomes 201.
                double photoWidth = (int)PhotoWidth;
                double photoHeight = (int)PhotoHeight;
                if (cookbook.PhotoSize == CookbookPhotoSize.Small || cookbook.PhotoSize == CookbookPhotoSize.Medium)
                {
                    // Left: the text is pushed right by the photo plus a medium margin and
                    // narrowed to match. A 122 dot small photo on 540 printable dots leaves text
                    // starting at 144.5, 395.5 wide.
                    if (cookbook.PhotoPosition == CookbookPhotoPosition.Left)
                    {
                        x = 0;
                        y = columnLayout1.yPos;
                        indentPhotoWidth += photoWidth + MediumMargin;
                        availableTextWidth -= photoWidth + MediumMargin;
                    }
                    else if (cookbook.PhotoPosition == CookbookPhotoPosition.Centre)
                    {
                        // Centre: the photo is centred above the text and column 1 starts below
                        // it, so the text keeps the full width.
                        x = (printablePageWidth - photoWidth) / 2;
                        y = 0;
                        indentPhotoWidth = 0;
                        columnLayout1.yPos += photoHeight + MediumMargin;
                    }
                    else
                    {
                        // Right: the photo sits at the right edge, and the text keeps x 0 but is
                        // narrowed.
                        x = printablePageWidth - photoWidth;
                        y = columnLayout1.yPos;
                        indentPhotoWidth = 0;
                        availableTextWidth -= photoWidth + MediumMargin;
                    }
                    // Photo calls take page coordinates, so pageMargin is added here, while the
                    // text columns beside the photo are given x from 0.
                    cookbookRenderer.AddPhotoCroppedToSquare(recipe.Photo, pageMargin + x, pageMargin + y,
                        photoWidth, photoHeight);
                }
                else
                {
                    // Large: the photo is cropped to its wide destination rather than to a square,
                    // and the text starts below it.
                    x = 0;
                    y = 0;
                    indentPhotoWidth = 0;
                    columnLayout1.yPos += photoHeight + MediumMargin;
                    cookbookRenderer.AddPhotoCroppedToDestination(recipe.Photo, pageMargin + x, pageMargin + y,
                        photoWidth, photoHeight);
                }
                // For left and right photos y is column 1's position, which is 0 on a fresh page,
                // so buffer is just the photo height.
                buffer = y + photoHeight;
            }

            // A centred header goes with photos placed above the text; side photos leave the
            // header left aligned beside them.
            CookbookTextAlignment alignment = IsCentredHeader ? CookbookTextAlignment.Centered : CookbookTextAlignment.LeftAligned;
            AddTextColumn(1, recipe.Title, (int)HeaderFontSize, true, cookbook.SecondaryTextPortableColour,
                indentPhotoWidth, 0, 0, availableTextWidth, 
                alignment);
            cookbookRenderer.PrintText(true);
            // Gap between the title and the property lines.
            columnLayout1.yPos += MediumMargin;

            // On this path indentPhotoWidth is always 0, because centre and large photos never
            // indent, so these lines use the full printable width.
            if (IsCentredHeader)
            {
                //Add centred header
                bool propertiesAdded = false;
                // Uses |= rather than || so every line is still added. propertiesAdded only
                // decides whether a medium gap separates these lines from the times line below.
                propertiesAdded |= AddTextColumn(1, CookbookFormatting.RecipeCoursesCategoriesAndCollectionsList(cookbook, recipe),
                    (int)NormalFontSize, false, indentPhotoWidth, 0, 0, printablePageWidth - indentPhotoWidth, CookbookTextAlignment.Centered,
                    cookbook.IncludeCourses || cookbook.IncludeCategories || cookbook.IncludeCollections);
                propertiesAdded |= AddTextColumn(1, RecipeFormat.GetPrintFormattedSource(recipe.Source), (int)NormalFontSize,
                    false, indentPhotoWidth, 0, 0, printablePageWidth - indentPhotoWidth, CookbookTextAlignment.Centered,
                    cookbook.IncludeSource);
                propertiesAdded |= AddTextColumn(1, RatingStars(recipe.Rating), (int)NormalFontSize,
                    false, indentPhotoWidth, 0, 0, printablePageWidth - indentPhotoWidth, CookbookTextAlignment.Centered,
                    cookbook.IncludeRating && recipe.Rating > 0);

                // Serving size, preparation time and cooking time share one line, shown when any
                // of them is present and scaled by the creator's scale.
                AddTextColumn(1, new List<AttributedString> { CookbookFormatting.ServingSizePrepTimeAndCookTime(cookbook, recipe, scale) },
                    (int)NormalFontSize, cookbook.TextPortableColour, cookbook.SecondaryTextPortableColour, false, 
                    indentPhotoWidth, (propertiesAdded ? MediumMargin : 0), 0,
                    printablePageWidth - indentPhotoWidth, CookbookTextAlignment.Centered,
                    !string.IsNullOrEmpty(recipe.ServingSize) || recipe.PreparationTime > 0 || 
                    recipe.CookingTime > 0);
            }
            else
            {
                //Add full-width header
                AddLabelledValueToTextColumnIfHasValue(1, AppResources.Recipe_Courses, recipe.CoursesList,
                    indentPhotoWidth, 0, availableTextWidth, cookbook.IncludeCourses);
                // Each line appears only when its setting is on and its value is not empty. It is
                // printed as "Label: value" in the space beside any side photo.
                AddLabelledValueToTextColumnIfHasValue(1, AppResources.Recipe_Categories, recipe.CategoriesList,
                    indentPhotoWidth, 0, availableTextWidth, cookbook.IncludeCategories);
                AddLabelledValueToTextColumnIfHasValue(1, AppResources.Recipe_Collections, recipe.CollectionsList,
                    indentPhotoWidth, 0, availableTextWidth, cookbook.IncludeCollections);
                AddLabelledValueToTextColumnIfHasValue(1, AppResources.Recipe_Source,
                    RecipeFormat.GetPrintFormattedSource(recipe.Source),
                    indentPhotoWidth, 0, availableTextWidth, cookbook.IncludeSource);
                // Serving size is always eligible, is scaled by the creator's scale, and is
                // skipped only when empty.
                AddLabelledValueToTextColumnIfHasValue(1, AppResources.Recipe_Serving_size, recipe.ScaledServingSize(scale),
                    indentPhotoWidth, 0, availableTextWidth, true);
                // Times are shown only when above zero.
                AddLabelledValueToTextColumnIfHasValue(1, AppResources.Recipe_Preparation_time, 
                    GarnoLio.Core.Common.Formatting.FormatTime(recipe.PreparationTime),
                    indentPhotoWidth, 0, availableTextWidth, recipe.PreparationTime > 0);
                AddLabelledValueToTextColumnIfHasValue(1, AppResources.Recipe_Cooking_time, 
                    GarnoLio.Core.Common.Formatting.FormatTime(recipe.CookingTime),
                    indentPhotoWidth, 0, availableTextWidth, recipe.CookingTime > 0);
                AddLabelledValueToTextColumnIfHasValue(1, AppResources.Recipe_Rating, RatingStars(recipe.Rating),
                    indentPhotoWidth, 0, availableTextWidth, cookbook.IncludeRating && recipe.Rating > 0);
            }
            cookbookRenderer.PrintText(true);

            //Set the height of column one after the headers to avoid overlapping the photo
            if (cookbookPageNumber == originalPage)
            {
                columnLayout1.yPos = Math.Max(columnLayout1.yPos, buffer);
            }
        }

        /// <summary>
        /// Lays out the recipe body. Side-by-side layouts put ingredients and nutrition in column 1
        /// at a third of the printable width and send directions and notes to column 2. Otherwise
        /// everything stacks in column 1 at full width, ingredients first. All blocks are queued
        /// before the single PrintText at the end.
        /// </summary>
        private void AddIngredientsDirectionsNotesAndNutrition(Recipe recipe)
        {
            int leftColumnX = 0;
            // Integer thirds: 540 printable dots give an ingredients column 180 wide and a
            // directions column at x 202.5, 337.5 wide.
            int narrowColumnWidth = printablePageWidth / 3;
            double secondColumnX = printablePageWidth / 3 + MediumMargin;
            double secondColumnWidth = printablePageWidth - printablePageWidth / 3 - MediumMargin;
            int ingredientsWidth = IsTwoColumnLayout ? narrowColumnWidth : printablePageWidth;
            int directionsColumn = IsTwoColumnLayout ? 2 : 1;
            double directionsX = IsTwoColumnLayout ? secondColumnX : leftColumnX;
            double directionsWidth = IsTwoColumnLayout ? secondColumnWidth : printablePageWidth;

            AddTextColumn(1, AppResources.Recipe_Ingredients, (int)SubHeaderFontSize, true, cookbook.SecondaryTextPortableColour,
                0, MediumMargin, 0, ingredientsWidth, IngredientsTextAlignment);
            // Ingredients are scaled by the creator's scale and drawn bold when the cookbook asks
            // for bold ingredients.
            AddTextColumn(1, Ingredients(recipe, scale), (int)NormalFontSize, cookbook.TextPortableColour, cookbook.TextPortableColour,
                cookbook.IngredientsFontWeight == CookbookIngredientsFontWeight.Bold, 0, SmallMargin, IngredientLineSpacing,
                ingredientsWidth, IngredientsTextAlignment, true);

            AddTextColumn(directionsColumn, AppResources.Recipe_Directions, (int)SubHeaderFontSize, true, cookbook.SecondaryTextPortableColour,
                directionsX, MediumMargin, 0, directionsWidth, CookbookTextAlignment.LeftAligned);
            AddTextColumn(directionsColumn, Directions(recipe), (int)NormalFontSize, cookbook.TextPortableColour, cookbook.TextPortableColour,
                false, directionsX, SmallMargin, IngredientLineSpacing, directionsWidth, CookbookTextAlignment.LeftAligned, true);

            if (cookbook.IncludeNotes && !string.IsNullOrEmpty(recipe.Notes))
            {
                AddTextColumn(directionsColumn, AppResources.Recipe_Notes, (int)SubHeaderFontSize, true, cookbook.SecondaryTextPortableColour,
                    directionsX, MediumMargin, 0, directionsWidth, CookbookTextAlignment.LeftAligned);
                AddTextColumn(directionsColumn, Notes(recipe), (int)NormalFontSize, cookbook.TextPortableColour, cookbook.TextPortableColour,
                    false, directionsX, SmallMargin, IngredientLineSpacing, directionsWidth, CookbookTextAlignment.LeftAligned, true);
            }

            // Nutrition stays in column 1 under the ingredients, at the same width, aligned by
            // NutritionTextAlignment.
            if (cookbook.IncludeNutrition && recipe.HasNutrition)
            {
                AddTextColumn(1, AppResources.Recipe_Nutrition, (int)SubHeaderFontSize, true, cookbook.SecondaryTextPortableColour,
                    0, MediumMargin, 0, ingredientsWidth, NutritionTextAlignment);
                AddTextColumn(1, AppResources.Recipe_Amount_per_serving, (int)NormalFontSize, false, cookbook.TextPortableColour,
                    0, SmallMargin, 0, ingredientsWidth, NutritionTextAlignment);
                if (!string.IsNullOrEmpty(recipe.NutServingSize))
                {
                    AddTextColumn(1, NutritionFormat.Instance.ServingSizeWithLabel(recipe.NutServingSize), (int)NormalFontSize, false,
                        cookbook.TextPortableColour, 0, 0, 0, ingredientsWidth, NutritionTextAlignment);
                }
                // Each nutrient line appears only when its value is set; a value of zero is still
                // shown.
                AddTextColumnIfHasValue(1, recipe.NutCalories, NutritionFormat.Instance.CaloriesFormattedValueWithLabelAndUnit(recipe.NutCalories),
                    (int)NormalFontSize, false, 0, 0, ingredientsWidth, NutritionTextAlignment);
                AddTextColumnIfHasValue(1, recipe.NutTotalFat, NutritionFormat.Instance.TotalFatFormattedValueWithLabelAndUnit(recipe.NutTotalFat),
                    (int)NormalFontSize, false, 0, 0, ingredientsWidth, NutritionTextAlignment);
                AddTextColumnIfHasValue(1, recipe.NutSaturatedFat, NutritionFormat.Instance.SaturatedFatFormattedValueWithLabelAndUnit(recipe.NutSaturatedFat),
                    (int)NormalFontSize, false, 0, 0, ingredientsWidth, NutritionTextAlignment);
                AddTextColumnIfHasValue(1, recipe.NutCholesterol, NutritionFormat.Instance.CholesterolFormattedValueWithLabelAndUnit(recipe.NutCholesterol),
                    (int)NormalFontSize, false, 0, 0, ingredientsWidth, NutritionTextAlignment);
                AddTextColumnIfHasValue(1, recipe.NutSodium, NutritionFormat.Instance.SodiumFormattedValueWithLabelAndUnit(recipe.NutSodium),
                    (int)NormalFontSize, false, 0, 0, ingredientsWidth, NutritionTextAlignment);
                AddTextColumnIfHasValue(1, recipe.NutTotalCarbohydrate, NutritionFormat.Instance.TotalCarbohydrateFormattedValueWithLabelAndUnit(recipe.NutTotalCarbohydrate),
                    (int)NormalFontSize, false, 0, 0, ingredientsWidth, NutritionTextAlignment);
                AddTextColumnIfHasValue(1, recipe.NutDietaryFiber, NutritionFormat.Instance.DietaryFiberFormattedValueWithLabelAndUnit(recipe.NutDietaryFiber),
                    (int)NormalFontSize, false, 0, 0, ingredientsWidth, NutritionTextAlignment);
                AddTextColumnIfHasValue(1, recipe.NutSugars, NutritionFormat.Instance.SugarsFormattedValueWithLabelAndUnit(recipe.NutSugars),
                    (int)NormalFontSize, false, 0, 0, ingredientsWidth, NutritionTextAlignment);
                AddTextColumnIfHasValue(1, recipe.NutProtein, NutritionFormat.Instance.ProteinFormattedValueWithLabelAndUnit(recipe.NutProtein),
                    (int)NormalFontSize, false, 0, 0, ingredientsWidth, NutritionTextAlignment);
            }

            cookbookRenderer.PrintText(true);
        }

        /// <summary>
        /// Lays additional photos out in rows of equal squares below the body, starting a numbered
        /// page when a row would pass printableContentPageHeight. The loop starts at index 1, so
        /// Photos[0] is never drawn here and a recipe needs at least two photos for this section to
        /// appear.
        /// </summary>
        private void AddAdditionalPhotos(Recipe recipe)
        {
            if (cookbook.IncludeAdditionalPhotos && recipe.Photos.Count > 1)
            {
                AddTextColumn(1, AppResources.Recipe_Photos, (int)SubHeaderFontSize, true, cookbook.SecondaryTextPortableColour,
                    0, MediumMargin, 0, (int)printablePageWidth,
                    CookbookTextAlignment.LeftAligned);
                cookbookRenderer.PrintText(true);
                columnLayout1.yPos += MediumMargin;

                double x = 0;
                var additionalPhotoSize = (int)AdditionalPhotoSize;
                for (int i = 1; i < recipe.Photos.Count; i++)
                {
                    // Wraps when the next square would cross the right edge. With 122 dot squares
                    // and 144.5 dot steps on 540 printable dots, x runs 0, 144.5, 289, and the
                    // fourth photo, which would end at 555.5, starts the next row.
                    if (x + additionalPhotoSize > printablePageWidth)
                    {
                        x = 0;
                        columnLayout1.yPos += additionalPhotoSize + MediumMargin;
                    }
                    // A new page resets both column positions to 0, while x keeps its value.
                    if (columnLayout1.yPos + additionalPhotoSize > printableContentPageHeight)
                    {
                        CreatePage(true);
                    }
                    cookbookRenderer.AddPhotoScaledToFit(recipe.Photos[i], pageMargin + x, pageMargin + columnLayout1.yPos, additionalPhotoSize, additionalPhotoSize);
                    x += additionalPhotoSize + MediumMargin;
                }
                // yPos marks the top of the last row, so the square height is added to reach its
                // bottom.
                columnLayout1.yPos += additionalPhotoSize;
            }
        }

        /// <summary>
        /// Adds the text only when the nullable value is set, in the body colour. The text is built
        /// by the caller before this check.
        /// </summary>
        public void AddTextColumnIfHasValue(int column, double? value, string text, double fontSize, bool isBold, double x,
            double y, double width, CookbookTextAlignment alignment)
        {
            if (value.HasValue)
            {
                AddTextColumn(column, text, fontSize, isBold, cookbook.TextPortableColour, x, y, 0, width, alignment);
            }
        }

        /// <summary>
        /// Builds one line with a bold "Label: " followed by the value in plain text. The renderer
        /// gets the body colour for plain runs and the secondary colour for bold ones.
        /// </summary>
        public void AddLabelledValueToTextColumnIfHasValue(int column, string label, string value, double x,
            double y, double width, bool includeProperty)
        {
            if (includeProperty && !string.IsNullOrEmpty(value))
            {
                var boldLabel = new AttributedString();
                boldLabel.AppendBold(label + ": ");
                boldLabel.AppendPlainText(value);
                AddTextColumn(column, new List<AttributedString> { boldLabel }, (int)NormalFontSize, cookbook.TextPortableColour,
                    cookbook.SecondaryTextPortableColour, false, x, y, 0, width, CookbookTextAlignment.LeftAligned, 
                    true);
            }

        }

        /// <summary>
        /// Short-circuits to false without calling the renderer when includeProperty is false.
        /// Otherwise it returns true only if the text was not empty.
        /// </summary>
        public bool AddTextColumn(int column, string text, double fontSize, bool isBold, double x, double y,
            double lineSpacing, double width, CookbookTextAlignment cookbookTextAlignment, bool includeProperty)
        {
            return includeProperty && AddTextColumn(column, text, fontSize, isBold, cookbook.TextPortableColour,
                x, y, lineSpacing, width, cookbookTextAlignment);
        }


        /// <summary>
        /// Null or empty text adds nothing and returns false. Otherwise the string becomes a single
        /// attributed string whose plain and bold runs share textColour.
        /// </summary>
        public bool AddTextColumn(int column, string text, double fontSize, bool isBold,
            PortableColor textColour, double x, double y, double lineSpacing, double width,
            CookbookTextAlignment cookbookTextAlignment)
        {
            if (!string.IsNullOrEmpty(text))
            {
                var item = new AttributedString(text);
                cookbookRenderer.AddTextColumn(column, new List<AttributedString> { item }, fontSize,
                    textColour, textColour, isBold,
                    x, y, 0, width, cookbookTextAlignment);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Passes prebuilt attributed lines to the renderer when includeProperty is true, with
        /// separate plain and bold colours and the given line spacing. Empty lists are not filtered
        /// here.
        /// </summary>
        public void AddTextColumn(int column, List<AttributedString> attributedStringText, double fontSize, PortableColor textColour,
            PortableColor boldTextColour, bool isAllBold, double x, double y, double lineSpacing, double width,
            CookbookTextAlignment cookbookTextAlignment, bool includeProperty)
        {
            if (includeProperty)
            {
                cookbookRenderer.AddTextColumn(column, attributedStringText, fontSize,
                    textColour, boldTextColour, isAllBold,
                    x, y, lineSpacing, width, cookbookTextAlignment);
            }
        }

        /// <summary>
        /// Moves both columns to the larger yPos, further down the page, so the next block clears
        /// both; 300 and 450 both become 450.
        /// </summary>
        private void EqualiseColumnHeights()
        {
            columnLayout1.yPos = Math.Max(columnLayout1.yPos, columnLayout2.yPos);
            columnLayout2.yPos = Math.Max(columnLayout1.yPos, columnLayout2.yPos);
        }
        private void AddBoldCenteredText(string text, double textSize, PortableColor portableColor, double x, double y, double width, double height)
        {
            cookbookRenderer.AddBoldCenteredText(text, textSize, portableColor, x, y, width, height);
        }

        /// <summary>
        /// Page number in the bottom-right corner of the printable area, at body text size.
        /// </summary>
        private void AddPageNumber()
        {
            cookbookRenderer.AddBottomRightAlignedText(cookbookPageNumber.ToString(), 
                (int)NormalFontSize, cookbook.TextPortableColour, pageMargin, 
                pageMargin, printablePageWidth, printablePageHeight);
        }

        /// <summary>
        /// Opaque fill of the whole page, drawn first so the rest of the cover goes on top.
        /// </summary>
        private void SetCoverPageBackgroundColour(PortableColor portableColor)
        {
            DrawCoverPageRectangleFilled(0, 0, pageWidth, pageHeight, portableColor, 1);
        }

        /// <summary>
        /// This and the drawing helpers below only reorder their arguments into the renderer's
        /// colour-first form.
        /// </summary>
        private void DrawCoverPageRectangleBorder(double x, double y, double width, double height, 
            PortableColor portableColour, double borderWidth)
        {
            cookbookRenderer.DrawRectangleBorder(portableColour, x, y, width, height, borderWidth);
        }

        private void DrawCoverPageRectangleFilled(double x, double y, double width, double height, 
            PortableColor portableColour, double alpha)
        {
            cookbookRenderer.DrawRectangleFilled(portableColour, x, y, width, height, alpha);
        }

        private void DrawCoverPageEllipseBorder(double x, double y, double diameter, PortableColor portableColour,
            double borderWidth)
        {
            cookbookRenderer.DrawEllipseBorder(portableColour, x, y, diameter, borderWidth);
        }

        private void DrawCoverPageEllipseFilled(double x, double y, double diameter, PortableColor portableColour,
            double alpha)
        {
            cookbookRenderer.DrawEllipseFilled(portableColour, x, y, diameter, alpha);
        }

        /// <summary>
        /// Recipe scale set by the constructor, "1" when unscaled. It is used for ingredients and
        /// serving sizes.
        /// </summary>
        private string scale = "1";
        /// <summary>
        /// Each section is returned as new lists of lines with trailing blank lines dropped.
        /// </summary>
        public List<AttributedString> Ingredients(Recipe recipe, string scale) => recipe.ScaledIngredientsAsLines(scale).RemoveTrailingBlankLines().ToList();
        public List<AttributedString> Directions(Recipe recipe) => recipe.DirectionsAsLines.RemoveTrailingBlankLines().ToList();
        public List<AttributedString> Notes(Recipe recipe) => recipe.NotesAsLines.RemoveTrailingBlankLines().ToList();
    }
}
