namespace Localization.Core {
    using System;
    
    
    /// <summary>
    ///   The strings that callers use and the other pieces of this class do not define.
    /// </summary>
    public partial class AppResources {
        
        /// <summary>
        ///   Looks up a localized string similar to Change password.
        /// </summary>
        public static string Account_Change_password {
            get {
                return ResourceManager.GetString("Account_Change_password", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sign in.
        /// </summary>
        public static string Account_Sign_in {
            get {
                return ResourceManager.GetString("Account_Sign_in", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sign in to a GarnoLio account.
        /// </summary>
        public static string Account_Sign_in_to_a_GarnoLio_account {
            get {
                return ResourceManager.GetString("Account_Sign_in_to_a_GarnoLio_account", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sign out.
        /// </summary>
        public static string Account_Sign_out {
            get {
                return ResourceManager.GetString("Account_Sign_out", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sign up for an account.
        /// </summary>
        public static string Account_Sign_up_for_an_account {
            get {
                return ResourceManager.GetString("Account_Sign_up_for_an_account", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Signed in as.
        /// </summary>
        public static string Account_Signed_in_as {
            get {
                return ResourceManager.GetString("Account_Signed_in_as", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add selected items.
        /// </summary>
        public static string AddToShoppingList_Add_selected_items {
            get {
                return ResourceManager.GetString("AddToShoppingList_Add_selected_items", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} selected.
        /// </summary>
        public static string AddToShoppingList_NUMBEROFITEMS_selected {
            get {
                return ResourceManager.GetString("AddToShoppingList_NUMBEROFITEMS_selected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select all.
        /// </summary>
        public static string AddToShoppingList_Select_all {
            get {
                return ResourceManager.GetString("AddToShoppingList_Select_all", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unselect all.
        /// </summary>
        public static string AddToShoppingList_Unselect_all {
            get {
                return ResourceManager.GetString("AddToShoppingList_Unselect_all", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connect to Amazon Alexa.
        /// </summary>
        public static string Alexa_Connect_to_Amazon_Alexa {
            get {
                return ResourceManager.GetString("Alexa_Connect_to_Amazon_Alexa", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disconnect from Amazon Alexa.
        /// </summary>
        public static string Alexa_Disconnect_from_Amazon_Alexa {
            get {
                return ResourceManager.GetString("Alexa_Disconnect_from_Amazon_Alexa", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable the Amazon Alexa GarnoLio skill.
        /// </summary>
        public static string Alexa_Enable_the_Amazon_Alexa_GarnoLio_skill {
            get {
                return ResourceManager.GetString("Alexa_Enable_the_Amazon_Alexa_GarnoLio_skill", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select which Alexa lists to sync to GarnoLio.
        /// </summary>
        public static string Alexa_Select_which_Alexa_lists_to_sync_to_GarnoLio {
            get {
                return ResourceManager.GetString("Alexa_Select_which_Alexa_lists_to_sync_to_GarnoLio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You will be redirected to the Amazon Alexa website where you can disable the GarnoLio skill.
        /// </summary>
        public static string Alexa_You_will_be_redirected_to_the_Amazon_Alexa_website_where_you_can_disable_the_GarnoLio_skill {
            get {
                return ResourceManager.GetString("Alexa_You_will_be_redirected_to_the_Amazon_Alexa_website_where_you_can_disable_the_GarnoLio_skill", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You will be redirected to the Amazon Alexa website where you can enable the GarnoLio skill.
        /// </summary>
        public static string Alexa_You_will_be_redirected_to_the_Amazon_Alexa_website_where_you_can_enable_the_GarnoLio_skill {
            get {
                return ResourceManager.GetString("Alexa_You_will_be_redirected_to_the_Amazon_Alexa_website_where_you_can_enable_the_GarnoLio_skill", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your GarnoLio account is connected to the Amazon Alexa GarnoLio skill.
        /// </summary>
        public static string Alexa_Your_GarnoLio_account_is_connected_to_the_Amazon_Alexa_GarnoLio_skill {
            get {
                return ResourceManager.GetString("Alexa_Your_GarnoLio_account_is_connected_to_the_Amazon_Alexa_GarnoLio_skill", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Accept.
        /// </summary>
        public static string App_Accept {
            get {
                return ResourceManager.GetString("App_Accept", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add.
        /// </summary>
        public static string App_Add {
            get {
                return ResourceManager.GetString("App_Add", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add new.
        /// </summary>
        public static string App_Add_new {
            get {
                return ResourceManager.GetString("App_Add_new", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All.
        /// </summary>
        public static string App_All {
            get {
                return ResourceManager.GetString("App_All", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Amazon Alexa.
        /// </summary>
        public static string App_Amazon_Alexa {
            get {
                return ResourceManager.GetString("App_Amazon_Alexa", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Any.
        /// </summary>
        public static string App_Any {
            get {
                return ResourceManager.GetString("App_Any", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        public static string App_Cancel {
            get {
                return ResourceManager.GetString("App_Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Change.
        /// </summary>
        public static string App_Change {
            get {
                return ResourceManager.GetString("App_Change", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Close.
        /// </summary>
        public static string App_Close {
            get {
                return ResourceManager.GetString("App_Close", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Continue.
        /// </summary>
        public static string App_Continue {
            get {
                return ResourceManager.GetString("App_Continue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cookbook.
        /// </summary>
        public static string App_Cookbook {
            get {
                return ResourceManager.GetString("App_Cookbook", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cookbooks.
        /// </summary>
        public static string App_Cookbooks {
            get {
                return ResourceManager.GetString("App_Cookbooks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cookbooks.
        /// </summary>
        public static string App_Cookbooks_abbreviated {
            get {
                return ResourceManager.GetString("App_Cookbooks_abbreviated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copy.
        /// </summary>
        public static string App_Copy {
            get {
                return ResourceManager.GetString("App_Copy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copy link.
        /// </summary>
        public static string App_Copy_link {
            get {
                return ResourceManager.GetString("App_Copy_link", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copy to clipboard.
        /// </summary>
        public static string App_Copy_to_clipboard {
            get {
                return ResourceManager.GetString("App_Copy_to_clipboard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create.
        /// </summary>
        public static string App_Create {
            get {
                return ResourceManager.GetString("App_Create", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create link.
        /// </summary>
        public static string App_Create_link {
            get {
                return ResourceManager.GetString("App_Create_link", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete.
        /// </summary>
        public static string App_Delete {
            get {
                return ResourceManager.GetString("App_Delete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit.
        /// </summary>
        public static string App_Edit {
            get {
                return ResourceManager.GetString("App_Edit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exact.
        /// </summary>
        public static string App_Exact {
            get {
                return ResourceManager.GetString("App_Exact", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exclude.
        /// </summary>
        public static string App_Exclude {
            get {
                return ResourceManager.GetString("App_Exclude", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export.
        /// </summary>
        public static string App_Export {
            get {
                return ResourceManager.GetString("App_Export", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to file.
        /// </summary>
        public static string App_File_lowercase {
            get {
                return ResourceManager.GetString("App_File_lowercase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Help.
        /// </summary>
        public static string App_Help {
            get {
                return ResourceManager.GetString("App_Help", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Home.
        /// </summary>
        public static string App_Home {
            get {
                return ResourceManager.GetString("App_Home", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Include.
        /// </summary>
        public static string App_Include {
            get {
                return ResourceManager.GetString("App_Include", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Link.
        /// </summary>
        public static string App_Link {
            get {
                return ResourceManager.GetString("App_Link", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Meal planner.
        /// </summary>
        public static string App_Meal_planner {
            get {
                return ResourceManager.GetString("App_Meal_planner", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Move.
        /// </summary>
        public static string App_Move {
            get {
                return ResourceManager.GetString("App_Move", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        public static string App_Name {
            get {
                return ResourceManager.GetString("App_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New recipe.
        /// </summary>
        public static string App_New_recipe {
            get {
                return ResourceManager.GetString("App_New_recipe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to None.
        /// </summary>
        public static string App_None {
            get {
                return ResourceManager.GetString("App_None", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OK.
        /// </summary>
        public static string App_OK {
            get {
                return ResourceManager.GetString("App_OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paste from clipboard.
        /// </summary>
        public static string App_Paste_from_clipboard {
            get {
                return ResourceManager.GetString("App_Paste_from_clipboard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Planner.
        /// </summary>
        public static string App_Planner {
            get {
                return ResourceManager.GetString("App_Planner", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Print.
        /// </summary>
        public static string App_Print {
            get {
                return ResourceManager.GetString("App_Print", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Print options.
        /// </summary>
        public static string App_Print_options {
            get {
                return ResourceManager.GetString("App_Print_options", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Recipe.
        /// </summary>
        public static string App_Recipe {
            get {
                return ResourceManager.GetString("App_Recipe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Recipes.
        /// </summary>
        public static string App_Recipes {
            get {
                return ResourceManager.GetString("App_Recipes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove.
        /// </summary>
        public static string App_Remove {
            get {
                return ResourceManager.GetString("App_Remove", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rename.
        /// </summary>
        public static string App_Rename {
            get {
                return ResourceManager.GetString("App_Rename", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save.
        /// </summary>
        public static string App_Save {
            get {
                return ResourceManager.GetString("App_Save", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Search.
        /// </summary>
        public static string App_Search {
            get {
                return ResourceManager.GetString("App_Search", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select.
        /// </summary>
        public static string App_Select {
            get {
                return ResourceManager.GetString("App_Select", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Settings.
        /// </summary>
        public static string App_Settings {
            get {
                return ResourceManager.GetString("App_Settings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Share.
        /// </summary>
        public static string App_Share {
            get {
                return ResourceManager.GetString("App_Share", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Shopping.
        /// </summary>
        public static string App_Shopping {
            get {
                return ResourceManager.GetString("App_Shopping", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Shopping list.
        /// </summary>
        public static string App_Shopping_list {
            get {
                return ResourceManager.GetString("App_Shopping_list", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stop sharing.
        /// </summary>
        public static string App_Stop_sharing {
            get {
                return ResourceManager.GetString("App_Stop_sharing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Backup.
        /// </summary>
        public static string BackupRestore_Backup {
            get {
                return ResourceManager.GetString("BackupRestore_Backup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restore.
        /// </summary>
        public static string BackupRestore_Restore {
            get {
                return ResourceManager.GetString("BackupRestore_Restore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add another photo.
        /// </summary>
        public static string Camera_Add_another_photo {
            get {
                return ResourceManager.GetString("Camera_Add_another_photo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retake.
        /// </summary>
        public static string Camera_Retake {
            get {
                return ResourceManager.GetString("Camera_Retake", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add chapter.
        /// </summary>
        public static string Cookbook_Add_chapter {
            get {
                return ResourceManager.GetString("Cookbook_Add_chapter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add one or more recipes to the cookbook.
        /// </summary>
        public static string Cookbook_Add_one_or_more_recipes_to_the_cookbook {
            get {
                return ResourceManager.GetString("Cookbook_Add_one_or_more_recipes_to_the_cookbook", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add recipes.
        /// </summary>
        public static string Cookbook_Add_recipes {
            get {
                return ResourceManager.GetString("Cookbook_Add_recipes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add selected recipes.
        /// </summary>
        public static string Cookbook_Add_selected_recipes {
            get {
                return ResourceManager.GetString("Cookbook_Add_selected_recipes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add text page.
        /// </summary>
        public static string Cookbook_Add_text_page {
            get {
                return ResourceManager.GetString("Cookbook_Add_text_page", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add to cookbook.
        /// </summary>
        public static string Cookbook_Add_to_cookbook {
            get {
                return ResourceManager.GetString("Cookbook_Add_to_cookbook", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to added to cookbook.
        /// </summary>
        public static string Cookbook_added_to_cookbook {
            get {
                return ResourceManager.GetString("Cookbook_added_to_cookbook", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Chapter.
        /// </summary>
        public static string Cookbook_Chapter {
            get {
                return ResourceManager.GetString("Cookbook_Chapter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Chapters.
        /// </summary>
        public static string Cookbook_Chapters {
            get {
                return ResourceManager.GetString("Cookbook_Chapters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contents.
        /// </summary>
        public static string Cookbook_Contents {
            get {
                return ResourceManager.GetString("Cookbook_Contents", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cookbook empty.
        /// </summary>
        public static string Cookbook_Cookbook_empty {
            get {
                return ResourceManager.GetString("Cookbook_Cookbook_empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No cover page.
        /// </summary>
        public static string Cookbook_Cover_Page_Layout_No_cover_page {
            get {
                return ResourceManager.GetString("Cookbook_Cover_Page_Layout_No_cover_page", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create cookbook.
        /// </summary>
        public static string Cookbook_Create_cookbook {
            get {
                return ResourceManager.GetString("Cookbook_Create_cookbook", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All time.
        /// </summary>
        public static string TimeFormatting_All_time {
            get {
                return ResourceManager.GetString("TimeFormatting_All_time", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to hour.
        /// </summary>
        public static string TimeFormatting_hour {
            get {
                return ResourceManager.GetString("TimeFormatting_hour", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to hours.
        /// </summary>
        public static string TimeFormatting_hours {
            get {
                return ResourceManager.GetString("TimeFormatting_hours", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to min.
        /// </summary>
        public static string TimeFormatting_min {
            get {
                return ResourceManager.GetString("TimeFormatting_min", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to mins.
        /// </summary>
        public static string TimeFormatting_mins {
            get {
                return ResourceManager.GetString("TimeFormatting_mins", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to months.
        /// </summary>
        public static string TimeFormatting_months {
            get {
                return ResourceManager.GetString("TimeFormatting_months", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to week.
        /// </summary>
        public static string TimeFormatting_week {
            get {
                return ResourceManager.GetString("TimeFormatting_week", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to weeks.
        /// </summary>
        public static string TimeFormatting_weeks {
            get {
                return ResourceManager.GetString("TimeFormatting_weeks", resourceCulture);
            }
        }
    }
}
