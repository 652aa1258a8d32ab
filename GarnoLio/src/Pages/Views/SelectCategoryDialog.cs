/*
 * Specializes the generic item-selection dialog for recipe categories. It supplies a title,
 * CategoryCollection.Instance as the editable item source, and search-mode choices taken from
 * CategorySearchModeItem.AllItems. ShowForEdit and ShowForSearch each build an instance through
 * NewInstance, which packs the selection and flags into a Bundle, then show it under a fixed tag.
 */
using Android.OS;
using GarnoLio.Core.Common.Controls;
using GarnoLio.Core.DataModel;
using System.Collections.Generic;
using System.Linq;
using static Localization.Core.AppResources;
using FragmentActivity = AndroidX.Fragment.App.FragmentActivity;

namespace GarnoLio.Pages.Views;

public class SelectCategoryDialog : SelectItemDialog<Category>
{
    // Public constants

    public const string DialogTagConst = nameof(SelectCategoryDialog);

    // Overrided members

    public override string DialogTag { get { return DialogTagConst; } }

    public override string Title { get { return Recipe_Categories; } }

    public override IEditableList<Category> EditableList { get { return CategoryCollection.Instance; } }

    public override List<string> GetItemsForCombo()
    {
        return CategorySearchModeItem.AllItems.Select(l => l.Description).ToList();
    }

    public override string GetSearchModeDescription(MultipleValueSearchMode searchMode)
    {
        return CategorySearchModeItem.AllItems.FirstOrDefault(i => i.Value == searchMode).Description;
    }

    public override MultipleValueSearchMode GetSelectedSearchMode(int selectedItemPosition)
    {
        // The position is used directly as an index into AllItems, the same list and order
        // GetItemsForCombo builds from, so it must be a valid combo position.
        return CategorySearchModeItem.AllItems[selectedItemPosition].Value;
    }

    // Public methods

    public static void ShowForEdit(FragmentActivity activity, List<string> selectedItems)
    {
        // Edit mode enables editing and the header, and fixes the search mode at All, since no
        // search is made.
        NewInstance(selectedItems, true, true, false, MultipleValueSearchMode.All).Show(activity.SupportFragmentManager, DialogTagConst);
    }

    public static void ShowForSearch(FragmentActivity activity, List<string> selectedItems, MultipleValueSearchMode searchMode)
    {
        // Search mode turns off editing and the header, and keeps the caller's current search
        // mode.
        NewInstance(selectedItems, false, false, true, searchMode).Show(activity.SupportFragmentManager, DialogTagConst);
    }

    public static SelectCategoryDialog NewInstance(List<string> selectedItems, bool allowEdit, bool showHeader, bool isSearch, MultipleValueSearchMode searchMode)
    {
        // Settings travel in the fragment's Arguments bundle, so they are still there if Android
        // recreates the fragment.
        Bundle args = CreateArgs(selectedItems, allowEdit, showHeader, isSearch, searchMode);
        SelectCategoryDialog fragment = new SelectCategoryDialog
        {
            Cancelable = true,
            Arguments = args
        };
        return fragment;
    }
}
