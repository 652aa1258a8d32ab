/*
 * Contract for one recipe view tab: its layout id, create and stop hooks, refreshes for fonts,
 * recipe, scale and linked recipes, and its tab id.
 */
using GarnoLio.Core.DataModel;

namespace GarnoLio.Pages.Views
{
    public interface IRecipeViewPageView
    {
        int LayoutResourceId { get; }

        void OnCreate();
        void UpdateFontSizes();
        void UpdateFromRecipe();
        void UpdateScale();
        void UpdateLinkedRecipes();
        void OnStop();
        RecipeViewTabId GetRecipeViewTabId();
    }
}
