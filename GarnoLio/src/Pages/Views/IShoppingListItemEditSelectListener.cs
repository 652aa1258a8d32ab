/*
 * Defines item-selected or cancel outcomes and the callback returning that outcome, a tag and the
 * shopping list item concerned.
 */
using GarnoLio.Core.DataModel;

namespace GarnoLio.Pages.Views
{
    public enum ShoppingListItemEditSelectDialogResult
    {
        ItemSelected,
        Cancel
    }

    public interface IShoppingListItemEditSelectListener
    {
        void ShoppingListItemEditSelectDialogDismissed(string tag, ShoppingListItemEditSelectDialogResult result, ShoppingListItem shoppingListItem);
    }
}
