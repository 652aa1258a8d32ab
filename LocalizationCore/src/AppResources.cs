/*
 * Exposes localized interface text as static read-only properties, one per resource key, on the
 * partial AppResources class. Every getter passes its key and the class's resourceCulture to
 * ResourceManager.GetString and returns the result unchanged. Nothing is cached, formatted or
 * chosen here, so whatever resourceCulture holds at the moment of a read decides which translation
 * comes back. The keys fall into prefix groups for recipe scanning, recipe search, recipe view and
 * release notes. Callers pick the property they need, including the platform-specific and
 * source-specific variants.
 */
namespace Localization.Core
{
    public partial class AppResources {
        
        /// <summary>
        /// This is the first of a pair that differs only by the _Android_iOS / _Windows_macOS
        /// suffix. Nothing in this class chooses between them, so the caller must read the property
        /// that matches the running platform.
        /// </summary>
        public static string RecipeScan_FirstRunMessage_Ingredients_Android_iOS {
            get {
                return ResourceManager.GetString("RecipeScan_FirstRunMessage_Ingredients_Android_iOS", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is the desktop counterpart of the property above. The two keys are separate
        /// literals, so a translation added for one does not supply the other, and each must be
        /// entered in every culture's resources on its own.
        /// </summary>
        public static string RecipeScan_FirstRunMessage_Ingredients_Windows_macOS {
            get {
                return ResourceManager.GetString("RecipeScan_FirstRunMessage_Ingredients_Windows_macOS", resourceCulture);
            }
        }
        
        /// <summary>
        /// The lookup runs again on every read. Code that shows this message after several photos
        /// are picked therefore gets text in the culture resourceCulture names at that instant, not
        /// the culture in force when the class was first used.
        /// </summary>
        public static string RecipeScan_FirstRunMessage_MultiplePhotosSelected {
            get {
                return ResourceManager.GetString("RecipeScan_FirstRunMessage_MultiplePhotosSelected", resourceCulture);
            }
        }
        
        /// <summary>
        /// Renaming this property alone changes nothing at runtime, since the lookup uses the
        /// literal below. Renaming the key in the resource table alone leaves this getter pointing
        /// at a stale key.
        /// </summary>
        public static string RecipeScan_FirstRunMessage_Now_scan_any_other_parts {
            get {
                return ResourceManager.GetString("RecipeScan_FirstRunMessage_Now_scan_any_other_parts", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key differs from RecipeScan_Select_PDF further down only by letter case. Whether
        /// the lookup treats them as different keys depends on the ResourceManager's IgnoreCase
        /// setting, so keep both literals exactly as written and do not merge the two properties.
        /// </summary>
        public static string RecipeScan_FirstRunMessage_Select_pdf {
            get {
                return ResourceManager.GetString("RecipeScan_FirstRunMessage_Select_pdf", resourceCulture);
            }
        }
        
        /// <summary>
        /// The class keeps no record of whether a first run has happened. Deciding when this
        /// first-run text appears is left entirely to the code that reads it.
        /// </summary>
        public static string RecipeScan_FirstRunMessage_Take_photo {
            get {
                return ResourceManager.GetString("RecipeScan_FirstRunMessage_Take_photo", resourceCulture);
            }
        }
        
        /// <summary>
        /// The title keys follow the same platform split as the ingredients keys. A caller showing
        /// the first-run screen on a phone would read this one together with the _Android_iOS
        /// ingredients property, not mix it with the desktop variants.
        /// </summary>
        public static string RecipeScan_FirstRunMessage_Title_Android_iOS {
            get {
                return ResourceManager.GetString("RecipeScan_FirstRunMessage_Title_Android_iOS", resourceCulture);
            }
        }
        
        public static string RecipeScan_FirstRunMessage_Title_Windows_macOS {
            get {
                return ResourceManager.GetString("RecipeScan_FirstRunMessage_Title_Windows_macOS", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key has no underscore between FirstRunMessage and Pdf, unlike
        /// RecipeScan_FirstRunMessage_Select_pdf. They are two distinct keys, and a name typed from
        /// memory in either style will not match the other.
        /// </summary>
        public static string RecipeScan_FirstRunMessagePdf {
            get {
                return ResourceManager.GetString("RecipeScan_FirstRunMessagePdf", resourceCulture);
            }
        }
        
        public static string RecipeScan_FirstRunMessagePhotos {
            get {
                return ResourceManager.GetString("RecipeScan_FirstRunMessagePhotos", resourceCulture);
            }
        }
        
        /// <summary>
        /// RECIPE_TITLE is simply part of the key. The getter returns the stored text untouched, so
        /// inserting an actual recipe title, if the text calls for one, is up to the caller.
        /// </summary>
        public static string RecipeScan_Found_recipe_RECIPE_TITLE {
            get {
                return ResourceManager.GetString("RecipeScan_Found_recipe_RECIPE_TITLE", resourceCulture);
            }
        }
        
        /// <summary>
        /// This getter only supplies the progress wording. No loading state is tracked here, so
        /// showing and hiding the text is the caller's responsibility.
        /// </summary>
        public static string RecipeScan_Loading_photo {
            get {
                return ResourceManager.GetString("RecipeScan_Loading_photo", resourceCulture);
            }
        }
        
        /// <summary>
        /// No limit is applied or inserted by this getter. The number the key's
        /// MAXIMUM_PHOTOS_PER_SCAN token names must be filled in by the code that formats the
        /// returned text.
        /// </summary>
        public static string RecipeScan_Maximum_MAXIMUM_PHOTOS_PER_SCAN_photos_allowed_per_scan {
            get {
                return ResourceManager.GetString("RecipeScan_Maximum_MAXIMUM_PHOTOS_PER_SCAN_photos_allowed_per_scan", resourceCulture);
            }
        }
        
        /// <summary>
        /// Connectivity is not checked anywhere in this class. The getter returns the same text
        /// whether or not a connection exists.
        /// </summary>
        public static string RecipeScan_No_internet_connection {
            get {
                return ResourceManager.GetString("RecipeScan_No_internet_connection", resourceCulture);
            }
        }
        
        public static string RecipeScan_No_recipe_found {
            get {
                return ResourceManager.GetString("RecipeScan_No_recipe_found", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key and the two below share the RECIPE_PROPERTY token but are three independent
        /// keys. Each returns raw text, and any replacement of the token happens after the getter
        /// returns.
        /// </summary>
        public static string RecipeScan_No_RECIPE_PROPERTY_found {
            get {
                return ResourceManager.GetString("RecipeScan_No_RECIPE_PROPERTY_found", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key carries the token twice. A single String.Replace on the returned text would put
        /// the same value in both places, so filling two different names needs a positional
        /// approach.
        /// </summary>
        public static string RecipeScan_No_RECIPE_PROPERTY_or_RECIPE_PROPERTY_found {
            get {
                return ResourceManager.GetString("RecipeScan_No_RECIPE_PROPERTY_or_RECIPE_PROPERTY_found", resourceCulture);
            }
        }
        
        /// <summary>
        /// The "selected" variant is a separate key from the "found" variants above. Choosing
        /// between "nothing found" and "nothing selected" wording is a decision made by the reader
        /// of these properties.
        /// </summary>
        public static string RecipeScan_No_RECIPE_PROPERTY_selected {
            get {
                return ResourceManager.GetString("RecipeScan_No_RECIPE_PROPERTY_selected", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key and RecipeScan_No_text_was_found_in_the_selection below are distinct keys with
        /// similar wording. Each can carry its own translation, so they are not interchangeable.
        /// </summary>
        public static string RecipeScan_No_text_found {
            get {
                return ResourceManager.GetString("RecipeScan_No_text_found", resourceCulture);
            }
        }
        
        public static string RecipeScan_No_text_was_found_in_the_selection {
            get {
                return ResourceManager.GetString("RecipeScan_No_text_was_found_in_the_selection", resourceCulture);
            }
        }
        
        /// <summary>
        /// The preview keys (Preview, Preview_Edit, Preview_recipe) are looked up separately.
        /// Changing the wording of one in a culture leaves the others as they were.
        /// </summary>
        public static string RecipeScan_Preview {
            get {
                return ResourceManager.GetString("RecipeScan_Preview", resourceCulture);
            }
        }
        
        public static string RecipeScan_Preview_Edit {
            get {
                return ResourceManager.GetString("RecipeScan_Preview_Edit", resourceCulture);
            }
        }
        
        public static string RecipeScan_Preview_recipe {
            get {
                return ResourceManager.GetString("RecipeScan_Preview_recipe", resourceCulture);
            }
        }
        
        /// <summary>
        /// As with every property here, a read performs a lookup and nothing more. No property
        /// value of a recipe is inspected.
        /// </summary>
        public static string RecipeScan_Property_already_set {
            get {
                return ResourceManager.GetString("RecipeScan_Property_already_set", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is status text only. No PDF is opened or read by this getter.
        /// </summary>
        public static string RecipeScan_Reading_PDF {
            get {
                return ResourceManager.GetString("RecipeScan_Reading_PDF", resourceCulture);
            }
        }
        
        /// <summary>
        /// The partially-found messages form a grid of source (pdf, photo) by platform
        /// (Android_iOS, Windows_macOS). For example, a PDF scanned on macOS maps to
        /// RecipeScan_Recipe_partially_found_pdf_message_Windows_macOS, and that choice is made by
        /// the caller.
        /// </summary>
        public static string RecipeScan_Recipe_partially_found_pdf_message_Android_iOS {
            get {
                return ResourceManager.GetString("RecipeScan_Recipe_partially_found_pdf_message_Android_iOS", resourceCulture);
            }
        }
        
        public static string RecipeScan_Recipe_partially_found_pdf_message_Windows_macOS {
            get {
                return ResourceManager.GetString("RecipeScan_Recipe_partially_found_pdf_message_Windows_macOS", resourceCulture);
            }
        }
        
        /// <summary>
        /// The photo half of the partially-found grid mirrors the pdf half. Adding a new platform
        /// suffix would mean a new key and a new property for each of the two sources.
        /// </summary>
        public static string RecipeScan_Recipe_partially_found_photo_message_Android_iOS {
            get {
                return ResourceManager.GetString("RecipeScan_Recipe_partially_found_photo_message_Android_iOS", resourceCulture);
            }
        }
        
        public static string RecipeScan_Recipe_partially_found_photo_message_Windows_macOS {
            get {
                return ResourceManager.GetString("RecipeScan_Recipe_partially_found_photo_message_Windows_macOS", resourceCulture);
            }
        }
        
        /// <summary>
        /// The found messages use capitalised Pdf and Photo, while the partially-found keys above
        /// use lower-case pdf and photo. Key literals must be copied with their exact casing per
        /// family.
        /// </summary>
        public static string RecipeScan_RecipeFound_Pdf_Android_iOS {
            get {
                return ResourceManager.GetString("RecipeScan_RecipeFound_Pdf_Android_iOS", resourceCulture);
            }
        }
        
        public static string RecipeScan_RecipeFound_Pdf_Windows_macOS {
            get {
                return ResourceManager.GetString("RecipeScan_RecipeFound_Pdf_Windows_macOS", resourceCulture);
            }
        }
        
        /// <summary>
        /// This completes the four found keys for photo and pdf on each platform. A photo scanned
        /// on Android reads RecipeScan_RecipeFound_Photo_Android_iOS.
        /// </summary>
        public static string RecipeScan_RecipeFound_Photo_Android_iOS {
            get {
                return ResourceManager.GetString("RecipeScan_RecipeFound_Photo_Android_iOS", resourceCulture);
            }
        }
        
        public static string RecipeScan_RecipeFound_Photo_Windows_macOS {
            get {
                return ResourceManager.GetString("RecipeScan_RecipeFound_Photo_Windows_macOS", resourceCulture);
            }
        }
        
        /// <summary>
        /// The not-found keys repeat the found grid with the same casing. A failed PDF scan on iOS
        /// reads RecipeScan_RecipeNotFound_Pdf_Android_iOS.
        /// </summary>
        public static string RecipeScan_RecipeNotFound_Pdf_Android_iOS {
            get {
                return ResourceManager.GetString("RecipeScan_RecipeNotFound_Pdf_Android_iOS", resourceCulture);
            }
        }
        
        public static string RecipeScan_RecipeNotFound_Pdf_Windows_macOS {
            get {
                return ResourceManager.GetString("RecipeScan_RecipeNotFound_Pdf_Windows_macOS", resourceCulture);
            }
        }
        
        public static string RecipeScan_RecipeNotFound_Photo_Android_iOS {
            get {
                return ResourceManager.GetString("RecipeScan_RecipeNotFound_Photo_Android_iOS", resourceCulture);
            }
        }
        
        public static string RecipeScan_RecipeNotFound_Photo_Windows_macOS {
            get {
                return ResourceManager.GetString("RecipeScan_RecipeNotFound_Photo_Windows_macOS", resourceCulture);
            }
        }
        
        /// <summary>
        /// The text returned here names two outcomes, replace or append, but no text is combined
        /// here. Acting on the user's choice belongs to the caller.
        /// </summary>
        public static string RecipeScan_Replace_with_selected_text_or_add_selected_text_to_existing_text {
            get {
                return ResourceManager.GetString("RecipeScan_Replace_with_selected_text_or_add_selected_text_to_existing_text", resourceCulture);
            }
        }
        
        /// <summary>
        /// The return-from-preview messages come in Pdf and Photo versions only and have no
        /// platform split, unlike the found and not-found groups above.
        /// </summary>
        public static string RecipeScan_Return_From_Scan_Preview_Pdf_Message {
            get {
                return ResourceManager.GetString("RecipeScan_Return_From_Scan_Preview_Pdf_Message", resourceCulture);
            }
        }
        
        public static string RecipeScan_Return_From_Scan_Preview_Photo_Message {
            get {
                return ResourceManager.GetString("RecipeScan_Return_From_Scan_Preview_Photo_Message", resourceCulture);
            }
        }
        
        /// <summary>
        /// The page and photo wordings are kept as separate keys. This lets PDF and photo flows
        /// show different labels for the same step.
        /// </summary>
        public static string RecipeScan_Scan_additional_page {
            get {
                return ResourceManager.GetString("RecipeScan_Scan_additional_page", resourceCulture);
            }
        }
        
        public static string RecipeScan_Scan_additional_photo {
            get {
                return ResourceManager.GetString("RecipeScan_Scan_additional_photo", resourceCulture);
            }
        }
        
        /// <summary>
        /// The lower-case n is part of the key. No count is passed to the getter, so the photo
        /// count must be put into the returned text afterwards.
        /// </summary>
        public static string RecipeScan_Scan_n_photos {
            get {
                return ResourceManager.GetString("RecipeScan_Scan_n_photos", resourceCulture);
            }
        }
        
        public static string RecipeScan_Scan_page {
            get {
                return ResourceManager.GetString("RecipeScan_Scan_page", resourceCulture);
            }
        }
        
        public static string RecipeScan_Scan_photo {
            get {
                return ResourceManager.GetString("RecipeScan_Scan_photo", resourceCulture);
            }
        }
        
        /// <summary>
        /// The getter takes no arguments and has no side effects. Reading it repeatedly in a loop
        /// or binding only repeats the lookup.
        /// </summary>
        public static string RecipeScan_Scan_recipe {
            get {
                return ResourceManager.GetString("RecipeScan_Scan_recipe", resourceCulture);
            }
        }
        
        public static string RecipeScan_Scan_selection_to {
            get {
                return ResourceManager.GetString("RecipeScan_Scan_selection_to", resourceCulture);
            }
        }
        
        public static string RecipeScan_Scanning {
            get {
                return ResourceManager.GetString("RecipeScan_Scanning", resourceCulture);
            }
        }
        
        /// <summary>
        /// Only fixed text comes back. Any exception message or error detail from a failed scan has
        /// to be shown separately if needed.
        /// </summary>
        public static string RecipeScan_Scanning_error {
            get {
                return ResourceManager.GetString("RecipeScan_Scanning_error", resourceCulture);
            }
        }
        
        /// <summary>
        /// No operating-system version is checked here. The caller decides when this message
        /// applies and reads it then.
        /// </summary>
        public static string RecipeScan_Scanning_from_a_PDF_is_not_supported_in_this_version_of_Android {
            get {
                return ResourceManager.GetString("RecipeScan_Scanning_from_a_PDF_is_not_supported_in_this_version_of_Android", resourceCulture);
            }
        }
        
        /// <summary>
        /// The two literals are joined into one key at compile time. The break falls between
        /// "to_the" and "_latest_version", so the joined key equals the property name and no
        /// underscore is lost or doubled. Keep that property when editing either half.
        /// </summary>
        public static string RecipeScan_Scanning_not_available_in_this_version_of_GarnoLio_Please_update_to_the_latest_version {
            get {
                return ResourceManager.GetString("RecipeScan_Scanning_not_available_in_this_version_of_GarnoLio_Please_update_to_the" +
                        "_latest_version", resourceCulture);
            }
        }
        
        /// <summary>
        /// The PDF and photo descriptions are separate keys. Either can be changed in a culture
        /// without touching the other.
        /// </summary>
        public static string RecipeScan_ScanPdfDescription {
            get {
                return ResourceManager.GetString("RecipeScan_ScanPdfDescription", resourceCulture);
            }
        }
        
        public static string RecipeScan_ScanPhotoDescription {
            get {
                return ResourceManager.GetString("RecipeScan_ScanPhotoDescription", resourceCulture);
            }
        }
        
        public static string RecipeScan_Select_PDF {
            get {
                return ResourceManager.GetString("RecipeScan_Select_PDF", resourceCulture);
            }
        }
        
        /// <summary>
        /// This lower-case photo key has no case-variant twin, unlike Select_pdf / Select_PDF. Only
        /// the one spelling exists among these properties.
        /// </summary>
        public static string RecipeScan_Select_photo {
            get {
                return ResourceManager.GetString("RecipeScan_Select_photo", resourceCulture);
            }
        }
        
        /// <summary>
        /// The three Select_photo_from keys (pdf_page, scan_description, scanned_photo) share a
        /// prefix but are unrelated lookups. The getter does not link them.
        /// </summary>
        public static string RecipeScan_Select_photo_from_pdf_page {
            get {
                return ResourceManager.GetString("RecipeScan_Select_photo_from_pdf_page", resourceCulture);
            }
        }
        
        public static string RecipeScan_Select_photo_from_scan_description {
            get {
                return ResourceManager.GetString("RecipeScan_Select_photo_from_scan_description", resourceCulture);
            }
        }
        
        public static string RecipeScan_Select_photo_from_scanned_photo {
            get {
                return ResourceManager.GetString("RecipeScan_Select_photo_from_scanned_photo", resourceCulture);
            }
        }
        
        /// <summary>
        /// The share description is looked up on its own. Nothing ties it to the scan descriptions
        /// above.
        /// </summary>
        public static string RecipeScan_SharePhotoDescription {
            get {
                return ResourceManager.GetString("RecipeScan_SharePhotoDescription", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is split after "device" and resumes with "_settings", giving
        /// "...in_your_device_settings", which matches the property name. Any edit must keep that
        /// joined text identical to the resource key.
        /// </summary>
        public static string RecipeScan_To_scan_a_recipe_using_the_camera_please_allow_camera_access_in_your_device_settings {
            get {
                return ResourceManager.GetString("RecipeScan_To_scan_a_recipe_using_the_camera_please_allow_camera_access_in_your_device" +
                        "_settings", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is a message string only. No file is opened, so failures reading a photo are
        /// detected elsewhere and reported with this text.
        /// </summary>
        public static string RecipeScan_Unable_to_open_photo {
            get {
                return ResourceManager.GetString("RecipeScan_Unable_to_open_photo", resourceCulture);
            }
        }
        
        /// <summary>
        /// No format detection happens here. The getter returns the message whatever the file type.
        /// </summary>
        public static string RecipeScan_Unrecognized_file_format {
            get {
                return ResourceManager.GetString("RecipeScan_Unrecognized_file_format", resourceCulture);
            }
        }
        
        /// <summary>
        /// COUNT is a token in the key, not a value the getter knows. The pin limit it refers to
        /// must be put into the returned text by the caller.
        /// </summary>
        public static string RecipeSearch_A_maximum_of_COUNT_recent_searches_can_be_pinned {
            get {
                return ResourceManager.GetString("RecipeSearch_A_maximum_of_COUNT_recent_searches_can_be_pinned", resourceCulture);
            }
        }
        
        public static string RecipeSearch_Pin_recent_search {
            get {
                return ResourceManager.GetString("RecipeSearch_Pin_recent_search", resourceCulture);
            }
        }
        
        /// <summary>
        /// Here the figure is fixed inside the key itself, unlike the COUNT token in the search
        /// message. The getter offers no way to vary it, and a different limit would need a new key
        /// and property.
        /// </summary>
        public static string RecipeView_A_maximum_of_100_recipes_can_be_linked {
            get {
                return ResourceManager.GetString("RecipeView_A_maximum_of_100_recipes_can_be_linked", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key and RecipeView_Remove_favorite further down are independent. Which one is shown
        /// depends on the recipe's favorite state, which this class does not see.
        /// </summary>
        public static string RecipeView_Add_to_favorites {
            get {
                return ResourceManager.GetString("RecipeView_Add_to_favorites", resourceCulture);
            }
        }
        
        public static string RecipeView_Add_to_meal_planner {
            get {
                return ResourceManager.GetString("RecipeView_Add_to_meal_planner", resourceCulture);
            }
        }
        
        public static string RecipeView_Convert_measurements {
            get {
                return ResourceManager.GetString("RecipeView_Convert_measurements", resourceCulture);
            }
        }
        
        /// <summary>
        /// The metric and US/Imperial labels are separate keys under the shared
        /// Convert_measurements heading. No conversion logic is involved in reading them.
        /// </summary>
        public static string RecipeView_Convert_to_Metric {
            get {
                return ResourceManager.GetString("RecipeView_Convert_to_Metric", resourceCulture);
            }
        }
        
        public static string RecipeView_Convert_to_US_Imperial {
            get {
                return ResourceManager.GetString("RecipeView_Convert_to_US_Imperial", resourceCulture);
            }
        }
        
        public static string RecipeView_Delete_recipe {
            get {
                return ResourceManager.GetString("RecipeView_Delete_recipe", resourceCulture);
            }
        }
        
        /// <summary>
        /// The token is spelled RECIPETITLE here, without the underscore used in RECIPE_TITLE
        /// above. Code that replaces the token must match each key's own spelling.
        /// </summary>
        public static string RecipeView_Delete_recipe_RECIPETITLE {
            get {
                return ResourceManager.GetString("RecipeView_Delete_recipe_RECIPETITLE", resourceCulture);
            }
        }
        
        public static string RecipeView_Duplicate_recipe {
            get {
                return ResourceManager.GetString("RecipeView_Duplicate_recipe", resourceCulture);
            }
        }
        
        public static string RecipeView_Link_to_another_recipe {
            get {
                return ResourceManager.GetString("RecipeView_Link_to_another_recipe", resourceCulture);
            }
        }
        
        /// <summary>
        /// The home-screen and side-menu pin labels are separate keys. Both pair with
        /// RecipeView_Unpin, which serves as the single undo label in this group.
        /// </summary>
        public static string RecipeView_Pin_to_home_screen {
            get {
                return ResourceManager.GetString("RecipeView_Pin_to_home_screen", resourceCulture);
            }
        }
        
        public static string RecipeView_Pin_to_side_menu {
            get {
                return ResourceManager.GetString("RecipeView_Pin_to_side_menu", resourceCulture);
            }
        }
        
        /// <summary>
        /// The print-option keys (Include, Page_Content, Text_and_photos, Text_only) are plain
        /// labels. No print setting is stored or read here.
        /// </summary>
        public static string RecipeView_PrintOption_Include {
            get {
                return ResourceManager.GetString("RecipeView_PrintOption_Include", resourceCulture);
            }
        }
        
        public static string RecipeView_PrintOption_Page_Content {
            get {
                return ResourceManager.GetString("RecipeView_PrintOption_Page_Content", resourceCulture);
            }
        }
        
        public static string RecipeView_PrintOption_Text_and_photos {
            get {
                return ResourceManager.GetString("RecipeView_PrintOption_Text_and_photos", resourceCulture);
            }
        }
        
        public static string RecipeView_PrintOption_Text_only {
            get {
                return ResourceManager.GetString("RecipeView_PrintOption_Text_only", resourceCulture);
            }
        }
        
        public static string RecipeView_Recipe_deleted {
            get {
                return ResourceManager.GetString("RecipeView_Recipe_deleted", resourceCulture);
            }
        }
        
        /// <summary>
        /// The added and removed favorite messages carry the RECIPETITLE token. As with every
        /// getter here, the text comes back with the token in place.
        /// </summary>
        public static string RecipeView_RECIPETITLE_added_to_favorites {
            get {
                return ResourceManager.GetString("RecipeView_RECIPETITLE_added_to_favorites", resourceCulture);
            }
        }
        
        public static string RecipeView_RECIPETITLE_removed_from_favorites {
            get {
                return ResourceManager.GetString("RecipeView_RECIPETITLE_removed_from_favorites", resourceCulture);
            }
        }
        
        public static string RecipeView_Remove_favorite {
            get {
                return ResourceManager.GetString("RecipeView_Remove_favorite", resourceCulture);
            }
        }
        
        public static string RecipeView_Share_recipe_to {
            get {
                return ResourceManager.GetString("RecipeView_Share_recipe_to", resourceCulture);
            }
        }
        
        /// <summary>
        /// There are seven text-size keys: Small, Medium, Large, Extra_large, X_Large, XX_Large and
        /// XXX_Large. They appear here in alphabetical order, not size order, so any size ordering
        /// shown to users has to be set by the caller.
        /// </summary>
        public static string RecipeView_Text_size {
            get {
                return ResourceManager.GetString("RecipeView_Text_size", resourceCulture);
            }
        }
        
        /// <summary>
        /// Extra_large and X_Large are distinct keys. Their translations may differ, and neither
        /// falls back to the other through this getter.
        /// </summary>
        public static string RecipeView_TextSize_Extra_large {
            get {
                return ResourceManager.GetString("RecipeView_TextSize_Extra_large", resourceCulture);
            }
        }
        
        public static string RecipeView_TextSize_Large {
            get {
                return ResourceManager.GetString("RecipeView_TextSize_Large", resourceCulture);
            }
        }
        
        public static string RecipeView_TextSize_Medium {
            get {
                return ResourceManager.GetString("RecipeView_TextSize_Medium", resourceCulture);
            }
        }
        
        public static string RecipeView_TextSize_Small {
            get {
                return ResourceManager.GetString("RecipeView_TextSize_Small", resourceCulture);
            }
        }
        
        public static string RecipeView_TextSize_X_Large {
            get {
                return ResourceManager.GetString("RecipeView_TextSize_X_Large", resourceCulture);
            }
        }
        
        public static string RecipeView_TextSize_XX_Large {
            get {
                return ResourceManager.GetString("RecipeView_TextSize_XX_Large", resourceCulture);
            }
        }
        
        public static string RecipeView_TextSize_XXX_Large {
            get {
                return ResourceManager.GetString("RecipeView_TextSize_XXX_Large", resourceCulture);
            }
        }
        
        public static string RecipeView_Unlink_recipe {
            get {
                return ResourceManager.GetString("RecipeView_Unlink_recipe", resourceCulture);
            }
        }
        
        public static string RecipeView_Unpin {
            get {
                return ResourceManager.GetString("RecipeView_Unpin", resourceCulture);
            }
        }
        
        /// <summary>
        /// Each release-note line is its own key, with the release's digits built into the name. No
        /// check against the running app's version is made here, so choosing which notes to display
        /// is done by the caller.
        /// </summary>
        public static string ReleaseNotes_3_15_0_0_Added_25_new_color_schemes {
            get {
                return ResourceManager.GetString("ReleaseNotes_3_15_0_0_Added_25_new_color_schemes", resourceCulture);
            }
        }
        
        public static string ReleaseNotes_3_15_0_0_Added_support_for_iPhone_X {
            get {
                return ResourceManager.GetString("ReleaseNotes_3_15_0_0_Added_support_for_iPhone_X", resourceCulture);
            }
        }
        
        public static string ReleaseNotes_3_15_0_0_Recipe_import_update_to_support_more_web_sites {
            get {
                return ResourceManager.GetString("ReleaseNotes_3_15_0_0_Recipe_import_update_to_support_more_web_sites", resourceCulture);
            }
        }
        
        public static string ReleaseNotes_3_15_0_0_GarnoLio_for_Mac_now_available_in_the_Mac_App_Store {
            get {
                return ResourceManager.GetString("ReleaseNotes_3_15_0_0_GarnoLio_for_Mac_now_available_in_the_Mac_App_Store", resourceCulture);
            }
        }
        
        /// <summary>
        /// Notes under the same version prefix are still independent lookups. Removing one key from
        /// the resource table affects only its own property.
        /// </summary>
        public static string ReleaseNotes_3_16_0_0_Categories_now_saved_when_importing_a_recipe {
            get {
                return ResourceManager.GetString("ReleaseNotes_3_16_0_0_Categories_now_saved_when_importing_a_recipe", resourceCulture);
            }
        }
        
        public static string ReleaseNotes_3_16_0_0_Export_recipes_to_a_file {
            get {
                return ResourceManager.GetString("ReleaseNotes_3_16_0_0_Export_recipes_to_a_file", resourceCulture);
            }
        }
        
        public static string ReleaseNotes_3_16_0_0_Monthly_meal_planner_now_working_correctly {
            get {
                return ResourceManager.GetString("ReleaseNotes_3_16_0_0_Monthly_meal_planner_now_working_correctly", resourceCulture);
            }
        }
        
        public static string ReleaseNotes_3_16_0_0_Photos_no_longer_truncated_on_Retina_devices {
            get {
                return ResourceManager.GetString("ReleaseNotes_3_16_0_0_Photos_no_longer_truncated_on_Retina_devices", resourceCulture);
            }
        }
        
        public static string ReleaseNotes_3_16_0_0_Recipe_photos_stored_at_higher_resolution_and_without_cropping {
            get {
                return ResourceManager.GetString("ReleaseNotes_3_16_0_0_Recipe_photos_stored_at_higher_resolution_and_without_cropping", resourceCulture);
            }
        }
        
        public static string ReleaseNotes_3_17_0_0_Meal_planner_calendar_can_now_start_on_any_day {
            get {
                return ResourceManager.GetString("ReleaseNotes_3_17_0_0_Meal_planner_calendar_can_now_start_on_any_day", resourceCulture);
            }
        }
        
        public static string ReleaseNotes_3_17_0_0_Recipes_can_now_be_imported_from_other_apps {
            get {
                return ResourceManager.GetString("ReleaseNotes_3_17_0_0_Recipes_can_now_be_imported_from_other_apps", resourceCulture);
            }
        }
        
        public static string ReleaseNotes_3_17_0_0_Similar_shopping_list_items_are_now_automatically_combined {
            get {
                return ResourceManager.GetString("ReleaseNotes_3_17_0_0_Similar_shopping_list_items_are_now_automatically_combined", resourceCulture);
            }
        }
        
        /// <summary>
        /// The same wording appears under three different version prefixes here and below. These
        /// are three separate keys, so each can be translated or removed without touching the
        /// others.
        /// </summary>
        public static string ReleaseNotes_3_18_0_0_Added_support_for_importing_recipes_from_more_apps {
            get {
                return ResourceManager.GetString("ReleaseNotes_3_18_0_0_Added_support_for_importing_recipes_from_more_apps", resourceCulture);
            }
        }
        
        /// <summary>
        /// The split falls right after "selectable_", and the second half starts with "text_size",
        /// so the joined key reads "..._selectable_text_size_..." with a single underscore.
        /// </summary>
        public static string ReleaseNotes_3_18_0_0_Printing_improvements_including_a_new_compact_layout_selectable_text_size_option_to_print_without_photos_and_multiple_recipe_printing {
            get {
                return ResourceManager.GetString("ReleaseNotes_3_18_0_0_Printing_improvements_including_a_new_compact_layout_selectable_" +
                        "text_size_option_to_print_without_photos_and_multiple_recipe_printing", resourceCulture);
            }
        }
        
        /// <summary>
        /// The joined key is "..._duplicate_recipe_feature". The second literal begins with the
        /// underscore the first one omits.
        /// </summary>
        public static string ReleaseNotes_3_18_0_0_Quickly_create_a_copy_of_a_recipe_using_the_new_duplicate_recipe_feature {
            get {
                return ResourceManager.GetString("ReleaseNotes_3_18_0_0_Quickly_create_a_copy_of_a_recipe_using_the_new_duplicate_recipe" +
                        "_feature", resourceCulture);
            }
        }
        
        public static string ReleaseNotes_3_19_0_0_Added_setting_to_disable_scrolling_recipe_photos_on_home_screen {
            get {
                return ResourceManager.GetString("ReleaseNotes_3_19_0_0_Added_setting_to_disable_scrolling_recipe_photos_on_home_screen", resourceCulture);
            }
        }
        
        public static string ReleaseNotes_3_19_0_0_Added_support_for_importing_recipes_from_more_apps {
            get {
                return ResourceManager.GetString("ReleaseNotes_3_19_0_0_Added_support_for_importing_recipes_from_more_apps", resourceCulture);
            }
        }
        
        public static string ReleaseNotes_3_19_0_0_Advanced_recipe_search {
            get {
                return ResourceManager.GetString("ReleaseNotes_3_19_0_0_Advanced_recipe_search", resourceCulture);
            }
        }
        
        public static string ReleaseNotes_3_19_0_0_Courses_and_categories_can_now_be_renamed {
            get {
                return ResourceManager.GetString("ReleaseNotes_3_19_0_0_Courses_and_categories_can_now_be_renamed", resourceCulture);
            }
        }
        
        public static string ReleaseNotes_3_19_0_0_Faster_navigation_between_courses_categories_and_recipes {
            get {
                return ResourceManager.GetString("ReleaseNotes_3_19_0_0_Faster_navigation_between_courses_categories_and_recipes", resourceCulture);
            }
        }
        
        public static string ReleaseNotes_3_19_0_0_Nutrition_information_can_now_be_added_to_recipes {
            get {
                return ResourceManager.GetString("ReleaseNotes_3_19_0_0_Nutrition_information_can_now_be_added_to_recipes", resourceCulture);
            }
        }
        
        public static string ReleaseNotes_3_19_0_0_Paste_shopping_list_items_from_clipboard {
            get {
                return ResourceManager.GetString("ReleaseNotes_3_19_0_0_Paste_shopping_list_items_from_clipboard", resourceCulture);
            }
        }
        
        /// <summary>
        /// The split falls inside the word "notes": "and_no" plus "tes". The compiled key is
        /// unbroken, but a search for "notes" in this file will not find this line.
        /// </summary>
        public static string ReleaseNotes_3_19_0_0_Web_links_can_now_be_added_to_recipe_ingredients_directions_and_notes {
            get {
                return ResourceManager.GetString("ReleaseNotes_3_19_0_0_Web_links_can_now_be_added_to_recipe_ingredients_directions_and_no" +
                        "tes", resourceCulture);
            }
        }
        
        public static string ReleaseNotes_3_20_0_0_Ingredients_can_now_be_checked_off_while_cooking {
            get {
                return ResourceManager.GetString("ReleaseNotes_3_20_0_0_Ingredients_can_now_be_checked_off_while_cooking", resourceCulture);
            }
        }
        
        public static string ReleaseNotes_3_20_0_0_Recipe_scaling_can_now_be_set_permanently {
            get {
                return ResourceManager.GetString("ReleaseNotes_3_20_0_0_Recipe_scaling_can_now_be_set_permanently", resourceCulture);
            }
        }
        
        public static string ReleaseNotes_3_20_0_0_Recipes_can_now_be_linked_together {
            get {
                return ResourceManager.GetString("ReleaseNotes_3_20_0_0_Recipes_can_now_be_linked_together", resourceCulture);
            }
        }
        
        public static string ReleaseNotes_3_20_0_0_The_current_direction_can_now_be_highlighted_while_cooking {
            get {
                return ResourceManager.GetString("ReleaseNotes_3_20_0_0_The_current_direction_can_now_be_highlighted_while_cooking", resourceCulture);
            }
        }
        
        public static string ReleaseNotes_3_21_0_0_Added_support_for_importing_recipes_from_more_apps {
            get {
                return ResourceManager.GetString("ReleaseNotes_3_21_0_0_Added_support_for_importing_recipes_from_more_apps", resourceCulture);
            }
        }
        
        /// <summary>
        /// The join after "documents" supplies "_handwritten", matching the property name exactly.
        /// Dropping either underscore would change the key that is looked up.
        /// </summary>
        public static string ReleaseNotes_3_21_0_0_Recipes_can_now_be_scanned_from_books_magazines_printed_documents_handwritten_recipes_and_PDF_files {
            get {
                return ResourceManager.GetString("ReleaseNotes_3_21_0_0_Recipes_can_now_be_scanned_from_books_magazines_printed_documents" +
                        "_handwritten_recipes_and_PDF_files", resourceCulture);
            }
        }
        
        /// <summary>
        /// "Retin" plus "a_displays" forms "Retina_displays". As with every split literal here,
        /// only the joined string matters to the lookup.
        /// </summary>
        public static string ReleaseNotes_3_21_1_0_Scanning_from_photos_and_PDFs_now_supported_on_devices_with_Retina_displays {
            get {
                return ResourceManager.GetString("ReleaseNotes_3_21_1_0_Scanning_from_photos_and_PDFs_now_supported_on_devices_with_Retin" +
                        "a_displays", resourceCulture);
            }
        }
        
        public static string ReleaseNotes_3_22_0_0_Export_a_selection_of_recipes_to_a_file {
            get {
                return ResourceManager.GetString("ReleaseNotes_3_22_0_0_Export_a_selection_of_recipes_to_a_file", resourceCulture);
            }
        }
        
        public static string ReleaseNotes_3_22_0_0_Import_multiple_recipes_from_the_same_website {
            get {
                return ResourceManager.GetString("ReleaseNotes_3_22_0_0_Import_multiple_recipes_from_the_same_website", resourceCulture);
            }
        }
        
        public static string ReleaseNotes_3_22_0_0_Improved_handling_of_line_breaks_when_scanning_recipe_directions {
            get {
                return ResourceManager.GetString("ReleaseNotes_3_22_0_0_Improved_handling_of_line_breaks_when_scanning_recipe_directions", resourceCulture);
            }
        }
        
        public static string ReleaseNotes_3_22_0_0_Improved_manual_importing_of_recipes_from_webpages {
            get {
                return ResourceManager.GetString("ReleaseNotes_3_22_0_0_Improved_manual_importing_of_recipes_from_webpages", resourceCulture);
            }
        }
        
        public static string ReleaseNotes_3_22_0_0_Improved_print_layout {
            get {
                return ResourceManager.GetString("ReleaseNotes_3_22_0_0_Improved_print_layout", resourceCulture);
            }
        }
        
        public static string ReleaseNotes_3_22_0_0_Ingredient_amounts_now_highlighted_in_bold {
            get {
                return ResourceManager.GetString("ReleaseNotes_3_22_0_0_Ingredient_amounts_now_highlighted_in_bold", resourceCulture);
            }
        }
        
        /// <summary>
        /// The halves meet inside "for": "help_fo" plus "r_details" yields "See_help_for_details"
        /// in the key.
        /// </summary>
        public static string ReleaseNotes_3_22_0_0_Recipes_can_now_be_formatted_with_bold_and_italic_text_See_help_for_details {
            get {
                return ResourceManager.GetString("ReleaseNotes_3_22_0_0_Recipes_can_now_be_formatted_with_bold_and_italic_text_See_help_fo" +
                        "r_details", resourceCulture);
            }
        }
        
        public static string ReleaseNotes_3_22_0_0_Recipes_can_now_be_pinned_to_the_home_screen {
            get {
                return ResourceManager.GetString("ReleaseNotes_3_22_0_0_Recipes_can_now_be_pinned_to_the_home_screen", resourceCulture);
            }
        }
        
        public static string ReleaseNotes_3_22_0_0_Search_results_now_sorted_by_relevance {
            get {
                return ResourceManager.GetString("ReleaseNotes_3_22_0_0_Search_results_now_sorted_by_relevance", resourceCulture);
            }
        }
        
        /// <summary>
        /// This note and the side-menu one below differ only in their final words. They are
        /// separate keys that happen to share a version prefix.
        /// </summary>
        public static string ReleaseNotes_3_22_0_0_Todays_meals_now_automatically_pinned_to_the_home_screen {
            get {
                return ResourceManager.GetString("ReleaseNotes_3_22_0_0_Todays_meals_now_automatically_pinned_to_the_home_screen", resourceCulture);
            }
        }
        
        public static string ReleaseNotes_3_22_0_0_Todays_meals_now_automatically_pinned_to_the_side_menu {
            get {
                return ResourceManager.GetString("ReleaseNotes_3_22_0_0_Todays_meals_now_automatically_pinned_to_the_side_menu", resourceCulture);
            }
        }
        
        /// <summary>
        /// The split leaves "one_" at the end of the first half and "go" as the whole second half.
        /// Together they spell "in_one_go", as in the property name.
        /// </summary>
        public static string ReleaseNotes_3_22_0_0_Update_a_selection_of_recipes_to_a_new_course_or_category_in_one_go {
            get {
                return ResourceManager.GetString("ReleaseNotes_3_22_0_0_Update_a_selection_of_recipes_to_a_new_course_or_category_in_one_" +
                        "go", resourceCulture);
            }
        }
        
        /// <summary>
        /// "shoppin" plus "g_lists" joins to "shopping_lists". The break inside the word has no
        /// effect on the key.
        /// </summary>
        public static string ReleaseNotes_3_23_0_0_Added_bottom_toolbar_for_easier_switching_between_recipes_shopping_lists_and_meal_planner {
            get {
                return ResourceManager.GetString("ReleaseNotes_3_23_0_0_Added_bottom_toolbar_for_easier_switching_between_recipes_shoppin" +
                        "g_lists_and_meal_planner", resourceCulture);
            }
        }
        
        /// <summary>
        /// The second half starts with "_in_web_address", continuing directly after "characters" to
        /// match the property name.
        /// </summary>
        public static string ReleaseNotes_3_23_0_0_Fixed_crash_when_importing_from_websites_with_non_English_characters_in_web_address {
            get {
                return ResourceManager.GetString("ReleaseNotes_3_23_0_0_Fixed_crash_when_importing_from_websites_with_non_English_characters" +
                        "_in_web_address", resourceCulture);
            }
        }
        
        public static string ReleaseNotes_3_23_0_0_Increase_recipe_text_size_using_pinch_to_zoom {
            get {
                return ResourceManager.GetString("ReleaseNotes_3_23_0_0_Increase_recipe_text_size_using_pinch_to_zoom", resourceCulture);
            }
        }
        
        public static string ReleaseNotes_3_23_0_0_Pinned_recipes_now_shown_at_top_of_home_screen {
            get {
                return ResourceManager.GetString("ReleaseNotes_3_23_0_0_Pinned_recipes_now_shown_at_top_of_home_screen", resourceCulture);
            }
        }
        
        public static string ReleaseNotes_3_23_0_0_Recipe_title_now_shown_on_pinned_recipes {
            get {
                return ResourceManager.GetString("ReleaseNotes_3_23_0_0_Recipe_title_now_shown_on_pinned_recipes", resourceCulture);
            }
        }
        
        /// <summary>
        /// This last getter follows the same pattern as all the others. A new property added below
        /// must use a literal that matches a key in the resource table, or it will look up a key
        /// that does not exist.
        /// </summary>
        public static string ReleaseNotes_3_23_0_0_Recipes_can_now_be_converted_between_US_Imperial_and_Metric {
            get {
                return ResourceManager.GetString("ReleaseNotes_3_23_0_0_Recipes_can_now_be_converted_between_US_Imperial_and_Metric", resourceCulture);
            }
        }
    }
}
