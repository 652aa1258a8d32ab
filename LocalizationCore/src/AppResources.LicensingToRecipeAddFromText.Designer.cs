namespace Localization.Core {
    public partial class AppResources {
        
        public static string Licensing_This_is_the_last_day_of_your_free_trial {
            get {
                return ResourceManager.GetString("Licensing_This_is_the_last_day_of_your_free_trial", resourceCulture);
            }
        }
        
        public static string Licensing_To_add_more_recipes_please_upgrade_to_GarnoLio_Pro {
            get {
                return ResourceManager.GetString("Licensing_To_add_more_recipes_please_upgrade_to_GarnoLio_Pro", resourceCulture);
            }
        }
        
        public static string Licensing_Trial_Upgrade_Prompt_Line1 {
            get {
                return ResourceManager.GetString("Licensing_Trial_Upgrade_Prompt_Line1", resourceCulture);
            }
        }
        
        public static string Licensing_Trial_Upgrade_Prompt_Line2 {
            get {
                return ResourceManager.GetString("Licensing_Trial_Upgrade_Prompt_Line2", resourceCulture);
            }
        }
        
        public static string Licensing_Trial_Upgrade_Prompt_Line3 {
            get {
                return ResourceManager.GetString("Licensing_Trial_Upgrade_Prompt_Line3", resourceCulture);
            }
        }
        
        public static string Licensing_Upgrade {
            get {
                return ResourceManager.GetString("Licensing_Upgrade", resourceCulture);
            }
        }
        
        public static string Licensing_Upgrade_to_Pro {
            get {
                return ResourceManager.GetString("Licensing_Upgrade_to_Pro", resourceCulture);
            }
        }
        
        public static string Licensing_Upgrade_to_GarnoLio_Pro {
            get {
                return ResourceManager.GetString("Licensing_Upgrade_to_GarnoLio_Pro", resourceCulture);
            }
        }
        
        public static string Licensing_Upgrade_to_GarnoLio_Pro_to_unlock_the_following_features {
            get {
                return ResourceManager.GetString("Licensing_Upgrade_to_GarnoLio_Pro_to_unlock_the_following_features", resourceCulture);
            }
        }
        
        public static string Licensing_Use_with_your_Amazon_Alexa_devices_for_hands_free_cooking {
            get {
                return ResourceManager.GetString("Licensing_Use_with_your_Amazon_Alexa_devices_for_hands_free_cooking", resourceCulture);
            }
        }
        
        public static string Licensing_You_have_NUMBEROFDAYS_days_left_of_your_free_trial {
            get {
                return ResourceManager.GetString("Licensing_You_have_NUMBEROFDAYS_days_left_of_your_free_trial", resourceCulture);
            }
        }
        
        public static string Meal_added_to_meal_planner {
            get {
                return ResourceManager.GetString("Meal_added_to_meal_planner", resourceCulture);
            }
        }
        
        public static string Meal_Color {
            get {
                return ResourceManager.GetString("Meal_Color", resourceCulture);
            }
        }
        
        public static string Meal_Date {
            get {
                return ResourceManager.GetString("Meal_Date", resourceCulture);
            }
        }
        
        public static string Meal_Delete_meal {
            get {
                return ResourceManager.GetString("Meal_Delete_meal", resourceCulture);
            }
        }
        
        public static string Meal_Edit_meal {
            get {
                return ResourceManager.GetString("Meal_Edit_meal", resourceCulture);
            }
        }
        
        public static string Meal_Maximum_1000_characters {
            get {
                return ResourceManager.GetString("Meal_Maximum_1000_characters", resourceCulture);
            }
        }
        
        public static string Meal_Meal {
            get {
                return ResourceManager.GetString("Meal_Meal", resourceCulture);
            }
        }
        
        public static string Meal_Meals {
            get {
                return ResourceManager.GetString("Meal_Meals", resourceCulture);
            }
        }
        
        public static string Meal_No_recipe_found_for_RECIPENAME {
            get {
                return ResourceManager.GetString("Meal_No_recipe_found_for_RECIPENAME", resourceCulture);
            }
        }
        
        public static string Meal_Recipe_not_found {
            get {
                return ResourceManager.GetString("Meal_Recipe_not_found", resourceCulture);
            }
        }
        
        public static string Meal_Recipe_or_description {
            get {
                return ResourceManager.GetString("Meal_Recipe_or_description", resourceCulture);
            }
        }
        
        public static string Meal_RECIPE_TITLE_added_to_meal_planner {
            get {
                return ResourceManager.GetString("Meal_RECIPE_TITLE_added_to_meal_planner", resourceCulture);
            }
        }
        
        public static string Meal_Select_a_meal {
            get {
                return ResourceManager.GetString("Meal_Select_a_meal", resourceCulture);
            }
        }
        
        public static string Meal_Select_a_recipe_or_enter_a_description {
            get {
                return ResourceManager.GetString("Meal_Select_a_recipe_or_enter_a_description", resourceCulture);
            }
        }
        
        public static string Meal_Select_a_recipe_or_enter_a_meal_description {
            get {
                return ResourceManager.GetString("Meal_Select_a_recipe_or_enter_a_meal_description", resourceCulture);
            }
        }
        
        public static string Meal_Time {
            get {
                return ResourceManager.GetString("Meal_Time", resourceCulture);
            }
        }
        
        public static string Meal_View_meal_planner {
            get {
                return ResourceManager.GetString("Meal_View_meal_planner", resourceCulture);
            }
        }
        
        public static string Meal_View_recipe {
            get {
                return ResourceManager.GetString("Meal_View_recipe", resourceCulture);
            }
        }
        
        public static string MealPlanner_Add_meal {
            get {
                return ResourceManager.GetString("MealPlanner_Add_meal", resourceCulture);
            }
        }
        
        public static string MealPlanner_Add_selected_meals {
            get {
                return ResourceManager.GetString("MealPlanner_Add_selected_meals", resourceCulture);
            }
        }
        
        public static string MealPlanner_Change_all {
            get {
                return ResourceManager.GetString("MealPlanner_Change_all", resourceCulture);
            }
        }
        
        public static string MealPlanner_Change_all_meals {
            get {
                return ResourceManager.GetString("MealPlanner_Change_all_meals", resourceCulture);
            }
        }
        
        public static string MealPlanner_Copy_here {
            get {
                return ResourceManager.GetString("MealPlanner_Copy_here", resourceCulture);
            }
        }
        
        public static string MealPlanner_Copy_meals {
            get {
                return ResourceManager.GetString("MealPlanner_Copy_meals", resourceCulture);
            }
        }
        
        public static string MealPlanner_Copy_Move_meals {
            get {
                return ResourceManager.GetString("MealPlanner_Copy_Move_meals", resourceCulture);
            }
        }
        
        public static string MealPlanner_Create_meal_plan {
            get {
                return ResourceManager.GetString("MealPlanner_Create_meal_plan", resourceCulture);
            }
        }
        
        public static string MealPlanner_Creating_meal_plan {
            get {
                return ResourceManager.GetString("MealPlanner_Creating_meal_plan", resourceCulture);
            }
        }
        
        public static string MealPlanner_Exclude_recipes_appearing_in_meal_planner_within_previous {
            get {
                return ResourceManager.GetString("MealPlanner_Exclude_recipes_appearing_in_meal_planner_within_previous", resourceCulture);
            }
        }
        
        public static string MealPlanner_Exclude_weekends {
            get {
                return ResourceManager.GetString("MealPlanner_Exclude_weekends", resourceCulture);
            }
        }
        
        public static string MealPlanner_For_the_following_dates {
            get {
                return ResourceManager.GetString("MealPlanner_For_the_following_dates", resourceCulture);
            }
        }
        
        public static string MealPlanner_From_recipes_that_have {
            get {
                return ResourceManager.GetString("MealPlanner_From_recipes_that_have", resourceCulture);
            }
        }
        
        public static string MealPlanner_Include_recipes_appearing_in_meal_planner_within_previous {
            get {
                return ResourceManager.GetString("MealPlanner_Include_recipes_appearing_in_meal_planner_within_previous", resourceCulture);
            }
        }
        
        public static string MealPlanner_MealPlanCreatorListFirstRunMessage {
            get {
                return ResourceManager.GetString("MealPlanner_MealPlanCreatorListFirstRunMessage", resourceCulture);
            }
        }
        
        public static string MealPlanner_MealPlanCreatorQueryFirstRunMessage {
            get {
                return ResourceManager.GetString("MealPlanner_MealPlanCreatorQueryFirstRunMessage", resourceCulture);
            }
        }
        
        public static string MealPlanner_Monthly_planner {
            get {
                return ResourceManager.GetString("MealPlanner_Monthly_planner", resourceCulture);
            }
        }
        
        public static string MealPlanner_Move_here {
            get {
                return ResourceManager.GetString("MealPlanner_Move_here", resourceCulture);
            }
        }
        
        public static string MealPlanner_Move_meals {
            get {
                return ResourceManager.GetString("MealPlanner_Move_meals", resourceCulture);
            }
        }
        
        public static string MealPlanner_No_meals_selected {
            get {
                return ResourceManager.GetString("MealPlanner_No_meals_selected", resourceCulture);
            }
        }
        
        public static string MealPlanner_Number_of_days {
            get {
                return ResourceManager.GetString("MealPlanner_Number_of_days", resourceCulture);
            }
        }
        
        public static string MealPlanner_Review_change_meals {
            get {
                return ResourceManager.GetString("MealPlanner_Review_change_meals", resourceCulture);
            }
        }
        
        public static string MealPlanner_Select_all {
            get {
                return ResourceManager.GetString("MealPlanner_Select_all", resourceCulture);
            }
        }
        
        public static string MealPlanner_Select_all_meals {
            get {
                return ResourceManager.GetString("MealPlanner_Select_all_meals", resourceCulture);
            }
        }
        
        public static string MealPlanner_Select_one_or_more_meals_to_add_to_the_shopping_list {
            get {
                return ResourceManager.GetString("MealPlanner_Select_one_or_more_meals_to_add_to_the_shopping_list", resourceCulture);
            }
        }
        
        public static string MealPlanner_Select_one_or_more_meals_to_copy {
            get {
                return ResourceManager.GetString("MealPlanner_Select_one_or_more_meals_to_copy", resourceCulture);
            }
        }
        
        public static string MealPlanner_Select_one_or_more_meals_to_move {
            get {
                return ResourceManager.GetString("MealPlanner_Select_one_or_more_meals_to_move", resourceCulture);
            }
        }
        
        public static string MealPlanner_Start_date {
            get {
                return ResourceManager.GetString("MealPlanner_Start_date", resourceCulture);
            }
        }
        
        public static string MealPlanner_Tap_one_or_more_dates_to_copy_the_selected_meals_to {
            get {
                return ResourceManager.GetString("MealPlanner_Tap_one_or_more_dates_to_copy_the_selected_meals_to", resourceCulture);
            }
        }
        
        public static string MealPlanner_Tap_the_date_to_move_the_selected_meals_to {
            get {
                return ResourceManager.GetString("MealPlanner_Tap_the_date_to_move_the_selected_meals_to", resourceCulture);
            }
        }
        
        public static string MealPlanner_Today {
            get {
                return ResourceManager.GetString("MealPlanner_Today", resourceCulture);
            }
        }
        
        public static string MealPlanner_Tomorrow {
            get {
                return ResourceManager.GetString("MealPlanner_Tomorrow", resourceCulture);
            }
        }
        
        public static string MealPlanner_Unselect_all {
            get {
                return ResourceManager.GetString("MealPlanner_Unselect_all", resourceCulture);
            }
        }
        
        public static string MealPlanner_Unselect_all_meals {
            get {
                return ResourceManager.GetString("MealPlanner_Unselect_all_meals", resourceCulture);
            }
        }
        
        public static string MealPlanner_Weekly_planner {
            get {
                return ResourceManager.GetString("MealPlanner_Weekly_planner", resourceCulture);
            }
        }
        
        public static string MealType_Breakfast {
            get {
                return ResourceManager.GetString("MealType_Breakfast", resourceCulture);
            }
        }
        
        public static string MealType_Dinner {
            get {
                return ResourceManager.GetString("MealType_Dinner", resourceCulture);
            }
        }
        
        public static string MealType_Lunch {
            get {
                return ResourceManager.GetString("MealType_Lunch", resourceCulture);
            }
        }
        
        public static string MealType_Snack {
            get {
                return ResourceManager.GetString("MealType_Snack", resourceCulture);
            }
        }
        
        public static string NotificationControl_Maybe_later {
            get {
                return ResourceManager.GetString("NotificationControl_Maybe_later", resourceCulture);
            }
        }
        
        public static string NotificationControl_No_thanks {
            get {
                return ResourceManager.GetString("NotificationControl_No_thanks", resourceCulture);
            }
        }
        
        public static string NotificationControl_Prompt_AppReview {
            get {
                return ResourceManager.GetString("NotificationControl_Prompt_AppReview", resourceCulture);
            }
        }
        
        public static string NotificationControl_Prompt_Enjoying_using_GarnoLio {
            get {
                return ResourceManager.GetString("NotificationControl_Prompt_Enjoying_using_GarnoLio", resourceCulture);
            }
        }
        
        public static string NotificationControl_Prompt_Syncing {
            get {
                return ResourceManager.GetString("NotificationControl_Prompt_Syncing", resourceCulture);
            }
        }
        
        public static string NotificationControl_Rate_it_now {
            get {
                return ResourceManager.GetString("NotificationControl_Rate_it_now", resourceCulture);
            }
        }
        
        public static string NotificationControl_Remind_me_later {
            get {
                return ResourceManager.GetString("NotificationControl_Remind_me_later", resourceCulture);
            }
        }
        
        public static string NotificationControl_Tell_me_more {
            get {
                return ResourceManager.GetString("NotificationControl_Tell_me_more", resourceCulture);
            }
        }
        
        public static string NotificationControl_View_your_recipes_on_all_your_devices {
            get {
                return ResourceManager.GetString("NotificationControl_View_your_recipes_on_all_your_devices", resourceCulture);
            }
        }
        
        public static string NotificationControl_Write_a_review {
            get {
                return ResourceManager.GetString("NotificationControl_Write_a_review", resourceCulture);
            }
        }
        
        public static string Onboarding_Add_up_to_20_recipes_with_the_free_version_Upgrade_to_GarnoLio_Pro_to_add_unlimited_recipes_and_sync_across_your_Android_Windows_iOS_and_Mac_devices {
            get {
                return ResourceManager.GetString("Onboarding_Add_up_to_20_recipes_with_the_free_version_Upgrade_to_GarnoLio_Pro_" +
                        "to_add_unlimited_recipes_and_sync_across_your_Android_Windows_iOS_and_Mac_devic" +
                        "es", resourceCulture);
            }
        }
        
        public static string Onboarding_Add_up_to_20_recipes_with_the_free_version_Upgrade_to_GarnoLio_Pro_to_add_unlimited_recipes_and_sync_across_your_iOS_Mac_Windows_and_Android_devices {
            get {
                return ResourceManager.GetString("Onboarding_Add_up_to_20_recipes_with_the_free_version_Upgrade_to_GarnoLio_Pro_" +
                        "to_add_unlimited_recipes_and_sync_across_your_iOS_Mac_Windows_and_Android_devic" +
                        "es", resourceCulture);
            }
        }
        
        public static string Onboarding_Add_up_to_20_recipes_with_the_free_version_Upgrade_to_GarnoLio_Pro_to_add_unlimited_recipes_and_sync_across_your_Mac_iOS_Android_and_Windows_devices {
            get {
                return ResourceManager.GetString("Onboarding_Add_up_to_20_recipes_with_the_free_version_Upgrade_to_GarnoLio_Pro_" +
                        "to_add_unlimited_recipes_and_sync_across_your_Mac_iOS_Android_and_Windows_devic" +
                        "es", resourceCulture);
            }
        }
        
        public static string Onboarding_Add_up_to_20_recipes_with_the_free_version_Upgrade_to_GarnoLio_Pro_to_add_unlimited_recipes_and_sync_across_your_Windows_Android_iOS_and_Mac_devices {
            get {
                return ResourceManager.GetString("Onboarding_Add_up_to_20_recipes_with_the_free_version_Upgrade_to_GarnoLio_Pro_" +
                        "to_add_unlimited_recipes_and_sync_across_your_Windows_Android_iOS_and_Mac_devic" +
                        "es", resourceCulture);
            }
        }
        
        public static string Onboarding_Available_on_all_your_devices {
            get {
                return ResourceManager.GetString("Onboarding_Available_on_all_your_devices", resourceCulture);
            }
        }
        
        public static string Onboarding_Collect_your_favorite_recipes {
            get {
                return ResourceManager.GetString("Onboarding_Collect_your_favorite_recipes", resourceCulture);
            }
        }
        
        public static string Onboarding_Enter_new_recipes_import_recipes_from_websites_or_take_a_photo_from_a_book_or_magazine_Weve_added_a_few_recipes_to_get_you_started {
            get {
                return ResourceManager.GetString("Onboarding_Enter_new_recipes_import_recipes_from_websites_or_take_a_photo_from_a_bo" +
                        "ok_or_magazine_Weve_added_a_few_recipes_to_get_you_started", resourceCulture);
            }
        }
        
        public static string Onboarding_Lets_get_started {
            get {
                return ResourceManager.GetString("Onboarding_Lets_get_started", resourceCulture);
            }
        }
        
        public static string Onboarding_Meals_shopping_made_simple {
            get {
                return ResourceManager.GetString("Onboarding_Meals_shopping_made_simple", resourceCulture);
            }
        }
        
        public static string Onboarding_Plan_your_meals_for_the_week_add_ingredients_to_your_shopping_list_then_browse_in_the_store_from_your_mobile {
            get {
                return ResourceManager.GetString("Onboarding_Plan_your_meals_for_the_week_add_ingredients_to_your_shopping_list_then_b" +
                        "rowse_in_the_store_from_your_mobile", resourceCulture);
            }
        }
        
        public static string Onboarding_The_quick_and_easy_way_to_collect_organize_and_share_all_your_favorite_recipes_across_your_mobile_tablet_PC_and_Mac {
            get {
                return ResourceManager.GetString("Onboarding_The_quick_and_easy_way_to_collect_organize_and_share_all_your_favorite_r" +
                        "ecipes_across_your_mobile_tablet_PC_and_Mac", resourceCulture);
            }
        }
        
        public static string Onboarding_Welcome_to_GarnoLio {
            get {
                return ResourceManager.GetString("Onboarding_Welcome_to_GarnoLio", resourceCulture);
            }
        }
        
        public static string Print_Printer_error {
            get {
                return ResourceManager.GetString("Print_Printer_error", resourceCulture);
            }
        }
        
        public static string Print_Printing_only_available_in_Android_4_4_or_later {
            get {
                return ResourceManager.GetString("Print_Printing_only_available_in_Android_4_4_or_later", resourceCulture);
            }
        }
        
        public static string Recipe_Add_new_recipe {
            get {
                return ResourceManager.GetString("Recipe_Add_new_recipe", resourceCulture);
            }
        }
        
        public static string Recipe_Add_recipe_from_text {
            get {
                return ResourceManager.GetString("Recipe_Add_recipe_from_text", resourceCulture);
            }
        }
        
        public static string Recipe_Additional_photos {
            get {
                return ResourceManager.GetString("Recipe_Additional_photos", resourceCulture);
            }
        }
        
        public static string Recipe_Adjust {
            get {
                return ResourceManager.GetString("Recipe_Adjust", resourceCulture);
            }
        }
        
        public static string Recipe_All_recipes {
            get {
                return ResourceManager.GetString("Recipe_All_recipes", resourceCulture);
            }
        }
        
        public static string Recipe_Amount_per_serving {
            get {
                return ResourceManager.GetString("Recipe_Amount_per_serving", resourceCulture);
            }
        }
        
        public static string Recipe_Calories {
            get {
                return ResourceManager.GetString("Recipe_Calories", resourceCulture);
            }
        }
        
        public static string Recipe_Categories {
            get {
                return ResourceManager.GetString("Recipe_Categories", resourceCulture);
            }
        }
        
        public static string Recipe_Category {
            get {
                return ResourceManager.GetString("Recipe_Category", resourceCulture);
            }
        }
        
        public static string Recipe_Cholesterol {
            get {
                return ResourceManager.GetString("Recipe_Cholesterol", resourceCulture);
            }
        }
        
        public static string Recipe_Collection {
            get {
                return ResourceManager.GetString("Recipe_Collection", resourceCulture);
            }
        }
        
        public static string Recipe_Collections {
            get {
                return ResourceManager.GetString("Recipe_Collections", resourceCulture);
            }
        }
        
        public static string Recipe_Cook {
            get {
                return ResourceManager.GetString("Recipe_Cook", resourceCulture);
            }
        }
        
        public static string Recipe_Cook_time {
            get {
                return ResourceManager.GetString("Recipe_Cook_time", resourceCulture);
            }
        }
        
        public static string Recipe_Cooking_time {
            get {
                return ResourceManager.GetString("Recipe_Cooking_time", resourceCulture);
            }
        }
        
        public static string Recipe_Course {
            get {
                return ResourceManager.GetString("Recipe_Course", resourceCulture);
            }
        }
        
        public static string Recipe_Courses {
            get {
                return ResourceManager.GetString("Recipe_Courses", resourceCulture);
            }
        }
        
        public static string Recipe_Dietary_Fiber {
            get {
                return ResourceManager.GetString("Recipe_Dietary_Fiber", resourceCulture);
            }
        }
        
        public static string Recipe_Directions {
            get {
                return ResourceManager.GetString("Recipe_Directions", resourceCulture);
            }
        }
        
        public static string Recipe_Download_for_free_today_at_http_garnolioonline_com {
            get {
                return ResourceManager.GetString("Recipe_Download_for_free_today_at_http_garnolioonline_com", resourceCulture);
            }
        }
        
        public static string Recipe_Favorites {
            get {
                return ResourceManager.GetString("Recipe_Favorites", resourceCulture);
            }
        }
        
        public static string Recipe_Import_recipe_from_website {
            get {
                return ResourceManager.GetString("Recipe_Import_recipe_from_website", resourceCulture);
            }
        }
        
        public static string Recipe_Ingredients {
            get {
                return ResourceManager.GetString("Recipe_Ingredients", resourceCulture);
            }
        }
        
        public static string Recipe_Last_meal {
            get {
                return ResourceManager.GetString("Recipe_Last_meal", resourceCulture);
            }
        }
        
        public static string Recipe_Linked_recipes {
            get {
                return ResourceManager.GetString("Recipe_Linked_recipes", resourceCulture);
            }
        }
        
        public static string Recipe_Main_photo {
            get {
                return ResourceManager.GetString("Recipe_Main_photo", resourceCulture);
            }
        }
        
        public static string Recipe_No_collections {
            get {
                return ResourceManager.GetString("Recipe_No_collections", resourceCulture);
            }
        }
        
        public static string Recipe_Notes {
            get {
                return ResourceManager.GetString("Recipe_Notes", resourceCulture);
            }
        }
        
        public static string Recipe_Nutrition {
            get {
                return ResourceManager.GetString("Recipe_Nutrition", resourceCulture);
            }
        }
        
        public static string Recipe_Nutrition_Serving_size {
            get {
                return ResourceManager.GetString("Recipe_Nutrition_Serving_size", resourceCulture);
            }
        }
        
        public static string Recipe_Overview {
            get {
                return ResourceManager.GetString("Recipe_Overview", resourceCulture);
            }
        }
        
        public static string Recipe_Photo {
            get {
                return ResourceManager.GetString("Recipe_Photo", resourceCulture);
            }
        }
        
        public static string Recipe_Photos {
            get {
                return ResourceManager.GetString("Recipe_Photos", resourceCulture);
            }
        }
        
        public static string Recipe_Prep {
            get {
                return ResourceManager.GetString("Recipe_Prep", resourceCulture);
            }
        }
        
        public static string Recipe_Prep_time {
            get {
                return ResourceManager.GetString("Recipe_Prep_time", resourceCulture);
            }
        }
        
        public static string Recipe_Preparation_time {
            get {
                return ResourceManager.GetString("Recipe_Preparation_time", resourceCulture);
            }
        }
        
        public static string Recipe_Print_Formatting_recipes {
            get {
                return ResourceManager.GetString("Recipe_Print_Formatting_recipes", resourceCulture);
            }
        }
        
        public static string Recipe_Print_Include_photos {
            get {
                return ResourceManager.GetString("Recipe_Print_Include_photos", resourceCulture);
            }
        }
        
        public static string Recipe_Print_Not_enough_memory_to_complete_print_operation {
            get {
                return ResourceManager.GetString("Recipe_Print_Not_enough_memory_to_complete_print_operation", resourceCulture);
            }
        }
        
        public static string Recipe_Print_Page_layout {
            get {
                return ResourceManager.GetString("Recipe_Print_Page_layout", resourceCulture);
            }
        }
        
        public static string Recipe_Print_Page_layout_Compact {
            get {
                return ResourceManager.GetString("Recipe_Print_Page_layout_Compact", resourceCulture);
            }
        }
        
        public static string Recipe_Print_Page_layout_Full_page {
            get {
                return ResourceManager.GetString("Recipe_Print_Page_layout_Full_page", resourceCulture);
            }
        }
        
        public static string Recipe_Print_Text_size {
            get {
                return ResourceManager.GetString("Recipe_Print_Text_size", resourceCulture);
            }
        }
        
        public static string Recipe_Print_Text_size_Large {
            get {
                return ResourceManager.GetString("Recipe_Print_Text_size_Large", resourceCulture);
            }
        }
        
        public static string Recipe_Print_Text_size_Medium {
            get {
                return ResourceManager.GetString("Recipe_Print_Text_size_Medium", resourceCulture);
            }
        }
        
        public static string Recipe_Print_Text_size_Small {
            get {
                return ResourceManager.GetString("Recipe_Print_Text_size_Small", resourceCulture);
            }
        }
        
        public static string Recipe_Print_Text_size_X_Large {
            get {
                return ResourceManager.GetString("Recipe_Print_Text_size_X_Large", resourceCulture);
            }
        }
        
        public static string Recipe_Protein {
            get {
                return ResourceManager.GetString("Recipe_Protein", resourceCulture);
            }
        }
        
        public static string Recipe_Rating {
            get {
                return ResourceManager.GetString("Recipe_Rating", resourceCulture);
            }
        }
        
        public static string Recipe_Recent {
            get {
                return ResourceManager.GetString("Recipe_Recent", resourceCulture);
            }
        }
        
        public static string Recipe_Recently_viewed {
            get {
                return ResourceManager.GetString("Recipe_Recently_viewed", resourceCulture);
            }
        }
        
        public static string Recipe_Reset_SCALE {
            get {
                return ResourceManager.GetString("Recipe_Reset_SCALE", resourceCulture);
            }
        }
        
        public static string Recipe_Saturated_Fat {
            get {
                return ResourceManager.GetString("Recipe_Saturated_Fat", resourceCulture);
            }
        }
        
        public static string Recipe_Scan_from_PDF {
            get {
                return ResourceManager.GetString("Recipe_Scan_from_PDF", resourceCulture);
            }
        }
        
        public static string Recipe_Scan_from_photo {
            get {
                return ResourceManager.GetString("Recipe_Scan_from_photo", resourceCulture);
            }
        }
        
        public static string Recipe_Scan_recipe_from_PDF {
            get {
                return ResourceManager.GetString("Recipe_Scan_recipe_from_PDF", resourceCulture);
            }
        }
        
        public static string Recipe_Scan_recipe_from_photo {
            get {
                return ResourceManager.GetString("Recipe_Scan_recipe_from_photo", resourceCulture);
            }
        }
        
        public static string Recipe_Search_recipes {
            get {
                return ResourceManager.GetString("Recipe_Search_recipes", resourceCulture);
            }
        }
        
        public static string Recipe_Serving_size {
            get {
                return ResourceManager.GetString("Recipe_Serving_size", resourceCulture);
            }
        }
        
        public static string Recipe_Set_permanently {
            get {
                return ResourceManager.GetString("Recipe_Set_permanently", resourceCulture);
            }
        }
        
        public static string Recipe_Shared_from_my_GarnoLio {
            get {
                return ResourceManager.GetString("Recipe_Shared_from_my_GarnoLio", resourceCulture);
            }
        }
        
        public static string Recipe_Sodium {
            get {
                return ResourceManager.GetString("Recipe_Sodium", resourceCulture);
            }
        }
        
        public static string Recipe_Source {
            get {
                return ResourceManager.GetString("Recipe_Source", resourceCulture);
            }
        }
        
        public static string Recipe_Source_book_magazine_website {
            get {
                return ResourceManager.GetString("Recipe_Source_book_magazine_website", resourceCulture);
            }
        }
        
        public static string Recipe_Source_eg_book_website {
            get {
                return ResourceManager.GetString("Recipe_Source_eg_book_website", resourceCulture);
            }
        }
        
        public static string Recipe_Sugars {
            get {
                return ResourceManager.GetString("Recipe_Sugars", resourceCulture);
            }
        }
        
        public static string Recipe_tbsp {
            get {
                return ResourceManager.GetString("Recipe_tbsp", resourceCulture);
            }
        }
        
        public static string Recipe_Title {
            get {
                return ResourceManager.GetString("Recipe_Title", resourceCulture);
            }
        }
        
        public static string Recipe_Total {
            get {
                return ResourceManager.GetString("Recipe_Total", resourceCulture);
            }
        }
        
        public static string Recipe_Total_Carbohydrate {
            get {
                return ResourceManager.GetString("Recipe_Total_Carbohydrate", resourceCulture);
            }
        }
        
        public static string Recipe_Total_Fat {
            get {
                return ResourceManager.GetString("Recipe_Total_Fat", resourceCulture);
            }
        }
        
        public static string Recipe_Total_time {
            get {
                return ResourceManager.GetString("Recipe_Total_time", resourceCulture);
            }
        }
        
        public static string Recipe_tsp {
            get {
                return ResourceManager.GetString("Recipe_tsp", resourceCulture);
            }
        }
        
        public static string RecipeAddFromText_Add_recipe {
            get {
                return ResourceManager.GetString("RecipeAddFromText_Add_recipe", resourceCulture);
            }
        }
        
        public static string RecipeAddFromText_Add_recipe_from_text_error {
            get {
                return ResourceManager.GetString("RecipeAddFromText_Add_recipe_from_text_error", resourceCulture);
            }
        }
        
        public static string RecipeAddFromText_Add_selection_to {
            get {
                return ResourceManager.GetString("RecipeAddFromText_Add_selection_to", resourceCulture);
            }
        }
        
        public static string RecipeAddFromText_Adding_a_recipe_from_text_not_available_in_this_version_of_GarnoLio_Please_update_to_the_latest_version {
            get {
                return ResourceManager.GetString("RecipeAddFromText_Adding_a_recipe_from_text_not_available_in_this_version_of_Recipe_" +
                        "Keeper_Please_update_to_the_latest_version", resourceCulture);
            }
        }
        
        public static string RecipeAddFromText_Adding_RECIPE_PROPERTY {
            get {
                return ResourceManager.GetString("RecipeAddFromText_Adding_RECIPE_PROPERTY", resourceCulture);
            }
        }
        
        public static string RecipeAddFromText_AddRecipeFromTextDescription {
            get {
                return ResourceManager.GetString("RecipeAddFromText_AddRecipeFromTextDescription", resourceCulture);
            }
        }
        
        public static string RecipeAddFromText_An_error_occured_while_looking_for_a_recipe_Please_try_again_later {
            get {
                return ResourceManager.GetString("RecipeAddFromText_An_error_occured_while_looking_for_a_recipe_Please_try_again_later", resourceCulture);
            }
        }
        
        public static string RecipeAddFromText_An_internet_connection_is_required_to_add_a_recipe_from_text {
            get {
                return ResourceManager.GetString("RecipeAddFromText_An_internet_connection_is_required_to_add_a_recipe_from_text", resourceCulture);
            }
        }
        
        public static string RecipeAddFromText_FirstRunMessage_Directions_Android_iOS {
            get {
                return ResourceManager.GetString("RecipeAddFromText_FirstRunMessage_Directions_Android_iOS", resourceCulture);
            }
        }
        
        public static string RecipeAddFromText_FirstRunMessage_Directions_Windows_macOS {
            get {
                return ResourceManager.GetString("RecipeAddFromText_FirstRunMessage_Directions_Windows_macOS", resourceCulture);
            }
        }
        
        public static string RecipeAddFromText_FirstRunMessage_Ingredients_Android_iOS {
            get {
                return ResourceManager.GetString("RecipeAddFromText_FirstRunMessage_Ingredients_Android_iOS", resourceCulture);
            }
        }
        
        public static string RecipeAddFromText_FirstRunMessage_Ingredients_Windows_macOS {
            get {
                return ResourceManager.GetString("RecipeAddFromText_FirstRunMessage_Ingredients_Windows_macOS", resourceCulture);
            }
        }
    }
}
