/*
 * Defines accept or cancel outcomes and the callback that hands back the scanned text along with
 * that outcome.
 */
namespace GarnoLio.Pages.Views
{
    public enum RecipeEditScannedTextDialogResult
    {
        Accept,
        Cancel
    }

    public interface IRecipeEditScannedTextDialogListener
    {
        void RecipeEditScannedTextDialogDismissed(RecipeEditScannedTextDialogResult result, string scannedText);
    }
}
