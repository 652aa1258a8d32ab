/*
 * Defines whether page numbers are included or omitted, with a static two-item list of localized
 * labels for the two choices.
 */
using System.Collections.Generic;
using Localization.Core;

namespace GarnoLio.Core.DataModel
{
    public enum CookbookPageNumbers
    {
        Included,
        None
    }

    public class CookbookPageNumbersItem
    {
        public CookbookPageNumbers Value { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Included comes first, then None, matching the enum order; the items are shared
        /// instances.
        /// </summary>
        public static List<CookbookPageNumbersItem> AllItems = new List<CookbookPageNumbersItem>()
        {
            new CookbookPageNumbersItem
            {
                Value = CookbookPageNumbers.Included,
                Description = AppResources.Cookbook_Page_numbers_Included,
            },
            new CookbookPageNumbersItem
            {
                Value = CookbookPageNumbers.None,
                Description = AppResources.Cookbook_Page_numbers_None,
            }
        };
    }
}
