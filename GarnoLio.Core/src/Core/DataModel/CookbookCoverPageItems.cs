/*
 * Provides fixed, ordered catalogues of cover-page layout and photo choices for a cookbook, each
 * wrapped in a small item object, plus two pair types that attach a chosen item to a specific
 * Cookbook. The static AllItems lists are built once, when each class is first used. They are
 * shared, mutable lists, so any code that adds or removes entries changes the choices seen
 * everywhere.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using SQLite;

namespace GarnoLio.Core.DataModel
{
    /// <summary>
    /// Wraps one CookbookCoverPageLayout value so that layouts can be listed and handled as
    /// objects.
    /// </summary>
    public class CookbookCoverPageLayoutItem
    {
        public CookbookCoverPageLayout Value { get; set; }

        /// <summary>
        /// Holds fifteen entries, one for each layout value named here, and callers enumerate them
        /// in this order.
        /// </summary>
        public static List<CookbookCoverPageLayoutItem> AllItems = new List<CookbookCoverPageLayoutItem>
        {
            new CookbookCoverPageLayoutItem { Value = CookbookCoverPageLayout.Top },
            new CookbookCoverPageLayoutItem { Value = CookbookCoverPageLayout.Middle },
            new CookbookCoverPageLayoutItem { Value = CookbookCoverPageLayout.Bottom },
            new CookbookCoverPageLayoutItem { Value = CookbookCoverPageLayout.TopOutlineBorder },
            new CookbookCoverPageLayoutItem { Value = CookbookCoverPageLayout.TopFilledBorder },
            new CookbookCoverPageLayoutItem { Value = CookbookCoverPageLayout.CentreSquareOutline },
            new CookbookCoverPageLayoutItem { Value = CookbookCoverPageLayout.CentreSquareFilled },
            new CookbookCoverPageLayoutItem { Value = CookbookCoverPageLayout.CentreCircleOutline },
            new CookbookCoverPageLayoutItem { Value = CookbookCoverPageLayout.CentreCircleFilled },
            new CookbookCoverPageLayoutItem { Value = CookbookCoverPageLayout.TopRectangleFilled },
            new CookbookCoverPageLayoutItem { Value = CookbookCoverPageLayout.MiddleRectangleFilled },
            new CookbookCoverPageLayoutItem { Value = CookbookCoverPageLayout.BottomRectangleFilled },
            new CookbookCoverPageLayoutItem { Value = CookbookCoverPageLayout.PhotoTop },
            new CookbookCoverPageLayoutItem { Value = CookbookCoverPageLayout.PhotoMiddle },
            new CookbookCoverPageLayoutItem { Value = CookbookCoverPageLayout.PhotoBottom },
        };
    }

    /// <summary>
    /// Pairs a layout item with the Cookbook it applies to, so both travel together as one object.
    /// </summary>
    public class CookbookCoverPageLayoutItemWithCookbook
    {
        public CookbookCoverPageLayoutItem CookbookCoverPageLayoutItem { get; set; }

        public Cookbook Cookbook { get; set; }
    }

    /// <summary>
    /// Wraps a cover photo filename; the image files are referenced here only by name.
    /// </summary>
    public class CookbookCoverPagePhotoItem
    {
        private const string NoPhotoFilename = "";
        /// <summary>
        /// Gets the gradient filename even though that constant is declared below, because const
        /// values are fixed at compile time. If that constant became a static readonly field, this
        /// would be null, since static initializers run in textual order.
        /// </summary>
        public static string DefaultCookbookCoverPagePhotoFilename = CookbookCoverPagePhotoGradientFilename;
        private const string CookbookCoverPagePhotoGradientFilename = "CookbookCoverPagePhotoGradient.png";
        private const string CookbookCoverPagePhotoSwirlFilename = "CookbookCoverPagePhotoSwirl.png";
        private const string CookbookCoverPagePhotoTableclothFilename = "CookbookCoverPagePhotoTablecloth.png";
        private const string CookbookCoverPagePhotoCutleryFilename = "CookbookCoverPagePhotoCutlery.png";
        private const string CookbookCoverPagePhotoRollingPinFilename = "CookbookCoverPagePhotoRollingPin.jpg";
        private const string CookbookCoverPagePhotoMacaroonsFilename = "CookbookCoverPagePhotoMacaroons.jpg";
        private const string CookbookCoverPagePhotoGingerbreadFilename = "CookbookCoverPagePhotoGingerbread.jpg";

        public string Filename { get; set; }

        /// <summary>
        /// False only when Filename equals the no-photo constant by ordinal string comparison; a
        /// null Filename yields true.
        /// </summary>
        public bool HasPhoto { get { return Filename != NoPhotoFilename; } }

        /// <summary>
        /// Holds eight entries: the first is the no-photo choice, and the rest match the seven
        /// image constants in order.
        /// </summary>
        public static List<CookbookCoverPagePhotoItem> AllItems = new List<CookbookCoverPagePhotoItem>
        {
            new CookbookCoverPagePhotoItem { Filename = NoPhotoFilename },
            new CookbookCoverPagePhotoItem { Filename = CookbookCoverPagePhotoGradientFilename },
            new CookbookCoverPagePhotoItem { Filename = CookbookCoverPagePhotoSwirlFilename },
            new CookbookCoverPagePhotoItem { Filename = CookbookCoverPagePhotoTableclothFilename },
            new CookbookCoverPagePhotoItem { Filename = CookbookCoverPagePhotoCutleryFilename },
            new CookbookCoverPagePhotoItem { Filename = CookbookCoverPagePhotoRollingPinFilename },
            new CookbookCoverPagePhotoItem { Filename = CookbookCoverPagePhotoMacaroonsFilename },
            new CookbookCoverPagePhotoItem { Filename = CookbookCoverPagePhotoGingerbreadFilename },
        };
    }

    /// <summary>
    /// Pairs a photo item with its Cookbook, in the same way the layout pair does.
    /// </summary>
    public class CookbookCoverPagePhotoItemWithCookbook
    {
        public CookbookCoverPagePhotoItem CookbookCoverPagePhotoItem { get; set; }

        public Cookbook Cookbook { get; set; }
    }
}
