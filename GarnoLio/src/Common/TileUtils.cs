/*
 * Android version of the tile service that does nothing: no shopping list is ever reported as
 * pinned, and tile updates are ignored.
 */
namespace GarnoLio.Common
{
    using GarnoLio.Core.DataModel;
    using GarnoLio.Core.ServiceInterface;

    /// <summary>
    /// Tile utilities.
    /// </summary>
    public class TileUtils : ITileUtils
    {
        public bool IsShoppingListPinned(ShoppingList shoppingList)
        {
            return false;
        }

        public void UpdateTile(ShoppingList shoppingList)
        {
        }
    }
}
