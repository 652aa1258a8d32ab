/*
 * Supplies the fixed set of table of contents layout choices, each pairing a
 * CookbookTableOfContentsLayout value with its localized description.
 */
using Localization.Core;
using System.Collections.Generic;

namespace GarnoLio.Core.DataModel
{
    /// <summary>
    /// Represents an available option for the cookbook table of contents layout combobox.
    /// </summary>
    public class CookbookTableOfContentsLayoutItem
    {
        /// <summary>
        /// Static list shared by every user of the type, kept in the order shown. The descriptions
        /// are read from AppResources once, when the static fields are initialized, so later
        /// resource changes do not show up here.
        /// </summary>
        public static List<CookbookTableOfContentsLayoutItem> AllItems = new List<CookbookTableOfContentsLayoutItem>()
        {
            new CookbookTableOfContentsLayoutItem()
            {
                Value = CookbookTableOfContentsLayout.ChaptersAndRecipes,
                Description = AppResources.Cookbook_Table_Of_Contents_Layout_Chapters_and_recipes
            },
            new CookbookTableOfContentsLayoutItem()
            {
                Value = CookbookTableOfContentsLayout.ChaptersOnly,
                Description = AppResources.Cookbook_Table_Of_Contents_Layout_Chapters_only
            },
            new CookbookTableOfContentsLayoutItem()
            {
                Value = CookbookTableOfContentsLayout.None,
                Description = AppResources.Cookbook_Table_Of_Contents_Layout_None
            }
        };

        public CookbookTableOfContentsLayout Value { get; set; }
        public string Description { get; set; }
    }
}
