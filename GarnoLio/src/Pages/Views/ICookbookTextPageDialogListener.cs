/*
 * Defines the Save or Delete outcome and the callback a text page dialog uses to return its tag,
 * item index and title.
 */
namespace GarnoLio.Pages.Views
{
    public enum CookbookTextPageDialogResult
    {
        Save,
        Delete
    }

    public interface ICookbookTextPageDialogListener
    {
        void CookbookTextPageDialogDismissed(string tag, CookbookTextPageDialogResult result, int cookbookItemIndex, string title);
    }
}
