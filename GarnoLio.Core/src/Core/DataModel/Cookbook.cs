/*
 * Holds one cookbook's print settings, cover page and ordered list of chapter, recipe and text
 * page items, and moves that state between SQLite, the sync layer, the app settings and the UI.
 * Each settings property raises change notifications, and enum settings also refresh a matching
 * list-item wrapper used for pickers. Edits go through the Add, Delete and Reorder methods, and
 * SaveChanges then writes the cookbook in one transaction, fires the static data-updated delegate
 * on the UI thread and queues a sync. The full-size cover photo is loaded lazily from the
 * repository and dropped after each save, while the thumbnail stays in memory.
 * EnsureDefaultCookbookCoverPagePhotosInitialised must complete before CreateNewCookbook, or new
 * cookbooks get no default photo.
 */
using GarnoLio.Core.Common;
using GarnoLio.Core.Interface.DataModel;
using GarnoLio.Core.Interface.DataModel.SyncEntities;
using GarnoLio.Core.Sync;
using Localization.Core;
using Sqlite.Core;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.Core.DataModel
{
    [Table("Cookbooks")]
    public class Cookbook : EntityBase<Cookbook, CookbookRepository>
    {
        #region delegates

        /// <summary>
        /// Receives the saved or deleted cookbook, the version the repository returned before the
        /// change, and the flag passed to InsertOrUpdate or Delete, which is always true when
        /// invoked from this class.
        /// </summary>
        public delegate void CookbookDataUpdated(Cookbook cookbook, Cookbook previousCookbook, bool raiseCollectionUpdatedEvent);
        public delegate void CookbookItemUpdated();
        /// <summary>
        /// As a public static field, one multicast delegate is shared by every Cookbook instance,
        /// so each subscriber is told about changes to all cookbooks, not just one.
        /// </summary>
        public static CookbookDataUpdated OnCookbookDataUpdatedEvent;
        public static CookbookItemUpdated OnCookbookItemUpdatedEvent;

        #endregion delegates

        #region constants

        public static readonly string DefaultName = string.Empty;

        /// <summary>
        /// Static initialisers run once, on first use of the type, so the region check behind these
        /// two values is made once per process and later region changes don't affect them.
        /// </summary>
        public static readonly double DefaultPageWidthInches = GetDefaultCookbookPageWidthInches();
        public static readonly double DefaultPageHeightInches = GetDefaultCookbookPageHeightInches();

        /// <summary>
        /// DuplicateCookbook uses this limit to decide whether a copy suffix still fits on the
        /// name.
        /// </summary>
        public const int MaxNameLength = 100;
        public const int CookbookCoverPagePhotoMaxWidthHeight = 3300;
        public const int CookbookCoverPagePhotoMaxStorageSize = 10000000;
        /// <summary>
        /// Longest side passed to the image utilities when building the default cover thumbnail in
        /// EnsureDefaultCookbookCoverPagePhotosInitialised.
        /// </summary>
        public const int CookbookCoverPagePhotoThumbnailMaxWidthHeight = 500;

        public const CookbookPageOrientation DefaultPageOrientation = CookbookPageOrientation.Portrait;
        public const CookbookIngredientsDirectionsLayout DefaultIngredientsDirectionsLayout = CookbookIngredientsDirectionsLayout.SideBySideIngredientsLeftAligned;
        public const CookbookPageMarginSize DefaultPageMarginSize = CookbookPageMarginSize.Medium;
        public const string DefaultFont = "";
        public const CookbookTextSize DefaultTextSize = CookbookTextSize.Medium;
        public const CookbookPhotoSize DefaultPhotoSize = CookbookPhotoSize.Medium;
        public const CookbookPhotoPosition DefaultPhotoPosition = CookbookPhotoPosition.Centre;
        public const CookbookIngredientsFontWeight DefaultIngredientsFontWeight = CookbookIngredientsFontWeight.Normal;
        public const CookbookCoverPageLayout DefaultCoverPageLayout = CookbookCoverPageLayout.Top;
        public const CookbookTableOfContentsLayout DefaultTableOfContentsLayout = CookbookTableOfContentsLayout.ChaptersAndRecipes;
        public const CookbookPageNumbers DefaultPageNumbers = CookbookPageNumbers.Included;

        #endregion constants

        #region properties

        #region serialised

        public string Name { get { return name; } set { SetProperty(ref name, value, nameof(Name)); } }
        public double PageWidthInches { get { return pageWidthInches; } set { SetProperty(ref pageWidthInches, value, nameof(PageWidthInches)); } }
        public double PageHeightInches { get { return pageHeightInches; } set { SetProperty(ref pageHeightInches, value, nameof(PageHeightInches)); } }
        /// <summary>
        /// Setters for enum settings also raise a change for the matching Item property, because
        /// that wrapper is computed from the enum and bound views would otherwise keep showing the
        /// old selection.
        /// </summary>
        public CookbookPageOrientation PageOrientation { get { return pageOrientation; } set { SetProperty(ref pageOrientation, value, nameof(PageOrientation)); OnPropertyChanged(nameof(PageOrientationItem)); } }
        public CookbookPageMarginSize PageMarginSize { get { return pageMarginSize; } set { SetProperty(ref pageMarginSize, value, nameof(PageMarginSize)); OnPropertyChanged(nameof(PageMarginSizeItem)); } }
        public string Font { get { return font; } set { SetProperty(ref font, value, nameof(Font)); } }  // Platform strings are stored here. PlatformUtils can examine this string value and return the appropriate InterfaceFont.
        public CookbookTextSize TextSize { get { return textSize; } set { SetProperty(ref textSize, value, nameof(TextSize)); OnPropertyChanged(nameof(TextSizeItem)); } }
        public int TextColour { get { return textColour; } set { SetProperty(ref textColour, value, nameof(TextColour)); OnPropertyChanged(nameof(TextPortableColour)); } } // Stored as Argb int to Sqlite; Use PortableColour for UI interactions in order to use editor.
        public int SecondaryTextColour { get { return secondaryTextColour; } set { SetProperty(ref secondaryTextColour, value, nameof(SecondaryTextColour)); OnPropertyChanged(nameof(SecondaryTextPortableColour)); } } // Stored as Argb int to Sqlite; Use PortableColour for UI interactions in order to use editor.
        public CookbookIngredientsDirectionsLayout IngredientsDirectionsLayout { get { return ingredientsDirectionsLayout; } set { SetProperty(ref ingredientsDirectionsLayout, value, nameof(IngredientsDirectionsLayout)); OnPropertyChanged(nameof(IngredientsDirectionsLayoutItem)); } }
        public CookbookPhotoSize PhotoSize { get { return photoSize; } set { SetProperty(ref photoSize, value, nameof(PhotoSize)); OnPropertyChanged(nameof(PhotoSizeItem)); } }
        public CookbookPhotoPosition PhotoPosition { get { return photoPosition; } set { SetProperty(ref photoPosition, value, nameof(PhotoPosition)); OnPropertyChanged(nameof(PhotoPositionItem)); } }
        public CookbookIngredientsFontWeight IngredientsFontWeight { get { return ingredientsFontWeight; } set { SetProperty(ref ingredientsFontWeight, value, nameof(IngredientsFontWeight)); OnPropertyChanged(nameof(IngredientsFontWeightItem)); } }
        public bool HasCoverPage { get { return hasCoverPage; } set { SetProperty(ref hasCoverPage, value, nameof(HasCoverPage)); } }
        public CookbookCoverPageLayout CoverPageLayout { get { return coverPageLayout; } set { SetProperty(ref coverPageLayout, value, nameof(CoverPageLayout)); OnPropertyChanged(nameof(CoverPageLayoutItem)); } }
        /// <summary>
        /// Lazy load: when the cached bytes are null but a thumbnail exists, the full photo is read
        /// from the repository by Id and cached. After ClearCoverPagePhoto the next read hits the
        /// database again; with no thumbnail the getter returns null without any query.
        /// </summary>
        public byte[] CoverPagePhoto { get { if (coverPagePhoto == null && HasCoverPagePhoto) { CookbookRepository repository = new CookbookRepository(); coverPagePhoto = repository.GetPhoto(this.Id); } return coverPagePhoto; } set { SetProperty(ref coverPagePhoto, value, nameof(CoverPagePhoto)); } }
        /// <summary>
        /// HasCoverPagePhoto is derived from this field, so its change is raised here as well.
        /// </summary>
        public byte[] CoverPagePhotoThumbnail { get { return coverPagePhotoThumbnail; } set { SetProperty(ref coverPagePhotoThumbnail, value, nameof(CoverPagePhotoThumbnail)); OnPropertyChanged(nameof(HasCoverPagePhoto)); } }

        /// <summary>
        /// Keys off the thumbnail rather than the full photo, so it stays true after the full photo
        /// is cleared following a save, which lets the CoverPagePhoto getter know a stored photo
        /// exists to reload.
        /// </summary>
        [Ignore]
        [System.Runtime.Serialization.IgnoreDataMember]
        public bool HasCoverPagePhoto { get { return this.coverPagePhotoThumbnail != null; } }
        /// <summary>
        /// Runs through the property setter, so only the in-memory copy is cleared; the stored
        /// photo and the thumbnail are left as they are.
        /// </summary>
        public void ClearCoverPagePhoto() { this.CoverPagePhoto = null; }
        public string CoverPageTitle { get { return coverPageTitle; } set { SetProperty(ref coverPageTitle, value, nameof(CoverPageTitle)); } }
        public string CoverPageSubtitle { get { return coverPageSubtitle; } set { SetProperty(ref coverPageSubtitle, value, nameof(CoverPageSubtitle)); } }
        public int CoverPageTextColour { get { return coverPageTextColour; } set { SetProperty(ref coverPageTextColour, value, nameof(CoverPageTextColour)); OnPropertyChanged(nameof(CoverPageTextPortableColour)); } } // Stored as Argb int to Sqlite; Use PortableColour for UI interactions in order to use editor.
        public int CoverPageBackgroundColour { get { return coverPageBackgroundColour; } set { SetProperty(ref coverPageBackgroundColour, value, nameof(CoverPageBackgroundColour)); OnPropertyChanged(nameof(CoverPageBackgroundPortableColour)); } } // Stored as Argb int to Sqlite; Use PortableColour for UI interactions in order to use editor.
        public CookbookTableOfContentsLayout TableOfContentsLayout { get { return tableOfContentsLayout; } set { SetProperty(ref tableOfContentsLayout, value, nameof(TableOfContentsLayout)); OnPropertyChanged(nameof(TableOfContentsLayoutItem)); } }
        public CookbookPageNumbers PageNumbers { get { return pageNumbers; } set { SetProperty(ref pageNumbers, value, nameof(PageNumbers)); OnPropertyChanged(nameof(PageNumbersItem)); } }
        public bool IncludeCourses { get { return includeCourses; } set { SetProperty(ref includeCourses, value, nameof(IncludeCourses)); } }
        public bool IncludeCategories { get { return includeCategories; } set { SetProperty(ref includeCategories, value, nameof(IncludeCategories)); } }
        public bool IncludeCollections { get { return includeCollections; } set { SetProperty(ref includeCollections, value, nameof(IncludeCollections)); } }
        public bool IncludeSource { get { return includeSource; } set { SetProperty(ref includeSource, value, nameof(IncludeSource)); } }
        public bool IncludeRating { get { return includeRating; } set { SetProperty(ref includeRating, value, nameof(IncludeRating)); } }
        public bool IncludeNotes { get { return includeNotes; } set { SetProperty(ref includeNotes, value, nameof(IncludeNotes)); } }
        public bool IncludeNutrition { get { return includeNutrition; } set { SetProperty(ref includeNutrition, value, nameof(IncludeNutrition)); } }
        public bool IncludeMainPhoto { get { return includeMainPhoto; } set { SetProperty(ref includeMainPhoto, value, nameof(IncludeMainPhoto)); } }
        public bool IncludeAdditionalPhotos { get { return includeAdditionalPhotos; } set { SetProperty(ref includeAdditionalPhotos, value, nameof(IncludeAdditionalPhotos)); } }

        /// <summary>
        /// Not a column, so items are persisted separately through the repository. The setter
        /// detaches the change handler from the old collection before attaching it to the new one,
        /// so removals and additions on a collection no longer owned by this cookbook cannot set
        /// the reorder flags.
        /// </summary>
        [Ignore]
        public ObservableCollection<CookbookItem> CookbookItems
        {
            get { return cookbookItems; }
            set
            {
                if (this.CookbookItems != null)
                {
                    this.CookbookItems.CollectionChanged -= CookbookItems_CollectionChanged;
                }
                SetProperty(ref cookbookItems, value, nameof(CookbookItems));
                this.CookbookItems.CollectionChanged += CookbookItems_CollectionChanged;
            }
        }

        #endregion serialised

        #region not serialised

        /// <summary>
        /// The getter returns null when no item in AllItems matches the current enum value, for
        /// example a value cast in from a sync entity that has no wrapper; the setter writes
        /// through to the enum property, which raises both notifications.
        /// </summary>
        [Ignore]
        [System.Runtime.Serialization.IgnoreDataMember]
        public CookbookPageOrientationItem PageOrientationItem { get { return CookbookPageOrientationItem.AllItems.FirstOrDefault(i => i.Value == this.PageOrientation); } set { this.PageOrientation = value.Value; } }

        [Ignore]
        [System.Runtime.Serialization.IgnoreDataMember]
        public CookbookIngredientsDirectionsLayoutItem IngredientsDirectionsLayoutItem { get { return CookbookIngredientsDirectionsLayoutItem.AllItems.FirstOrDefault(i => i.Value == this.IngredientsDirectionsLayout); } set { this.IngredientsDirectionsLayout = value.Value; } }

        [Ignore]
        [System.Runtime.Serialization.IgnoreDataMember]
        public CookbookPageMarginSizeItem PageMarginSizeItem { get { return CookbookPageMarginSizeItem.AllItems.FirstOrDefault(i => i.Value == this.PageMarginSize); } set { this.PageMarginSize = value.Value; } }

        [Ignore]
        [System.Runtime.Serialization.IgnoreDataMember]
        public CookbookTextSizeItem TextSizeItem { get { return CookbookTextSizeItem.AllItems.FirstOrDefault(i => i.Value == this.TextSize); } set { this.TextSize = value.Value; } }

        [Ignore]
        [System.Runtime.Serialization.IgnoreDataMember]
        public CookbookPhotoSizeItem PhotoSizeItem { get { return CookbookPhotoSizeItem.AllItems.FirstOrDefault(i => i.Value == this.PhotoSize); } set { this.PhotoSize = value.Value; } }

        [Ignore]
        [System.Runtime.Serialization.IgnoreDataMember]
        public CookbookPhotoPositionItem PhotoPositionItem { get { return CookbookPhotoPositionItem.AllItems.FirstOrDefault(i => i.Value == this.PhotoPosition); } set { this.PhotoPosition = value.Value; } }

        [Ignore]
        [System.Runtime.Serialization.IgnoreDataMember]
        public CookbookIngredientsFontWeightItem IngredientsFontWeightItem { get { return CookbookIngredientsFontWeightItem.AllItems.FirstOrDefault(i => i.Value == this.IngredientsFontWeight); } set { this.IngredientsFontWeight = value.Value; } }

        /// <summary>
        /// Computed on each read from the stored ARGB int; it has no setter, so colour edits go
        /// through the int property, whose setter raises the change for this property.
        /// </summary>
        [Ignore]
        [System.Runtime.Serialization.IgnoreDataMember]
        public PortableColor TextPortableColour { get { return PortableColor.FromIntValue(this.TextColour); } }

        [Ignore]
        [System.Runtime.Serialization.IgnoreDataMember]
        public PortableColor SecondaryTextPortableColour { get { return PortableColor.FromIntValue(this.SecondaryTextColour); } }

        [Ignore]
        [System.Runtime.Serialization.IgnoreDataMember]
        public CookbookCoverPageLayoutItem CoverPageLayoutItem { get { return CookbookCoverPageLayoutItem.AllItems.FirstOrDefault(i => i.Value == this.CoverPageLayout); } set { this.CoverPageLayout = value.Value; } }

        [Ignore]
        [System.Runtime.Serialization.IgnoreDataMember]
        public CookbookTableOfContentsLayoutItem TableOfContentsLayoutItem { get { return CookbookTableOfContentsLayoutItem.AllItems.FirstOrDefault(i => i.Value == this.TableOfContentsLayout); } set { this.TableOfContentsLayout = value.Value; } }

        /// <summary>
        /// Reads the backing field directly, which holds the same value the PageNumbers property
        /// returns.
        /// </summary>
        [Ignore]
        [System.Runtime.Serialization.IgnoreDataMember]
        public CookbookPageNumbersItem PageNumbersItem { get { return CookbookPageNumbersItem.AllItems.FirstOrDefault(i => i.Value == this.pageNumbers); } set { this.PageNumbers = value.Value; } }

        [Ignore]
        [System.Runtime.Serialization.IgnoreDataMember]
        public PortableColor CoverPageBackgroundPortableColour { get { return PortableColor.FromIntValue(this.CoverPageBackgroundColour); } }

        [Ignore]
        [System.Runtime.Serialization.IgnoreDataMember]
        public PortableColor CoverPageTextPortableColour { get { return PortableColor.FromIntValue(this.CoverPageTextColour); } }

        /// <summary>
        /// Rebuilt on every read: recipe items are resolved through RecipeCollection in item order,
        /// and ids no longer found there are skipped, so the count can be lower than RecipeCount.
        /// </summary>
        [Ignore]
        [System.Runtime.Serialization.IgnoreDataMember]
        public List<Recipe> Recipes { get { return this.CookbookItems.Where(i => i.ItemType == CookbookItemType.Recipe).Select(i => RecipeCollection.Instance.GetById(i.RecipeId)).Where(r => r != null).ToList(); } }

        /// <summary>
        /// Same lookup as Recipes but stops at the first recipe item whose id still resolves; null
        /// when none does.
        /// </summary>
        [Ignore]
        [System.Runtime.Serialization.IgnoreDataMember]
        public Recipe FirstRecipe { get { return this.CookbookItems.Where(i => i.ItemType == CookbookItemType.Recipe).Select(i => RecipeCollection.Instance.GetById(i.RecipeId)).Where(r => r != null).FirstOrDefault(); } }

        [Ignore]
        [System.Runtime.Serialization.IgnoreDataMember]
        public int ChapterCount { get { return this.CookbookItems.Count(i => i.ItemType == CookbookItemType.Chapter); } }

        [Ignore]
        [System.Runtime.Serialization.IgnoreDataMember]
        public int RecipeCount { get { return this.CookbookItems.Count(i => i.ItemType == CookbookItemType.Recipe); } }

        /// <summary>
        /// Falls back to a built-in sample recipe so layout previews still have content for a
        /// cookbook without resolvable recipes.
        /// </summary>
        [Ignore]
        [System.Runtime.Serialization.IgnoreDataMember]
        public Recipe RecipeLayoutRecipe { get { return this.FirstRecipe ?? CookbookFormatting.DefaultRecipeLayoutRecipe; } }

        /// <summary>
        /// Picks the singular resource only for exactly 1, so 0 and 2 both use the plural,
        /// lowercased after the number.
        /// </summary>
        [Ignore]
        [System.Runtime.Serialization.IgnoreDataMember]
        public string RecipeCountDescription { get { var recipeCount = this.RecipeCount; return $"{recipeCount} {(recipeCount == 1? AppResources.App_Recipe : AppResources.App_Recipes).ToLower()}"; } }

        /// <summary>
        /// Empty only when there are neither chapters nor recipes. Otherwise the recipe part always
        /// comes first and the chapter part is appended after ", " only when chapters exist; 3
        /// recipes and 2 chapters give the recipe text, a comma and space, then "2" and the
        /// lowercased plural chapter string, while 0 recipes and 1 chapter still start with "0".
        /// </summary>
        [Ignore]
        [System.Runtime.Serialization.IgnoreDataMember]
        public string ChapterAndRecipeCountDescription { get { if (ChapterCount == 0 && RecipeCount == 0) { return string.Empty; } var chapterCount = this.ChapterCount; var chapterDescription = chapterCount > 0 ? $"{chapterCount} {(chapterCount == 1 ? AppResources.Cookbook_Chapter : AppResources.Cookbook_Chapters).ToLower()}" : string.Empty; return this.RecipeCountDescription + (!string.IsNullOrEmpty(chapterDescription) ? ", " : string.Empty) + chapterDescription; } }

        /// <summary>
        /// Stored width and height describe portrait; landscape swaps them, so 8.5 by 11 in
        /// landscape yields a width of 11 and a height of 8.5.
        /// </summary>
        [Ignore]
        [System.Runtime.Serialization.IgnoreDataMember]
        public double OrientationAdjustedPageWidthInches { get { return this.PageOrientation == CookbookPageOrientation.Landscape ? PageHeightInches : PageWidthInches; } }

        [Ignore]
        [System.Runtime.Serialization.IgnoreDataMember]
        public double OrientationAdjustedPageHeightInches { get { return this.PageOrientation == CookbookPageOrientation.Landscape ? PageWidthInches : PageHeightInches; } }

        /// <summary>
        /// A cookbook with no items still has pages when it has a cover page or a table of contents
        /// layout other than None.
        /// </summary>
        [Ignore]
        [System.Runtime.Serialization.IgnoreDataMember]
        public bool HasAnyPages { get { return this.HasCoverPage || this.TableOfContentsLayout != CookbookTableOfContentsLayout.None || CookbookItems.Any(); } }

        /// <summary>
        /// Threshold is strict: 10 recipes give false, 11 give true.
        /// </summary>
        [Ignore]
        [System.Runtime.Serialization.IgnoreDataMember]
        public bool ShowProgressIndicatorWhenCreating { get { return RecipeCount > 10; } }

        #endregion not serialised

        #endregion properties

        #region local variables

        #region serialised

        private string name = string.Empty;
        private double pageWidthInches;
        private double pageHeightInches;
        private CookbookPageOrientation pageOrientation;
        private CookbookPageMarginSize pageMarginSize;
        private string font = string.Empty;
        private CookbookTextSize textSize;
        private int textColour;
        private int secondaryTextColour;
        private CookbookIngredientsDirectionsLayout ingredientsDirectionsLayout;
        private CookbookPhotoSize photoSize;
        private CookbookPhotoPosition photoPosition;
        private CookbookIngredientsFontWeight ingredientsFontWeight;
        private bool hasCoverPage;
        private CookbookCoverPageLayout coverPageLayout;
        /// <summary>
        /// Cache for the full-size photo, filled by the CoverPagePhoto getter and emptied after
        /// each save.
        /// </summary>
        private byte[] coverPagePhoto;
        /// <summary>
        /// Expecting 2 different versions of thumbnails: 1 heigh res for cookbook creation, one low res for layout selection
        /// </summary>
        private byte[] coverPagePhotoThumbnail;
        private string coverPageTitle = string.Empty;
        private string coverPageSubtitle = string.Empty;
        private int coverPageTextColour;
        private int coverPageBackgroundColour;
        private CookbookTableOfContentsLayout tableOfContentsLayout;
        private CookbookPageNumbers pageNumbers;
        private bool includeCourses;
        private bool includeCategories;
        private bool includeCollections;
        private bool includeSource;
        private bool includeRating;
        private bool includeNotes;
        private bool includeNutrition;
        private bool includeMainPhoto;
        private bool includeAdditionalPhotos;

        /// <summary>
        /// The collection change handler is attached only by the CookbookItems setter, so this
        /// initial collection does not update the reorder flags until a collection is assigned
        /// through that setter.
        /// </summary>
        private ObservableCollection<CookbookItem> cookbookItems = new ObservableCollection<CookbookItem>();

        #endregion serialised

        #region not serialised

        /// <summary>
        /// Set by the collection handler when an Add follows a Remove; consumed and reset by
        /// ReorderCookbookItems.
        /// </summary>
        private bool hasBeenReordered;
        /// <summary>
        /// Marks that a Remove has happened and the next Add should count as completing a move.
        /// </summary>
        private bool isReordering;

        #endregion not serialised

        #endregion local variables

        /// <summary>
        /// Leaves every setting at its field default (zero enums and colours, empty strings, empty
        /// item list); CreateNewCookbook and CreateForRecipes fill in real values.
        /// </summary>
        public Cookbook() { }

        /// <summary>
        /// Loads both defaults when either is missing and otherwise does nothing, so calling it
        /// repeatedly is cheap. The thumbnail is built from the freshly loaded full photo, so the
        /// two awaits must run in this order.
        /// </summary>
        public static async Task EnsureDefaultCookbookCoverPagePhotosInitialised()
        {
            if(DefaultCoverPagePhoto == null || DefaultCoverPagePhotoThumbnail == null)
            {
                DefaultCoverPagePhoto = await ServiceLocator.ImageUtils.GetCookbookCoverPagePhotoData(DefaultCoverPagePhotoFilename);
                DefaultCoverPagePhotoThumbnail = await ServiceLocator.ImageUtils.GetCookbookCoverPagePhotoThumbnailData(DefaultCoverPagePhoto, CookbookCoverPagePhotoThumbnailMaxWidthHeight);
            }
        }

        #region creating new cookbooks

        /// <summary>
        /// Full default set for a user-created cookbook: cover page on, every Include flag on, and
        /// the shared default photo and thumbnail arrays assigned by reference, not copied.
        /// </summary>
        public static Cookbook CreateNewCookbook() { return new Cookbook() { Name = DefaultName, PageWidthInches = Cookbook.DefaultPageWidthInches, PageHeightInches = Cookbook.DefaultPageHeightInches, PageOrientation = Cookbook.DefaultPageOrientation, PageMarginSize = Cookbook.DefaultPageMarginSize, Font = Cookbook.DefaultFont, TextSize = Cookbook.DefaultTextSize, TextColour = DefaultTextColour, SecondaryTextColour = DefaultSecondaryTextColour, IngredientsDirectionsLayout = Cookbook.DefaultIngredientsDirectionsLayout, PhotoSize = Cookbook.DefaultPhotoSize, PhotoPosition = Cookbook.DefaultPhotoPosition, IngredientsFontWeight = Cookbook.DefaultIngredientsFontWeight, HasCoverPage = true, CoverPageLayout = Cookbook.DefaultCoverPageLayout, CoverPagePhoto = Cookbook.DefaultCoverPagePhoto, CoverPagePhotoThumbnail = Cookbook.DefaultCoverPagePhotoThumbnail, CoverPageTitle = Cookbook.DefaultCoverPageTitle, CoverPageSubtitle = Cookbook.DefaultCoverPageSubtitle, CoverPageTextColour = DefaultCoverPageTextColour, CoverPageBackgroundColour = DefaultCoverPageBackgroundColour, TableOfContentsLayout = Cookbook.DefaultTableOfContentsLayout, PageNumbers = Cookbook.DefaultPageNumbers, IncludeCourses = true, IncludeCategories = true, IncludeCollections = true, IncludeSource = true, IncludeRating = true, IncludeNotes = true, IncludeNutrition = true, IncludeMainPhoto = true, IncludeAdditionalPhotos = true }; }
        /// <summary>
        /// Builds a quick print of given recipes with no cover page, table of contents or page
        /// numbers, then takes the remaining layout from the saved print defaults. Items are added
        /// before the defaults are applied, but the defaults touch no item fields, so the order has
        /// no effect on them.
        /// </summary>
        public static Cookbook CreateForRecipes(IEnumerable<Recipe> recipes) { var cookbook = new Cookbook(); cookbook.AddRecipes(recipes); cookbook.HasCoverPage = false; cookbook.TableOfContentsLayout = CookbookTableOfContentsLayout.None; cookbook.PageNumbers = CookbookPageNumbers.None; cookbook.SetDefaultsFromAppSettings(); return cookbook; }

        /// <summary>
        /// Writes width and height to the backing fields, so those two raise no change
        /// notifications, while every other assignment goes through its property setter.
        /// </summary>
        public void SetDefaultsFromAppSettings()
        { 
            this.pageWidthInches = AppSettings.CookbookPrintPageWidthInches;
            this.pageHeightInches = AppSettings.CookbookPrintPageHeightInches;
            this.PageOrientation = AppSettings.CookbookPrintPageOrientation;
            this.PageMarginSize = AppSettings.CookbookPrintPageMarginSize;
            this.PhotoSize = AppSettings.CookbookPrintPhotoSize;
            this.PhotoPosition = AppSettings.CookbookPrintPhotoPosition;
            this.Font = AppSettings.CookbookPrintFont;
            this.TextSize = AppSettings.CookbookPrintTextSize;
            this.IngredientsDirectionsLayout = AppSettings.CookbookPrintIngredientsDirectionsLayout;
            this.IngredientsFontWeight = AppSettings.CookbookPrintIngredientsFontWeight;
            this.TextColour = AppSettings.CookbookPrintTextColour;
            this.SecondaryTextColour = AppSettings.CookbookPrintSecondaryTextColour;
            this.IncludeCourses = AppSettings.CookbookPrintIncludeCourses;
            this.IncludeCategories = AppSettings.CookbookPrintIncludeCategories;
            this.IncludeCollections = AppSettings.CookbookPrintIncludeCollections;
            this.IncludeSource = AppSettings.CookbookPrintIncludeSource;
            this.IncludeRating = AppSettings.CookbookPrintIncludeRating;
            this.IncludeNotes = AppSettings.CookbookPrintIncludeNotes;
            this.IncludeNutrition = AppSettings.CookbookPrintIncludeNutrition;
            this.IncludeMainPhoto = AppSettings.CookbookPrintIncludeMainPhoto;
            this.IncludeAdditionalPhotos = AppSettings.CookbookPrintIncludeAdditionalPhotos;
        }

        /// <summary>
        /// Mirror of SetDefaultsFromAppSettings over the same settings, so a cookbook saved here
        /// and later read back there restores the same print layout; cover page and table of
        /// contents settings are not stored.
        /// </summary>
        public void SaveDefaultsToAppSettings()
        {
            AppSettings.CookbookPrintPageWidthInches = this.PageWidthInches;
            AppSettings.CookbookPrintPageHeightInches = this.PageHeightInches;
            AppSettings.CookbookPrintPageOrientation = this.PageOrientation;
            AppSettings.CookbookPrintPageMarginSize = this.PageMarginSize;
            AppSettings.CookbookPrintPhotoSize = this.PhotoSize;
            AppSettings.CookbookPrintPhotoPosition = this.PhotoPosition;
            AppSettings.CookbookPrintFont = this.Font;
            AppSettings.CookbookPrintTextSize = this.TextSize;
            AppSettings.CookbookPrintIngredientsDirectionsLayout = this.IngredientsDirectionsLayout;
            AppSettings.CookbookPrintIngredientsFontWeight = this.IngredientsFontWeight;
            AppSettings.CookbookPrintTextColour = this.TextColour;
            AppSettings.CookbookPrintSecondaryTextColour = this.SecondaryTextColour;
            AppSettings.CookbookPrintIncludeCourses = this.IncludeCourses;
            AppSettings.CookbookPrintIncludeCategories = this.IncludeCategories;
            AppSettings.CookbookPrintIncludeCollections = this.IncludeCollections;
            AppSettings.CookbookPrintIncludeSource = this.IncludeSource;
            AppSettings.CookbookPrintIncludeRating = this.IncludeRating;
            AppSettings.CookbookPrintIncludeNotes = this.IncludeNotes;
            AppSettings.CookbookPrintIncludeNutrition = this.IncludeNutrition;
            AppSettings.CookbookPrintIncludeMainPhoto = this.IncludeMainPhoto;
            AppSettings.CookbookPrintIncludeAdditionalPhotos = this.IncludeAdditionalPhotos;
        }

        #endregion creating new cookbooks

        #region copying

        /// <summary>
        /// Base fields are copied first, then every setting. Photo arrays are cloned and items
        /// cloned one by one, so later edits to either cookbook do not reach the other; reading the
        /// source photo may load it from the repository.
        /// </summary>
        public override void CopyFrom(Cookbook cookbook)
        {
            base.CopyFrom(cookbook);

            this.Name = cookbook.Name;
            this.PageWidthInches = cookbook.PageWidthInches;
            this.PageHeightInches = cookbook.PageHeightInches;
            this.PageOrientation = cookbook.PageOrientation;
            this.PageMarginSize = cookbook.PageMarginSize;
            this.Font = cookbook.Font;
            this.TextSize = cookbook.TextSize;
            this.TextColour = cookbook.TextColour;
            this.SecondaryTextColour = cookbook.SecondaryTextColour;
            this.IngredientsDirectionsLayout = cookbook.IngredientsDirectionsLayout;
            this.PhotoSize = cookbook.PhotoSize;
            this.PhotoPosition = cookbook.PhotoPosition;
            this.IngredientsFontWeight = cookbook.IngredientsFontWeight;
            this.HasCoverPage = cookbook.HasCoverPage;
            this.CoverPageLayout = cookbook.CoverPageLayout;
            this.CoverPagePhoto = cookbook.CoverPagePhoto == null ? null : (byte[])cookbook.CoverPagePhoto.Clone();
            this.CoverPagePhotoThumbnail = cookbook.CoverPagePhotoThumbnail == null ? null : (byte[])cookbook.CoverPagePhotoThumbnail.Clone();
            this.CoverPageTitle = cookbook.CoverPageTitle;
            this.CoverPageSubtitle = cookbook.CoverPageSubtitle;
            this.CoverPageTextColour = cookbook.CoverPageTextColour;
            this.CoverPageBackgroundColour = cookbook.CoverPageBackgroundColour;
            this.TableOfContentsLayout = cookbook.TableOfContentsLayout;
            this.PageNumbers = cookbook.PageNumbers;
            this.IncludeCourses = cookbook.IncludeCourses;
            this.IncludeCategories = cookbook.IncludeCategories;
            this.IncludeCollections = cookbook.IncludeCollections;
            this.IncludeSource = cookbook.IncludeSource;
            this.IncludeRating = cookbook.IncludeRating;
            this.IncludeNotes = cookbook.IncludeNotes;
            this.IncludeNutrition = cookbook.IncludeNutrition;
            this.IncludeMainPhoto = cookbook.IncludeMainPhoto;
            this.IncludeAdditionalPhotos = cookbook.IncludeAdditionalPhotos;
            // Assigning a new collection runs the setter, which moves the change handler to the
            // copied items.
            this.CookbookItems = new ObservableCollection<CookbookItem>(cookbook.CookbookItems.Select(i => i.Clone()));
        }

        /// <summary>
        /// One preview cookbook per cover layout option, each a settings copy with only the layout
        /// changed. All previews share the source's photo arrays by reference, so none of them may
        /// modify those arrays in place.
        /// </summary>
        public static List<CookbookCoverPageLayoutItemWithCookbook> CreateCookbookCoverPageLayoutItemWithCookbooks(Cookbook cookbook)
        {
            var coverPageLayoutItemWithCookbooks = new List<CookbookCoverPageLayoutItemWithCookbook>();

            foreach (var cookbookCoverPageLayoutItem in CookbookCoverPageLayoutItem.AllItems)
            {
                var cookbookForLayoutOption = new Cookbook();
                cookbookForLayoutOption.CopyForCoverPageLayoutSelectionUsingSharedPhoto(cookbook);
                cookbookForLayoutOption.CoverPageLayout = cookbookCoverPageLayoutItem.Value;
                coverPageLayoutItemWithCookbooks.Add(new CookbookCoverPageLayoutItemWithCookbook() { CookbookCoverPageLayoutItem = cookbookCoverPageLayoutItem, Cookbook = cookbookForLayoutOption });
            }

            return coverPageLayoutItemWithCookbooks;
        }

        /// <summary>
        /// One preview per cover photo option. Photos and items are not copied, so each preview
        /// starts with no cover photo and an empty item list, for the caller to fill with the
        /// option's photo.
        /// </summary>
        public static List<CookbookCoverPagePhotoItemWithCookbook> CreateCookbookCoverPagePhotoItemWithCookbooks(Cookbook cookbook)
        {
            var coverPagePhotoItemWithCookbook = new List<CookbookCoverPagePhotoItemWithCookbook>();

            foreach (var cookbookCoverPagePhotoItem in CookbookCoverPagePhotoItem.AllItems)
            {
                var cookbookForPhotoOption = new Cookbook();
                cookbookForPhotoOption.CopyWithoutCoverPagePhotosAndCookbookItems(cookbook);
                coverPagePhotoItemWithCookbook.Add(new CookbookCoverPagePhotoItemWithCookbook() { CookbookCoverPagePhotoItem = cookbookCoverPagePhotoItem, Cookbook = cookbookForPhotoOption });
            }

            return coverPagePhotoItemWithCookbook;
        }

        /// <summary>
        /// Same settings copy as below, then the photo fields are assigned by reference; reading
        /// the source photo can trigger its lazy load.
        /// </summary>
        public void CopyForCoverPageLayoutSelectionUsingSharedPhoto(Cookbook cookbook)
        {
            this.CopyWithoutCoverPagePhotosAndCookbookItems(cookbook);
            this.CoverPagePhoto = cookbook.CoverPagePhoto;
            this.CoverPagePhotoThumbnail = cookbook.CoverPagePhotoThumbnail;
        }

        /// <summary>
        /// Copies the base fields and every setting except the two photo arrays and the item list,
        /// which keep whatever this instance already holds.
        /// </summary>
        public void CopyWithoutCoverPagePhotosAndCookbookItems(Cookbook cookbook)
        {
            base.CopyFrom(cookbook);

            this.Name = cookbook.Name;
            this.PageWidthInches = cookbook.PageWidthInches;
            this.PageHeightInches = cookbook.PageHeightInches;
            this.PageOrientation = cookbook.PageOrientation;
            this.PageMarginSize = cookbook.PageMarginSize;
            this.Font = cookbook.Font;
            this.TextSize = cookbook.TextSize;
            this.TextColour = cookbook.TextColour;
            this.SecondaryTextColour = cookbook.SecondaryTextColour;
            this.IngredientsDirectionsLayout = cookbook.IngredientsDirectionsLayout;
            this.PhotoSize = cookbook.PhotoSize;
            this.PhotoPosition = cookbook.PhotoPosition;
            this.IngredientsFontWeight = cookbook.IngredientsFontWeight;
            this.HasCoverPage = cookbook.HasCoverPage;
            this.CoverPageLayout = cookbook.CoverPageLayout;
            this.CoverPageTitle = cookbook.CoverPageTitle;
            this.CoverPageSubtitle = cookbook.CoverPageSubtitle;
            this.CoverPageTextColour = cookbook.CoverPageTextColour;
            this.CoverPageBackgroundColour = cookbook.CoverPageBackgroundColour;
            this.TableOfContentsLayout = cookbook.TableOfContentsLayout;
            this.PageNumbers = cookbook.PageNumbers;
            this.IncludeCourses = cookbook.IncludeCourses;
            this.IncludeCategories = cookbook.IncludeCategories;
            this.IncludeCollections = cookbook.IncludeCollections;
            this.IncludeSource = cookbook.IncludeSource;
            this.IncludeRating = cookbook.IncludeRating;
            this.IncludeNotes = cookbook.IncludeNotes;
            this.IncludeNutrition = cookbook.IncludeNutrition;
            this.IncludeMainPhoto = cookbook.IncludeMainPhoto;
            this.IncludeAdditionalPhotos = cookbook.IncludeAdditionalPhotos;
        }

        /// <summary>
        /// Unlike CopyFrom, no base fields are copied, so the duplicate keeps the base values a new
        /// Cookbook starts with and can be saved as a separate entity.
        /// </summary>
        public Cookbook DuplicateCookbook()
        {
            var duplicateCookbook = new Cookbook();

            duplicateCookbook.Name = this.Name;
            var nameAddendum = $" - {AppResources.App_Copy}";
            // The suffix is added only when the result fits MaxNameLength; with a 95-character
            // name and a 7-character suffix the total of 102 exceeds 100, so the name is copied
            // unchanged.
            duplicateCookbook.Name += (duplicateCookbook.Name.Length + nameAddendum.Length <= MaxNameLength) ? nameAddendum : string.Empty;
            duplicateCookbook.PageWidthInches = this.PageWidthInches;
            duplicateCookbook.PageHeightInches = this.PageHeightInches;
            duplicateCookbook.PageOrientation = this.PageOrientation;
            duplicateCookbook.PageMarginSize = this.PageMarginSize;
            duplicateCookbook.Font = this.Font;
            duplicateCookbook.TextSize = this.TextSize;
            duplicateCookbook.TextColour = this.TextColour;
            duplicateCookbook.SecondaryTextColour = this.SecondaryTextColour;
            duplicateCookbook.IngredientsDirectionsLayout = this.IngredientsDirectionsLayout;
            duplicateCookbook.PhotoSize = this.PhotoSize;
            duplicateCookbook.PhotoPosition = this.PhotoPosition;
            duplicateCookbook.IngredientsFontWeight = this.IngredientsFontWeight;
            duplicateCookbook.HasCoverPage = this.HasCoverPage;
            duplicateCookbook.CoverPageLayout = this.CoverPageLayout;
            duplicateCookbook.CoverPagePhoto = this.CoverPagePhoto == null ? null : (byte[])this.CoverPagePhoto.Clone();
            duplicateCookbook.CoverPagePhotoThumbnail = this.CoverPagePhotoThumbnail == null ? null : (byte[])this.CoverPagePhotoThumbnail.Clone();
            duplicateCookbook.CoverPageTitle = this.CoverPageTitle;
            duplicateCookbook.CoverPageSubtitle = this.CoverPageSubtitle;
            duplicateCookbook.CoverPageTextColour = this.CoverPageTextColour;
            duplicateCookbook.CoverPageBackgroundColour = this.CoverPageBackgroundColour;
            duplicateCookbook.TableOfContentsLayout = this.TableOfContentsLayout;
            duplicateCookbook.PageNumbers = this.PageNumbers;
            duplicateCookbook.IncludeCourses = this.IncludeCourses;
            duplicateCookbook.IncludeCategories = this.IncludeCategories;
            duplicateCookbook.IncludeCollections = this.IncludeCollections;
            duplicateCookbook.IncludeSource = this.IncludeSource;
            duplicateCookbook.IncludeRating = this.IncludeRating;
            duplicateCookbook.IncludeNotes = this.IncludeNotes;
            duplicateCookbook.IncludeNutrition = this.IncludeNutrition;
            duplicateCookbook.IncludeMainPhoto = this.IncludeMainPhoto;
            duplicateCookbook.IncludeAdditionalPhotos = this.IncludeAdditionalPhotos;
            // Items are cloned so repositioning or deleting them in the duplicate leaves the
            // original's list intact.
            duplicateCookbook.CookbookItems = new ObservableCollection<CookbookItem>(this.CookbookItems.Select(i => i.Clone()));

            return duplicateCookbook;
        }

        #endregion copying

        #region comparison

        /// <summary>
        /// Compares base values, every setting, the photo bytes and the items in order. Reading
        /// CoverPagePhoto on either side can load the full photo from the repository before
        /// comparing.
        /// </summary>
        public override bool ValueEquals(Cookbook cookbook)
        {
            return
                base.ValueEquals(cookbook) &&
                this.Name == cookbook.Name &&
                this.PageWidthInches == cookbook.PageWidthInches &&
                this.PageHeightInches == cookbook.PageHeightInches &&
                this.PageOrientation == cookbook.PageOrientation &&
                this.PageMarginSize == cookbook.PageMarginSize &&
                this.Font == cookbook.Font &&
                this.TextSize == cookbook.TextSize &&
                this.TextColour == cookbook.TextColour &&
                this.SecondaryTextColour == cookbook.SecondaryTextColour &&
                this.IngredientsDirectionsLayout == cookbook.IngredientsDirectionsLayout &&
                this.PhotoSize == cookbook.PhotoSize &&
                this.PhotoPosition == cookbook.PhotoPosition &&
                this.IngredientsFontWeight == cookbook.IngredientsFontWeight &&
                this.HasCoverPage == cookbook.HasCoverPage &&
                this.CoverPageLayout == cookbook.CoverPageLayout &&
                GarnoLio.Core.Common.Utils.ByteArrayCompare(this.CoverPagePhoto, cookbook.CoverPagePhoto) &&
                GarnoLio.Core.Common.Utils.ByteArrayCompare(this.CoverPagePhotoThumbnail, cookbook.CoverPagePhotoThumbnail) &&
                this.CoverPageTitle == cookbook.CoverPageTitle &&
                this.CoverPageSubtitle == cookbook.CoverPageSubtitle &&
                this.CoverPageTextColour == cookbook.CoverPageTextColour &&
                this.CoverPageBackgroundColour == cookbook.CoverPageBackgroundColour &&
                this.TableOfContentsLayout == cookbook.TableOfContentsLayout &&
                this.PageNumbers == cookbook.PageNumbers &&
                this.IncludeCourses == cookbook.IncludeCourses &&
                this.IncludeCategories == cookbook.IncludeCategories &&
                this.IncludeCollections == cookbook.IncludeCollections &&
                this.IncludeSource == cookbook.IncludeSource &&
                this.IncludeRating == cookbook.IncludeRating &&
                this.IncludeNotes == cookbook.IncludeNotes &&
                this.IncludeNutrition == cookbook.IncludeNutrition &&
                this.IncludeMainPhoto == cookbook.IncludeMainPhoto &&
                this.IncludeAdditionalPhotos == cookbook.IncludeAdditionalPhotos &&
                this.CookbookItemsSequenceEquals(this.CookbookItems, cookbook.CookbookItems);
        }

        /// <summary>
        /// Walks both lists in step and requires each pair to be value-equal. When the first list
        /// runs out, the second must also be exhausted: A,B against A,B,C passes the loop, then the
        /// extra MoveNext on the second succeeds and the result is false.
        /// </summary>
        private bool CookbookItemsSequenceEquals(ObservableCollection<CookbookItem> first, ObservableCollection<CookbookItem> second)
        {
            using (var firstEnumerator = first.GetEnumerator())
            using (var secondEnumerator = second.GetEnumerator())
            {
                while (firstEnumerator.MoveNext())
                {
                    if (!secondEnumerator.MoveNext() || !firstEnumerator.Current.ValueEquals(secondEnumerator.Current))
                    {
                        return false;
                    }
                }
                if (secondEnumerator.MoveNext())
                {
                    return false;
                }
            }
            return true;
        }

        #endregion comparison

        #region ordering

        /// <summary>
        /// Renumbers positions to match the current list order, 0 to Count-1, only when a move was
        /// detected; otherwise stored positions, which may have gaps such as 0, 2, 5 after
        /// deletions, are left alone.
        /// </summary>
        public void ReorderCookbookItems()
        {
            if (hasBeenReordered)
            {
                hasBeenReordered = false;
                for (var i = 0; i < this.cookbookItems.Count; i++)
                {
                    this.cookbookItems[i].Position = i;
                }
            }
        }

        #endregion ordering

        #region ISyncEntity

        /// <summary>
        /// Enums are sent as their int values and photo arrays are cloned, so the sync entity does
        /// not share buffers with this cookbook. Reading CoverPagePhoto here can load the full
        /// photo from the repository.
        /// </summary>
        public override void CopyToSyncEntity(SyncEntityBase syncEntity)
        {
            var syncCookbook = (SyncCookbook)syncEntity;
            base.CopyToSyncEntityBase(syncEntity);

            syncCookbook.Name = this.Name;
            syncCookbook.PageWidthInches = this.PageWidthInches;
            syncCookbook.PageHeightInches = this.PageHeightInches;
            syncCookbook.PageOrientation = (int)this.PageOrientation;
            syncCookbook.PageMarginSize = (int)this.PageMarginSize;
            syncCookbook.Font = this.Font;
            syncCookbook.TextSize = (int)this.TextSize;
            syncCookbook.TextColour = this.TextColour;
            syncCookbook.SecondaryTextColour = this.SecondaryTextColour;
            syncCookbook.IngredientsDirectionsLayout = (int)this.IngredientsDirectionsLayout;
            syncCookbook.PhotoSize = (int)this.PhotoSize;
            syncCookbook.PhotoPosition = (int)this.PhotoPosition;
            syncCookbook.IngredientsFontWeight = (int)this.IngredientsFontWeight;
            syncCookbook.HasCoverPage = this.HasCoverPage;
            syncCookbook.CoverPageLayout = (int)this.CoverPageLayout;
            syncCookbook.CoverPagePhoto = this.CoverPagePhoto == null ? null : (byte[])this.CoverPagePhoto.Clone();
            syncCookbook.CoverPagePhotoThumbnail = this.CoverPagePhotoThumbnail == null ? null : (byte[])this.CoverPagePhotoThumbnail.Clone();
            syncCookbook.CoverPageTitle = this.CoverPageTitle;
            syncCookbook.CoverPageSubtitle = this.CoverPageSubtitle;
            syncCookbook.CoverPageTextColour = this.CoverPageTextColour;
            syncCookbook.CoverPageBackgroundColour = this.CoverPageBackgroundColour;
            syncCookbook.TableOfContentsLayout = (int)this.TableOfContentsLayout;
            syncCookbook.PageNumbers = (int)this.PageNumbers;
            syncCookbook.IncludeCourses = this.IncludeCourses;
            syncCookbook.IncludeCategories = this.IncludeCategories;
            syncCookbook.IncludeCollections = this.IncludeCollections;
            syncCookbook.IncludeSource = this.IncludeSource;
            syncCookbook.IncludeRating = this.IncludeRating;
            syncCookbook.IncludeNotes = this.IncludeNotes;
            syncCookbook.IncludeNutrition = this.IncludeNutrition;
            syncCookbook.IncludeMainPhoto = this.IncludeMainPhoto;
            syncCookbook.IncludeAdditionalPhotos = this.IncludeAdditionalPhotos;
            // Each item is converted to its own sync form, in current list order.
            syncCookbook.CookbookItems = this.CookbookItems.Select(i => i.ToSyncEntity()).ToArray();
        }

        /// <summary>
        /// Reverses CopyToSyncEntity with plain int-to-enum casts and cloned photo arrays, and
        /// replaces the whole item list, so local items not present in the sync entity are dropped.
        /// </summary>
        public override void CopyFromSyncEntity(SyncEntityBase syncEntity)
        {
            var syncCookbook = (SyncCookbook)syncEntity;
            base.CopyFromSyncEntityBase(syncEntity);

            this.Name = syncCookbook.Name;
            this.PageWidthInches = syncCookbook.PageWidthInches;
            this.PageHeightInches = syncCookbook.PageHeightInches;
            this.PageOrientation = (CookbookPageOrientation)syncCookbook.PageOrientation;
            this.PageMarginSize = (CookbookPageMarginSize)syncCookbook.PageMarginSize;
            this.Font = syncCookbook.Font;
            this.TextSize = (CookbookTextSize)syncCookbook.TextSize;
            this.TextColour = syncCookbook.TextColour;
            this.SecondaryTextColour = syncCookbook.SecondaryTextColour;
            this.IngredientsDirectionsLayout = (CookbookIngredientsDirectionsLayout)syncCookbook.IngredientsDirectionsLayout;
            this.PhotoSize = (CookbookPhotoSize)syncCookbook.PhotoSize;
            this.PhotoPosition = (CookbookPhotoPosition)syncCookbook.PhotoPosition;
            this.IngredientsFontWeight = (CookbookIngredientsFontWeight)syncCookbook.IngredientsFontWeight;
            this.HasCoverPage = syncCookbook.HasCoverPage;
            this.CoverPageLayout = (CookbookCoverPageLayout)syncCookbook.CoverPageLayout;
            this.CoverPagePhoto = syncCookbook.CoverPagePhoto == null ? null : (byte[])syncCookbook.CoverPagePhoto.Clone();
            this.CoverPagePhotoThumbnail = syncCookbook.CoverPagePhotoThumbnail == null ? null : (byte[])syncCookbook.CoverPagePhotoThumbnail.Clone();
            this.CoverPageTitle = syncCookbook.CoverPageTitle;
            this.CoverPageSubtitle = syncCookbook.CoverPageSubtitle;
            this.CoverPageTextColour = syncCookbook.CoverPageTextColour;
            this.CoverPageBackgroundColour = syncCookbook.CoverPageBackgroundColour;
            this.TableOfContentsLayout = (CookbookTableOfContentsLayout)syncCookbook.TableOfContentsLayout;
            this.PageNumbers = (CookbookPageNumbers)syncCookbook.PageNumbers;
            this.IncludeCourses = syncCookbook.IncludeCourses;
            this.IncludeCategories = syncCookbook.IncludeCategories;
            this.IncludeCollections = syncCookbook.IncludeCollections;
            this.IncludeSource = syncCookbook.IncludeSource;
            this.IncludeRating = syncCookbook.IncludeRating;
            this.IncludeNotes = syncCookbook.IncludeNotes;
            this.IncludeNutrition = syncCookbook.IncludeNutrition;
            this.IncludeMainPhoto = syncCookbook.IncludeMainPhoto;
            this.IncludeAdditionalPhotos = syncCookbook.IncludeAdditionalPhotos;
            this.CookbookItems = new ObservableCollection<CookbookItem>(syncCookbook.CookbookItems.Select(i => CookbookItem.FromSyncEntity(i)));
        }

        #endregion ISyncEntity

        #region page size defaults

        /// <summary>
        /// Letter size in inches for letter regions, otherwise A4 width rounded to 8.27.
        /// </summary>
        private static double GetDefaultCookbookPageWidthInches() { return IsLetterDefaultPageSizeRegion() ? 8.5 : 8.27; }
        /// <summary>
        /// 11 inches for letter regions, otherwise A4 height rounded to 11.69.
        /// </summary>
        private static double GetDefaultCookbookPageHeightInches() { return IsLetterDefaultPageSizeRegion() ? 11d : 11.69; }
        /// <summary>
        /// The region code is upper-cased before comparison, so "us" counts as letter and "gb" does
        /// not; an empty code is also treated as a letter region.
        /// </summary>
        private static bool IsLetterDefaultPageSizeRegion() { var regionCode = ServiceLocator.LocalizationUtils.GetRegionCode().ToUpper(); return regionCode == "US" || regionCode == "CA" || string.IsNullOrEmpty(regionCode); }

        #endregion page size defaults

        #region check has pages

        /// <summary>
        /// Shows the empty-cookbook message when there is nothing to print, then returns
        /// HasAnyPages evaluated again after the message box closes.
        /// </summary>
        public async Task<bool> CheckHasAnyPages(object caller)
        {
            if (!this.HasAnyPages)
                await ServiceLocator.MessageBoxUtils.ShowMessageBox(caller, AppResources.Cookbook_Add_one_or_more_recipes_to_the_cookbook, AppResources.Cookbook_Cookbook_empty);
            return this.HasAnyPages;
        }

        /// <summary>
        /// Same message as CheckHasAnyPages, but only recipe items count, so a cookbook holding
        /// only chapters or a cover page still fails this check.
        /// </summary>
        public async Task<bool> CheckHasAnyRecipes(object caller)
        {
            if (this.RecipeCount == 0)
                await ServiceLocator.MessageBoxUtils.ShowMessageBox(caller, AppResources.Cookbook_Add_one_or_more_recipes_to_the_cookbook, AppResources.Cookbook_Cookbook_empty);
            return this.RecipeCount > 0;
        }

        #endregion check has pages

        #region recipe cookbook items

        /// <summary>
        /// This is only useful when updating the recipe list from an add-recipes-to-cookbook dialog. It's this dialog's awful fault.
        /// </summary>
        public static async Task AddRecipeToCookbook(Recipe recipe, Cookbook cookbook, Action<string> showToast)
        {
            // Wraps the single recipe in a list so the toast and save logic stay in one place.
            await Cookbook.AddRecipesToCookbook(new List<Recipe> { recipe }, cookbook, showToast);
        }

        /// <summary>
        /// This is only useful when updating the recipe list from an add-recipes-to-cookbook dialog. It's this dialog's awful fault.
        /// </summary>
        public static async Task AddRecipesToCookbook(List<Recipe> recipes, Cookbook cookbook, Action<string> showToast)
        {
            // Works on a fresh copy read from the repository by Id, so the passed-in instance is
            // not modified, and the caller must reload to see the added recipes.
            var repository = new CookbookRepository();
            cookbook = repository.GetById(cookbook.Id);
            cookbook.AddRecipes(recipes);
            await cookbook.SaveChanges();
            // One recipe produces a toast naming its title; any other count produces the number
            // followed by the lowercased plural recipe string.
            showToast.Invoke($"{(recipes.Count == 1 ? recipes[0].Title : recipes.Count.ToString() + " " + AppResources.App_Recipes.ToLower())} {AppResources.Cookbook_added_to_cookbook}");
        }

        // Awful: juggling an interface, pulling out selected items, one by one
        public void AddSelectedAddToCookbookItems(ObservableCollection<SelectableObject<AddToCookbookItem>> selectableAddToCookbookItems, Action<string> showToast)
        {
            // Walks the flat picker list in order: a chapter header sets the chapter that
            // following checked recipes go into, and checked recipes and headers are queued for
            // removal from the picker.
            var recipesAddedCount = 0;
            var currentChapterTitle = string.Empty;
            var chaptersToRemove = new List<SelectableObject<AddToCookbookItem>>();
            SelectableObject<AddToCookbookItem> currentChapter = null;

            foreach (var selectableAddToCookbookItem in selectableAddToCookbookItems)
            {
                if (selectableAddToCookbookItem.Value.ItemType == AddToCookbookItemType.Chapter)
                {
                    currentChapterTitle = selectableAddToCookbookItem.Value.Title;
                    currentChapter = selectableAddToCookbookItem;
                    chaptersToRemove.Add(currentChapter);
                }
                else if (selectableAddToCookbookItem.IsChecked)
                {
                    this.AddRecipeToChapter(selectableAddToCookbookItem.Value.RecipeId, currentChapterTitle);
                    chaptersToRemove.Add(selectableAddToCookbookItem);
                    recipesAddedCount++;
                }
                else if (currentChapter != null)
                {
                    chaptersToRemove.Remove(currentChapter);
                }
            }

            // Removal runs after the walk, because removing from the collection while enumerating
            // it would throw.
            foreach (var chapterToRemove in chaptersToRemove)
            {
                selectableAddToCookbookItems.Remove(chapterToRemove);
            }

            // A null callback skips the toast; the recipes are still added.
            if (showToast != null)
            {
                ShowRecipesAddToCookbookToast(showToast, recipesAddedCount);
            }
        }

        public void ShowRecipesAddToCookbookToast(Action<string> showToast, int recipesCount)
        {
            showToast.Invoke($"{recipesCount} {(recipesCount == 1 ? AppResources.App_Recipe : AppResources.App_Recipes).ToLower()} {AppResources.Cookbook_added_to_cookbook}");
        }

        /// <summary>
        /// When a title is given, a chapter with that title is reused if one exists, compared
        /// case-insensitively, otherwise a new chapter is appended first. The recipe is then
        /// appended at the next position after all existing items.
        /// </summary>
        private void AddRecipeToChapter(string recipeId, string chapterTitle)
        {
            if (!string.IsNullOrEmpty(chapterTitle))
            {
                var chapter = this.CookbookItems.Where(i => i.ItemType == CookbookItemType.Chapter && i.Title.Equals(chapterTitle, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
                if (chapter == null)
                {
                    chapter = this.AddChapter(chapterTitle);
                }
                this.AddRecipe(recipeId);
            }
            else
            {
                this.AddRecipe(recipeId);
            }
        }

        /// <summary>
        /// The expectation here is that you've already fired a SaveChanges prior to this
        /// </summary>
        public void AddRecipes(IEnumerable<Recipe> recipes)
        {
            // Adds one item per recipe in the given order; no SaveChanges is made here.
            foreach (var recipe in recipes)
            {
                AddRecipe(recipe.Id);
            }
        }

        /// <summary>
        /// The expectation here is that you've already fired a SaveChanges prior to this
        /// </summary>
        public void AddRecipes(IEnumerable<string> recipeIds)
        {
            foreach (var recipeId in recipeIds)
            {
                AddRecipe(recipeId);
            }
        }

        /// <summary>
        /// The expectation here is that you've already fired a SaveChanges prior to this
        /// </summary>
        public void AddRecipe(string recipeId)
        {
            // Duplicates are not rejected: adding the same id twice gives two recipe items. The
            // position is set from the current maximum before the item joins the list, so it lands
            // after every existing item.
            var cookbookItem = new CookbookItem();
            cookbookItem.ItemType = CookbookItemType.Recipe;
            cookbookItem.RecipeId = recipeId;
            cookbookItem.Position = GetNextPosition(cookbookItem);
            CookbookItems.Add(cookbookItem);

            OnPropertyChanged(nameof(RecipeCount));
            OnPropertyChanged(nameof(RecipeCountDescription));
            OnPropertyChanged(nameof(ChapterAndRecipeCountDescription));
        }
        /// <summary>
        /// Removes by reference and refreshes the count texts; remaining positions are not
        /// renumbered.
        /// </summary>
        public void DeleteRecipe(CookbookItem cookbookItem)
        {
            this.CookbookItems.Remove(cookbookItem);
            OnPropertyChanged(nameof(RecipeCount));
            OnPropertyChanged(nameof(RecipeCountDescription));
            OnPropertyChanged(nameof(ChapterAndRecipeCountDescription));
        }

        /// <summary>
        /// Snapshots the items whose recipe no longer resolves before removing them, since removing
        /// from the collection while the query enumerates it would throw.
        /// </summary>
        public void RemoveDeletedRecipeCookbookItems()
        {
            foreach (var deletedCookbookItemRecipe in this.CookbookItems.Where(i => i.ItemType == CookbookItemType.Recipe && RecipeCollection.Instance.GetById(i.RecipeId) == null).ToList())
            {
                this.CookbookItems.Remove(deletedCookbookItemRecipe);
            }
        }

        /// <summary>
        /// Checks only recipe items; a chapter or text page is never matched.
        /// </summary>
        public bool ContainsRecipe(Recipe recipe)
        {
            return this.CookbookItems.Any(i => i.ItemType == CookbookItemType.Recipe && i.RecipeId == recipe.Id);
        }

        /// <summary>
        /// I seriously hate that recipe swipe list/ cookbook single recipe swipe/etc all has its own completely different repositories and collections.
        /// </summary>
        public async Task RemoveRecipe(Recipe recipe)
        {
            // Removes every item for the recipe, not just the first, from a fresh copy read by Id,
            // and saves only when at least one was found. This instance's own item list is not
            // changed.
            var repository = new CookbookRepository();
            var cookbook = repository.GetById(this.Id);
            var recipeItems = cookbook.CookbookItems.Where(i => i.ItemType == CookbookItemType.Recipe && i.RecipeId == recipe.Id).ToList();
            if (recipeItems.Any())
            {
                foreach (var recipeItem in recipeItems)
                {
                    cookbook.cookbookItems.Remove(recipeItem);
                }
                await cookbook.SaveChanges();
            }
        }

        #endregion recipe cookbook items

        #region chapter cookbook items

        /// <summary>
        /// The expectation here is that you've already fired a SaveChanges prior to this
        /// </summary>
        public CookbookItem AddChapter(string title)
        {
            // Returns the new item so callers such as AddRecipeToChapter can use it; RecipeCount
            // is unaffected, so only the combined description is refreshed.
            var cookbookItem = new CookbookItem();
            cookbookItem.ItemType = CookbookItemType.Chapter;
            cookbookItem.Title = title;
            cookbookItem.Position = GetNextPosition(cookbookItem);
            CookbookItems.Add(cookbookItem);

            OnPropertyChanged(nameof(ChapterAndRecipeCountDescription));

            return cookbookItem;
        }
        /// <summary>
        /// Changes only the title; position and type are kept.
        /// </summary>
        public void UpdateChapter(CookbookItem cookbookItem, string title) { cookbookItem.Title = title; }
        public void DeleteChapter(CookbookItem cookbookItem)
        {
            this.CookbookItems.Remove(cookbookItem);
            OnPropertyChanged(nameof(ChapterAndRecipeCountDescription));
        }
        
        /// <summary>
        /// Text pages count toward neither recipes nor chapters, so no count properties are
        /// refreshed.
        /// </summary>
        public void AddTextPage(string title)
        {
            var cookbookItem = new CookbookItem();
            cookbookItem.ItemType = CookbookItemType.TextPage;
            cookbookItem.Title = title;
            cookbookItem.Position = GetNextPosition(cookbookItem);
            CookbookItems.Add(cookbookItem);
        }
        public void UpdateTextPage(CookbookItem cookbookItem, string title) { cookbookItem.Title = title; }
        public void DeleteTextPage(CookbookItem cookbookItem)
        {
            this.CookbookItems.Remove(cookbookItem);
        }
        /// <summary>
        /// One more than the highest stored position, or 0 for an empty list; with positions 0, 3
        /// and 4 the next is 5, so gaps left by deletions are never reused.
        /// </summary>
        private int GetNextPosition(CookbookItem cookbookItem) { return this.CookbookItems.Count > 0 ? this.CookbookItems.Max(sli => sli.Position) + 1 : 0; }

        #endregion chapter cookbook items

        #region event handlers

        /// <summary>
        /// A Remove arms the flag and the next Add marks the list as reordered, matching a drag
        /// that removes an item and inserts it elsewhere. A deletion followed later by any Add,
        /// such as AddRecipe, also sets the flag, which only means positions are renumbered on the
        /// next ReorderCookbookItems.
        /// </summary>
        private void CookbookItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if(e.Action == NotifyCollectionChangedAction.Remove)
            {
                isReordering = true;
            }
            else if (e.Action == NotifyCollectionChangedAction.Add && isReordering)
            {
                this.hasBeenReordered = true;
                this.isReordering = false;
            }
        }

        #endregion event handlers

        #region repository

        /// <summary>
        /// Soft delete: the flag is set and SaveChanges decides whether the row is updated with the
        /// flag or removed.
        /// </summary>
        public async Task DeleteCookbook()
        {
            this.IsDeleted = true;
            await SaveChanges();
        }

        /// <summary>
        /// The whole write happens in one transaction, and the sync is queued only after the
        /// connection is disposed. LastModified is refreshed from the repository and the entity is
        /// marked dirty before writing.
        /// </summary>
        public async Task SaveChanges()
        {
            var repository = new CookbookRepository();
            using (ISQLiteConnection db = repository.BeginTransaction())
            {
                this.LastModified = repository.GetCurrentLastModified(this.Id);
                this.IsDirty = true;
                // Anything not deleted, or deleted with a LastModified value from the repository,
                // is written with the flag set; a deleted cookbook for which the repository
                // returns no LastModified is removed through Delete instead.
                if (!this.IsDeleted || (this.IsDeleted && this.LastModified.HasValue))
                {
                    await InsertOrUpdate(db, true, true);
                }
                else
                {
                    await Delete(db, true);
                }
                repository.Commit(db);
            }
            SyncManager.Instance.QueueCookbookSync(false);
        }

        /// <summary>
        /// Writes incoming sync data without refreshing LastModified, marking the entity dirty or
        /// queuing a new sync, unlike SaveChanges.
        /// </summary>
        public override async Task InsertOrUpdateFromSync()
        {
            var repository = new CookbookRepository();
            using (ISQLiteConnection db = repository.BeginTransaction())
            {
                await InsertOrUpdate(db, true, true);
                repository.Commit(db);
            }
        }

        /// <summary>
        /// The base call returns the version stored before this write, which is passed to listeners
        /// with the new state. Clearing the photo afterwards frees the full-size bytes, which the
        /// CoverPagePhoto getter reloads on demand while the thumbnail remains.
        /// </summary>
        public async Task InsertOrUpdate(ISQLiteConnection db, bool raiseDataUpdatedEvent, bool clearPhotoAfterUpdate)
        {
            var previousVersion = base.InsertOrUpdate(db);
            if (clearPhotoAfterUpdate) { this.ClearCoverPagePhoto(); }
            // Listeners are invoked through the UI dispatcher so handlers can update bound views
            // directly; nothing is dispatched when no handler is attached or the flag is false.
            if (raiseDataUpdatedEvent && OnCookbookDataUpdatedEvent != null) { await ServiceLocator.UIDispatcher.InvokeOnUI(() => { OnCookbookDataUpdatedEvent.Invoke(this, previousVersion, raiseDataUpdatedEvent); }); }
        }

        /// <summary>
        /// Removes the row for a delete received from sync, in its own transaction, and still
        /// notifies listeners.
        /// </summary>
        public override async Task DeleteFromSync()
        {
            var repository = new CookbookRepository();
            using (ISQLiteConnection db = repository.BeginTransaction())
            {
                await Delete(db, true);
                repository.Commit(db);
            }
        }

        /// <summary>
        /// Same notification pattern as InsertOrUpdate, with the version held before the delete as
        /// the previous cookbook.
        /// </summary>
        public async Task Delete(ISQLiteConnection db, bool raiseDataUpdatedEvent)
        {
            var previousVersion = base.Delete(db);
            if (raiseDataUpdatedEvent && OnCookbookDataUpdatedEvent != null) { await ServiceLocator.UIDispatcher.InvokeOnUI(() => { OnCookbookDataUpdatedEvent.Invoke(this, previousVersion, raiseDataUpdatedEvent); }); }
        }

        public static string DefaultCoverPagePhotoFilename = CookbookCoverPagePhotoItem.DefaultCookbookCoverPagePhotoFilename;
        /// <summary>
        /// Null until EnsureDefaultCookbookCoverPagePhotosInitialised loads it; CreateNewCookbook
        /// assigns this array by reference.
        /// </summary>
        public static byte[] DefaultCoverPagePhoto;
        public static byte[] DefaultCoverPagePhotoThumbnail;
        /// <summary>
        /// Localised once at type initialisation, so a later language change does not update these
        /// default titles.
        /// </summary>
        public static readonly string DefaultCoverPageTitle = AppResources.Cookbook_Title;
        public static readonly string DefaultCoverPageSubtitle = AppResources.Cookbook_Subtitle;
        /// <summary>
        /// Default colours are stored as ARGB ints, the same form used by the colour properties and
        /// the database.
        /// </summary>
        public static readonly int DefaultCoverPageTextColour = CookbookColours.DefaultCoverPageTextColour.ToIntValue;
        public static readonly int DefaultCoverPageBackgroundColour = CookbookColours.DefaultCoverPageBackgroundColour.ToIntValue;
        public static readonly int DefaultTextColour = CookbookColours.DefaultTextColour.ToIntValue;
        public static readonly int DefaultSecondaryTextColour = CookbookColours.DefaultSecondaryTextColour.ToIntValue;

        #endregion repository
    }
}
