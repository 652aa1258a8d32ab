/*
 * Declares three shared built-in categories for checked, all and other items. Each has a fixed id
 * string, a localized name from AppResources and a Position, ordered checked (0), then all (1),
 * then other (2).
 */
using Localization.Core;

namespace GarnoLio.Core.DataModel
{
    public partial class ShoppingListCategoryData
    {
        public static readonly ShoppingListCategory OtherCategory = new ShoppingListCategory
        {
            Id = "3737377E-A0BE-40C9-8F61-9BF3224941E5",
            Name = AppResources.ShoppingListCategory_Other,
            Position = 2
        };

        public static readonly ShoppingListCategory AllCategory = new ShoppingListCategory
        {
            Id = "DD8E2E13-08E1-4CCF-B447-093EA216C76D",
            Name = AppResources.ShoppingListCategory_All,
            Position = 1
        };

        public static readonly ShoppingListCategory CheckedCategory = new ShoppingListCategory
        {
            Id = "B3119D6B-9948-4FBA-94A2-29078A20D2C8",
            Name = AppResources.ShoppingListCategory_Checked,
            Position = 0
        };
    }
}
