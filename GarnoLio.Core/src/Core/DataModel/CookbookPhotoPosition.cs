/*
 * Defines left, centre and right photo positions and a static three-item list pairing each with a
 * localized label.
 */
using System.Collections.Generic;
using Localization.Core;

namespace GarnoLio.Core.DataModel
{
    public enum CookbookPhotoPosition
    {
        Left,
        Centre,
        Right
    }

    public class CookbookPhotoPositionItem
    {
        public CookbookPhotoPosition Value { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Items follow the enum order Left, Centre, Right, so the list index equals the enum's int
        /// value; all items are shared instances.
        /// </summary>
        public static List<CookbookPhotoPositionItem> AllItems = new List<CookbookPhotoPositionItem>()
        {
            new CookbookPhotoPositionItem
            {
                Value = CookbookPhotoPosition.Left,
                Description = AppResources.Cookbook_Photo_Position_Left,
            },
            new CookbookPhotoPositionItem
            {
                Value = CookbookPhotoPosition.Centre,
                Description = AppResources.Cookbook_Photo_Position_Center,
            },
            new CookbookPhotoPositionItem
            {
                Value = CookbookPhotoPosition.Right,
                Description = AppResources.Cookbook_Photo_Position_Right
            }
        };
    }
}
