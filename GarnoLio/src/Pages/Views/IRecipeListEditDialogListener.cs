/*
 * Callback passing back a recipe list edit mode and the edited item string.
 */
using GarnoLio.Core.DataModel;

namespace GarnoLio.Pages.Views
{
    public interface IRecipeListEditDialogListener
    {
        void RecipeListEditDialogDismissed(RecipeListEditMode recipeListEditMode, string item);
    }
}
