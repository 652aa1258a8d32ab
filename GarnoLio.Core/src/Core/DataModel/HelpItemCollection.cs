/*
 * Builds, once per process, the ordered list of help entries, choosing which entries and which
 * wording to include from the current operating-system string and filling each localized text
 * template with the labels of the commands it mentions. The static constructor calls
 * CreateHelpItems and stores the result in HelpItems. GetHelpItem then searches that stored list
 * by title, and ShareAcrossDevicesHelpTitle keeps the sharing entry's title so callers can look
 * that entry up. ShowHelpButton reads the recipe count live on every get. Platform and language
 * values read during construction stay fixed in the list unless HelpItems is replaced.
 */
using System.Linq;
using System.Collections.ObjectModel;

namespace GarnoLio.Core.DataModel
{
    /// <summary>
    /// Holds only static state, so every caller shares one HelpItems instance. Touching any member,
    /// even ShowHelpButton, first runs the static field initializer and then the static
    /// constructor, which builds the full list.
    /// </summary>
    public static class HelpItemCollection
    {
        /// <summary>
        /// Static field initializers run before the static constructor body, so this title is
        /// already set when CreateHelpItems uses it for the sharing entry.
        /// GetHelpItem(ShareAcrossDevicesHelpTitle) finds that entry only while this field holds
        /// the string the entry was created with. The field is writable, so assigning a new value
        /// afterwards makes that lookup return null.
        /// </summary>
        public static string ShareAcrossDevicesHelpTitle = Localization.Core.AppResources.Help_How_can_I_share_all_my_recipes_shopping_lists_and_meal_planner_across_my_other_devices_and_with_other_GarnoLio_users;

        /// <summary>
        /// Set by the static constructor. The public setter lets other code swap in a different
        /// collection, and GetHelpItem searches whatever is stored here at call time. Every item is
        /// added before the collection is stored, so no subscriber can observe those additions.
        /// </summary>
        public static ObservableCollection<HelpItem> HelpItems { get; set; }

        /// <summary>
        /// Recomputed from the current recipe count on every read, so it follows recipes being
        /// added or removed without rebuilding anything here. Example: 20 recipes gives 20 &lt;=
        /// 20, so true; 21 recipes gives false. An empty collection (count 0) also gives true.
        /// </summary>
        public static bool ShowHelpButton
        {
            get
            {
                return DataModel.RecipeCollection.Instance.List.Count <= 20;
            }
        }

        #region Initializing

        /// <summary>
        /// Runs once, on first access to any static member, and the runtime serializes that run
        /// across threads. If CreateHelpItems throws, for example a FormatException from a template
        /// whose placeholder index exceeds its argument count, every later access to the type
        /// throws TypeInitializationException.
        /// </summary>
        static HelpItemCollection()
        {
            HelpItems = CreateHelpItems();
        }

        /// <summary>
        /// Scans in list order and returns the first entry whose Title equals the argument under
        /// ordinal, case-sensitive string equality, or null when nothing matches. Titles used by
        /// mutually exclusive platform branches, such as the new-recipe entry added for Win10/macOS
        /// or for Android/iOS, appear at most once, so their first match is their only match.
        /// </summary>
        public static HelpItem GetHelpItem(string title)
        {
            return HelpItems.FirstOrDefault(h => h.Title == title);
        }

        /// <summary>
        /// Assembles the list in order: a title-only entry, then the questions that follow it,
        /// repeated for the general, recipe, shopping-list and meal-planner groups, plus an
        /// optional group gated by IsAlexaSupportedForCurrentLanguage at the end. Each entry is
        /// unconditional or guarded by a test on ServiceLocator.Application.AppOperatingSystem,
        /// which is re-read at every test. Most descriptions are string.Format calls whose
        /// arguments are localized command labels, passed in the positional order each template
        /// expects.
        /// </summary>
        private static ObservableCollection<HelpItem> CreateHelpItems()
        {
            // Filled locally and returned whole, so HelpItems never holds a half-built list.
            ObservableCollection<HelpItem> tipItems = new ObservableCollection<HelpItem>();

            #region Local variables

            // Both start empty, so an operating-system string that matches no case in the switches
            // below leaves an empty string to be inserted into the sharing description.
            string thisPlatform = string.Empty;
            string alternativePlatforms = string.Empty;

            // Maps the operating-system string to the localized name of the current platform; Win8
            // and Win10 fall through to the same Windows text. Example: "Android" stores
            // Help_AllPlatforms_Android. Matching is exact and case-sensitive, so a value such as
            // "android" hits no case and leaves thisPlatform empty.
            switch (ServiceLocator.Application.AppOperatingSystem)
            {
                case "Win8":
                case "Win10":
                    thisPlatform = Localization.Core.AppResources.Help_AllPlatforms_Windows;
                    break;

                case "WP8":
                    thisPlatform = Localization.Core.AppResources.Help_AllPlatforms_WinPhone;
                    break;

                case "Android":
                    thisPlatform = Localization.Core.AppResources.Help_AllPlatforms_Android;
                    break;

                case "iOS":
                    thisPlatform = Localization.Core.AppResources.Help_AllPlatforms_iOS;
                    break;

                case "macOS":
                    thisPlatform = Localization.Core.AppResources.Help_AllPlatforms_macOS;
                    break;
            }

            // A second switch over the same value picks the text for the other platforms. It has
            // the same case set and the same Windows grouping as the first, so the two variables
            // are either both filled or both left empty.
            switch (ServiceLocator.Application.AppOperatingSystem)
            {
                case "Win8":
                case "Win10":
                    alternativePlatforms = Localization.Core.AppResources.Help_AlternativePlatforms_Windows;
                    break;

                case "WP8":
                    alternativePlatforms = Localization.Core.AppResources.Help_AlternativePlatforms_WinPhone;
                    break;

                case "Android":
                    alternativePlatforms = Localization.Core.AppResources.Help_AlternativePlatforms_Android;
                    break;

                case "iOS":
                    alternativePlatforms = Localization.Core.AppResources.Help_AlternativePlatforms_iOS;
                    break;

                case "macOS":
                    alternativePlatforms = Localization.Core.AppResources.Help_AlternativePlatforms_macOS;
                    break;
            }

            // Fills the sharing template's four positional placeholders in this order: current
            // platform name, AppOperatingSystem.AppOperatingSystemDescription,
            // AppOperatingSystem.AppOperatingSystemAppStoreAccountDescription, then the
            // alternative platforms. The middle two come from the static AppOperatingSystem type,
            // not from the ServiceLocator string tested elsewhere. Reordering these arguments
            // would put text into the wrong positions in every translation of the template.
            string ShareRecipesAcrossDevicesDescription = string.Format(Localization.Core.AppResources.Help_How_can_I_share_all_my_recipes_shopping_lists_and_meal_planner_across_my_other_devices_and_with_other_GarnoLio_users_Description_THISPLATFORM_ALTERNATIVEPLATFORMS, thisPlatform, AppOperatingSystem.AppOperatingSystemDescription, AppOperatingSystem.AppOperatingSystemAppStoreAccountDescription, alternativePlatforms);

            #endregion

            // Title-only entries come from the one-argument HelpItem constructor and open each
            // group; the entries after one follow it in the list until the next title-only entry.
            tipItems.Add(new HelpItem(Localization.Core.AppResources.Help_General));
            // Uses the shared field as the title, which is what lets
            // GetHelpItem(ShareAcrossDevicesHelpTitle) reach this entry from other code.
            tipItems.Add(new HelpItem(ShareAcrossDevicesHelpTitle, ShareRecipesAcrossDevicesDescription));

            // Inequality test: every value other than "WP8", including strings that match no known
            // platform, gets the individual-recipe sharing entry. Its template takes three labels
            // in order: the share command, the stop-sharing command and the send-a-link command.
            if (ServiceLocator.Application.AppOperatingSystem != "WP8")
                tipItems.Add(new HelpItem(Localization.Core.AppResources.Help_How_can_I_share_an_individual_recipe_with_other_people,
                    string.Format(Localization.Core.AppResources.Help_How_can_I_share_an_individual_recipe_with_other_people_Description
                    , Localization.Core.AppResources.App_Share
                    , Localization.Core.AppResources.ShareRecipe_Stop_sharing
                    , Localization.Core.AppResources.ShareRecipe_Send_a_link)));

            // The side-menu entry exists only for Win10 and macOS. The same pair of values guards
            // many entries below, each with its Win10/macOS wording.
            if (ServiceLocator.Application.AppOperatingSystem == "Win10" || ServiceLocator.Application.AppOperatingSystem == "macOS")
                tipItems.Add(new HelpItem(Localization.Core.AppResources.Help_How_can_I_make_the_side_menu_smaller, Localization.Core.AppResources.Help_How_can_I_make_the_side_menu_smaller_Description));

            tipItems.Add(new HelpItem(Localization.Core.AppResources.Help_How_can_I_get_further_help_or_suggest_a_new_feature,
                string.Format(Localization.Core.AppResources.Help_How_can_I_get_further_help_or_suggest_a_new_feature_description
                , Localization.Core.AppResources.App_Settings
                , Localization.Core.AppResources.Settings_About
                , Localization.Core.AppResources.Settings_About_Contact_Support)));

            // Opens the recipe group. Within it, platforms get different variants of the same
            // question. For example, "WP8" receives no new-recipe, scan, PDF or add-from-text
            // entries, only the unformatted website-import text from its own branch, plus the
            // unconditional entries.
            tipItems.Add(new HelpItem(Localization.Core.AppResources.Help_Recipes));

            // Win10 and macOS name the new-recipe command by its App_New_recipe label. The
            // Android/iOS branch below fills that same first placeholder with a literal "+" and
            // keeps the other two arguments unchanged.
            if (ServiceLocator.Application.AppOperatingSystem == "Win10" || ServiceLocator.Application.AppOperatingSystem == "macOS")
                tipItems.Add(new HelpItem(Localization.Core.AppResources.Help_How_can_I_enter_a_new_recipe,
                    string.Format(Localization.Core.AppResources.Help_How_can_I_enter_a_new_recipe_Description
                    , Localization.Core.AppResources.App_New_recipe
                    , Localization.Core.AppResources.Recipe_Add_new_recipe
                    , Localization.Core.AppResources.App_Save)));

            // Same title as the Win10/macOS branch above. The two conditions never both hold, so
            // the list carries at most one new-recipe entry.
            if (ServiceLocator.Application.AppOperatingSystem == "Android" || ServiceLocator.Application.AppOperatingSystem == "iOS")
                tipItems.Add(new HelpItem(Localization.Core.AppResources.Help_How_can_I_enter_a_new_recipe,
                    string.Format(Localization.Core.AppResources.Help_How_can_I_enter_a_new_recipe_Description
                    , "+"
                    , Localization.Core.AppResources.Recipe_Add_new_recipe
                    , Localization.Core.AppResources.App_Save)));

            // Website import for Win10 and Win8 takes ten arguments. Recipe_Title is passed twice,
            // once lowercased and once unchanged, into separate placeholders. ToLower() with no
            // argument applies the current culture's casing rules, so the lowercased forms can
            // differ by language.
            if (ServiceLocator.Application.AppOperatingSystem == "Win10" || ServiceLocator.Application.AppOperatingSystem == "Win8")
                tipItems.Add(new HelpItem(Localization.Core.AppResources.Help_How_can_I_import_a_recipe_from_a_website,
                    string.Format(Localization.Core.AppResources.Help_How_can_I_import_a_recipe_from_a_website_Windows_Description
                    , Localization.Core.AppResources.App_New_recipe
                    , Localization.Core.AppResources.Recipe_Import_recipe_from_website
                    , Localization.Core.AppResources.Recipe_Title.ToLower()
                    , Localization.Core.AppResources.Recipe_Title
                    , Localization.Core.AppResources.Recipe_Ingredients.ToLower()
                    , Localization.Core.AppResources.Recipe_Directions.ToLower()
                    , Localization.Core.AppResources.Recipe_Photos
                    , Localization.Core.AppResources.App_Save
                    , Localization.Core.AppResources.RecipeEditShare_Add_to_GarnoLio
                    , Localization.Core.AppResources.RecipeEditShare_Manually_add_to_GarnoLio)));

            // WP8 receives its description without string.Format, so any braces in that resource
            // are shown as written rather than treated as placeholders.
            if (ServiceLocator.Application.AppOperatingSystem == "WP8")
                tipItems.Add(new HelpItem(Localization.Core.AppResources.Help_How_can_I_import_a_recipe_from_a_website, 
                    Localization.Core.AppResources.Help_How_can_I_import_a_recipe_from_a_website_WinPhone_Description));

            // Android variant with nine arguments. Unlike the Win10/Win8 list it does not start
            // with App_New_recipe, begins at the import command, and ends with the share, app-name
            // and add labels.
            if (ServiceLocator.Application.AppOperatingSystem == "Android")
                tipItems.Add(new HelpItem(Localization.Core.AppResources.Help_How_can_I_import_a_recipe_from_a_website,
                    string.Format(Localization.Core.AppResources.Help_How_can_I_import_a_recipe_from_a_website_Android_Description
                    , Localization.Core.AppResources.Recipe_Import_recipe_from_website
                    , Localization.Core.AppResources.Recipe_Title.ToLower()
                    , Localization.Core.AppResources.Recipe_Title
                    , Localization.Core.AppResources.Recipe_Ingredients.ToLower()
                    , Localization.Core.AppResources.Recipe_Directions.ToLower()
                    , Localization.Core.AppResources.RecipeEdit_Add_photo
                    , Localization.Core.AppResources.App_Share
                    , Localization.Core.AppResources.App_Name
                    , Localization.Core.AppResources.App_Add)));

            // iOS variant with twelve arguments, adding the copy and paste-photo labels. Their
            // positions must line up with the placeholder numbers in the iOS template, not with
            // those of the other platforms.
            if (ServiceLocator.Application.AppOperatingSystem == "iOS")
                tipItems.Add(new HelpItem(Localization.Core.AppResources.Help_How_can_I_import_a_recipe_from_a_website,
                    string.Format(Localization.Core.AppResources.Help_How_can_I_import_a_recipe_from_a_website_iOS_Description
                    , Localization.Core.AppResources.Recipe_Import_recipe_from_website
                    , Localization.Core.AppResources.Recipe_Title.ToLower()
                    , Localization.Core.AppResources.Recipe_Title
                    , Localization.Core.AppResources.Recipe_Ingredients.ToLower()
                    , Localization.Core.AppResources.Recipe_Directions.ToLower()
                    , Localization.Core.AppResources.App_Copy
                    , Localization.Core.AppResources.Recipe_Photos
                    , Localization.Core.AppResources.RecipeEdit_Add_photo
                    , Localization.Core.AppResources.RecipeEdit_Paste_photo
                    , Localization.Core.AppResources.App_Share
                    , Localization.Core.AppResources.App_Name
                    , Localization.Core.AppResources.App_Add)));

            // macOS variant, also twelve arguments. It starts with App_New_recipe like the Windows
            // list, and it also passes the save and paste-photo labels.
            if (ServiceLocator.Application.AppOperatingSystem == "macOS")
                tipItems.Add(new HelpItem(Localization.Core.AppResources.Help_How_can_I_import_a_recipe_from_a_website,
                   string.Format(Localization.Core.AppResources.Help_How_can_I_import_a_recipe_from_a_website_macOS_Description
                    , Localization.Core.AppResources.App_New_recipe
                    , Localization.Core.AppResources.Recipe_Import_recipe_from_website
                    , Localization.Core.AppResources.Recipe_Title.ToLower()
                    , Localization.Core.AppResources.Recipe_Title
                    , Localization.Core.AppResources.Recipe_Ingredients.ToLower()
                    , Localization.Core.AppResources.Recipe_Directions.ToLower()
                    , Localization.Core.AppResources.RecipeEdit_Add_photo
                    , Localization.Core.AppResources.RecipeEdit_Paste_photo
                    , Localization.Core.AppResources.App_Save
                    , Localization.Core.AppResources.App_Share
                    , Localization.Core.AppResources.App_Name
                    , Localization.Core.AppResources.App_Add)));

            // This branch and the next add import entries only for Android and iOS. Both use the
            // same title, each formats its own template with the single add-command label, and the
            // conditions are exclusive.
            if (ServiceLocator.Application.AppOperatingSystem == "Android")
                tipItems.Add(new HelpItem(Localization.Core.AppResources.Help_How_can_I_import_a_recipe_from_Instagram_and_TikTok,
                    string.Format(Localization.Core.AppResources.Help_How_can_I_import_a_recipe_from_Instagram_and_TikTok_Android_Description
                    , Localization.Core.AppResources.App_Add)));

            if (ServiceLocator.Application.AppOperatingSystem == "iOS")
                tipItems.Add(new HelpItem(Localization.Core.AppResources.Help_How_can_I_import_a_recipe_from_Instagram_and_TikTok,
                    string.Format(Localization.Core.AppResources.Help_How_can_I_import_a_recipe_from_Instagram_and_tikTok_iOS_Description
                    , Localization.Core.AppResources.App_Add)));

            // Unconditional: every platform, including unrecognized strings, gets this entry with
            // its text unformatted.
            tipItems.Add(new HelpItem(Localization.Core.AppResources.Help_Why_cant_I_import_recipes_from_some_websites,
                    Localization.Core.AppResources.Help_Why_cant_I_import_recipes_from_some_websites_Description));

            // Nested formatting: the inner call fills the Windows/Mac instruction template with
            // ten labels first, and its result becomes argument {0} of the outer scan description.
            // Braces in the finished instructions are not reinterpreted, because only the outer
            // template acts as a format string and the inner result is just an argument.
            if (ServiceLocator.Application.AppOperatingSystem == "Win10" || ServiceLocator.Application.AppOperatingSystem == "macOS")
                tipItems.Add(new HelpItem(Localization.Core.AppResources.Help_How_can_I_scan_a_recipe_from_a_photo,
                    string.Format(Localization.Core.AppResources.Help_How_can_I_scan_a_recipe_from_a_photo_Description,
                    string.Format(Localization.Core.AppResources.Help_How_can_I_scan_a_recipe_from_a_photo_Windows_Mac_Instructions
                    , Localization.Core.AppResources.App_New_recipe
                    , Localization.Core.AppResources.Recipe_Scan_recipe_from_photo
                    , Localization.Core.AppResources.RecipeEdit_Choose_photo
                    , Localization.Core.AppResources.RecipeEdit_Take_photo
                    , Localization.Core.AppResources.Recipe_Title.ToLower()
                    , Localization.Core.AppResources.Recipe_Ingredients.ToLower()
                    , Localization.Core.AppResources.Recipe_Directions.ToLower()
                    , Localization.Core.AppResources.Recipe_Photos.ToLower()
                    , Localization.Core.AppResources.RecipeScan_Scan_additional_photo
                    , Localization.Core.AppResources.App_Save))));

            // The Android and iOS scan branches pass the same nine arguments to their own
            // instruction templates. They differ from Win10/macOS only by leaving out the leading
            // App_New_recipe.
            if (ServiceLocator.Application.AppOperatingSystem == "Android")
                tipItems.Add(new HelpItem(Localization.Core.AppResources.Help_How_can_I_scan_a_recipe_from_a_photo,
                    string.Format(Localization.Core.AppResources.Help_How_can_I_scan_a_recipe_from_a_photo_Description,
                    string.Format(Localization.Core.AppResources.Help_How_can_I_scan_a_recipe_from_a_photo_Android_Instructions
                    , Localization.Core.AppResources.Recipe_Scan_recipe_from_photo
                    , Localization.Core.AppResources.RecipeEdit_Choose_photo
                    , Localization.Core.AppResources.RecipeEdit_Take_photo
                    , Localization.Core.AppResources.Recipe_Title.ToLower()
                    , Localization.Core.AppResources.Recipe_Ingredients.ToLower()
                    , Localization.Core.AppResources.Recipe_Directions.ToLower()
                    , Localization.Core.AppResources.Recipe_Photos.ToLower()
                    , Localization.Core.AppResources.RecipeScan_Scan_additional_photo
                    , Localization.Core.AppResources.App_Save))));

            if (ServiceLocator.Application.AppOperatingSystem == "iOS")
                tipItems.Add(new HelpItem(Localization.Core.AppResources.Help_How_can_I_scan_a_recipe_from_a_photo,
                    string.Format(Localization.Core.AppResources.Help_How_can_I_scan_a_recipe_from_a_photo_Description,
                    string.Format(Localization.Core.AppResources.Help_How_can_I_scan_a_recipe_from_a_photo_iOS_Instructions
                    , Localization.Core.AppResources.Recipe_Scan_recipe_from_photo
                    , Localization.Core.AppResources.RecipeEdit_Choose_photo
                    , Localization.Core.AppResources.RecipeEdit_Take_photo
                    , Localization.Core.AppResources.Recipe_Title.ToLower()
                    , Localization.Core.AppResources.Recipe_Ingredients.ToLower()
                    , Localization.Core.AppResources.Recipe_Directions.ToLower()
                    , Localization.Core.AppResources.Recipe_Photos.ToLower()
                    , Localization.Core.AppResources.RecipeScan_Scan_additional_photo
                    , Localization.Core.AppResources.App_Save))));

            // RecipeScan_Scan_recipe is passed twice, filling two separate placeholder indexes.
            // Removing one shifts every later argument down and misaligns the ingredients,
            // directions and photos labels.
            if (ServiceLocator.Application.AppOperatingSystem == "Win10" || ServiceLocator.Application.AppOperatingSystem == "macOS")
                tipItems.Add(new HelpItem(Localization.Core.AppResources.Help_How_can_I_scan_a_recipe_from_a_PDF_file,
                    string.Format(Localization.Core.AppResources.Help_How_can_I_scan_a_recipe_from_a_PDF_file_Description,
                    string.Format(Localization.Core.AppResources.Help_How_can_I_scan_a_recipe_from_a_PDF_file_Windows_Mac_Instructions
                    , Localization.Core.AppResources.App_New_recipe
                    , Localization.Core.AppResources.Recipe_Scan_recipe_from_PDF
                    , Localization.Core.AppResources.RecipeScan_Scan_recipe
                    , Localization.Core.AppResources.RecipeScan_Scan_recipe
                    , Localization.Core.AppResources.Recipe_Title.ToLower()
                    , Localization.Core.AppResources.Recipe_Ingredients.ToLower()
                    , Localization.Core.AppResources.Recipe_Directions.ToLower()
                    , Localization.Core.AppResources.Recipe_Photos.ToLower()
                    , Localization.Core.AppResources.App_Save))));

            // RecipeScan_Scan_page is likewise passed twice here, and iOS and Android share one
            // instruction template.
            if (ServiceLocator.Application.AppOperatingSystem == "iOS" || ServiceLocator.Application.AppOperatingSystem == "Android")
                tipItems.Add(new HelpItem(Localization.Core.AppResources.Help_How_can_I_scan_a_recipe_from_a_PDF_file,
                    string.Format(Localization.Core.AppResources.Help_How_can_I_scan_a_recipe_from_a_PDF_file_Description,
                    string.Format(Localization.Core.AppResources.Help_How_can_I_scan_a_recipe_from_a_PDF_file_iOS_Android_Instructions
                    , Localization.Core.AppResources.Recipe_Scan_recipe_from_PDF
                    , Localization.Core.AppResources.RecipeScan_Scan_page
                    , Localization.Core.AppResources.RecipeScan_Scan_page
                    , Localization.Core.AppResources.Recipe_Title.ToLower()
                    , Localization.Core.AppResources.Recipe_Ingredients.ToLower()
                    , Localization.Core.AppResources.Recipe_Directions.ToLower()
                    , Localization.Core.AppResources.Recipe_Photos.ToLower()
                    , Localization.Core.AppResources.App_Save))));

            // Add-from-text instructions: Win10/macOS start with App_New_recipe (eight arguments),
            // while the iOS/Android branch below leaves it out (seven). Both pass their formatted
            // result into the shared description template as its only argument.
            if (ServiceLocator.Application.AppOperatingSystem == "Win10" || ServiceLocator.Application.AppOperatingSystem == "macOS")
                tipItems.Add(new HelpItem(Localization.Core.AppResources.Help_How_can_I_add_a_recipe_from_text,
                    string.Format(Localization.Core.AppResources.Help_How_can_I_add_a_recipe_from_text_Description,
                    string.Format(Localization.Core.AppResources.Help_How_can_I_add_a_recipe_from_text_Windows_Mac_Instructions
                    , Localization.Core.AppResources.App_New_recipe
                    , Localization.Core.AppResources.Recipe_Add_recipe_from_text
                    , Localization.Core.AppResources.RecipeAddFromText_Select_text_file
                    , Localization.Core.AppResources.RecipeAddFromText_Paste_text
                    , Localization.Core.AppResources.Recipe_Title.ToLower()
                    , Localization.Core.AppResources.Recipe_Ingredients.ToLower()
                    , Localization.Core.AppResources.Recipe_Directions.ToLower()
                    , Localization.Core.AppResources.App_Save))));

            if (ServiceLocator.Application.AppOperatingSystem == "iOS" || ServiceLocator.Application.AppOperatingSystem == "Android")
                tipItems.Add(new HelpItem(Localization.Core.AppResources.Help_How_can_I_add_a_recipe_from_text,
                    string.Format(Localization.Core.AppResources.Help_How_can_I_add_a_recipe_from_text_Description,
                    string.Format(Localization.Core.AppResources.Help_How_can_I_add_a_recipe_from_text_iOS_Android_Instructions
                    , Localization.Core.AppResources.Recipe_Add_recipe_from_text
                    , Localization.Core.AppResources.RecipeAddFromText_Select_text_file
                    , Localization.Core.AppResources.RecipeAddFromText_Paste_text
                    , Localization.Core.AppResources.Recipe_Title.ToLower()
                    , Localization.Core.AppResources.Recipe_Ingredients.ToLower()
                    , Localization.Core.AppResources.Recipe_Directions.ToLower()
                    , Localization.Core.AppResources.App_Save))));

            // Unconditional. Its five labels go in this order: edit, add photo, remove, move up,
            // move down.
            tipItems.Add(new HelpItem(Localization.Core.AppResources.Help_How_can_I_add_remove_or_reorder_photos_on_a_recipe,
                string.Format(Localization.Core.AppResources.Help_How_can_I_add_remove_or_reorder_photos_on_a_recipe_Description
                , Localization.Core.AppResources.App_Edit
                , Localization.Core.AppResources.RecipeEdit_Add_photo
                , Localization.Core.AppResources.App_Remove
                , Localization.Core.AppResources.RecipeEdit_Move_up
                , Localization.Core.AppResources.RecipeEdit_Move_down)));

            tipItems.Add(new HelpItem(Localization.Core.AppResources.Help_How_can_I_add_a_video_to_a_recipe,
                    Localization.Core.AppResources.Help_How_can_I_add_a_video_to_a_recipe_Description));

            tipItems.Add(new HelpItem(Localization.Core.AppResources.Help_How_can_I_add_bold_and_italic_text_to_a_recipe,
                    Localization.Core.AppResources.Help_How_can_I_add_bold_and_italic_text_to_a_recipe_Description));

            // Print help: the Win10/macOS template takes the print and select labels, while the
            // iOS/Android template in the next branch takes only the select label. WP8, Win8 and
            // unrecognized strings get no print entry.
            if (ServiceLocator.Application.AppOperatingSystem == "Win10" || ServiceLocator.Application.AppOperatingSystem == "macOS")
                tipItems.Add(new HelpItem(Localization.Core.AppResources.Help_How_can_I_print_recipes,
                    string.Format(Localization.Core.AppResources.Help_How_can_I_print_recipes_Windows_macOS_Description
                    , Localization.Core.AppResources.App_Print
                    , Localization.Core.AppResources.App_Select)));

            if (ServiceLocator.Application.AppOperatingSystem == "iOS" || ServiceLocator.Application.AppOperatingSystem == "Android")
                tipItems.Add(new HelpItem(Localization.Core.AppResources.Help_How_can_I_print_recipes,
                    string.Format(Localization.Core.AppResources.Help_How_can_I_print_recipes_iOS_Android_Description
                    , Localization.Core.AppResources.App_Select)));

            // The adjust and convert entries are unconditional. They insert the label of the
            // adjust command and the labels of the three conversion commands.
            tipItems.Add(new HelpItem(Localization.Core.AppResources.Help_How_can_I_adjust_a_recipe_to_a_different_size,
                    string.Format(Localization.Core.AppResources.Help_How_can_I_adjust_a_recipe_to_a_different_size_Description, Localization.Core.AppResources.Recipe_Adjust)));

            tipItems.Add(new HelpItem(Localization.Core.AppResources.Help_How_can_I_convert_a_recipe_to_US_Imperial_or_Metric,
                    string.Format(Localization.Core.AppResources.Help_How_can_I_convert_a_recipe_to_US_Imperial_or_Metric_Description
                    , Localization.Core.AppResources.RecipeView_Convert_measurements
                    , Localization.Core.AppResources.RecipeView_Convert_to_US_Imperial
                    , Localization.Core.AppResources.RecipeView_Convert_to_Metric)));

            // The link-recipe entries use platform-specific templates but identical argument
            // lists, so only the resource key differs between the Win10/macOS and iOS/Android
            // branches.
            if (ServiceLocator.Application.AppOperatingSystem == "Win10" || ServiceLocator.Application.AppOperatingSystem == "macOS")
                tipItems.Add(new HelpItem(Localization.Core.AppResources.Help_How_can_I_link_a_recipe_to_another_recipe,
                    string.Format(Localization.Core.AppResources.Help_How_can_I_link_a_recipe_to_another_recipe_Windows_Mac_Description
                    , Localization.Core.AppResources.RecipeView_Link_to_another_recipe
                    , Localization.Core.AppResources.App_Link
                    , Localization.Core.AppResources.RecipeView_Unlink_recipe)));

            if (ServiceLocator.Application.AppOperatingSystem == "iOS" || ServiceLocator.Application.AppOperatingSystem == "Android")
                tipItems.Add(new HelpItem(Localization.Core.AppResources.Help_How_can_I_link_a_recipe_to_another_recipe,
                    string.Format(Localization.Core.AppResources.Help_How_can_I_link_a_recipe_to_another_recipe_iOS_Android_Description
                    , Localization.Core.AppResources.RecipeView_Link_to_another_recipe
                    , Localization.Core.AppResources.App_Link
                    , Localization.Core.AppResources.RecipeView_Unlink_recipe)));

            // From here through the collection-browsing entry, every item is unconditional. Each
            // template takes one or two command labels.
            tipItems.Add(new HelpItem(Localization.Core.AppResources.Help_How_can_I_create_a_copy_of_a_recipe,
                    string.Format(Localization.Core.AppResources.Help_How_can_I_create_a_copy_of_a_recipe_Description
                    , Localization.Core.AppResources.RecipeView_Duplicate_recipe)));

            tipItems.Add(new HelpItem(Localization.Core.AppResources.Help_How_can_I_delete_a_recipe,
                    string.Format(Localization.Core.AppResources.Help_How_can_I_delete_a_recipe_Description, Localization.Core.AppResources.RecipeView_Delete_recipe)));

            tipItems.Add(new HelpItem(Localization.Core.AppResources.Help_How_can_I_organize_my_recipes_using_courses_categories_and_collections,
                    string.Format(Localization.Core.AppResources.Help_How_can_I_organize_my_recipes_using_courses_categories_and_collections_Description
                    , Localization.Core.AppResources.App_Settings)));

            tipItems.Add(new HelpItem(Localization.Core.AppResources.Help_How_can_I_add_new_courses_categories_and_collections,
                    string.Format(Localization.Core.AppResources.Help_How_can_I_add_new_courses_categories_and_collections_Description
                    , Localization.Core.AppResources.App_Settings
                    , Localization.Core.AppResources.App_Recipes)));

            tipItems.Add(new HelpItem(Localization.Core.AppResources.Help_How_can_I_browse_the_recipes_in_a_collection,
                    string.Format(Localization.Core.AppResources.Help_How_can_I_browse_the_recipes_in_a_collection_Description
                    , Localization.Core.AppResources.Recipe_All_recipes)));

            // The bulk-assign entries again split into Win10/macOS and iOS/Android templates. Both
            // pass the same four labels: select, add course, add category, add collection.
            if (ServiceLocator.Application.AppOperatingSystem == "Win10" || ServiceLocator.Application.AppOperatingSystem == "macOS")
                tipItems.Add(new HelpItem(Localization.Core.AppResources.Help_How_can_I_quickly_assign_multiple_recipes_to_a_new_course_category_or_collection,
                    string.Format(Localization.Core.AppResources.Help_How_can_I_quickly_assign_multiple_recipes_to_a_new_course_category_or_collection_Windows_macOS_Description
                    , Localization.Core.AppResources.App_Select
                    , Localization.Core.AppResources.RecipeList_Add_course
                    , Localization.Core.AppResources.RecipeList_Add_category
                    , Localization.Core.AppResources.RecipeList_Add_collection)));

            if (ServiceLocator.Application.AppOperatingSystem == "iOS" || ServiceLocator.Application.AppOperatingSystem == "Android")
                tipItems.Add(new HelpItem(Localization.Core.AppResources.Help_How_can_I_quickly_assign_multiple_recipes_to_a_new_course_category_or_collection,
                    string.Format(Localization.Core.AppResources.Help_How_can_I_quickly_assign_multiple_recipes_to_a_new_course_category_or_collection_iOS_Android_Description
                    , Localization.Core.AppResources.App_Select
                    , Localization.Core.AppResources.RecipeList_Add_course
                    , Localization.Core.AppResources.RecipeList_Add_category
                    , Localization.Core.AppResources.RecipeList_Add_collection)));

            // The pin entries differ in both title and description: iOS/Android use home-screen
            // keys and Win10/macOS use side-menu keys. GetHelpItem therefore needs the
            // platform-specific title to find either one.
            if (ServiceLocator.Application.AppOperatingSystem == "iOS" || ServiceLocator.Application.AppOperatingSystem == "Android")
                tipItems.Add(new HelpItem(Localization.Core.AppResources.Help_How_can_I_pin_recipes_to_the_home_screen_and_quickly_switch_between_several_recipes_iOS_Android,
                        string.Format(Localization.Core.AppResources.Help_How_can_I_pin_recipes_to_the_home_screen_and_quickly_switch_between_several_recipes_Description_iOS_Android
                        , Localization.Core.AppResources.RecipeView_Pin_to_home_screen
                        , Localization.Core.AppResources.RecipeView_Unpin)));

            if (ServiceLocator.Application.AppOperatingSystem == "Win10" || ServiceLocator.Application.AppOperatingSystem == "macOS")
                tipItems.Add(new HelpItem(Localization.Core.AppResources.Help_How_can_I_pin_recipes_to_the_side_menu_and_quickly_switch_between_several_recipes_Windows_Mac,
                    string.Format(Localization.Core.AppResources.Help_How_can_I_pin_recipes_to_the_side_menu_and_quickly_switch_between_several_recipes_Description_Windows_Mac
                    , Localization.Core.AppResources.RecipeView_Pin_to_side_menu
                    , Localization.Core.AppResources.RecipeView_Unpin)));

            // iOS-only widget entry, added without formatting.
            if (ServiceLocator.Application.AppOperatingSystem == "iOS")
                tipItems.Add(new HelpItem(Localization.Core.AppResources.How_can_I_add_a_widget_to_my_iPhone_iPad_Home_Screen_so_I_can_quickly_access_my_recipes,
                   Localization.Core.AppResources.How_can_I_add_a_widget_to_my_iPhone_iPad_Home_Screen_so_I_can_quickly_access_my_recipes_Description));


            // The quick-action entries share one title across these two exclusive branches and are
            // unformatted. Win8, WP8 and unrecognized strings get neither.
            if (ServiceLocator.Application.AppOperatingSystem == "iOS" || ServiceLocator.Application.AppOperatingSystem == "Android")
                tipItems.Add(new HelpItem(Localization.Core.AppResources.How_can_I_quickly_perform_an_action_on_a_recipe,
                   Localization.Core.AppResources.How_can_I_quickly_perform_an_action_on_a_recipe_iOS_Android_Description));

            if (ServiceLocator.Application.AppOperatingSystem == "Win10" || ServiceLocator.Application.AppOperatingSystem == "macOS")
                tipItems.Add(new HelpItem(Localization.Core.AppResources.How_can_I_quickly_perform_an_action_on_a_recipe,
                   Localization.Core.AppResources.How_can_I_quickly_perform_an_action_on_a_recipe_Windows_Mac_Description));

            // Backup-and-restore help is added only for Win8. Its five labels are settings, the
            // backup-and-restore page, backup, save and restore.
            if (ServiceLocator.Application.AppOperatingSystem == "Win8")
                tipItems.Add(new HelpItem(Localization.Core.AppResources.Help_How_can_I_backup_and_restore_my_recipes,
                    string.Format(Localization.Core.AppResources.Help_How_can_I_backup_and_restore_my_recipes_Description
                    , Localization.Core.AppResources.App_Settings
                    , Localization.Core.AppResources.Settings_Backup_and_Restore
                    , Localization.Core.AppResources.BackupRestore_Backup
                    , Localization.Core.AppResources.App_Save
                    , Localization.Core.AppResources.BackupRestore_Restore)));

            // The export entries for Win10/macOS, Android and iOS each use their own template. All
            // three pass the same five arguments, with FileExporterBase.FileNameDescription in the
            // third position.
            if (ServiceLocator.Application.AppOperatingSystem == "Win10" || ServiceLocator.Application.AppOperatingSystem == "macOS")
                tipItems.Add(new HelpItem(Localization.Core.AppResources.Help_How_can_I_export_my_recipes_to_a_file,
                    string.Format(Localization.Core.AppResources.Help_How_can_I_export_my_recipes_to_a_file_Description_Windows_Mac
                    , Localization.Core.AppResources.App_Settings
                    , Localization.Core.AppResources.Settings_Import_Export
                    , FileExporterBase.FileNameDescription
                    , Localization.Core.AppResources.App_Select
                    , Localization.Core.AppResources.App_Export)));

            if (ServiceLocator.Application.AppOperatingSystem == "Android")
                tipItems.Add(new HelpItem(Localization.Core.AppResources.Help_How_can_I_export_my_recipes_to_a_file,
                    string.Format(Localization.Core.AppResources.Help_How_can_I_export_my_recipes_to_a_file_Description_Android
                    , Localization.Core.AppResources.App_Settings
                    , Localization.Core.AppResources.Settings_Import_Export
                    , FileExporterBase.FileNameDescription
                    , Localization.Core.AppResources.App_Select
                    , Localization.Core.AppResources.App_Export)));

            if (ServiceLocator.Application.AppOperatingSystem == "iOS")
                tipItems.Add(new HelpItem(Localization.Core.AppResources.Help_How_can_I_export_my_recipes_to_a_file,
                    string.Format(Localization.Core.AppResources.Help_How_can_I_export_my_recipes_to_a_file_Description_iOS
                    , Localization.Core.AppResources.App_Settings
                    , Localization.Core.AppResources.Settings_Import_Export
                    , FileExporterBase.FileNameDescription
                    , Localization.Core.AppResources.App_Select
                    , Localization.Core.AppResources.App_Export)));

            // Before formatting, four resource strings are joined with Environment.NewLine; the
            // extra NewLine in the middle leaves a blank line. The joined text is the format
            // string, so a placeholder in any of the four pieces is filled from the same two
            // arguments: App_Settings as {0} and Settings_Import_Export as {1}. An unmatched brace
            // in any piece makes string.Format throw. The entry is added for every platform.
            tipItems.Add(new HelpItem(Localization.Core.AppResources.Help_How_can_I_import_recipes_from_other_apps,
                    string.Format(Localization.Core.AppResources.Help_How_can_I_import_recipes_from_a_file_Introduction + System.Environment.NewLine
                    + Localization.Core.AppResources.Help_How_can_I_import_recipes_from_a_file_Windows_Mac + System.Environment.NewLine
                    + System.Environment.NewLine
                    + Localization.Core.AppResources.ImportFile_If_you_would_like_GarnoLio_to_support_importing_from_other_apps_then_please_email_our_support_line,
                    Localization.Core.AppResources.App_Settings, Localization.Core.AppResources.Settings_Import_Export)));

            // Opens the shopping-list group. Most entries in it are guarded by != "Win8" or by
            // explicit platform lists without Win8, so Win8 ends up with only this title and the
            // two unconditional entries that follow.
            tipItems.Add(new HelpItem(Localization.Core.AppResources.Help_Shopping_List));

            // This template takes the add-to-list command and the add-selected-items command. The
            // meal-planner variant below puts the add-selected-meals label between those two.
            tipItems.Add(new HelpItem(Localization.Core.AppResources.Help_How_can_I_add_a_recipe_to_the_shopping_list,
                string.Format(Localization.Core.AppResources.Help_How_can_I_add_a_recipe_to_the_shopping_list_Description, Localization.Core.AppResources.ShoppingList_Add_to_shopping_list, Localization.Core.AppResources.AddToShoppingList_Add_selected_items)));

            tipItems.Add(new HelpItem(Localization.Core.AppResources.Help_How_can_I_add_meals_from_the_meal_planner_to_the_shopping_list,
                string.Format(Localization.Core.AppResources.Help_How_can_I_add_meals_from_the_meal_planner_to_the_shopping_list_Description, Localization.Core.AppResources.ShoppingList_Add_to_shopping_list, Localization.Core.AppResources.MealPlanner_Add_selected_meals, Localization.Core.AppResources.AddToShoppingList_Add_selected_items)));

            // Names four platforms explicitly instead of using inequality, so Win8 and
            // unrecognized strings get no move-item entry. iOS gets its own template, which takes
            // an extra reorder-items label first.
            if (ServiceLocator.Application.AppOperatingSystem == "Win10" || ServiceLocator.Application.AppOperatingSystem == "WP8" || ServiceLocator.Application.AppOperatingSystem == "Android" || ServiceLocator.Application.AppOperatingSystem == "macOS")
                tipItems.Add(new HelpItem(Localization.Core.AppResources.Help_How_can_I_move_an_item_to_a_different_category,
                    string.Format(Localization.Core.AppResources.Help_How_can_I_move_an_item_to_a_different_category_Windows_WinPhone_Android_Description, Localization.Core.AppResources.App_Save)));

            if (ServiceLocator.Application.AppOperatingSystem == "iOS")
                tipItems.Add(new HelpItem(Localization.Core.AppResources.Help_How_can_I_move_an_item_to_a_different_category,
                    string.Format(Localization.Core.AppResources.Help_How_can_I_move_an_item_to_a_different_category_iOS_Description, Localization.Core.AppResources.ShoppingList_Reorder_items, Localization.Core.AppResources.App_Save)));

            // Each != "Win8" guard from here on admits every other value, unrecognized strings
            // included. Several of these entries pass App_Settings followed by App_Shopping_list.
            if (ServiceLocator.Application.AppOperatingSystem != "Win8")
                tipItems.Add(new HelpItem(Localization.Core.AppResources.Help_How_can_I_change_or_reorder_the_categories,
                    string.Format(Localization.Core.AppResources.Help_How_can_I_change_or_reorder_the_categories_Description, Localization.Core.AppResources.App_Settings, Localization.Core.AppResources.App_Shopping_list)));

            if (ServiceLocator.Application.AppOperatingSystem != "Win8")
                tipItems.Add(new HelpItem(Localization.Core.AppResources.Help_How_can_I_change_or_delete_an_item_on_a_shopping_list,
                   Localization.Core.AppResources.Help_How_can_I_change_or_delete_an_item_on_a_shopping_list_Description));

            if (ServiceLocator.Application.AppOperatingSystem != "Win8")
                tipItems.Add(new HelpItem(Localization.Core.AppResources.Help_How_can_I_quickly_add_my_favourite_items_to_a_shopping_list,
                    string.Format(Localization.Core.AppResources.Help_How_can_I_quickly_add_my_favourite_items_to_a_shopping_list_Description, Localization.Core.AppResources.AddToShoppingList_Add_selected_items)));

            if (ServiceLocator.Application.AppOperatingSystem != "Win8")
                tipItems.Add(new HelpItem(Localization.Core.AppResources.Help_How_can_I_set_up_a_regular_list_of_items_to_add_to_a_shopping_list,
                    string.Format(Localization.Core.AppResources.Help_How_can_I_set_up_a_regular_list_of_items_to_add_to_a_shopping_list_Description, Localization.Core.AppResources.ShoppingList_New_list, Localization.Core.AppResources.ShoppingList_Copy_to_another_list, Localization.Core.AppResources.AddToShoppingList_Add_selected_items)));

            // iOS-only shopping-list widget entry, unformatted.
            if (ServiceLocator.Application.AppOperatingSystem == "iOS")
                tipItems.Add(new HelpItem(Localization.Core.AppResources.How_can_I_add_a_widget_to_my_iPhone_iPad_Home_Screen_or_Lock_Screen_so_I_can_see_whats_on_my_shopping_list,
                    Localization.Core.AppResources.How_can_I_add_a_widget_to_my_iPhone_iPad_Home_Screen_or_Lock_Screen_so_I_can_see_whats_on_my_shopping_list_Description));

            // The grouping entry and the sort-order entry after it each insert one command label:
            // group-by and sort-items respectively.
            if (ServiceLocator.Application.AppOperatingSystem != "Win8")
                tipItems.Add(new HelpItem(Localization.Core.AppResources.Help_How_can_I_change_the_way_that_the_items_are_grouped_in_a_shopping_list,
                    string.Format(Localization.Core.AppResources.Help_The_shopping_list_items_can_be_grouped_by_category_by_recipe_or_displayed_without_any_grouping_To_change_the_grouping_tap_Group_By_from_the_shopping_list_toolbar_and_select_the_required_grouping_option_Description, Localization.Core.AppResources.ShoppingList_Group_items_by)));

            if (ServiceLocator.Application.AppOperatingSystem != "Win8")
                tipItems.Add(new HelpItem(Localization.Core.AppResources.Help_How_can_I_change_the_sort_order_of_items_in_a_shopping_list,
                    string.Format(Localization.Core.AppResources.Help_How_can_I_change_the_sort_order_of_items_in_a_shopping_list_Description, Localization.Core.AppResources.ShoppingList_Sort_items)));

            // The ternary picks the description inside the call. Win10 and macOS get an
            // unformatted text, while iOS, Android, WP8 and unrecognized strings get a template
            // filled with the reorder-lists label. Win8 never reaches it because of the outer
            // guard.
            if (ServiceLocator.Application.AppOperatingSystem != "Win8")
                tipItems.Add(new HelpItem(Localization.Core.AppResources.Help_How_can_I_change_the_default_shopping_list_or_reorder_my_shopping_lists,
                    ServiceLocator.Application.AppOperatingSystem == "Win10" || ServiceLocator.Application.AppOperatingSystem == "macOS" ? Localization.Core.AppResources.Help_How_can_I_change_the_default_shopping_list_or_reorder_my_shopping_lists_Windows_Mac_Description : string.Format(Localization.Core.AppResources.Help_How_can_I_change_the_default_shopping_list_or_reorder_my_shopping_lists_iOS_Android_Description, Localization.Core.AppResources.ShoppingList_Reorder_lists)));

            if (ServiceLocator.Application.AppOperatingSystem != "Win8")
                tipItems.Add(new HelpItem(Localization.Core.AppResources.Help_How_can_I_stop_checked_items_moving_to_the_bottom_of_the_shopping_list,
                    string.Format(Localization.Core.AppResources.Help_How_can_I_stop_checked_items_moving_to_the_bottom_of_the_shopping_list_Description, Localization.Core.AppResources.App_Settings, Localization.Core.AppResources.App_Shopping_list)));

            if (ServiceLocator.Application.AppOperatingSystem != "Win8")
                tipItems.Add(new HelpItem(Localization.Core.AppResources.Help_How_can_I_stop_the_recipe_title_being_shown_in_the_list,
                    string.Format(Localization.Core.AppResources.Help_How_can_I_stop_the_recipe_title_being_shown_in_the_list_Description, Localization.Core.AppResources.App_Settings, Localization.Core.AppResources.App_Shopping_list)));

            // Unlike the neighbouring entries, this one excludes both Win8 and macOS. Win10, WP8,
            // iOS, Android and unrecognized strings get the suggestions entry.
            if (ServiceLocator.Application.AppOperatingSystem != "Win8" && ServiceLocator.Application.AppOperatingSystem != "macOS")
                tipItems.Add(new HelpItem(Localization.Core.AppResources.Help_How_can_I_remove_an_item_from_the_suggestions_list,
                    Localization.Core.AppResources.Help_How_can_I_remove_an_item_from_the_suggestions_list_Description));

            // Opens the meal-planner group. Its automatic-plan entry is unconditional and passes
            // five labels: create meal plan, create, change, change all meals, add to meal
            // planner.
            tipItems.Add(new HelpItem(Localization.Core.AppResources.App_Meal_planner));

            tipItems.Add(new HelpItem(Localization.Core.AppResources.How_can_I_create_a_meal_plan_automatically_from_my_recipes,
                    string.Format(Localization.Core.AppResources.How_can_I_create_a_meal_plan_automatically_from_my_recipes_Description
                    , Localization.Core.AppResources.MealPlanner_Create_meal_plan
                    , Localization.Core.AppResources.App_Create
                    , Localization.Core.AppResources.App_Change
                    , Localization.Core.AppResources.MealPlanner_Change_all_meals
                    , Localization.Core.AppResources.RecipeView_Add_to_meal_planner)));

            // iOS-only upcoming-meals widget entry, unformatted.
            if (ServiceLocator.Application.AppOperatingSystem == "iOS")
                tipItems.Add(new HelpItem(Localization.Core.AppResources.How_can_I_add_a_widget_to_my_iPhone_iPad_Home_Screen_or_Lock_Screen_so_I_can_see_my_upcoming_meals,
                    Localization.Core.AppResources.How_can_I_add_a_widget_to_my_iPhone_iPad_Home_Screen_or_Lock_Screen_so_I_can_see_my_upcoming_meals_Description));

            // Calendar entry for every platform, filled with the share and create-link labels.
            tipItems.Add(new HelpItem(Localization.Core.AppResources.How_can_I_view_my_meal_planner_in_other_calendar_apps,
                    string.Format(Localization.Core.AppResources.How_can_I_view_my_meal_planner_in_other_calendar_apps_Description, Localization.Core.AppResources.App_Share, Localization.Core.AppResources.App_Create_link)));

            // Win10 and macOS use dedicated copy-meals and move-meals labels, and every other
            // value falls back to the generic copy and move labels. Computing them once keeps the
            // two entries below in agreement about the command names.
            string copyMealsCommand = ServiceLocator.Application.AppOperatingSystem == "Win10" || ServiceLocator.Application.AppOperatingSystem == "macOS" ? Localization.Core.AppResources.MealPlanner_Copy_meals : Localization.Core.AppResources.App_Copy;
            string moveMealsCommand = ServiceLocator.Application.AppOperatingSystem == "Win10" || ServiceLocator.Application.AppOperatingSystem == "macOS" ? Localization.Core.AppResources.MealPlanner_Move_meals : Localization.Core.AppResources.App_Move;

            // Three arguments: the combined copy/move command, then the copy label, then the move
            // label.
            tipItems.Add(new HelpItem(Localization.Core.AppResources.Help_How_can_I_copy_or_move_meals_from_one_date_to_another,
                    string.Format(Localization.Core.AppResources.Help_How_can_I_copy_or_move_meals_from_one_date_to_another_Description, Localization.Core.AppResources.MealPlanner_Copy_Move_meals, copyMealsCommand, moveMealsCommand)));

            // The repeating-plan template reuses only the first two of those: the copy/move
            // command and the copy label.
            tipItems.Add(new HelpItem(Localization.Core.AppResources.Help_How_can_I_create_a_repeating_meal_plan,
                    string.Format(Localization.Core.AppResources.Help_How_can_I_create_a_repeating_meal_plan_Description, Localization.Core.AppResources.MealPlanner_Copy_Move_meals, copyMealsCommand)));

            // Read only while the list is built. When it is false, neither the section title nor
            // its entry is added, so no empty section appears. This method runs only from the
            // static constructor, so a later change to the current language does not add the
            // section.
            if (ServiceLocator.Application.AppCore.IsAlexaSupportedForCurrentLanguage)
            {
                tipItems.Add(new HelpItem(Localization.Core.AppResources.App_Amazon_Alexa));

                // Four labels in order: sync settings, settings, the section's own name label, and
                // the connect command.
                tipItems.Add(new HelpItem(Localization.Core.AppResources.How_can_I_use_my_Amazon_Alexa_devices_with_GarnoLio,
                    string.Format(Localization.Core.AppResources.How_can_I_use_my_Amazon_Alexa_devices_with_GarnoLio_Description
                    , Localization.Core.AppResources.Settings_Sync_settings
                    , Localization.Core.AppResources.App_Settings
                    , Localization.Core.AppResources.App_Amazon_Alexa
                    , Localization.Core.AppResources.Alexa_Connect_to_Amazon_Alexa)));
            }

            // The static constructor stores this result as HelpItems. Nothing in this class
            // changes the list afterwards.
            return tipItems;
        }

        #endregion
    }
}
