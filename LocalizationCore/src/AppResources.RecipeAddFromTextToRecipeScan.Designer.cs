namespace Localization.Core {
    public partial class AppResources {
        
        public static string RecipeAddFromText_FirstRunMessage_Now_add_any_other_parts {
            get {
                return ResourceManager.GetString("RecipeAddFromText_FirstRunMessage_Now_add_any_other_parts", resourceCulture);
            }
        }
        
        public static string RecipeAddFromText_FirstRunMessage_Title_Android_iOS {
            get {
                return ResourceManager.GetString("RecipeAddFromText_FirstRunMessage_Title_Android_iOS", resourceCulture);
            }
        }
        
        public static string RecipeAddFromText_FirstRunMessage_Title_Windows_macOS {
            get {
                return ResourceManager.GetString("RecipeAddFromText_FirstRunMessage_Title_Windows_macOS", resourceCulture);
            }
        }
        
        public static string RecipeAddFromText_Loading_text {
            get {
                return ResourceManager.GetString("RecipeAddFromText_Loading_text", resourceCulture);
            }
        }
        
        public static string RecipeAddFromText_Looking_for_recipe {
            get {
                return ResourceManager.GetString("RecipeAddFromText_Looking_for_recipe", resourceCulture);
            }
        }
        
        public static string RecipeAddFromText_No_text_was_found_in_the_selection {
            get {
                return ResourceManager.GetString("RecipeAddFromText_No_text_was_found_in_the_selection", resourceCulture);
            }
        }
        
        public static string RecipeAddFromText_Paste_text {
            get {
                return ResourceManager.GetString("RecipeAddFromText_Paste_text", resourceCulture);
            }
        }
        
        public static string RecipeAddFromText_Recipe_partially_found_message_Android_iOS {
            get {
                return ResourceManager.GetString("RecipeAddFromText_Recipe_partially_found_message_Android_iOS", resourceCulture);
            }
        }
        
        public static string RecipeAddFromText_Recipe_partially_found_message_Windows_macOS {
            get {
                return ResourceManager.GetString("RecipeAddFromText_Recipe_partially_found_message_Windows_macOS", resourceCulture);
            }
        }
        
        public static string RecipeAddFromText_RecipeFound_Android_iOS {
            get {
                return ResourceManager.GetString("RecipeAddFromText_RecipeFound_Android_iOS", resourceCulture);
            }
        }
        
        public static string RecipeAddFromText_RecipeFound_Windows_macOS {
            get {
                return ResourceManager.GetString("RecipeAddFromText_RecipeFound_Windows_macOS", resourceCulture);
            }
        }
        
        public static string RecipeAddFromText_RecipeNotFound_Android_iOS {
            get {
                return ResourceManager.GetString("RecipeAddFromText_RecipeNotFound_Android_iOS", resourceCulture);
            }
        }
        
        public static string RecipeAddFromText_RecipeNotFound_Windows_macOS {
            get {
                return ResourceManager.GetString("RecipeAddFromText_RecipeNotFound_Windows_macOS", resourceCulture);
            }
        }
        
        public static string RecipeAddFromText_Return_From_Scan_Preview_Message {
            get {
                return ResourceManager.GetString("RecipeAddFromText_Return_From_Scan_Preview_Message", resourceCulture);
            }
        }
        
        public static string RecipeAddFromText_Select_a_section_of_the_text_containing_the_RECIPE_PROPERTY {
            get {
                return ResourceManager.GetString("RecipeAddFromText_Select_a_section_of_the_text_containing_the_RECIPE_PROPERTY", resourceCulture);
            }
        }
        
        public static string RecipeAddFromText_Select_a_shorter_section_of_the_text_that_includes_just_the_recipe {
            get {
                return ResourceManager.GetString("RecipeAddFromText_Select_a_shorter_section_of_the_text_that_includes_just_the_recipe", resourceCulture);
            }
        }
        
        public static string RecipeAddFromText_Select_text_file {
            get {
                return ResourceManager.GetString("RecipeAddFromText_Select_text_file", resourceCulture);
            }
        }
        
        public static string RecipeAddFromText_ShareTextDescription {
            get {
                return ResourceManager.GetString("RecipeAddFromText_ShareTextDescription", resourceCulture);
            }
        }
        
        public static string RecipeAddFromText_Text_too_long {
            get {
                return ResourceManager.GetString("RecipeAddFromText_Text_too_long", resourceCulture);
            }
        }
        
        public static string RecipeCategory_Barbecue {
            get {
                return ResourceManager.GetString("RecipeCategory_Barbecue", resourceCulture);
            }
        }
        
        public static string RecipeCategory_Beef {
            get {
                return ResourceManager.GetString("RecipeCategory_Beef", resourceCulture);
            }
        }
        
        public static string RecipeCategory_Bread {
            get {
                return ResourceManager.GetString("RecipeCategory_Bread", resourceCulture);
            }
        }
        
        public static string RecipeCategory_Cake {
            get {
                return ResourceManager.GetString("RecipeCategory_Cake", resourceCulture);
            }
        }
        
        public static string RecipeCategory_Casserole {
            get {
                return ResourceManager.GetString("RecipeCategory_Casserole", resourceCulture);
            }
        }
        
        public static string RecipeCategory_Chicken {
            get {
                return ResourceManager.GetString("RecipeCategory_Chicken", resourceCulture);
            }
        }
        
        public static string RecipeCategory_Chocolate {
            get {
                return ResourceManager.GetString("RecipeCategory_Chocolate", resourceCulture);
            }
        }
        
        public static string RecipeCategory_Cookie {
            get {
                return ResourceManager.GetString("RecipeCategory_Cookie", resourceCulture);
            }
        }
        
        public static string RecipeCategory_Egg {
            get {
                return ResourceManager.GetString("RecipeCategory_Egg", resourceCulture);
            }
        }
        
        public static string RecipeCategory_Fish {
            get {
                return ResourceManager.GetString("RecipeCategory_Fish", resourceCulture);
            }
        }
        
        public static string RecipeCategory_Lamb {
            get {
                return ResourceManager.GetString("RecipeCategory_Lamb", resourceCulture);
            }
        }
        
        public static string RecipeCategory_Muffin {
            get {
                return ResourceManager.GetString("RecipeCategory_Muffin", resourceCulture);
            }
        }
        
        public static string RecipeCategory_Noodle {
            get {
                return ResourceManager.GetString("RecipeCategory_Noodle", resourceCulture);
            }
        }
        
        public static string RecipeCategory_Pasta {
            get {
                return ResourceManager.GetString("RecipeCategory_Pasta", resourceCulture);
            }
        }
        
        public static string RecipeCategory_Pie {
            get {
                return ResourceManager.GetString("RecipeCategory_Pie", resourceCulture);
            }
        }
        
        public static string RecipeCategory_Pork {
            get {
                return ResourceManager.GetString("RecipeCategory_Pork", resourceCulture);
            }
        }
        
        public static string RecipeCategory_Rice {
            get {
                return ResourceManager.GetString("RecipeCategory_Rice", resourceCulture);
            }
        }
        
        public static string RecipeCategory_Salad {
            get {
                return ResourceManager.GetString("RecipeCategory_Salad", resourceCulture);
            }
        }
        
        public static string RecipeCategory_Sandwich {
            get {
                return ResourceManager.GetString("RecipeCategory_Sandwich", resourceCulture);
            }
        }
        
        public static string RecipeCategory_Sauce {
            get {
                return ResourceManager.GetString("RecipeCategory_Sauce", resourceCulture);
            }
        }
        
        public static string RecipeCategory_Soup {
            get {
                return ResourceManager.GetString("RecipeCategory_Soup", resourceCulture);
            }
        }
        
        public static string RecipeCategory_Tart {
            get {
                return ResourceManager.GetString("RecipeCategory_Tart", resourceCulture);
            }
        }
        
        public static string RecipeCategory_Vegetable {
            get {
                return ResourceManager.GetString("RecipeCategory_Vegetable", resourceCulture);
            }
        }
        
        public static string RecipeCategory_Vegetarian {
            get {
                return ResourceManager.GetString("RecipeCategory_Vegetarian", resourceCulture);
            }
        }
        
        public static string RecipeCourse_Appetizer {
            get {
                return ResourceManager.GetString("RecipeCourse_Appetizer", resourceCulture);
            }
        }
        
        public static string RecipeCourse_Beverage {
            get {
                return ResourceManager.GetString("RecipeCourse_Beverage", resourceCulture);
            }
        }
        
        public static string RecipeCourse_Breakfast {
            get {
                return ResourceManager.GetString("RecipeCourse_Breakfast", resourceCulture);
            }
        }
        
        public static string RecipeCourse_Brunch {
            get {
                return ResourceManager.GetString("RecipeCourse_Brunch", resourceCulture);
            }
        }
        
        public static string RecipeCourse_Dessert {
            get {
                return ResourceManager.GetString("RecipeCourse_Dessert", resourceCulture);
            }
        }
        
        public static string RecipeCourse_Main_Dish {
            get {
                return ResourceManager.GetString("RecipeCourse_Main_Dish", resourceCulture);
            }
        }
        
        public static string RecipeCourse_Side_Dish {
            get {
                return ResourceManager.GetString("RecipeCourse_Side_Dish", resourceCulture);
            }
        }
        
        public static string RecipeCourse_Snack {
            get {
                return ResourceManager.GetString("RecipeCourse_Snack", resourceCulture);
            }
        }
        
        public static string RecipeEdit_A_maximum_of_10_photos_can_be_added_to_a_recipe {
            get {
                return ResourceManager.GetString("RecipeEdit_A_maximum_of_10_photos_can_be_added_to_a_recipe", resourceCulture);
            }
        }
        
        public static string RecipeEdit_Add_directions {
            get {
                return ResourceManager.GetString("RecipeEdit_Add_directions", resourceCulture);
            }
        }
        
        public static string RecipeEdit_Add_ingredients {
            get {
                return ResourceManager.GetString("RecipeEdit_Add_ingredients", resourceCulture);
            }
        }
        
        public static string RecipeEdit_Add_notes {
            get {
                return ResourceManager.GetString("RecipeEdit_Add_notes", resourceCulture);
            }
        }
        
        public static string RecipeEdit_Add_photo {
            get {
                return ResourceManager.GetString("RecipeEdit_Add_photo", resourceCulture);
            }
        }
        
        public static string RecipeEdit_Choose_photo {
            get {
                return ResourceManager.GetString("RecipeEdit_Choose_photo", resourceCulture);
            }
        }
        
        public static string RecipeEdit_Choose_photo_from_Gallery {
            get {
                return ResourceManager.GetString("RecipeEdit_Choose_photo_from_Gallery", resourceCulture);
            }
        }
        
        public static string RecipeEdit_Discard_changes {
            get {
                return ResourceManager.GetString("RecipeEdit_Discard_changes", resourceCulture);
            }
        }
        
        public static string RecipeEdit_Edit_courses_and_categories {
            get {
                return ResourceManager.GetString("RecipeEdit_Edit_courses_and_categories", resourceCulture);
            }
        }
        
        public static string RecipeEdit_Edit_courses_categories_and_collections {
            get {
                return ResourceManager.GetString("RecipeEdit_Edit_courses_categories_and_collections", resourceCulture);
            }
        }
        
        public static string RecipeEdit_Enter_a_name_for_the_recipe {
            get {
                return ResourceManager.GetString("RecipeEdit_Enter_a_name_for_the_recipe", resourceCulture);
            }
        }
        
        public static string RecipeEdit_Invalid_amount {
            get {
                return ResourceManager.GetString("RecipeEdit_Invalid_amount", resourceCulture);
            }
        }
        
        public static string RecipeEdit_Move_down {
            get {
                return ResourceManager.GetString("RecipeEdit_Move_down", resourceCulture);
            }
        }
        
        public static string RecipeEdit_Move_up {
            get {
                return ResourceManager.GetString("RecipeEdit_Move_up", resourceCulture);
            }
        }
        
        public static string RecipeEdit_Paste_photo {
            get {
                return ResourceManager.GetString("RecipeEdit_Paste_photo", resourceCulture);
            }
        }
        
        public static string RecipeEdit_Save_and_add_another {
            get {
                return ResourceManager.GetString("RecipeEdit_Save_and_add_another", resourceCulture);
            }
        }
        
        public static string RecipeEdit_Save_and_close {
            get {
                return ResourceManager.GetString("RecipeEdit_Save_and_close", resourceCulture);
            }
        }
        
        public static string RecipeEdit_Save_changes {
            get {
                return ResourceManager.GetString("RecipeEdit_Save_changes", resourceCulture);
            }
        }
        
        public static string RecipeEdit_Save_or_discard_changes {
            get {
                return ResourceManager.GetString("RecipeEdit_Save_or_discard_changes", resourceCulture);
            }
        }
        
        public static string RecipeEdit_Select_a_course {
            get {
                return ResourceManager.GetString("RecipeEdit_Select_a_course", resourceCulture);
            }
        }
        
        public static string RecipeEdit_Select_categories {
            get {
                return ResourceManager.GetString("RecipeEdit_Select_categories", resourceCulture);
            }
        }
        
        public static string RecipeEdit_Select_collections {
            get {
                return ResourceManager.GetString("RecipeEdit_Select_collections", resourceCulture);
            }
        }
        
        public static string RecipeEdit_Select_courses {
            get {
                return ResourceManager.GetString("RecipeEdit_Select_courses", resourceCulture);
            }
        }
        
        public static string RecipeEdit_Select_one_or_more_categories {
            get {
                return ResourceManager.GetString("RecipeEdit_Select_one_or_more_categories", resourceCulture);
            }
        }
        
        public static string RecipeEdit_Select_one_or_more_collections {
            get {
                return ResourceManager.GetString("RecipeEdit_Select_one_or_more_collections", resourceCulture);
            }
        }
        
        public static string RecipeEdit_Select_one_or_more_courses {
            get {
                return ResourceManager.GetString("RecipeEdit_Select_one_or_more_courses", resourceCulture);
            }
        }
        
        public static string RecipeEdit_Select_photo {
            get {
                return ResourceManager.GetString("RecipeEdit_Select_photo", resourceCulture);
            }
        }
        
        public static string RecipeEdit_Take_photo {
            get {
                return ResourceManager.GetString("RecipeEdit_Take_photo", resourceCulture);
            }
        }
        
        public static string RecipeEditShare_Add_to_GarnoLio {
            get {
                return ResourceManager.GetString("RecipeEditShare_Add_to_GarnoLio", resourceCulture);
            }
        }
        
        public static string RecipeEditShare_Edit_and_save_your_recipe {
            get {
                return ResourceManager.GetString("RecipeEditShare_Edit_and_save_your_recipe", resourceCulture);
            }
        }
        
        public static string RecipeEditShare_Looking_for_recipe {
            get {
                return ResourceManager.GetString("RecipeEditShare_Looking_for_recipe", resourceCulture);
            }
        }
        
        public static string RecipeEditShare_Manually_add_to_GarnoLio {
            get {
                return ResourceManager.GetString("RecipeEditShare_Manually_add_to_GarnoLio", resourceCulture);
            }
        }
        
        public static string RecipeEditShare_No_recipe_found {
            get {
                return ResourceManager.GetString("RecipeEditShare_No_recipe_found", resourceCulture);
            }
        }
        
        public static string RecipeEditShare_Recipe_added {
            get {
                return ResourceManager.GetString("RecipeEditShare_Recipe_added", resourceCulture);
            }
        }
        
        public static string RecipeEditShare_Unable_to_find_recipe_in_document_message_line1 {
            get {
                return ResourceManager.GetString("RecipeEditShare_Unable_to_find_recipe_in_document_message_line1", resourceCulture);
            }
        }
        
        public static string RecipeEditShare_Unable_to_find_recipe_in_document_message_line2 {
            get {
                return ResourceManager.GetString("RecipeEditShare_Unable_to_find_recipe_in_document_message_line2", resourceCulture);
            }
        }
        
        public static string RecipeEditShare_View_in_GarnoLio {
            get {
                return ResourceManager.GetString("RecipeEditShare_View_in_GarnoLio", resourceCulture);
            }
        }
        
        public static string RecipeFormatting_AllCategoriesDescription {
            get {
                return ResourceManager.GetString("RecipeFormatting_AllCategoriesDescription", resourceCulture);
            }
        }
        
        public static string RecipeFormatting_AllCoursesDescription {
            get {
                return ResourceManager.GetString("RecipeFormatting_AllCoursesDescription", resourceCulture);
            }
        }
        
        public static string RecipeFormatting_NoCategoriesDescription {
            get {
                return ResourceManager.GetString("RecipeFormatting_NoCategoriesDescription", resourceCulture);
            }
        }
        
        public static string RecipeFormatting_NoCategoryDescription {
            get {
                return ResourceManager.GetString("RecipeFormatting_NoCategoryDescription", resourceCulture);
            }
        }
        
        public static string RecipeFormatting_NoCourseDescription {
            get {
                return ResourceManager.GetString("RecipeFormatting_NoCourseDescription", resourceCulture);
            }
        }
        
        public static string RecipeImport__Looking_for_recipe {
            get {
                return ResourceManager.GetString("RecipeImport__Looking_for_recipe", resourceCulture);
            }
        }
        
        public static string RecipeImport_Added_recipe_RECIPETITLE {
            get {
                return ResourceManager.GetString("RecipeImport_Added_recipe_RECIPETITLE", resourceCulture);
            }
        }
        
        public static string RecipeImport_Find_recipe {
            get {
                return ResourceManager.GetString("RecipeImport_Find_recipe", resourceCulture);
            }
        }
        
        public static string RecipeImport_FirstRecipeFoundMessage {
            get {
                return ResourceManager.GetString("RecipeImport_FirstRecipeFoundMessage", resourceCulture);
            }
        }
        
        public static string RecipeImport_FirstRunMessage {
            get {
                return ResourceManager.GetString("RecipeImport_FirstRunMessage", resourceCulture);
            }
        }
        
        public static string RecipeImport_Found_recipe_RECIPE_TITLE {
            get {
                return ResourceManager.GetString("RecipeImport_Found_recipe_RECIPE_TITLE", resourceCulture);
            }
        }
        
        public static string RecipeImport_No_photo_found {
            get {
                return ResourceManager.GetString("RecipeImport_No_photo_found", resourceCulture);
            }
        }
        
        public static string RecipeImport_No_recipe_found {
            get {
                return ResourceManager.GetString("RecipeImport_No_recipe_found", resourceCulture);
            }
        }
        
        public static string RecipeImport_No_recipe_found_description_line1 {
            get {
                return ResourceManager.GetString("RecipeImport_No_recipe_found_description_line1", resourceCulture);
            }
        }
        
        public static string RecipeImport_No_recipe_found_description_line2 {
            get {
                return ResourceManager.GetString("RecipeImport_No_recipe_found_description_line2", resourceCulture);
            }
        }
        
        public static string RecipeImport_No_recipe_found_description_line2_macOS {
            get {
                return ResourceManager.GetString("RecipeImport_No_recipe_found_description_line2_macOS", resourceCulture);
            }
        }
        
        public static string RecipeImport_No_recipe_found_description_line3 {
            get {
                return ResourceManager.GetString("RecipeImport_No_recipe_found_description_line3", resourceCulture);
            }
        }
        
        public static string RecipeImport_No_text_found {
            get {
                return ResourceManager.GetString("RecipeImport_No_text_found", resourceCulture);
            }
        }
        
        public static string RecipeImport_PageTitle {
            get {
                return ResourceManager.GetString("RecipeImport_PageTitle", resourceCulture);
            }
        }
        
        public static string RecipeImport_Photo_added {
            get {
                return ResourceManager.GetString("RecipeImport_Photo_added", resourceCulture);
            }
        }
        
        public static string RecipeImport_Recipe_found {
            get {
                return ResourceManager.GetString("RecipeImport_Recipe_found", resourceCulture);
            }
        }
        
        public static string RecipeImport_Recipe_ingredient_or_URL {
            get {
                return ResourceManager.GetString("RecipeImport_Recipe_ingredient_or_URL", resourceCulture);
            }
        }
        
        public static string RecipeImport_GarnoLio_was_unable_to_find_a_recipe_in_the_caption {
            get {
                return ResourceManager.GetString("RecipeImport_GarnoLio_was_unable_to_find_a_recipe_in_the_caption", resourceCulture);
            }
        }
        
        public static string RecipeImport_GarnoLio_was_unable_to_find_a_recipe_on_the_webpage {
            get {
                return ResourceManager.GetString("RecipeImport_GarnoLio_was_unable_to_find_a_recipe_on_the_webpage", resourceCulture);
            }
        }
        
        public static string RecipeImport_RECIPE_PROPERTY_NAME_added {
            get {
                return ResourceManager.GetString("RecipeImport_RECIPE_PROPERTY_NAME_added", resourceCulture);
            }
        }
        
        public static string RecipeImport_RECIPETITLE_added_to_GarnoLio {
            get {
                return ResourceManager.GetString("RecipeImport_RECIPETITLE_added_to_GarnoLio", resourceCulture);
            }
        }
        
        public static string RecipeImport_Search_for_a_recipe_by_name_ingredient_or_web_address {
            get {
                return ResourceManager.GetString("RecipeImport_Search_for_a_recipe_by_name_ingredient_or_web_address", resourceCulture);
            }
        }
        
        public static string RecipeImport_Select_a_section_of_the_webpage_containing_the_required_photo {
            get {
                return ResourceManager.GetString("RecipeImport_Select_a_section_of_the_webpage_containing_the_required_photo", resourceCulture);
            }
        }
        
        public static string RecipeImport_Select_a_section_of_the_webpage_containing_the_required_text {
            get {
                return ResourceManager.GetString("RecipeImport_Select_a_section_of_the_webpage_containing_the_required_text", resourceCulture);
            }
        }
        
        public static string RecipeImport_The_page_cannot_be_found {
            get {
                return ResourceManager.GetString("RecipeImport_The_page_cannot_be_found", resourceCulture);
            }
        }
        
        public static string RecipeImport_Time_not_recognized {
            get {
                return ResourceManager.GetString("RecipeImport_Time_not_recognized", resourceCulture);
            }
        }
        
        public static string RecipeImport_Try_adjusting_the_selection_or_enter_the_time_manually {
            get {
                return ResourceManager.GetString("RecipeImport_Try_adjusting_the_selection_or_enter_the_time_manually", resourceCulture);
            }
        }
        
        public static string RecipeList_Add_category {
            get {
                return ResourceManager.GetString("RecipeList_Add_category", resourceCulture);
            }
        }
        
        public static string RecipeList_Add_collection {
            get {
                return ResourceManager.GetString("RecipeList_Add_collection", resourceCulture);
            }
        }
        
        public static string RecipeList_Add_course {
            get {
                return ResourceManager.GetString("RecipeList_Add_course", resourceCulture);
            }
        }
        
        public static string RecipeList_All_of_these_categories {
            get {
                return ResourceManager.GetString("RecipeList_All_of_these_categories", resourceCulture);
            }
        }
        
        public static string RecipeList_All_of_these_collections {
            get {
                return ResourceManager.GetString("RecipeList_All_of_these_collections", resourceCulture);
            }
        }
        
        public static string RecipeList_All_of_these_courses {
            get {
                return ResourceManager.GetString("RecipeList_All_of_these_courses", resourceCulture);
            }
        }
        
        public static string RecipeList_All_of_these_words {
            get {
                return ResourceManager.GetString("RecipeList_All_of_these_words", resourceCulture);
            }
        }
        
        public static string RecipeList_All_words {
            get {
                return ResourceManager.GetString("RecipeList_All_words", resourceCulture);
            }
        }
        
        public static string RecipeList_Any_of_these_categories {
            get {
                return ResourceManager.GetString("RecipeList_Any_of_these_categories", resourceCulture);
            }
        }
        
        public static string RecipeList_Any_of_these_collections {
            get {
                return ResourceManager.GetString("RecipeList_Any_of_these_collections", resourceCulture);
            }
        }
        
        public static string RecipeList_Any_of_these_courses {
            get {
                return ResourceManager.GetString("RecipeList_Any_of_these_courses", resourceCulture);
            }
        }
        
        public static string RecipeList_Any_of_these_words {
            get {
                return ResourceManager.GetString("RecipeList_Any_of_these_words", resourceCulture);
            }
        }
        
        public static string RecipeList_Any_words {
            get {
                return ResourceManager.GetString("RecipeList_Any_words", resourceCulture);
            }
        }
        
        public static string RecipeList_Delete_COUNT_selected_recipes {
            get {
                return ResourceManager.GetString("RecipeList_Delete_COUNT_selected_recipes", resourceCulture);
            }
        }
        
        public static string RecipeList_Delete_recipes {
            get {
                return ResourceManager.GetString("RecipeList_Delete_recipes", resourceCulture);
            }
        }
        
        public static string RecipeList_Deleting_recipes {
            get {
                return ResourceManager.GetString("RecipeList_Deleting_recipes", resourceCulture);
            }
        }
        
        public static string RecipeList_Exact_phrase {
            get {
                return ResourceManager.GetString("RecipeList_Exact_phrase", resourceCulture);
            }
        }
        
        public static string RecipeList_Favorites_only {
            get {
                return ResourceManager.GetString("RecipeList_Favorites_only", resourceCulture);
            }
        }
        
        public static string RecipeList_Find_recipes {
            get {
                return ResourceManager.GetString("RecipeList_Find_recipes", resourceCulture);
            }
        }
        
        public static string RecipeList_Find_recipes_that_have {
            get {
                return ResourceManager.GetString("RecipeList_Find_recipes_that_have", resourceCulture);
            }
        }
        
        public static string RecipeList_In_any_of_these_categories {
            get {
                return ResourceManager.GetString("RecipeList_In_any_of_these_categories", resourceCulture);
            }
        }
        
        public static string RecipeList_In_any_of_these_collections {
            get {
                return ResourceManager.GetString("RecipeList_In_any_of_these_collections", resourceCulture);
            }
        }
        
        public static string RecipeList_In_any_of_these_courses {
            get {
                return ResourceManager.GetString("RecipeList_In_any_of_these_courses", resourceCulture);
            }
        }
        
        public static string RecipeList_Large {
            get {
                return ResourceManager.GetString("RecipeList_Large", resourceCulture);
            }
        }
        
        public static string RecipeList_less_than {
            get {
                return ResourceManager.GetString("RecipeList_less_than", resourceCulture);
            }
        }
        
        public static string RecipeList_Medium {
            get {
                return ResourceManager.GetString("RecipeList_Medium", resourceCulture);
            }
        }
        
        public static string RecipeList_more_than {
            get {
                return ResourceManager.GetString("RecipeList_more_than", resourceCulture);
            }
        }
        
        public static string RecipeList_No_categories {
            get {
                return ResourceManager.GetString("RecipeList_No_categories", resourceCulture);
            }
        }
        
        public static string RecipeList_No_collections {
            get {
                return ResourceManager.GetString("RecipeList_No_collections", resourceCulture);
            }
        }
        
        public static string RecipeList_No_courses {
            get {
                return ResourceManager.GetString("RecipeList_No_courses", resourceCulture);
            }
        }
        
        public static string RecipeList_No_recipes_found {
            get {
                return ResourceManager.GetString("RecipeList_No_recipes_found", resourceCulture);
            }
        }
        
        public static string RecipeList_None_of_these_words {
            get {
                return ResourceManager.GetString("RecipeList_None_of_these_words", resourceCulture);
            }
        }
        
        public static string RecipeList_Relevance {
            get {
                return ResourceManager.GetString("RecipeList_Relevance", resourceCulture);
            }
        }
        
        public static string RecipeList_Remove_category {
            get {
                return ResourceManager.GetString("RecipeList_Remove_category", resourceCulture);
            }
        }
        
        public static string RecipeList_Remove_collection {
            get {
                return ResourceManager.GetString("RecipeList_Remove_collection", resourceCulture);
            }
        }
        
        public static string RecipeList_Remove_course {
            get {
                return ResourceManager.GetString("RecipeList_Remove_course", resourceCulture);
            }
        }
        
        public static string RecipeList_Results_for_SEARCHQUERY {
            get {
                return ResourceManager.GetString("RecipeList_Results_for_SEARCHQUERY", resourceCulture);
            }
        }
        
        public static string RecipeList_Search_results {
            get {
                return ResourceManager.GetString("RecipeList_Search_results", resourceCulture);
            }
        }
        
        public static string RecipeList_Select_all_recipes {
            get {
                return ResourceManager.GetString("RecipeList_Select_all_recipes", resourceCulture);
            }
        }
        
        public static string RecipeList_Select_recipes {
            get {
                return ResourceManager.GetString("RecipeList_Select_recipes", resourceCulture);
            }
        }
        
        public static string RecipeList_Size {
            get {
                return ResourceManager.GetString("RecipeList_Size", resourceCulture);
            }
        }
        
        public static string RecipeList_Small {
            get {
                return ResourceManager.GetString("RecipeList_Small", resourceCulture);
            }
        }
        
        public static string RecipeList_Sort_by_newest {
            get {
                return ResourceManager.GetString("RecipeList_Sort_by_newest", resourceCulture);
            }
        }
        
        public static string RecipeList_Sort_by_rating {
            get {
                return ResourceManager.GetString("RecipeList_Sort_by_rating", resourceCulture);
            }
        }
        
        public static string RecipeList_Sort_by_relevance {
            get {
                return ResourceManager.GetString("RecipeList_Sort_by_relevance", resourceCulture);
            }
        }
        
        public static string RecipeList_Sort_by_title {
            get {
                return ResourceManager.GetString("RecipeList_Sort_by_title", resourceCulture);
            }
        }
        
        public static string RecipeList_Sort_newest {
            get {
                return ResourceManager.GetString("RecipeList_Sort_newest", resourceCulture);
            }
        }
        
        public static string RecipeList_Sort_rating {
            get {
                return ResourceManager.GetString("RecipeList_Sort_rating", resourceCulture);
            }
        }
        
        public static string RecipeList_Sort_recipes {
            get {
                return ResourceManager.GetString("RecipeList_Sort_recipes", resourceCulture);
            }
        }
        
        public static string RecipeList_Sort_relevance {
            get {
                return ResourceManager.GetString("RecipeList_Sort_relevance", resourceCulture);
            }
        }
        
        public static string RecipeList_Sort_title {
            get {
                return ResourceManager.GetString("RecipeList_Sort_title", resourceCulture);
            }
        }
        
        public static string RecipeList_Sorting_by_newest_only_applies_to_recipes_added_after_version_3_30_0_of_GarnoLio {
            get {
                return ResourceManager.GetString("RecipeList_Sorting_by_newest_only_applies_to_recipes_added_after_version_3_30_0_of" +
                        "_GarnoLio", resourceCulture);
            }
        }
        
        public static string RecipeList_This_exact_phrase {
            get {
                return ResourceManager.GetString("RecipeList_This_exact_phrase", resourceCulture);
            }
        }
        
        public static string RecipeList_Unselect_all_recipes {
            get {
                return ResourceManager.GetString("RecipeList_Unselect_all_recipes", resourceCulture);
            }
        }
        
        public static string RecipeList_Update_course {
            get {
                return ResourceManager.GetString("RecipeList_Update_course", resourceCulture);
            }
        }
        
        public static string RecipeList_Updating_recipes {
            get {
                return ResourceManager.GetString("RecipeList_Updating_recipes", resourceCulture);
            }
        }
        
        public static string RecipeScan_Add_or_replace_recipe {
            get {
                return ResourceManager.GetString("RecipeScan_Add_or_replace_recipe", resourceCulture);
            }
        }
        
        public static string RecipeScan_Add_or_replace_recipe_description {
            get {
                return ResourceManager.GetString("RecipeScan_Add_or_replace_recipe_description", resourceCulture);
            }
        }
        
        public static string RecipeScan_An_error_occured_while_scanning_Please_try_again_later {
            get {
                return ResourceManager.GetString("RecipeScan_An_error_occured_while_scanning_Please_try_again_later", resourceCulture);
            }
        }
        
        public static string RecipeScan_An_internet_connection_is_required_for_scanning {
            get {
                return ResourceManager.GetString("RecipeScan_An_internet_connection_is_required_for_scanning", resourceCulture);
            }
        }
        
        public static string RecipeScan_Drag_and_resize_the_selection_box_around_the_RECIPE_PROPERTY {
            get {
                return ResourceManager.GetString("RecipeScan_Drag_and_resize_the_selection_box_around_the_RECIPE_PROPERTY", resourceCulture);
            }
        }
        
        public static string RecipeScan_FirstRunMessage_Directions_Android_iOS {
            get {
                return ResourceManager.GetString("RecipeScan_FirstRunMessage_Directions_Android_iOS", resourceCulture);
            }
        }
        
        public static string RecipeScan_FirstRunMessage_Directions_Windows_macOS {
            get {
                return ResourceManager.GetString("RecipeScan_FirstRunMessage_Directions_Windows_macOS", resourceCulture);
            }
        }
    }
}
