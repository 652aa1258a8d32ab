/*
 * Parameterless callback signalling that the shopping list item edit dialog closed.
 */
namespace GarnoLio.Pages.Views
{
    public interface IShoppingListItemEditDialogListener
    {
        void ShoppingListItemEditDialogDismissed();
    }
}
