/*
 * Defines portrait and landscape page orientations and a static two-item list giving each a
 * localized label.
 */
using System.Collections.Generic;
using Localization.Core;

namespace GarnoLio.Core.DataModel
{
    public enum CookbookPageOrientation
    {
        Portrait,
        Landscape
    }

    public class CookbookPageOrientationItem
    {
        public CookbookPageOrientation Value { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Portrait first, then Landscape, as in the enum; the list and its items are static and
        /// shared by every user.
        /// </summary>
        public static List<CookbookPageOrientationItem> AllItems = new List<CookbookPageOrientationItem>()
        {
            new CookbookPageOrientationItem
            {
                Value = CookbookPageOrientation.Portrait,
                Description = AppResources.Cookbook_Page_Orientation_Portrait,
            },
            new CookbookPageOrientationItem
            {
                Value = CookbookPageOrientation.Landscape,
                Description = AppResources.Cookbook_Page_Orientation_Landscape,
            }
        };
    }
}
