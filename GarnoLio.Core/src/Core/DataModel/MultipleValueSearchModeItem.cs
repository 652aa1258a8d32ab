/*
 * Builds short text summaries of a multiple-value filter from its mode and the chosen item names.
 * Any and All list the items joined by commas, can add the localized mode prefix, and cap the list
 * with a "+n" count of the items left out. None returns just its prefix text.
 */
using Localization.Core;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GarnoLio.Core.DataModel
{
    public class MultipleValueSearchModeItem
    {
        public MultipleValueSearchMode Value { get; set; }
		public string DescriptionPrefix { get; set; }

		/// <summary>
		/// The cap used by the recipe search filter summary; the public Description overload uses
		/// int.MaxValue, so it lists every item.
		/// </summary>
		private const int MaxRecipeSearchFilterItemsToDisplay = 3;

		public static List<MultipleValueSearchModeItem> AllItems = new List<MultipleValueSearchModeItem>
		{
			new MultipleValueSearchModeItem { Value = MultipleValueSearchMode.Any, DescriptionPrefix = AppResources.App_Any },
			new MultipleValueSearchModeItem { Value = MultipleValueSearchMode.All, DescriptionPrefix = AppResources.App_All },
			new MultipleValueSearchModeItem { Value = MultipleValueSearchMode.None, DescriptionPrefix = AppResources.App_None }
		};

		/// <summary>
		/// Example: All with [Beef, Pork] gives the All prefix, then ": Beef, Pork". With only one
		/// item the prefix is dropped.
		/// </summary>
		public static string Description(MultipleValueSearchMode multipleValueSearchMode, List<string> selectedItems)
		{
			return Description(multipleValueSearchMode, selectedItems, showPrefix: true, maxItemsToDisplay: int.MaxValue);
		}

		/// <summary>
		/// Example: Any with [A, B, C, D, E] gives "A, B, C +2", with no prefix.
		/// </summary>
		public static string DescriptionForRecipeSearchFilter(MultipleValueSearchMode multipleValueSearchMode, List<string> selectedItems)
		{
			return Description(multipleValueSearchMode, selectedItems, showPrefix: false, maxItemsToDisplay: MaxRecipeSearchFilterItemsToDisplay);
		}

		private static string Description(MultipleValueSearchMode multipleValueSearchMode, List<string> selectedItems, bool showPrefix, int maxItemsToDisplay)
		{
			if (multipleValueSearchMode == MultipleValueSearchMode.All || multipleValueSearchMode == MultipleValueSearchMode.Any)
			{
				// Under Any or All an empty selection yields an empty string, not a prefix on its
				// own.
				if (selectedItems.Any())
				{
                    var notMoreThanSpecifiedItems = selectedItems.Take(maxItemsToDisplay);
                    // With a cap of int.MaxValue this count is 0, so no suffix is added.
                    var moreItemCount = selectedItems.Skip(maxItemsToDisplay).Count();

					// The prefix appears only when showPrefix is set and more than one item is
					// selected.
					return (showPrefix && selectedItems.Count > 1 ? (AllItems.FirstOrDefault(i => i.Value == multipleValueSearchMode).DescriptionPrefix + ": ") : string.Empty) +
                        string.Join(", ", notMoreThanSpecifiedItems) + (moreItemCount > 0 ? string.Format(" +{0}", moreItemCount) : string.Empty);
				}
				else
				{
					return string.Empty;
				}

			}
			else
			{
				return AllItems.FirstOrDefault(i => i.Value == multipleValueSearchMode).DescriptionPrefix;
			}
		}
    }
}
