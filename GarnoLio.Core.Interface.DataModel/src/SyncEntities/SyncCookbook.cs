/*
 * Data-only shape of a cookbook as exchanged with the sync service. It inherits Id, IsDeleted and
 * LastModified from SyncEntityBase, and every member is a plain settable property with no logic.
 */
namespace GarnoLio.Core.Interface.DataModel.SyncEntities
{
    /// <summary>
    /// The synced form of a cookbook: its layout, cover page and included fields (enums as int
    /// values), with its items.
    /// </summary>
    public class SyncCookbook : SyncEntityBase
    {
        public string Name { get; set; }
        /// <summary>
        /// Page size is held in inches as a double, so fractional sizes such as 8.5 are kept.
        /// </summary>
        public double PageWidthInches { get; set; }
        public double PageHeightInches { get; set; }
        /// <summary>
        /// These int fields hold enum values; renumbering such an enum would change how values
        /// already synced are read back.
        /// </summary>
        public int PageOrientation { get; set; }
        public int PageMarginSize { get; set; }
        public string Font { get; set; }
        public int TextSize { get; set; }
        public int TextColour { get; set; }
        public int SecondaryTextColour { get; set; }
        public int IngredientsDirectionsLayout { get; set; }
        public int PhotoSize { get; set; }
        public int PhotoPosition { get; set; }
        public int IngredientsFontWeight { get; set; }
        public bool HasCoverPage { get; set; }
        public int CoverPageLayout { get; set; }
        /// <summary>
        /// Raw image bytes. The thumbnail is carried as its own array and is not derived from the
        /// photo here.
        /// </summary>
        public byte[] CoverPagePhoto { get; set; }
        public byte[] CoverPagePhotoThumbnail { get; set; }
        public string CoverPageTitle { get; set; }
        public string CoverPageSubtitle { get; set; }
        public int CoverPageTextColour { get; set; }
        public int CoverPageBackgroundColour { get; set; }
        public int TableOfContentsLayout { get; set; }
        public int PageNumbers { get; set; }
        public bool IncludeCourses { get; set; }
        public bool IncludeCategories { get; set; }
        public bool IncludeCollections { get; set; }
        public bool IncludeSource { get; set; }
        public bool IncludeRating { get; set; }
        public bool IncludeNotes { get; set; }
        public bool IncludeNutrition { get; set; }
        public bool IncludeMainPhoto { get; set; }
        public bool IncludeAdditionalPhotos { get; set; }
        /// <summary>
        /// An array rather than a List, unlike the collections in SyncRecipe; each element is a
        /// SyncCookbookItem.
        /// </summary>
        public SyncCookbookItem[] CookbookItems { get; set; }
    }
}
