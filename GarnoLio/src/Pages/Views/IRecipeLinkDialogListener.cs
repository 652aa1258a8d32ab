/*
 * Callback receiving the recipe chosen to be linked.
 */
using GarnoLio.Core.DataModel;

namespace GarnoLio.Pages.Views
{
    public interface IRecipeLinkDialogListener
    {
        void OnRecipeLinked(Recipe linkedRecipe);
    }
}
