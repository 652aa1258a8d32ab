/*
 * Defines share or stop-sharing outcomes and the callback that also reports whether to share as a
 * link.
 */
namespace GarnoLio.Pages.Views
{
    public enum ShareRecipeDialogResult
    {
        StopSharing,
        Share
    }

    public interface IShareRecipeDialogListener
    {
        void ShareRecipeDialogDismissed(string tag, ShareRecipeDialogResult result, bool shareAsLink);
    }
}
