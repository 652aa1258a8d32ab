/*
 * Parameterless callback signalling that the shopping list category edit dialog closed.
 */
namespace GarnoLio.Pages.Views
{
    public interface IShoppingListCategoryEditDialogListener
    {
        void ShoppingListCategoryEditDialogDismissed();
    }
}
