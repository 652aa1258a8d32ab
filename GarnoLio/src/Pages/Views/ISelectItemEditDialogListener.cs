/*
 * Callback for a dialog closing with the items the user picked; the tag tells the receiver which
 * dialog closed.
 */
using System.Collections.Generic;

namespace GarnoLio.Pages.Views
{
    public interface ISelectItemEditDialogListener
    {
        void SelectItemDialogDismissed(string dialogTag, List<string> selectedItems);
    }
}
