/*
 * Callback returning a tagged nutrition query when its dialog is dismissed.
 */
using GarnoLio.Core.DataModel;

namespace GarnoLio.Pages.Views
{
    public interface INutritionQueryDialogListener
    {
        void NutritionQueryDialogDismissed(string tag, NutritionQuery nutrtionQuery);
    }
}
