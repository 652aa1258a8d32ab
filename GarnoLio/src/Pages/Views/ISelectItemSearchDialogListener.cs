/*
 * Callback for a search dialog closing, carrying its tag, the chosen items and the
 * MultipleValueSearchMode picked to combine them.
 */
using GarnoLio.Core.DataModel;
using System.Collections.Generic;

namespace GarnoLio.Pages.Views
{
    public interface ISelectItemSearchDialogListener
    {
        void SelectItemDialogDismissed(string dialogTag, List<string> selectedItems, MultipleValueSearchMode searchMode);
    }
}
