/*
 * Provides the course version of the generic selection dialog. It names its title, uses
 * CourseCollection.Instance as the list of courses to pick from and edit, and builds its
 * search-mode combo from CourseSearchModeItem.AllItems. Static helpers create the fragment via
 * NewInstance, with the options stored in its Arguments bundle, and display it with the activity's
 * support fragment manager.
 */
using Android.OS;
using GarnoLio.Core.Common.Controls;
using GarnoLio.Core.DataModel;
using System.Collections.Generic;
using System.Linq;
using static Localization.Core.AppResources;
using FragmentActivity = AndroidX.Fragment.App.FragmentActivity;

namespace GarnoLio.Pages.Views;

public class SelectCourseDialog : SelectItemDialog<Course>
{
    // Public constants

    public const string DialogTagConst = nameof(SelectCourseDialog);

    // Overrided members

    public override string DialogTag { get { return DialogTagConst; } }

    public override string Title { get { return Recipe_Courses; } }

    public override IEditableList<Course> EditableList { get { return CourseCollection.Instance; } }

    public override List<string> GetItemsForCombo()
    {
        // The combo shows descriptions in AllItems order, and GetSelectedSearchMode relies on that
        // same order.
        return CourseSearchModeItem.AllItems.Select(l => l.Description).ToList();
    }

    public override string GetSearchModeDescription(MultipleValueSearchMode searchMode)
    {
        return CourseSearchModeItem.AllItems.FirstOrDefault(i => i.Value == searchMode).Description;
    }

    public override MultipleValueSearchMode GetSelectedSearchMode(int selectedItemPosition)
    {
        // An out-of-range position throws, because the list is indexed directly.
        return CourseSearchModeItem.AllItems[selectedItemPosition].Value;
    }

    // Public methods

    public static void ShowForEdit(FragmentActivity activity, List<string> selectedItems)
    {
        // The tag passed to Show lets the fragment manager find this dialog again.
        NewInstance(selectedItems, true, true, false, MultipleValueSearchMode.All).Show(activity.SupportFragmentManager, DialogTagConst);
    }

    public static void ShowForSearch(FragmentActivity activity, List<string> selectedItems, MultipleValueSearchMode searchMode)
    {
        // In search use the dialog is not editable and has no header, and the given mode becomes
        // its starting selection.
        NewInstance(selectedItems, false, false, true, searchMode).Show(activity.SupportFragmentManager, DialogTagConst);
    }

    public static SelectCourseDialog NewInstance(List<string> selectedItems, bool allowEdit, bool showHeader, bool isSearch, MultipleValueSearchMode searchMode)
    {
        Bundle args = CreateArgs(selectedItems, allowEdit, showHeader, isSearch, searchMode);
        // Cancelable lets the user close the dialog by back press or outside touch.
        SelectCourseDialog fragment = new SelectCourseDialog
        {
            Cancelable = true,
            Arguments = args
        };
        return fragment;
    }
}
