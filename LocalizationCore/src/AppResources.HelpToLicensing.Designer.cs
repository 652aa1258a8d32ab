namespace Localization.Core {
    public partial class AppResources {
        
        public static string Help_How_can_I_export_my_recipes_to_a_file {
            get {
                return ResourceManager.GetString("Help_How_can_I_export_my_recipes_to_a_file", resourceCulture);
            }
        }
        
        public static string Help_How_can_I_export_my_recipes_to_a_file_Description_Android {
            get {
                return ResourceManager.GetString("Help_How_can_I_export_my_recipes_to_a_file_Description_Android", resourceCulture);
            }
        }
        
        public static string Help_How_can_I_export_my_recipes_to_a_file_Description_iOS {
            get {
                return ResourceManager.GetString("Help_How_can_I_export_my_recipes_to_a_file_Description_iOS", resourceCulture);
            }
        }
        
        public static string Help_How_can_I_export_my_recipes_to_a_file_Description_Windows_Mac {
            get {
                return ResourceManager.GetString("Help_How_can_I_export_my_recipes_to_a_file_Description_Windows_Mac", resourceCulture);
            }
        }
        
        public static string Help_How_can_I_get_further_help_or_suggest_a_new_feature {
            get {
                return ResourceManager.GetString("Help_How_can_I_get_further_help_or_suggest_a_new_feature", resourceCulture);
            }
        }
        
        public static string Help_How_can_I_get_further_help_or_suggest_a_new_feature_description {
            get {
                return ResourceManager.GetString("Help_How_can_I_get_further_help_or_suggest_a_new_feature_description", resourceCulture);
            }
        }
        
        public static string Help_How_can_I_import_a_recipe_from_a_website {
            get {
                return ResourceManager.GetString("Help_How_can_I_import_a_recipe_from_a_website", resourceCulture);
            }
        }
        
        public static string Help_How_can_I_import_a_recipe_from_a_website_Android_Description {
            get {
                return ResourceManager.GetString("Help_How_can_I_import_a_recipe_from_a_website_Android_Description", resourceCulture);
            }
        }
        
        public static string Help_How_can_I_import_a_recipe_from_a_website_iOS_Description {
            get {
                return ResourceManager.GetString("Help_How_can_I_import_a_recipe_from_a_website_iOS_Description", resourceCulture);
            }
        }
        
        public static string Help_How_can_I_import_a_recipe_from_a_website_macOS_Description {
            get {
                return ResourceManager.GetString("Help_How_can_I_import_a_recipe_from_a_website_macOS_Description", resourceCulture);
            }
        }
        
        public static string Help_How_can_I_import_a_recipe_from_a_website_Windows_Description {
            get {
                return ResourceManager.GetString("Help_How_can_I_import_a_recipe_from_a_website_Windows_Description", resourceCulture);
            }
        }
        
        public static string Help_How_can_I_import_a_recipe_from_a_website_WinPhone_Description {
            get {
                return ResourceManager.GetString("Help_How_can_I_import_a_recipe_from_a_website_WinPhone_Description", resourceCulture);
            }
        }
        
        public static string Help_How_can_I_import_a_recipe_from_Instagram_and_TikTok {
            get {
                return ResourceManager.GetString("Help_How_can_I_import_a_recipe_from_Instagram_and_TikTok", resourceCulture);
            }
        }
        
        public static string Help_How_can_I_import_a_recipe_from_Instagram_and_TikTok_Android_Description {
            get {
                return ResourceManager.GetString("Help_How_can_I_import_a_recipe_from_Instagram_and_TikTok_Android_Description", resourceCulture);
            }
        }
        
        public static string Help_How_can_I_import_a_recipe_from_Instagram_and_tikTok_iOS_Description {
            get {
                return ResourceManager.GetString("Help_How_can_I_import_a_recipe_from_Instagram_and_tikTok_iOS_Description", resourceCulture);
            }
        }
        
        public static string Help_How_can_I_import_recipes_from_a_file_Introduction {
            get {
                return ResourceManager.GetString("Help_How_can_I_import_recipes_from_a_file_Introduction", resourceCulture);
            }
        }
        
        public static string Help_How_can_I_import_recipes_from_a_file_Windows_Mac {
            get {
                return ResourceManager.GetString("Help_How_can_I_import_recipes_from_a_file_Windows_Mac", resourceCulture);
            }
        }
        
        public static string Help_How_can_I_import_recipes_from_other_apps {
            get {
                return ResourceManager.GetString("Help_How_can_I_import_recipes_from_other_apps", resourceCulture);
            }
        }
        
        public static string Help_How_can_I_link_a_recipe_to_another_recipe {
            get {
                return ResourceManager.GetString("Help_How_can_I_link_a_recipe_to_another_recipe", resourceCulture);
            }
        }
        
        public static string Help_How_can_I_link_a_recipe_to_another_recipe_iOS_Android_Description {
            get {
                return ResourceManager.GetString("Help_How_can_I_link_a_recipe_to_another_recipe_iOS_Android_Description", resourceCulture);
            }
        }
        
        public static string Help_How_can_I_link_a_recipe_to_another_recipe_Windows_Mac_Description {
            get {
                return ResourceManager.GetString("Help_How_can_I_link_a_recipe_to_another_recipe_Windows_Mac_Description", resourceCulture);
            }
        }
        
        public static string Help_How_can_I_make_the_side_menu_smaller {
            get {
                return ResourceManager.GetString("Help_How_can_I_make_the_side_menu_smaller", resourceCulture);
            }
        }
        
        public static string Help_How_can_I_make_the_side_menu_smaller_Description {
            get {
                return ResourceManager.GetString("Help_How_can_I_make_the_side_menu_smaller_Description", resourceCulture);
            }
        }
        
        public static string Help_How_can_I_move_an_item_to_a_different_category {
            get {
                return ResourceManager.GetString("Help_How_can_I_move_an_item_to_a_different_category", resourceCulture);
            }
        }
        
        public static string Help_How_can_I_move_an_item_to_a_different_category_iOS_Description {
            get {
                return ResourceManager.GetString("Help_How_can_I_move_an_item_to_a_different_category_iOS_Description", resourceCulture);
            }
        }
        
        public static string Help_How_can_I_move_an_item_to_a_different_category_Windows_WinPhone_Android_Description {
            get {
                return ResourceManager.GetString("Help_How_can_I_move_an_item_to_a_different_category_Windows_WinPhone_Android_Description", resourceCulture);
            }
        }
        
        public static string Help_How_can_I_organize_my_recipes_using_courses_categories_and_collections {
            get {
                return ResourceManager.GetString("Help_How_can_I_organize_my_recipes_using_courses_categories_and_collections", resourceCulture);
            }
        }
        
        public static string Help_How_can_I_organize_my_recipes_using_courses_categories_and_collections_Description {
            get {
                return ResourceManager.GetString("Help_How_can_I_organize_my_recipes_using_courses_categories_and_collections_Description", resourceCulture);
            }
        }
        
        public static string Help_How_can_I_pin_recipes_to_the_home_screen_and_quickly_switch_between_several_recipes_Description_iOS_Android {
            get {
                return ResourceManager.GetString("Help_How_can_I_pin_recipes_to_the_home_screen_and_quickly_switch_between_several_recipes_Description_iOS_Android", resourceCulture);
            }
        }
        
        public static string Help_How_can_I_pin_recipes_to_the_home_screen_and_quickly_switch_between_several_recipes_iOS_Android {
            get {
                return ResourceManager.GetString("Help_How_can_I_pin_recipes_to_the_home_screen_and_quickly_switch_between_several_recipes_iOS_Android", resourceCulture);
            }
        }
        
        public static string Help_How_can_I_pin_recipes_to_the_side_menu_and_quickly_switch_between_several_recipes_Description_Windows_Mac {
            get {
                return ResourceManager.GetString("Help_How_can_I_pin_recipes_to_the_side_menu_and_quickly_switch_between_several_recipes_Description_Windows_Mac", resourceCulture);
            }
        }
        
        public static string Help_How_can_I_pin_recipes_to_the_side_menu_and_quickly_switch_between_several_recipes_Windows_Mac {
            get {
                return ResourceManager.GetString("Help_How_can_I_pin_recipes_to_the_side_menu_and_quickly_switch_between_several_recipes_Windows_Mac", resourceCulture);
            }
        }
        
        public static string Help_How_can_I_print_a_recipe_shopping_list_or_meal_planner {
            get {
                return ResourceManager.GetString("Help_How_can_I_print_a_recipe_shopping_list_or_meal_planner", resourceCulture);
            }
        }
        
        public static string Help_How_can_I_print_a_recipe_shopping_list_or_meal_planner_Description {
            get {
                return ResourceManager.GetString("Help_How_can_I_print_a_recipe_shopping_list_or_meal_planner_Description", resourceCulture);
            }
        }
        
        public static string Help_How_can_I_print_recipes {
            get {
                return ResourceManager.GetString("Help_How_can_I_print_recipes", resourceCulture);
            }
        }
        
        public static string Help_How_can_I_print_recipes_iOS_Android_Description {
            get {
                return ResourceManager.GetString("Help_How_can_I_print_recipes_iOS_Android_Description", resourceCulture);
            }
        }
        
        public static string Help_How_can_I_print_recipes_Windows_macOS_Description {
            get {
                return ResourceManager.GetString("Help_How_can_I_print_recipes_Windows_macOS_Description", resourceCulture);
            }
        }
        
        public static string Help_How_can_I_quickly_add_my_favourite_items_to_a_shopping_list {
            get {
                return ResourceManager.GetString("Help_How_can_I_quickly_add_my_favourite_items_to_a_shopping_list", resourceCulture);
            }
        }
        
        public static string Help_How_can_I_quickly_add_my_favourite_items_to_a_shopping_list_Description {
            get {
                return ResourceManager.GetString("Help_How_can_I_quickly_add_my_favourite_items_to_a_shopping_list_Description", resourceCulture);
            }
        }
        
        public static string Help_How_can_I_quickly_assign_multiple_recipes_to_a_new_course_category_or_collection {
            get {
                return ResourceManager.GetString("Help_How_can_I_quickly_assign_multiple_recipes_to_a_new_course_category_or_collection", resourceCulture);
            }
        }
        
        public static string Help_How_can_I_quickly_assign_multiple_recipes_to_a_new_course_category_or_collection_iOS_Android_Description {
            get {
                return ResourceManager.GetString("Help_How_can_I_quickly_assign_multiple_recipes_to_a_new_course_category_or_collection_iOS_Android_Description", resourceCulture);
            }
        }
        
        public static string Help_How_can_I_quickly_assign_multiple_recipes_to_a_new_course_category_or_collection_Windows_macOS_Description {
            get {
                return ResourceManager.GetString("Help_How_can_I_quickly_assign_multiple_recipes_to_a_new_course_category_or_collection_Windows_macOS_Description", resourceCulture);
            }
        }
        
        public static string Help_How_can_I_remove_an_item_from_the_suggestions_list {
            get {
                return ResourceManager.GetString("Help_How_can_I_remove_an_item_from_the_suggestions_list", resourceCulture);
            }
        }
        
        public static string Help_How_can_I_remove_an_item_from_the_suggestions_list_Description {
            get {
                return ResourceManager.GetString("Help_How_can_I_remove_an_item_from_the_suggestions_list_Description", resourceCulture);
            }
        }
        
        public static string Help_How_can_I_scan_a_recipe_from_a_PDF_file {
            get {
                return ResourceManager.GetString("Help_How_can_I_scan_a_recipe_from_a_PDF_file", resourceCulture);
            }
        }
        
        public static string Help_How_can_I_scan_a_recipe_from_a_PDF_file_Description {
            get {
                return ResourceManager.GetString("Help_How_can_I_scan_a_recipe_from_a_PDF_file_Description", resourceCulture);
            }
        }
        
        public static string Help_How_can_I_scan_a_recipe_from_a_PDF_file_iOS_Android_Instructions {
            get {
                return ResourceManager.GetString("Help_How_can_I_scan_a_recipe_from_a_PDF_file_iOS_Android_Instructions", resourceCulture);
            }
        }
        
        public static string Help_How_can_I_scan_a_recipe_from_a_PDF_file_Windows_Mac_Instructions {
            get {
                return ResourceManager.GetString("Help_How_can_I_scan_a_recipe_from_a_PDF_file_Windows_Mac_Instructions", resourceCulture);
            }
        }
        
        public static string Help_How_can_I_scan_a_recipe_from_a_photo {
            get {
                return ResourceManager.GetString("Help_How_can_I_scan_a_recipe_from_a_photo", resourceCulture);
            }
        }
        
        public static string Help_How_can_I_scan_a_recipe_from_a_photo_Android_Instructions {
            get {
                return ResourceManager.GetString("Help_How_can_I_scan_a_recipe_from_a_photo_Android_Instructions", resourceCulture);
            }
        }
        
        public static string Help_How_can_I_scan_a_recipe_from_a_photo_Description {
            get {
                return ResourceManager.GetString("Help_How_can_I_scan_a_recipe_from_a_photo_Description", resourceCulture);
            }
        }
        
        public static string Help_How_can_I_scan_a_recipe_from_a_photo_iOS_Instructions {
            get {
                return ResourceManager.GetString("Help_How_can_I_scan_a_recipe_from_a_photo_iOS_Instructions", resourceCulture);
            }
        }
        
        public static string Help_How_can_I_scan_a_recipe_from_a_photo_Windows_Mac_Instructions {
            get {
                return ResourceManager.GetString("Help_How_can_I_scan_a_recipe_from_a_photo_Windows_Mac_Instructions", resourceCulture);
            }
        }
        
        public static string Help_How_can_I_set_up_a_regular_list_of_items_to_add_to_a_shopping_list {
            get {
                return ResourceManager.GetString("Help_How_can_I_set_up_a_regular_list_of_items_to_add_to_a_shopping_list", resourceCulture);
            }
        }
        
        public static string Help_How_can_I_set_up_a_regular_list_of_items_to_add_to_a_shopping_list_Description {
            get {
                return ResourceManager.GetString("Help_How_can_I_set_up_a_regular_list_of_items_to_add_to_a_shopping_list_Description", resourceCulture);
            }
        }
        
        public static string Help_How_can_I_share_all_my_recipes_shopping_lists_and_meal_planner_across_my_other_devices_and_with_other_GarnoLio_users {
            get {
                return ResourceManager.GetString("Help_How_can_I_share_all_my_recipes_shopping_lists_and_meal_planner_across_my_other_devices_and_with_other_GarnoLio_users", resourceCulture);
            }
        }
        
        public static string Help_How_can_I_share_all_my_recipes_shopping_lists_and_meal_planner_across_my_other_devices_and_with_other_GarnoLio_users_Description_THISPLATFORM_ALTERNATIVEPLATFORMS {
            get {
                return ResourceManager.GetString("Help_How_can_I_share_all_my_recipes_shopping_lists_and_meal_planner_across_my_other_devi" +
                        "ces_and_with_other_GarnoLio_users_Description_THISPLATFORM_ALTERNATIVEPLATF" +
                        "ORMS", resourceCulture);
            }
        }
        
        public static string Help_How_can_I_share_an_individual_recipe_with_other_people {
            get {
                return ResourceManager.GetString("Help_How_can_I_share_an_individual_recipe_with_other_people", resourceCulture);
            }
        }
        
        public static string Help_How_can_I_share_an_individual_recipe_with_other_people_Description {
            get {
                return ResourceManager.GetString("Help_How_can_I_share_an_individual_recipe_with_other_people_Description", resourceCulture);
            }
        }
        
        public static string Help_How_can_I_stop_checked_items_moving_to_the_bottom_of_the_shopping_list {
            get {
                return ResourceManager.GetString("Help_How_can_I_stop_checked_items_moving_to_the_bottom_of_the_shopping_list", resourceCulture);
            }
        }
        
        public static string Help_How_can_I_stop_checked_items_moving_to_the_bottom_of_the_shopping_list_Description {
            get {
                return ResourceManager.GetString("Help_How_can_I_stop_checked_items_moving_to_the_bottom_of_the_shopping_list_Description", resourceCulture);
            }
        }
        
        public static string Help_How_can_I_stop_the_recipe_title_being_shown_in_the_list {
            get {
                return ResourceManager.GetString("Help_How_can_I_stop_the_recipe_title_being_shown_in_the_list", resourceCulture);
            }
        }
        
        public static string Help_How_can_I_stop_the_recipe_title_being_shown_in_the_list_Description {
            get {
                return ResourceManager.GetString("Help_How_can_I_stop_the_recipe_title_being_shown_in_the_list_Description", resourceCulture);
            }
        }
        
        public static string Help_Learn_more_about_GarnoLio {
            get {
                return ResourceManager.GetString("Help_Learn_more_about_GarnoLio", resourceCulture);
            }
        }
        
        public static string Help_GarnoLio_Help {
            get {
                return ResourceManager.GetString("Help_GarnoLio_Help", resourceCulture);
            }
        }
        
        public static string Help_Recipes {
            get {
                return ResourceManager.GetString("Help_Recipes", resourceCulture);
            }
        }
        
        public static string Help_Shopping_List {
            get {
                return ResourceManager.GetString("Help_Shopping_List", resourceCulture);
            }
        }
        
        public static string Help_The_shopping_list_items_can_be_grouped_by_category_by_recipe_or_displayed_without_any_grouping_To_change_the_grouping_tap_Group_By_from_the_shopping_list_toolbar_and_select_the_required_grouping_option_Description {
            get {
                return ResourceManager.GetString("Help_The_shopping_list_items_can_be_grouped_by_category_by_recipe_or_displayed_without" +
                        "_any_grouping_To_change_the_grouping_tap_Group_By_from_the_shopping_list_toolba" +
                        "r_and_select_the_required_grouping_option_Description", resourceCulture);
            }
        }
        
        public static string Help_Why_cant_I_import_recipes_from_some_websites {
            get {
                return ResourceManager.GetString("Help_Why_cant_I_import_recipes_from_some_websites", resourceCulture);
            }
        }
        
        public static string Help_Why_cant_I_import_recipes_from_some_websites_Description {
            get {
                return ResourceManager.GetString("Help_Why_cant_I_import_recipes_from_some_websites_Description", resourceCulture);
            }
        }
        
        public static string How_can_I_add_a_widget_to_my_iPhone_iPad_Home_Screen_or_Lock_Screen_so_I_can_see_my_upcoming_meals {
            get {
                return ResourceManager.GetString("How_can_I_add_a_widget_to_my_iPhone_iPad_Home_Screen_or_Lock_Screen_so_I_can_see_my_up" +
                        "coming_meals", resourceCulture);
            }
        }
        
        public static string How_can_I_add_a_widget_to_my_iPhone_iPad_Home_Screen_or_Lock_Screen_so_I_can_see_my_upcoming_meals_Description {
            get {
                return ResourceManager.GetString("How_can_I_add_a_widget_to_my_iPhone_iPad_Home_Screen_or_Lock_Screen_so_I_can_see_my_up" +
                        "coming_meals_Description", resourceCulture);
            }
        }
        
        public static string How_can_I_add_a_widget_to_my_iPhone_iPad_Home_Screen_or_Lock_Screen_so_I_can_see_whats_on_my_shopping_list {
            get {
                return ResourceManager.GetString("How_can_I_add_a_widget_to_my_iPhone_iPad_Home_Screen_or_Lock_Screen_so_I_can_see_whats_o" +
                        "n_my_shopping_list", resourceCulture);
            }
        }
        
        public static string How_can_I_add_a_widget_to_my_iPhone_iPad_Home_Screen_or_Lock_Screen_so_I_can_see_whats_on_my_shopping_list_Description {
            get {
                return ResourceManager.GetString("How_can_I_add_a_widget_to_my_iPhone_iPad_Home_Screen_or_Lock_Screen_so_I_can_see_whats_o" +
                        "n_my_shopping_list_Description", resourceCulture);
            }
        }
        
        public static string How_can_I_add_a_widget_to_my_iPhone_iPad_Home_Screen_so_I_can_quickly_access_my_recipes {
            get {
                return ResourceManager.GetString("How_can_I_add_a_widget_to_my_iPhone_iPad_Home_Screen_so_I_can_quickly_access_my_recipes", resourceCulture);
            }
        }
        
        public static string How_can_I_add_a_widget_to_my_iPhone_iPad_Home_Screen_so_I_can_quickly_access_my_recipes_Description {
            get {
                return ResourceManager.GetString("How_can_I_add_a_widget_to_my_iPhone_iPad_Home_Screen_so_I_can_quickly_access_my_recipes_Description", resourceCulture);
            }
        }
        
        public static string How_can_I_create_a_meal_plan_automatically_from_my_recipes {
            get {
                return ResourceManager.GetString("How_can_I_create_a_meal_plan_automatically_from_my_recipes", resourceCulture);
            }
        }
        
        public static string How_can_I_create_a_meal_plan_automatically_from_my_recipes_Description {
            get {
                return ResourceManager.GetString("How_can_I_create_a_meal_plan_automatically_from_my_recipes_Description", resourceCulture);
            }
        }
        
        public static string How_can_I_quickly_perform_an_action_on_a_recipe {
            get {
                return ResourceManager.GetString("How_can_I_quickly_perform_an_action_on_a_recipe", resourceCulture);
            }
        }
        
        public static string How_can_I_quickly_perform_an_action_on_a_recipe_iOS_Android_Description {
            get {
                return ResourceManager.GetString("How_can_I_quickly_perform_an_action_on_a_recipe_iOS_Android_Description", resourceCulture);
            }
        }
        
        public static string How_can_I_quickly_perform_an_action_on_a_recipe_Windows_Mac_Description {
            get {
                return ResourceManager.GetString("How_can_I_quickly_perform_an_action_on_a_recipe_Windows_Mac_Description", resourceCulture);
            }
        }
        
        public static string How_can_I_use_my_Amazon_Alexa_devices_with_GarnoLio {
            get {
                return ResourceManager.GetString("How_can_I_use_my_Amazon_Alexa_devices_with_GarnoLio", resourceCulture);
            }
        }
        
        public static string How_can_I_use_my_Amazon_Alexa_devices_with_GarnoLio_Description {
            get {
                return ResourceManager.GetString("How_can_I_use_my_Amazon_Alexa_devices_with_GarnoLio_Description", resourceCulture);
            }
        }
        
        public static string How_can_I_view_my_meal_planner_in_other_calendar_apps {
            get {
                return ResourceManager.GetString("How_can_I_view_my_meal_planner_in_other_calendar_apps", resourceCulture);
            }
        }
        
        public static string How_can_I_view_my_meal_planner_in_other_calendar_apps_Description {
            get {
                return ResourceManager.GetString("How_can_I_view_my_meal_planner_in_other_calendar_apps_Description", resourceCulture);
            }
        }
        
        public static string ImportFile_File_not_found {
            get {
                return ResourceManager.GetString("ImportFile_File_not_found", resourceCulture);
            }
        }
        
        public static string ImportFile_If_you_continue_to_receive_this_error_please_email_our_support_line {
            get {
                return ResourceManager.GetString("ImportFile_If_you_continue_to_receive_this_error_please_email_our_support_line", resourceCulture);
            }
        }
        
        public static string ImportFile_If_you_would_like_GarnoLio_to_support_importing_from_other_apps_then_please_email_our_support_line {
            get {
                return ResourceManager.GetString("ImportFile_If_you_would_like_GarnoLio_to_support_importing_from_other_apps_then_plea" +
                        "se_email_our_support_line", resourceCulture);
            }
        }
        
        public static string ImportFile_Import_instructions_iOS {
            get {
                return ResourceManager.GetString("ImportFile_Import_instructions_iOS", resourceCulture);
            }
        }
        
        public static string ImportFile_Import_instructions_with_photos_iOS {
            get {
                return ResourceManager.GetString("ImportFile_Import_instructions_with_photos_iOS", resourceCulture);
            }
        }
        
        public static string ImportFile_Import_recipes {
            get {
                return ResourceManager.GetString("ImportFile_Import_recipes", resourceCulture);
            }
        }
        
        public static string ImportFile_Import_recipes_from {
            get {
                return ResourceManager.GetString("ImportFile_Import_recipes_from", resourceCulture);
            }
        }
        
        public static string ImportFile_Import_recipes_Importing_recipes_from_a_file_is_not_supported_in_this_version_of_Android {
            get {
                return ResourceManager.GetString("ImportFile_Import_recipes_Importing_recipes_from_a_file_is_not_supported_in_this_version" +
                        "_of_Android", resourceCulture);
            }
        }
        
        public static string ImportFile_NUMBER_OF_RECIPES_Recipes_Found {
            get {
                return ResourceManager.GetString("ImportFile_NUMBER_OF_RECIPES_Recipes_Found", resourceCulture);
            }
        }
        
        public static string ImportFile_NUMBER_OF_RECIPES_recipes_imported {
            get {
                return ResourceManager.GetString("ImportFile_NUMBER_OF_RECIPES_recipes_imported", resourceCulture);
            }
        }
        
        public static string ImportFile_Please_email_our_support_line_for_assistance_with_importing_recipes_from_this_app {
            get {
                return ResourceManager.GetString("ImportFile_Please_email_our_support_line_for_assistance_with_importing_recipes_from_this" +
                        "_app", resourceCulture);
            }
        }
        
        public static string ImportFile_Reading_recipes {
            get {
                return ResourceManager.GetString("ImportFile_Reading_recipes", resourceCulture);
            }
        }
        
        public static string ImportFile_Saving_recipes {
            get {
                return ResourceManager.GetString("ImportFile_Saving_recipes", resourceCulture);
            }
        }
        
        public static string ImportFile_Unrecognized_file_format {
            get {
                return ResourceManager.GetString("ImportFile_Unrecognized_file_format", resourceCulture);
            }
        }
        
        public static string ImportFile_Would_you_like_to_import_these_recipes {
            get {
                return ResourceManager.GetString("ImportFile_Would_you_like_to_import_these_recipes", resourceCulture);
            }
        }
        
        public static string Licensing_Add_unlimited_recipes {
            get {
                return ResourceManager.GetString("Licensing_Add_unlimited_recipes", resourceCulture);
            }
        }
        
        public static string Licensing_app_store_account_description_Apple_ID {
            get {
                return ResourceManager.GetString("Licensing_app_store_account_description_Apple_ID", resourceCulture);
            }
        }
        
        public static string Licensing_app_store_account_description_Google_Play_account {
            get {
                return ResourceManager.GetString("Licensing_app_store_account_description_Google_Play_account", resourceCulture);
            }
        }
        
        public static string Licensing_app_store_account_description_Microsoft_account {
            get {
                return ResourceManager.GetString("Licensing_app_store_account_description_Microsoft_account", resourceCulture);
            }
        }
        
        public static string Licensing_Backup_your_recipes_to_the_cloud {
            get {
                return ResourceManager.GetString("Licensing_Backup_your_recipes_to_the_cloud", resourceCulture);
            }
        }
        
        public static string Licensing_ConnectingToAmazonAlexaNotAvailableInFreeVersion {
            get {
                return ResourceManager.GetString("Licensing_ConnectingToAmazonAlexaNotAvailableInFreeVersion", resourceCulture);
            }
        }
        
        public static string Licensing_Continue_trial {
            get {
                return ResourceManager.GetString("Licensing_Continue_trial", resourceCulture);
            }
        }
        
        public static string Licensing_In_app_purchases_are_currently_disabled_on_this_device {
            get {
                return ResourceManager.GetString("Licensing_In_app_purchases_are_currently_disabled_on_this_device", resourceCulture);
            }
        }
        
        public static string Licensing_In_app_purchases_disabled {
            get {
                return ResourceManager.GetString("Licensing_In_app_purchases_disabled", resourceCulture);
            }
        }
        
        public static string Licensing_Not_now {
            get {
                return ResourceManager.GetString("Licensing_Not_now", resourceCulture);
            }
        }
        
        public static string Licensing_Not_signed_in {
            get {
                return ResourceManager.GetString("Licensing_Not_signed_in", resourceCulture);
            }
        }
        
        public static string Licensing_one_time_payment_Android {
            get {
                return ResourceManager.GetString("Licensing_one_time_payment_Android", resourceCulture);
            }
        }
        
        public static string Licensing_one_time_payment_iOS {
            get {
                return ResourceManager.GetString("Licensing_one_time_payment_iOS", resourceCulture);
            }
        }
        
        public static string Licensing_one_time_payment_macOS {
            get {
                return ResourceManager.GetString("Licensing_one_time_payment_macOS", resourceCulture);
            }
        }
        
        public static string Licensing_one_time_payment_Windows {
            get {
                return ResourceManager.GetString("Licensing_one_time_payment_Windows", resourceCulture);
            }
        }
        
        public static string Licensing_Payment_Error {
            get {
                return ResourceManager.GetString("Licensing_Payment_Error", resourceCulture);
            }
        }
        
        public static string Licensing_Purchase_GarnoLio {
            get {
                return ResourceManager.GetString("Licensing_Purchase_GarnoLio", resourceCulture);
            }
        }
        
        public static string Licensing_GarnoLio_Trial {
            get {
                return ResourceManager.GetString("Licensing_GarnoLio_Trial", resourceCulture);
            }
        }
        
        public static string Licensing_Restore_Purchase {
            get {
                return ResourceManager.GetString("Licensing_Restore_Purchase", resourceCulture);
            }
        }
        
        public static string Licensing_Share_recipes_to_your_favorite_social_networks {
            get {
                return ResourceManager.GetString("Licensing_Share_recipes_to_your_favorite_social_networks", resourceCulture);
            }
        }
        
        public static string Licensing_Share_your_meal_planner_to_other_calendar_apps {
            get {
                return ResourceManager.GetString("Licensing_Share_your_meal_planner_to_other_calendar_apps", resourceCulture);
            }
        }
        
        public static string Licensing_SharingMealPlannerNotAvailableInFreeVersion {
            get {
                return ResourceManager.GetString("Licensing_SharingMealPlannerNotAvailableInFreeVersion", resourceCulture);
            }
        }
        
        public static string Licensing_SharingNotAvailableInFreeVersion {
            get {
                return ResourceManager.GetString("Licensing_SharingNotAvailableInFreeVersion", resourceCulture);
            }
        }
        
        public static string Licensing_SignInBeforeConnectingToAmazonAlexa {
            get {
                return ResourceManager.GetString("Licensing_SignInBeforeConnectingToAmazonAlexa", resourceCulture);
            }
        }
        
        public static string Licensing_SignInToEnableSharingLinkToMealPlanner {
            get {
                return ResourceManager.GetString("Licensing_SignInToEnableSharingLinkToMealPlanner", resourceCulture);
            }
        }
        
        public static string Licensing_SignInToEnableSharingLinkToRecipe {
            get {
                return ResourceManager.GetString("Licensing_SignInToEnableSharingLinkToRecipe", resourceCulture);
            }
        }
        
        public static string Licensing_Sync_your_recipes_shopping_lists_and_meal_planner_across_all_your_Android_Windows_iOS_and_Mac_devices {
            get {
                return ResourceManager.GetString("Licensing_Sync_your_recipes_shopping_lists_and_meal_planner_across_all_your_Android_Wind" +
                        "ows_iOS_and_Mac_devices", resourceCulture);
            }
        }
        
        public static string Licensing_Sync_your_recipes_shopping_lists_and_meal_planner_across_all_your_iOS_Mac_Windows_and_Android_devices {
            get {
                return ResourceManager.GetString("Licensing_Sync_your_recipes_shopping_lists_and_meal_planner_across_all_your_iOS_Mac_Wind" +
                        "ows_and_Android_devices", resourceCulture);
            }
        }
        
        public static string Licensing_Sync_your_recipes_shopping_lists_and_meal_planner_across_all_your_Mac_iOS_Android_and_Windows_devices {
            get {
                return ResourceManager.GetString("Licensing_Sync_your_recipes_shopping_lists_and_meal_planner_across_all_your_Mac_iOS_Andr" +
                        "oid_and_Windows_devices", resourceCulture);
            }
        }
        
        public static string Licensing_Sync_your_recipes_shopping_lists_and_meal_planner_across_all_your_Windows_Android_iOS_and_Mac_devices {
            get {
                return ResourceManager.GetString("Licensing_Sync_your_recipes_shopping_lists_and_meal_planner_across_all_your_Windows_Andr" +
                        "oid_iOS_and_Mac_devices", resourceCulture);
            }
        }
        
        public static string Licensing_Syncing_is_not_available_in_the_free_version_of_GarnoLio {
            get {
                return ResourceManager.GetString("Licensing_Syncing_is_not_available_in_the_free_version_of_GarnoLio", resourceCulture);
            }
        }
        
        public static string Licensing_The_free_version_of_GarnoLio_allows_you_to_store_up_to__0__recipes {
            get {
                return ResourceManager.GetString("Licensing_The_free_version_of_GarnoLio_allows_you_to_store_up_to__0__recipes", resourceCulture);
            }
        }
    }
}
