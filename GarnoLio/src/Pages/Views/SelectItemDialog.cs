/*
 * Shows a dialog in which the user toggles string items taken from a subclass's IEditableList.
 * Arguments choose between two modes. Edit mode also lets the user add new names; search mode
 * instead shows a spinner for choosing a MultipleValueSearchMode. OnCreate reads the arguments
 * built by CreateArgs, then SetSelectableItems merges the list's names with the selected ones into
 * the collection bound to a flexbox RecyclerView. Each toggle rebuilds SelectedItems from that
 * collection. OK reports the selection, plus the mode in search mode, to whichever listener
 * interface the host activity implements; OnAttach finds that listener.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Google.Android.Flexbox;
using Google.Android.Material.Dialog;
using Localization.Core;
using GarnoLio.Common;
using GarnoLio.Core.Common;
using GarnoLio.Core.Common.Controls;
using GarnoLio.Core.DataModel;
using GarnoLio.Pages.Adapters;
using System.Collections.ObjectModel;

namespace GarnoLio.Pages.Views;

public abstract class SelectItemDialog<T> : AndroidX.Fragment.App.DialogFragment
{
    /// <summary>
    /// A single instance shared with the adapter by reference; SetSelectableItems clears and
    /// refills it rather than replacing it.
    /// </summary>
    private ObservableCollection<SelectableItem> SelectableItems = new ObservableCollection<SelectableItem>();

    public abstract string DialogTag { get; }
    public abstract string Title { get; }
    public abstract IEditableList<T> EditableList { get; }

    private ISelectItemEditDialogListener listenerEdit;
    private ISelectItemSearchDialogListener listenerSearch;
    private RecyclerView listView;
    private SelectableItemAdapter selectableItemAdapter;
    private List<string> SelectedItems;
    private bool allowEdit;
    private bool showHeader;
    private bool isSearch;
    private MultipleValueSearchMode searchMode;
    private Spinner cboMultipleValueSearchMode;
    private TextView txtNewItem;

    /// <summary>
    /// The keys must match those read in OnCreate; the search mode travels as its int value.
    /// </summary>
    public static Bundle CreateArgs(List<string> selectedItems, bool allowEdit, bool showHeader, bool isSearch, MultipleValueSearchMode searchMode)
    {
        Bundle bundle = new Bundle();
        bundle.PutStringArray("SelectedItems", selectedItems.ToArray());
        bundle.PutBoolean("AllowEdit", allowEdit);
        bundle.PutBoolean("ShowHeader", showHeader);
        bundle.PutBoolean("IsSearch", isSearch);
        bundle.PutInt("SearchMode", (int)searchMode);
        return bundle;
    }

    public override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
        // Expects the bundle from CreateArgs; if the SelectedItems array is absent, there is
        // nothing to call ToList on.
        SelectedItems = Arguments.GetStringArray("SelectedItems").ToList();
        allowEdit = Arguments.GetBoolean("AllowEdit");
        showHeader = Arguments.GetBoolean("ShowHeader");
        isSearch = Arguments.GetBoolean("IsSearch");
        searchMode = (MultipleValueSearchMode)Arguments.GetInt("SearchMode");
        SetSelectableItems();
    }

    /// <summary>
    /// Example: names [Apple, Cherry] and selected [Banana, Cherry]. Cherry is marked as selected.
    /// Banana is missing, so the search returns ~1, and it is inserted to give Apple, Banana
    /// (selected), Cherry (selected). The binary search assumes Names is sorted case-insensitively,
    /// while the match above uses exact, case-sensitive equality.
    /// </summary>
    private void SetSelectableItems()
    {
        SelectableItems.Clear();
        foreach (string item in EditableList.Names)
        {
            SelectableItems.Add(new SelectableItem { IsSelected = false, Item = item });
        }
        foreach (string item in SelectedItems)
        {
            SelectableItem si = SelectableItems.FirstOrDefault(si => si.Item == item);
            if (si != null)
            {
                si.IsSelected = true;
            }
            else
            {
                int insertPos = SelectableItems.Select(i => i.Item).ToList().BinarySearch(item, StringComparer.CurrentCultureIgnoreCase);
                if (insertPos < 0)
                {
                    // A negative BinarySearch result is the bitwise complement of the insertion
                    // index.
                    insertPos = ~insertPos;
                }
                SelectableItems.Insert(insertPos, new SelectableItem { IsSelected = true, Item = item });
            }
        }
    }

    public override Dialog OnCreateDialog(Bundle bundle)
    {
        base.OnCreateDialog(bundle);

        MaterialAlertDialogBuilder builder = new MaterialAlertDialogBuilder(Activity);
        LayoutInflater inflater = Activity.LayoutInflater;
        View showDialogView = inflater.Inflate(Resource.Layout.dlgShowList, null);
        builder.SetView(showDialogView);
        if (showHeader)
        {
            builder.SetTitle(Title);
        }
        // OK is the only button, so the selection is reported only through OKButtonPressed.
        builder.SetPositiveButton(AppResources.App_OK, OKButtonPressed);

        // Search mode shows the mode spinner and hides the add-item row; edit mode does the
        // opposite, so txtNewItem is assigned only in edit mode.
        if (isSearch)
        {
            cboMultipleValueSearchMode = showDialogView.FindViewById<Spinner>(Resource.Id.cbo_search_mode);
            
            DynamicWidthSpinnerAdapter adapter = new DynamicWidthSpinnerAdapter(Context, Android.Resource.Layout.SimpleListItem1, GetItemsForCombo(), cboMultipleValueSearchMode);
            adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            cboMultipleValueSearchMode.Adapter = adapter;
            // The mode is preselected by matching text, so GetSearchModeDescription must return
            // one of the strings from GetItemsForCombo.
            cboMultipleValueSearchMode.SetSelection(adapter.GetPosition(GetSearchModeDescription(searchMode)));
            showDialogView.FindViewById<LinearLayout>(Resource.Id.layEdit).Visibility = ViewStates.Gone;
        }
        else
        {
            showDialogView.FindViewById<Spinner>(Resource.Id.cbo_search_mode).Visibility = ViewStates.Gone;
            showDialogView.FindViewById<TextView>(Resource.Id.txt_new_item).Hint = AppResources.App_Add_new;
            ((ImageView)showDialogView.FindViewById<ImageButton>(Resource.Id.btn_new_item_add)).SetColorFilter(AppTheme.Instance.ImageButtonColour);
            txtNewItem = showDialogView.FindViewById<TextView>(Resource.Id.txt_new_item);
            txtNewItem.EditorAction += TxtNewItem_EditorAction;
            showDialogView.FindViewById<ImageButton>(Resource.Id.btn_new_item_add).Click += btnAddItem_Click;
        }

        listView = showDialogView.FindViewById<RecyclerView>(Resource.Id.list_dlg);
        // Flexbox lays the items out in rows that wrap across the dialog width.
        Google.Android.Flexbox.FlexboxLayoutManager flexboxLayoutManager = new Google.Android.Flexbox.FlexboxLayoutManager(Context);
        listView.SetLayoutManager(flexboxLayoutManager);
        selectableItemAdapter = new SelectableItemAdapter(Context, SelectableItems, ItemClickedHandler);
        listView.SetAdapter(selectableItemAdapter);

        return builder.Create();
    }

    public override void OnResume()
    {
        base.OnResume();
        Android.Views.WindowManagerLayoutParams d = Dialog.Window.Attributes;
        // Applied on every resume: tablets get 550 dp, phones the full screen width.
        d.Width = UI.IsTablet ? UI.DPtoPx(550) : UI.ScreenWidthPixels;
        Dialog.Window.Attributes = d;
    }

    private void ItemClickedHandler(SelectableItem selectableItem)
    {
        selectableItem.IsSelected = !selectableItem.IsSelected;
        selectableItemAdapter.NotifyDataSetChanged();
        // SelectedItems is rebuilt in display order rather than patched, so it always mirrors the
        // flags in SelectableItems.
        SelectedItems.Clear();
        foreach (var item in SelectableItems)
        {
            if (item.IsSelected)
            {
                SelectedItems.Add(item.Item);
            }
        }
    }

    private void TxtNewItem_EditorAction(object sender, TextView.EditorActionEventArgs e)
    {
        e.Handled = false;
        // Done, or an Enter key-down with no IME action, adds the item; only the down event
        // counts, so one key press adds once.
        if (e.ActionId == ImeAction.Done || (e.ActionId == ImeAction.ImeNull && e.Event != null && e.Event.Action == KeyEventActions.Down))
        {
            btnAddItem_Click(sender, null);
            e.Handled = true;
        }
    }

    /// <summary>
    /// async void: everything before the await runs synchronously, so the name is already in
    /// SelectedItems when a caller continues; the refresh below runs only after CreateItem
    /// finishes.
    /// </summary>
    private async void btnAddItem_Click(object sender, EventArgs e)
    {
        // Empty input adds nothing but still refreshes the list, clears the box and hides the
        // keyboard.
        string item = StringUtils.CleanString(txtNewItem.Text).Trim();
        if (!string.IsNullOrEmpty(item))
        {
            // A name the list already contains is neither created nor selected automatically.
            if (!EditableList.ContainsName(item))
            {
                if (!SelectedItems.Contains(item))
                {
                    // Inserted at its case-insensitive sorted position, using the same complement
                    // rule as in SetSelectableItems.
                    int insertPos = SelectedItems.BinarySearch(item, StringComparer.CurrentCultureIgnoreCase);
                    if (insertPos < 0)
                    {
                        insertPos = ~insertPos;
                    }
                    SelectedItems.Insert(insertPos, item);
                }
                await EditableList.CreateItem(item);
            }
        }
        SetSelectableItems();
        selectableItemAdapter.UpdateDataSet(SelectableItems);
        txtNewItem.Text = string.Empty;
        KeyboardHelper.HideKeyboardFromDialog(Context, listView);
    }

    private void OKButtonPressed(object sender, DialogClickEventArgs e)
    {
        // The isSearch check guards txtNewItem, which exists only in edit mode; text left in the
        // box is added and selected before reporting, because the add runs synchronously up to its
        // await.
        if (!isSearch && !string.IsNullOrEmpty(txtNewItem.Text))
        {
            btnAddItem_Click(sender, null);
        }

        // The edit listener takes precedence; if the host implements neither interface, nothing is
        // reported.
        if (listenerEdit != null)
        {
            listenerEdit.SelectItemDialogDismissed(DialogTag, SelectedItems);
        }
        else if (listenerSearch != null)
        {
            // The spinner position is turned back into a mode by the subclass.
            listenerSearch.SelectItemDialogDismissed(DialogTag, SelectedItems, GetSelectedSearchMode(cboMultipleValueSearchMode.SelectedItemPosition));
        }
    }

    /// <summary>
    /// Supplies the spinner entries; GetSelectedSearchMode maps positions in this list back to
    /// modes.
    /// </summary>
    public abstract IList<string> GetItemsForCombo();

    public abstract string GetSearchModeDescription(MultipleValueSearchMode searchMode);

    public abstract MultipleValueSearchMode GetSelectedSearchMode(int selectedItemPosition);

    public override void OnAttach(Context context)
    {
        base.OnAttach(context);
        // The host activity passed as the Context decides which callback OK uses; the edit
        // interface is checked first.
        if (context is ISelectItemEditDialogListener)
        {
            listenerEdit = context as ISelectItemEditDialogListener;
        }
        else if (context is ISelectItemSearchDialogListener)
        {
            listenerSearch = context as ISelectItemSearchDialogListener;
        }
    }
}
