/*
 * Callback delivering the list of selected item strings from a multi-select spinner.
 */
using System;
using System.Collections.Generic;

namespace GarnoLio.Pages.Views
{
    public interface IMultiSpinnerListener
    {
        void OnItemsSelected(List<String> selectedItems);
    }
}
