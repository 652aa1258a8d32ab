/*
 * Binds the shared selection dialog to recipe collections, with CollectionCollection.Instance as
 * the list to edit and CollectionSearchModeItem.AllItems as the source of the search modes
 * offered. Callers use ShowForEdit or ShowForSearch, and both go through NewInstance, which passes
 * the selected names, flags and mode to CreateArgs and shows the dialog under DialogTagConst.
 */
using Android.OS;
using GarnoLio.Core.Common.Controls;
using GarnoLio.Core.DataModel;
using System.Collections.Generic;
using System.Linq;
using static Localization.Core.AppResources;
using FragmentActivity = AndroidX.Fragment.App.FragmentActivity;

namespace GarnoLio.Pages.Views;

public class SelectCollectionDialog : SelectItemDialog<Collection>
{
    // Public constants

    public const string DialogTagConst = nameof(SelectCollectionDialog);

    // Overrided members

    public override string DialogTag { get { return DialogTagConst; } }

    public override string Title { get { return Recipe_Collections; } }

    /// <summary>
    /// Adding or removing entries while editing acts on this single shared instance.
    /// </summary>
    public override IEditableList<Collection> EditableList { get { return CollectionCollection.Instance; } }

    public override List<string> GetItemsForCombo()
    {
        return CollectionSearchModeItem.AllItems.Select(l => l.Description).ToList();
    }

    public override string GetSearchModeDescription(MultipleValueSearchMode searchMode)
    {
        return CollectionSearchModeItem.AllItems.FirstOrDefault(i => i.Value == searchMode).Description;
    }

    public override MultipleValueSearchMode GetSelectedSearchMode(int selectedItemPosition)
    {
        // Combo entries and modes share the AllItems order, so a combo position maps straight to
        // the mode at that index.
        return CollectionSearchModeItem.AllItems[selectedItemPosition].Value;
    }

    // Public methods

    public static void ShowForEdit(FragmentActivity activity, List<string> selectedItems)
    {
        // For editing, the dialog is editable with a header, not a search, and the mode is always
        // All.
        NewInstance(selectedItems, true, true, false, MultipleValueSearchMode.All).Show(activity.SupportFragmentManager, DialogTagConst);
    }

    public static void ShowForSearch(FragmentActivity activity, List<string> selectedItems, MultipleValueSearchMode searchMode)
    {
        // For searching, editing and the header are off and the chosen mode is passed through.
        NewInstance(selectedItems, false, false, true, searchMode).Show(activity.SupportFragmentManager, DialogTagConst);
    }

    public static SelectCollectionDialog NewInstance(List<string> selectedItems, bool allowEdit, bool showHeader, bool isSearch, MultipleValueSearchMode searchMode)
    {
        // CreateArgs puts every option in a Bundle, which Android keeps and restores with the
        // fragment.
        Bundle args = CreateArgs(selectedItems, allowEdit, showHeader, isSearch, searchMode);
        SelectCollectionDialog fragment = new SelectCollectionDialog
        {
            Cancelable = true,
            Arguments = args
        };
        return fragment;
    }
}
