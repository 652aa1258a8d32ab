using GarnoLio.Core.DataModel;

namespace GarnoLio.Core.ServiceInterface
{
    /// <summary>
    /// Shopping lists pinned to the platform's home screen.
    /// </summary>
    public interface ITileUtils
    {
        bool IsShoppingListPinned(ShoppingList shoppingList);

        void UpdateTile(ShoppingList shoppingList);
    }
}
