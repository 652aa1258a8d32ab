/*
 * Builds and shows a one-time dialog of release notes for every release newer than the version the
 * app ran before. ShowMessage clears the hasReleaseNotes flag and calls PrepareMessages.
 * PrepareMessages resets header and message, then tests Current.AppCore.PreviousAppVersion against
 * each release from newest to oldest. Each test that passes calls AddReleaseNotes, which appends
 * that release's section to message and sets the flag. The dialog appears only when at least one
 * section was added, so a user already on the newest listed release sees nothing. All three fields
 * are rebuilt on every ShowMessage call, so one instance can be reused.
 */
using Android.Content;
using static GarnoLio.App;
using System;
using System.Collections.Generic;
using Localization.Core;

namespace GarnoLio.Common
{
    class FirstRunMessage
    {
        /// <summary>
        /// Set only by AddReleaseNotes. The flag is needed because message already holds the intro
        /// text before any release is added, so checking message for emptiness could not tell
        /// whether any notes were added.
        /// </summary>
        private bool hasReleaseNotes = false;
        /// <summary>
        /// Dialog title; it is reassigned at the start of every PrepareMessages run.
        /// </summary>
        private string header;
        /// <summary>
        /// Holds the dialog body: the intro line, then one section per matching release, with a
        /// blank line before each section.
        /// </summary>
        private string message;

        /// <summary>
        /// The dialog's button text is a fixed resource. Nothing is returned, so callers cannot
        /// tell whether a dialog was shown.
        /// </summary>
        public void ShowMessage(Context context)
        {
            // Resetting the flag first stops a value left over from an earlier call from showing a
            // dialog when no release matches this time.
            hasReleaseNotes = false;
            // Only this call can set the flag, through AddReleaseNotes.
            PrepareMessages();

            if (hasReleaseNotes)
                MessageBoxUtils.ShowMessageBox(context, message, header, AppResources.FirstRunMessage_Lets_get_started);
        }

        private void PrepareMessages()
        {
            // Reassigning both fields here keeps sections from an earlier call out of the new
            // message.
            header = AppResources.FirstRunMessage_GarnoLio_Update;
            // When this intro text is non-empty, the first AddReleaseNotes call puts a blank line
            // between it and the first section.
            message = AppResources.FirstRunMessage_GarnoLio_has_been_updated_with_the_following_changes;

            if (Current.AppCore.PreviousAppVersion < new Version(3, 33, 0, 0))
                AddReleaseNotes("3.33.0.0", new List<string>
                {
                    AppResources.ReleaseNotes_3_33_0_0_iOS_Android_You_can_now_quickly_swipe_between_multiple_recipes_when_viewing_a_list_of_recipes_or_viewing_pinned_recipes
                });

            // The empty entries become blank lines because AddReleaseNotes joins the list with
            // single newlines. For example, A, "", B gives A, an empty line, then B.
            if (Current.AppCore.PreviousAppVersion < new Version(3, 32, 0, 0))
                AddReleaseNotes("3.32.0.0", new List<string>
                {
                    AppResources.ReleaseNotes_3_32_0_0_iOS_Android_You_can_now_quickly_perform_a_range_of_actions_on_a_recipe_from_the_recipe_list_screen,
                    "",
                    AppResources.ReleaseNotes_Recipe_import_updated_to_support_more_web_sites
                });

            // The shared recipe-import resource appears in several releases, so an upgrade that
            // spans them repeats that line in each section.
            if (Current.AppCore.PreviousAppVersion < new Version(3, 31, 0, 0))
                AddReleaseNotes("3.31.0.0", new List<string>
                {
                    AppResources.ReleaseNotes_3_31_0_0_You_can_now_create_cookbooks_from_your_recipes_for_printing_or_sharing_as_a_PDF_file_with_cover_page_table_of_contents_custom_recipe_layouts_and_more,
                    "",
                    AppResources.ReleaseNotes_Recipe_import_updated_to_support_more_web_sites
                });

            if (Current.AppCore.PreviousAppVersion < new Version(3, 30, 0, 0))
                AddReleaseNotes("3.30.0.0", new List<string>
                {
                    AppResources.ReleaseNotes_3_30_0_0_Recipes_can_now_be_sorted_by_date_added,
                    "",
                    AppResources.ReleaseNotes_3_30_0_0_Recipes_now_show_the_last_date_that_they_appeared_on_the_meal_planner,
                    "",
                    AppResources.ReleaseNotes_3_30_0_0_Advanced_search_now_allows_searching_for_recipes_based_on_when_they_last_appeared_on_the_meal_planner,
                    "",
                    AppResources.ReleaseNotes_Minor_bug_fixes_and_performance_improvements,
                    "",
                    AppResources.ReleaseNotes_Recipe_import_updated_to_support_more_web_sites
                });

            if (Current.AppCore.PreviousAppVersion < new Version(3, 29, 0, 0))
                AddReleaseNotes("3.29.0.0", new List<string>
                {
                    AppResources.ReleaseNotes_3_29_0_0_You_can_now_share_your_meal_planner_to_other_calendar_apps_such_as_iCloud_Calendar_Google_Calendar_and_Microsoft_Outlook,
                    "",
                    AppResources.ReleaseNotes_3_29_0_0_See_help_for_more_information
                });

            if (Current.AppCore.PreviousAppVersion < new Version(3, 28, 0, 0) && Current.AppCore.IsAlexaSupportedForCurrentLanguage)
                AddReleaseNotes("3.28.0.0", new List<string>
                {
                    AppResources.ReleaseNotes_3_28_0_0_You_can_now_use_your_Amazon_Alexa_devices_with_GarnoLio,
                    "",
                    AppResources.ReleaseNotes_3_28_0_0_Enable_the_Amazon_Alexa_GarnoLio_skill_from_the_settings_screen_to_search_for_your_recipes_cook_hands_free_and_add_items_to_your_shopping_list_from_your_Alexa_devices,
                    "",
                    AppResources.ReleaseNotes_3_28_0_0_See_help_for_more_information
                });

            // There is no empty entry here, so the two items appear on consecutive lines.
            if (Current.AppCore.PreviousAppVersion < new Version(3, 27, 0, 0))
                AddReleaseNotes("3.27.0.0", new List<string>
                {
                    AppResources.ReleaseNotes_3_27_0_0_Added_toolbar_when_editing_recipes_to_quickly_enter_fractions_and_common_units,
                    AppResources.ReleaseNotes_Recipe_import_updated_to_support_more_web_sites
                });

            // The first entry is a lead-in for the four that follow, and all five appear on
            // consecutive lines with no blank separators.
            if (Current.AppCore.PreviousAppVersion < new Version(3, 26, 0, 0))
                AddReleaseNotes("3.26.0.0", new List<string>
                {
                    AppResources.ReleaseNotes_3_26_0_0_Weve_made_some_changes_to_the_way_that_you_can_organize_and_browse_your_recipes_including,
                    AppResources.ReleaseNotes_3_26_0_0_Recipes_can_be_grouped_into_collections,
                    AppResources.ReleaseNotes_3_26_0_0_Recipes_can_be_browsed_by_category_from_the_home_screen,
                    AppResources.ReleaseNotes_3_26_0_0_Recipes_can_be_assigned_to_multiple_courses,
                    AppResources.ReleaseNotes_3_26_0_0_Recipes_can_be_listed_in_new_large_and_small_sizes
                });

            if (Current.AppCore.PreviousAppVersion < new Version(3, 25, 0, 0))
                AddReleaseNotes("3.25.0.0", new List<string>
                {
                    AppResources.ReleaseNotes_3_25_0_0_Added_a_new_dark_mode,
                    AppResources.ReleaseNotes_3_25_0_0_Create_a_meal_plan_automatically_from_your_recipes,
                    AppResources.ReleaseNotes_3_25_0_0_Create_your_own_meal_types,
                    AppResources.ReleaseNotes_3_25_0_0_Add_notes_to_meals,
                    AppResources.ReleaseNotes_3_25_0_0_Adjust_the_serving_size_of_a_meal,
                    AppResources.ReleaseNotes_3_25_0_0_Drag_and_drop_a_meal_from_one_date_to_another,
                    AppResources.ReleaseNotes_3_25_0_0_Copy_or_move_a_selection_of_meals_from_one_date_to_another
                });

            // The trailing comma after the last entry is allowed by the collection initializer and
            // adds no item.
            if (Current.AppCore.PreviousAppVersion < new Version(3, 23, 0, 0))
                AddReleaseNotes("3.23.0.0", new List<string>
                {
                    AppResources.ReleaseNotes_3_23_0_0_Recipes_can_now_be_converted_between_US_Imperial_and_Metric,
                    AppResources.ReleaseNotes_3_23_0_0_Added_bottom_toolbar_for_easier_switching_between_recipes_shopping_lists_and_meal_planner,
                    AppResources.ReleaseNotes_3_23_0_0_Pinned_recipes_now_shown_at_top_of_home_screen,
                    AppResources.ReleaseNotes_3_23_0_0_Increase_recipe_text_size_using_pinch_to_zoom,
                    AppResources.ReleaseNotes_Recipe_import_updated_to_support_more_web_sites,
                    "",
                    AppResources.ReleaseNotes_We_are_now_planning_the_next_version_of_GarnoLio_so_please_let_us_know_what_features,
                });

            if (Current.AppCore.PreviousAppVersion < new Version(3, 22, 0, 0))
                AddReleaseNotes("3.22.0.0", new List<string>
                {
                    AppResources.ReleaseNotes_3_22_0_0_Recipes_can_now_be_formatted_with_bold_and_italic_text_See_help_for_details,
                    AppResources.ReleaseNotes_3_22_0_0_Ingredient_amounts_now_highlighted_in_bold,
                    AppResources.ReleaseNotes_3_22_0_0_Search_results_now_sorted_by_relevance,
                    AppResources.ReleaseNotes_3_22_0_0_Update_a_selection_of_recipes_to_a_new_course_or_category_in_one_go,
                    AppResources.ReleaseNotes_3_22_0_0_Export_a_selection_of_recipes_to_a_file,
                    AppResources.ReleaseNotes_3_22_0_0_Improved_manual_importing_of_recipes_from_webpages,
                    AppResources.ReleaseNotes_3_22_0_0_Import_multiple_recipes_from_the_same_website,
                    AppResources.ReleaseNotes_3_22_0_0_Todays_meals_now_automatically_pinned_to_the_side_menu,
                    AppResources.ReleaseNotes_3_22_0_0_Improved_print_layout,
                    AppResources.ReleaseNotes_3_22_0_0_Improved_handling_of_line_breaks_when_scanning_recipe_directions
                });

            if (Current.AppCore.PreviousAppVersion < new Version(3, 21, 0, 0))
                AddReleaseNotes("3.21.0.0", new List<string>
                {
                    AppResources.ReleaseNotes_3_21_0_0_Recipes_can_now_be_scanned_from_books_magazines_printed_documents_handwritten_recipes_and_PDF_files,
                    "",
                    AppResources.ReleaseNotes_3_21_0_0_Added_support_for_importing_recipes_from_more_apps
                });

            if (Current.AppCore.PreviousAppVersion < new Version(3, 20, 0, 0))
                AddReleaseNotes("3.20.0.0", new List<string>
                {
                    AppResources.ReleaseNotes_3_20_0_0_Recipes_can_now_be_linked_together,
                    "",
                    AppResources.ReleaseNotes_3_20_0_0_Ingredients_can_now_be_checked_off_while_cooking,
                    "",
                    AppResources.ReleaseNotes_3_20_0_0_The_current_direction_can_now_be_highlighted_while_cooking,
                    "",
                    AppResources.ReleaseNotes_3_20_0_0_Recipe_scaling_can_now_be_set_permanently
                });

            if (Current.AppCore.PreviousAppVersion < new Version(3, 19, 0, 0))
                AddReleaseNotes("3.19.0.0", new List<string>
                {
                    AppResources.ReleaseNotes_3_19_0_0_Nutrition_information_can_now_be_added_to_recipes,
                    "",
                    AppResources.ReleaseNotes_3_19_0_0_Advanced_recipe_search,
                    "",
                    AppResources.ReleaseNotes_3_19_0_0_Web_links_can_now_be_added_to_recipe_ingredients_directions_and_notes,
                    "",
                    AppResources.ReleaseNotes_3_19_0_0_Courses_and_categories_can_now_be_renamed,
                    "",
                    AppResources.ReleaseNotes_3_19_0_0_Added_setting_to_disable_scrolling_recipe_photos_on_home_screen,
                    "",
                    AppResources.ReleaseNotes_3_19_0_0_Faster_navigation_between_courses_categories_and_recipes,
                    "",
                    AppResources.ReleaseNotes_3_19_0_0_Paste_shopping_list_items_from_clipboard,
                    "",
                    AppResources.ReleaseNotes_3_19_0_0_Added_support_for_importing_recipes_from_more_apps
                });

            if (Current.AppCore.PreviousAppVersion < new Version(3, 18, 0, 0))
                AddReleaseNotes("3.18.0.0", new List<string>
                {
                    AppResources.ReleaseNotes_3_18_0_0_Printing_improvements_including_a_new_compact_layout_selectable_text_size_option_to_print_without_photos_and_multiple_recipe_printing,
                    "",
                    AppResources.ReleaseNotes_3_18_0_0_Quickly_create_a_copy_of_a_recipe_using_the_new_duplicate_recipe_feature,
                    "",
                    AppResources.ReleaseNotes_3_18_0_0_Added_support_for_importing_recipes_from_more_apps
                });

            if (Current.AppCore.PreviousAppVersion < new Version(3, 17, 0, 0))
                AddReleaseNotes("3.17.0.0", new List<string>
                {
                    AppResources.ReleaseNotes_3_17_0_0_Similar_shopping_list_items_are_now_automatically_combined,
                    "",
                    AppResources.ReleaseNotes_3_17_0_0_Meal_planner_calendar_can_now_start_on_any_day,
                    "",
                    AppResources.ReleaseNotes_3_17_0_0_Recipes_can_now_be_imported_from_other_apps,
                    "",
                    AppResources.ReleaseNotes_Recipe_import_updated_to_support_more_web_sites,
                    "",
                    AppResources.ReleaseNotes_Minor_bug_fixes_and_performance_improvements
                });

            if (Current.AppCore.PreviousAppVersion < new Version(3, 16, 0, 0))
                AddReleaseNotes("3.16.0.0", new List<string>
                {
                    AppResources.ReleaseNotes_3_16_0_0_Recipe_photos_stored_at_higher_resolution_and_without_cropping,
                    "",
                    AppResources.ReleaseNotes_3_16_0_0_Export_recipes_to_a_file,
                    "",
                    AppResources.ReleaseNotes_Recipe_import_updated_to_support_more_web_sites,
                    "",
                    AppResources.ReleaseNotes_Minor_bug_fixes_and_performance_improvements
                });

            if (Current.AppCore.PreviousAppVersion < new Version(3, 15, 0, 0))
                AddReleaseNotes("3.15.0.0", new List<string>
                {
                    AppResources.ReleaseNotes_3_15_0_0_Added_25_new_color_schemes,
                    "",
                    AppResources.ReleaseNotes_3_15_0_0_Recipe_import_update_to_support_more_web_sites,
                    "",
                    AppResources.ReleaseNotes_3_15_0_0_GarnoLio_for_Mac_now_available_in_the_Mac_App_Store
                });

            // From here down, the notes are literal strings instead of AppResources lookups, so
            // they appear exactly as written whatever the display language.
            if (Current.AppCore.PreviousAppVersion < new Version(3, 14, 0, 0))
                AddReleaseNotes("3.14.0.0", new List<string>
                {
                    "GarnoLio is now available in 15 languages. You can change your display language from Settings. Please email our support line if you find any misspellings or incorrect words.",
                    "",
                    "Recipe import updated to support more web sites."
                });

            if (Current.AppCore.PreviousAppVersion < new Version(3, 13, 3, 0))
                AddReleaseNotes("3.13.3.0", new List<string>
                {
                    "Import recipes from the Copy Me That app."
                });

            if (Current.AppCore.PreviousAppVersion < new Version(3, 13, 2, 0))
                AddReleaseNotes("3.13.2.0", new List<string>
                {
                    "Import recipes from the My CookBook app."
                });

            if (Current.AppCore.PreviousAppVersion < new Version(3, 13, 1, 0))
                AddReleaseNotes("3.13.1.0", new List<string>
                {
                    "Import recipes from the Food Planner app."
                });

            if (Current.AppCore.PreviousAppVersion < new Version(3, 13, 0, 0))
                AddReleaseNotes("3.13.0.0", new List<string>
                {
                    "Recipe import updated to support more web sites."
                });

            // Like the 3.26 list, a lead-in line is followed by items on consecutive lines, then
            // an empty entry before the closing request.
            if (Current.AppCore.PreviousAppVersion < new Version(3, 12, 0, 0))
                AddReleaseNotes("3.12.0.0", new List<string>
                {
                    "We've made some improvements to the shopping list including:",
                    "Items now grouped by category or recipe.",
                    "Checked items move to the bottom of the list.",
                    "Items show the recipe that they were added from.",
                    "Add your most frequently used items using the new favorites button.",
                    "Set up a list of regular items and quickly copy these to another list.",
                    "Swipe to delete has been removed to prevent accidental deletion of items.",
                    "All of these features can be turned on and off from Settings. See the help section for further information.",
                    "",
                    "We are now planning the next version of GarnoLio so please let us know what features you would like to see by emailing our support line and please don’t forget to leave us a nice review if you enjoy using GarnoLio!"
                });

            if (Current.AppCore.PreviousAppVersion < new Version(3, 11, 0, 0))
                AddReleaseNotes("3.11.0.0", new List<string>
                {
                    "We’ve added our 3 most requested features!",
                    "Recipes can now be scaled to any serving size.",
                    "Recipes can now have multiple photos.",
                    "Changes to courses and categories now sync across devices.",
                    "",
                    "We are now planning the next version of GarnoLio so please let us know what features you would like to see by emailing our support line and please don’t forget to leave us a nice review if you enjoy using GarnoLio!"
                });

            if (Current.AppCore.PreviousAppVersion < new Version(3, 10, 0, 0))
                AddReleaseNotes("3.10.0.0", new List<string>
                {
                    "Updated for Android 6.0",
                    "New side menu for easier navigation.",
                    "Pin recipes to side menu - quickly switch between multiple recipes."
                });

            if (Current.AppCore.PreviousAppVersion < new Version(3, 9, 0, 0))
                AddReleaseNotes("3.9.0.0", new List<string>
                {
                    "Added printing for recipes, shopping lists and meal planner.",
                    "Added spell checking when entering recipes.",
                    "Meal planner weekly/monthly view now defaults to last used."
                });

            if (Current.AppCore.PreviousAppVersion < new Version(3, 8, 0, 0))
                AddReleaseNotes("3.8.0.0", new List<string>
                {
                    "Recipe import updated to support more web sites."
                });

            if (Current.AppCore.PreviousAppVersion < new Version(3, 7, 0, 0))
                AddReleaseNotes("3.7.0.0", new List<string>
                {
                    "Added meal planner.",
                    "Long shopping list items now displayed over two lines.",
                    "Recipe import updated to support more websites."
                });

            if (Current.AppCore.PreviousAppVersion < new Version(3, 6, 0, 0))
                AddReleaseNotes("3.6.0.0", new List<string>
                {
                    "Enhancements to recipe sharing. Share a link to a recipe on Facebook, Twitter and other social networks."
                });

            if (Current.AppCore.PreviousAppVersion < new Version(3, 5, 0, 0))
                AddReleaseNotes("3.5.0.0", new List<string> {
                    "Added support for syncing recipes and shopping lists to iPhone and iPad devices.",
                    "Recipe import updated to support more web sites.",
                    "Fixed issue causing incorrect photo orientation on some devices.",
                    "GarnoLio app for iPhone and iPad now available."
                });

            if (Current.AppCore.PreviousAppVersion < new Version(3, 4, 0, 0))
                AddReleaseNotes("3.4.0.0", new List<string> {
                    "Recipe ingredients can now be automatically added to the shopping list while viewing a recipe.",
                    "Shopping list items can now be rearranged. Long-press on an item and drag to the desired position.",
                    "Shopping list items can now be deleted by swiping off to the side."
                });

            // A single-item list produces a section holding only the version heading and that one
            // line.
            if (Current.AppCore.PreviousAppVersion < new Version(3, 3, 1, 0))
                AddReleaseNotes("3.3.1.0", new List<string> { "Updated recipe import to work on old versions of Android." });

            if (Current.AppCore.PreviousAppVersion < new Version(3, 3, 0, 0))
                AddReleaseNotes("3.3.0.0", new List<string> {
                    "Added recipe importing from many popular cooking websites. See help for more details.",
                    "Added recently viewed recipes section to the home page."
                });

            if (Current.AppCore.PreviousAppVersion < new Version(3, 2, 1, 0))
                AddReleaseNotes("3.2.1.0", new List<string> { "Fixed intermittent syncing problem." });
        }

        /// <summary>
        /// Appends one release section to message and sets the flag. A section is an optional
        /// version heading built from a format resource, followed by the changes joined with single
        /// newlines.
        /// </summary>
        private void AddReleaseNotes(string version, List<string> changes)
        {
            // Puts one blank line between this section and the text before it. The separator is
            // skipped only when message is null or empty, so the body never starts with blank
            // lines.
            if (!string.IsNullOrEmpty(message))
                message += Environment.NewLine + Environment.NewLine;

            var thisMessage = string.Empty;
            // A null or empty version leaves out the heading. Every call in PrepareMessages passes
            // a non-empty version, so each section shown has a heading.
            if (!string.IsNullOrEmpty(version))
                thisMessage += string.Format(AppResources.FirstRunMessage_Version_NUMBER, version) + Environment.NewLine + Environment.NewLine;

            // Example: the changes A, "", B join to A, two newlines, B, which shows as two items
            // with a blank line between them. An empty list adds nothing after the heading.
            thisMessage += string.Join(Environment.NewLine, changes);

            message += thisMessage;
            // The flag is set even when changes is empty, so a heading-only section still makes
            // the dialog appear.
            hasReleaseNotes = true;
        }
    }
}
