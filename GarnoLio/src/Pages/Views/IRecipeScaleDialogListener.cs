/*
 * Scale dialog contract: a scale change given as a string, plus an awaitable call that makes the
 * scale permanent.
 */
using System.Threading.Tasks;

namespace GarnoLio.Pages.Views
{
    public enum RecipeScaleDialogResult
    {
        OKResetButton
    }

    public interface IRecipeScaleDialogListener
    {
        void OnScaleChanged(string value);
        Task OnScaleSetPermanently();
    }
}
