/*
 * Defines the Save or Delete outcome and the callback a chapter dialog uses to return its tag,
 * item index and title.
 */
namespace GarnoLio.Pages.Views
{
    public enum CookbookChapterDialogResult
    {
        Save,
        Delete
    }

    public interface ICookbookChapterDialogListener
    {
        void CookbookChapterDialogDismissed(string tag, CookbookChapterDialogResult result, int cookbookItemIndex, string title);
    }
}
