/*
 * Defines four page margin sizes and a static list pairing each with a localized label and a
 * margin in inches, growing from 0.5 through 1.0 and 1.25 to 1.5.
 */
using System.Collections.Generic;
using Localization.Core;

namespace GarnoLio.Core.DataModel
{
    public enum CookbookPageMarginSize
    {
        Small,
        Medium,
        Large,
        ExtraLarge
    }

    public class CookbookPageMarginSizeItem
    {
        /// <summary>
        /// These inch values are read only when AllItems is built; changing one changes the
        /// SizeInches of the matching item.
        /// </summary>
        private const double SmallSizeInches = 0.5;
        private const double MediumSizeInches = 1.0;
        private const double LargeSizeInches = 1.25;
        private const double ExtraLargeSizeInches = 1.50;

        public CookbookPageMarginSize Value { get; set; }

        public string Description { get; set; }

        public double SizeInches { get; set; }

        /// <summary>
        /// One item per enum value in declaration order, so a value can be matched to its inches by
        /// searching this list; the items are shared, mutable instances.
        /// </summary>
        public static List<CookbookPageMarginSizeItem> AllItems = new List<CookbookPageMarginSizeItem>()
        {
            new CookbookPageMarginSizeItem
            {
                Value = CookbookPageMarginSize.Small,
                Description = AppResources.Cookbook_Page_Margin_Size_Small,
                SizeInches = SmallSizeInches
            },
            new CookbookPageMarginSizeItem
            {
                Value = CookbookPageMarginSize.Medium,
                Description = AppResources.Cookbook_Page_Margin_Size_Medium,
                SizeInches = MediumSizeInches
            },
            new CookbookPageMarginSizeItem
            {
                Value = CookbookPageMarginSize.Large,
                Description = AppResources.Cookbook_Page_Margin_Size_Large,
                SizeInches = LargeSizeInches
            },
            new CookbookPageMarginSizeItem
            {
                Value = CookbookPageMarginSize.ExtraLarge,
                Description = AppResources.Cookbook_Page_Margin_Size_Extra_large,
                SizeInches = ExtraLargeSizeInches
            },
        };
    }
}
