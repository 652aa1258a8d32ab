/*
 * Defines small, medium and large photo sizes and a static three-item list pairing each with a
 * localized label.
 */
using System.Collections.Generic;
using Localization.Core;

namespace GarnoLio.Core.DataModel
{
    public enum CookbookPhotoSize
    {
        Small,
        Medium,
        Large,
    }

    public class CookbookPhotoSizeItem
    {
        public CookbookPhotoSize Value { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Items follow the enum order, so the list index equals the enum's int value; the list and
        /// its items are shared by all users.
        /// </summary>
        public static List<CookbookPhotoSizeItem> AllItems = new List<CookbookPhotoSizeItem>()
        {
            new CookbookPhotoSizeItem
            {
                Value = CookbookPhotoSize.Small,
                Description = AppResources.Cookbook_Photo_Size_Small,
            },
            new CookbookPhotoSizeItem
            {
                Value = CookbookPhotoSize.Medium,
                Description = AppResources.Cookbook_Photo_Size_Medium,
            },
            new CookbookPhotoSizeItem
            {
                Value = CookbookPhotoSize.Large,
                Description = AppResources.Cookbook_Photo_Size_Large,
            }
        };
    }
}
