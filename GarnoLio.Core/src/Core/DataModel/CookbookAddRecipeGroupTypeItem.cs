/*
 * Supplies the three grouping choices for the add-recipes page (course, category, none), each with
 * its localized description, and maps between them and the grouping stored in AppSettings. The
 * static property's getter finds the entry whose type matches the stored setting, and its setter
 * writes the chosen entry's type back to AppSettings.
 */
using System.Collections.Generic;
using System.Linq;
using Localization.Core;

namespace GarnoLio.Core.DataModel
{
    //========================================================================
    // Class: CookbookAddRecipeGroupTypeItem
    //
    // Options for the radio buttons in the Cookbook Add Recipes page
    //========================================================================


    public class CookbookAddRecipeGroupTypeItem
    {

        // Static Input Data

        public static List<CookbookAddRecipeGroupTypeItem> AllItems = new List<CookbookAddRecipeGroupTypeItem> {
            new CookbookAddRecipeGroupTypeItem() { CookbookAddRecipeGroupType = CookbookAddRecipeGroupType.Course, Description = AppResources.Cookbook_Group_by_course },
            new CookbookAddRecipeGroupTypeItem() { CookbookAddRecipeGroupType = CookbookAddRecipeGroupType.Category, Description = AppResources.Cookbook_Group_by_category },
            new CookbookAddRecipeGroupTypeItem() { CookbookAddRecipeGroupType = CookbookAddRecipeGroupType.None, Description = AppResources.Cookbook_No_grouping }
        };


        // Properties

        public CookbookAddRecipeGroupType CookbookAddRecipeGroupType { get; set; }
        public string Description { get; set; }


        public static CookbookAddRecipeGroupTypeItem SelectedCookbookAddRecipeGroupTypeItem
        {
            // Returns null when the stored setting matches none of the three entries in AllItems.
            get { return AllItems.Where(sligt => sligt.CookbookAddRecipeGroupType == AppSettings.CookbookAddRecipeGroupType).FirstOrDefault(); }
            // Only the type is stored, not the entry itself; assigning null throws a
            // NullReferenceException because value is dereferenced.
            set { AppSettings.CookbookAddRecipeGroupType = value.CookbookAddRecipeGroupType; }
        }
    }
}
