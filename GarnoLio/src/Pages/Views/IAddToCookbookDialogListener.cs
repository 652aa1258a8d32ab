/*
 * Callback reporting the chosen cookbook and whether a new one was picked.
 */
using GarnoLio.Core.DataModel;

namespace GarnoLio.Pages.Views
{
    public interface IAddToCookbookDialogListener
    {
        void AddToCookbookDialogDismissed(bool newCookbookSelected, Cookbook cookbook);
    }
}
