/*
 * Supplies the fixed text size choices, each pairing a CookbookTextSize value with a localized
 * description and a font size scale factor.
 */
using Localization.Core;
using System.Collections.Generic;

namespace GarnoLio.Core.DataModel
{
    /// <summary>
    /// Represents an available option for the cookbook text size combobox.
    /// </summary>
    public class CookbookTextSizeItem
    {
        /// <summary>
        /// Static list shared by every user of the type, ordered from smallest to largest;
        /// descriptions are read from AppResources once, at static initialization.
        /// </summary>
        public static List<CookbookTextSizeItem> AllItems = new List<CookbookTextSizeItem>()
        {
            new CookbookTextSizeItem()
            {
                Value = CookbookTextSize.ExtraSmall,
                Description = AppResources.Cookbook_Text_Size_Extra_small,
                FontSizeScaleFactor = 0.50
            },
            new CookbookTextSizeItem()
            {
                Value = CookbookTextSize.Small,
                Description = AppResources.Cookbook_Text_Size_Small,
                FontSizeScaleFactor = 0.75
            },
            new CookbookTextSizeItem()
            {
                Value = CookbookTextSize.Medium,
                Description = AppResources.Cookbook_Text_Size_Medium,
                FontSizeScaleFactor = 1.00
            },
            new CookbookTextSizeItem()
            {
                Value = CookbookTextSize.Large,
                Description = AppResources.Cookbook_Text_Size_Large,
                FontSizeScaleFactor = 1.25
            },
            new CookbookTextSizeItem()
            {
                Value = CookbookTextSize.ExtraLarge,
                Description = AppResources.Cookbook_Text_Size_Extra_large,
                FontSizeScaleFactor = 1.50
            }
        };

        public CookbookTextSize Value { get; set; }
        public string Description { get; set; }

        /// <summary>
        /// Medium is 1.00, and each step changes the factor by 0.25, from 0.50 for ExtraSmall up to
        /// 1.50 for ExtraLarge, so Large is 1.25 times Medium's factor.
        /// </summary>
        public double FontSizeScaleFactor { get; set; }
    }
}
