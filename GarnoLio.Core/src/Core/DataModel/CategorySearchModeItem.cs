/*
 * Pairs each MultipleValueSearchMode value with a localized phrase describing how recipe
 * categories are matched, and keeps one shared static list of the three choices.
 */
using GarnoLio.Core.Common;
using Localization.Core;
using System.Collections.Generic;
using System.Linq;

namespace GarnoLio.Core.DataModel
{
    public class CategorySearchModeItem : ISearchModeItem
    {
        public MultipleValueSearchMode Value { get; set; }
        public string Description { get; set; }

        /// <summary>
        /// A static, settable field shared by every caller; the entries are in Any, All, None
        /// order.
        /// </summary>
        public static List<CategorySearchModeItem> AllItems = new List<CategorySearchModeItem>
        {
            new CategorySearchModeItem { Value = MultipleValueSearchMode.Any, Description = AppResources.RecipeList_Any_of_these_categories },
            new CategorySearchModeItem { Value = MultipleValueSearchMode.All, Description = AppResources.RecipeList_All_of_these_categories },
            new CategorySearchModeItem { Value = MultipleValueSearchMode.None, Description = AppResources.RecipeList_No_categories }
        };
    }
}
