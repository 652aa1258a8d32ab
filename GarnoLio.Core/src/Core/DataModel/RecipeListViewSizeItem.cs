/*
 * Pairs each list view size with a localized caption, giving a fixed list of choices to show in a
 * picker.
 */
using GarnoLio.Core.Common;
using Localization.Core;
using System.Collections.Generic;

namespace GarnoLio.Core.DataModel
{
    public class RecipeListViewSizeItem
    {
        public RecipeListViewSize Value { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// The list is built once in Small, Medium, Large order. Each caption joins the localized
        /// size label and the size name as "label: name".
        /// </summary>
        public static List<RecipeListViewSizeItem> RecipeListViewSizeItems = new List<RecipeListViewSizeItem>()
        {
            new RecipeListViewSizeItem()
            {
                Value = RecipeListViewSize.Small,
                Description = $"{AppResources.RecipeList_Size}: {AppResources.RecipeList_Small}"
            },
            new RecipeListViewSizeItem()
            {
                Value = RecipeListViewSize.Medium,
                Description = $"{AppResources.RecipeList_Size}: {AppResources.RecipeList_Medium}"
            },
            new RecipeListViewSizeItem()
            {
                Value = RecipeListViewSize.Large,
                Description = $"{AppResources.RecipeList_Size}: {AppResources.RecipeList_Large}"
            }
        };
    }
}
