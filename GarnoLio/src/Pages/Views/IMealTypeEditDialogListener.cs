/*
 * Parameterless callback signalling that the meal type edit dialog closed.
 */
namespace GarnoLio.Pages.Views
{
    public interface IMealTypeEditDialogListener
    {
        void MealTypeEditDialogDismissed();
    }
}
