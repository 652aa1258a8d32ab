/*
 * Pairs each multiple-value search mode with a localized label for collection searches, giving a
 * fixed three-item list of ISearchModeItem entries.
 */
using Localization.Core;
using System.Collections.Generic;

namespace GarnoLio.Core.DataModel
{
    public class CollectionSearchModeItem : ISearchModeItem
    {
        public MultipleValueSearchMode Value { get; set; }
        public string Description { get; set; }

        /// <summary>
        /// Labels are read from AppResources once, when this static field is initialized, so a
        /// later change of culture does not update them.
        /// </summary>
        public static List<CollectionSearchModeItem> AllItems = new List<CollectionSearchModeItem>
        {
            new CollectionSearchModeItem { Value = MultipleValueSearchMode.Any, Description = AppResources.RecipeList_Any_of_these_collections },
            new CollectionSearchModeItem { Value = MultipleValueSearchMode.All, Description = AppResources.RecipeList_All_of_these_collections },
            new CollectionSearchModeItem { Value = MultipleValueSearchMode.None, Description = AppResources.RecipeList_No_collections }
        };
    }
}
