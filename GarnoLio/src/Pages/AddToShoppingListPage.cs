/*
 * Builds a checklist of candidate shopping items and adds the checked ones to a chosen list. The
 * static Show methods put the mode and its ids or text into
 * AddToShoppingListPageNavigationParameters and navigate with them serialized. OnCreate reads them
 * back, fills the list drop-down and builds the rows through CreateItems. Items is shared with the
 * adapter, so ItemChecked and SelectAll_Click change rows in place, and UpdateSelection then
 * redraws them and the count. Add_Click hands the checked ingredient rows, never headings, to the
 * selected ShoppingList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using GarnoLio.Common;
using GarnoLio.Core.DataModel;
using Localization.Core;

namespace GarnoLio.Pages
{
    /// <summary>
    /// What the add to shopping list page offers: a recipe's or several meals' ingredients, the
    /// items of another list, the favourite items or the lines pasted from the clipboard.
    /// </summary>
    public enum AddToShoppingListPageMode
    {
        Recipes,
        CopyToList,
        Favourites,
        PasteFromClipboard
    }

    /// <summary>
    /// The page's parameters, serialized into the "Params" extra.
    /// </summary>
    public class AddToShoppingListPageNavigationParameters
    {
        public AddToShoppingListPageMode Mode;
        /// <summary>
        /// RecipeIds and Scales are paired by index; a missing or empty scale counts as "1" in
        /// CreateItems.
        /// </summary>
        public List<string> RecipeIds = new List<string>();
        public List<string> Scales = new List<string>();
        /// <summary>
        /// Read in every mode but Recipes: it is the list copied from, or the list to preselect.
        /// </summary>
        public string ShoppingListId;
        /// <summary>
        /// Only the paste mode reads this; CreateItems splits it into lines.
        /// </summary>
        public string Text;
    }

    /// <summary>
    /// Lists the items offered, each with a check box, and adds the checked ones to the shopping
    /// list chosen in the drop-down.
    /// </summary>
    [Activity]
    public class AddToShoppingListPage : BasePage
    {
        private AddToShoppingListPageNavigationParameters parameters;
        private List<ShoppingList> shoppingLists;
        private Spinner cboShoppingLists;
        private ListView lvwItems;
        private TextView txtSelectedCount;
        private Button btnSelectAll;
        private AddToShoppingListItemsAdapter itemsAdapter;

        /// <summary>
        /// Set in OnCreate before the adapter is made, and the adapter keeps this same list, so
        /// assigning a new list later would leave the adapter showing the old rows.
        /// </summary>
        public List<AddToShoppingListItem> Items { get; private set; } = new List<AddToShoppingListItem>();

        /// <summary>
        /// The ingredients of a recipe at the given scale, all checked.
        /// </summary>
        public static void Show(Activity activity, Recipe recipe, string scale)
        {
            // A single recipe takes the multi-recipe path as one-element lists.
            ShowRecipes(activity, new List<string> { recipe.Id }, new List<string> { scale });
        }

        /// <summary>
        /// The ingredients of several recipes, each at its own scale (e.g. the meals of the planner).
        /// </summary>
        public static void ShowRecipes(Activity activity, List<string> recipeIds, List<string> scales)
        {
            Navigate(activity, new AddToShoppingListPageNavigationParameters { Mode = AddToShoppingListPageMode.Recipes, RecipeIds = recipeIds, Scales = scales });
        }

        /// <summary>
        /// The unchecked items of a list, to copy to another list.
        /// </summary>
        public static void ShowCopyToList(Activity activity, ShoppingList shoppingList)
        {
            Navigate(activity, new AddToShoppingListPageNavigationParameters { Mode = AddToShoppingListPageMode.CopyToList, ShoppingListId = shoppingList.Id });
        }

        /// <summary>
        /// The items most often added, none checked, to add to the given list.
        /// </summary>
        public static void ShowFavourites(Activity activity, ShoppingList shoppingList)
        {
            Navigate(activity, new AddToShoppingListPageNavigationParameters { Mode = AddToShoppingListPageMode.Favourites, ShoppingListId = shoppingList.Id });
        }

        /// <summary>
        /// One item per non-empty line of the text, all checked, to add to the given list.
        /// </summary>
        public static void ShowPasteFromClipboard(Activity activity, string text, ShoppingList shoppingList)
        {
            Navigate(activity, new AddToShoppingListPageNavigationParameters { Mode = AddToShoppingListPageMode.PasteFromClipboard, ShoppingListId = shoppingList.Id, Text = text });
        }

        private static void Navigate(Activity activity, AddToShoppingListPageNavigationParameters parameters)
        {
            // Serializing the parameters lets them travel as one string extra, which OnCreate
            // reads back.
            NavigationHelper.Navigate(activity, typeof(AddToShoppingListPage), ParameterSerializer.Serialize(parameters));
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.add_to_shopping_list_page);

            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);

            // Reads back what Navigate serialized; Mode picks the title here and the rows below.
            parameters = ParameterSerializer.Deserialize<AddToShoppingListPageNavigationParameters>(Intent.GetStringExtra("Params"));
            SupportActionBar.Title = parameters.Mode == AddToShoppingListPageMode.CopyToList ? AppResources.ShoppingList_Copy_to_another_list
                : parameters.Mode == AddToShoppingListPageMode.Favourites ? AppResources.ShoppingList_Add_favorites
                : AppResources.ShoppingList_Add_to_shopping_list;

            // Copying offers every list but the one copied from; the other modes add to the list
            // they were opened from, or to any list when opened from a recipe.
            shoppingLists = ShoppingListCollection.Instance.List
                .Where(sl => parameters.Mode != AddToShoppingListPageMode.CopyToList || sl.Id != parameters.ShoppingListId)
                .ToList();

            FindViewById<TextView>(Resource.Id.lblShoppingList).Text = AppResources.ShoppingList_Select_shopping_list;
            cboShoppingLists = FindViewById<Spinner>(Resource.Id.cboShoppingLists);
            var listsAdapter = new ArrayAdapter<string>(this, Resource.Layout.support_simple_spinner_dropdown_item, shoppingLists.Select(sl => sl.Name).ToList());
            cboShoppingLists.Adapter = listsAdapter;
            // Recipes mode carries no list id, and copy mode has removed its source list, so in
            // both the index is -1 and the spinner keeps its first list; favourites and paste
            // preselect the list they came from.
            int selectedIndex = shoppingLists.FindIndex(sl => sl.Id == parameters.ShoppingListId);
            if (selectedIndex >= 0)
            {
                cboShoppingLists.SetSelection(selectedIndex);
            }

            // The rows are built before the adapter is created, since the adapter keeps this exact
            // list.
            Items = CreateItems(parameters);

            lvwItems = FindViewById<ListView>(Resource.Id.lvwItems);
            itemsAdapter = new AddToShoppingListItemsAdapter(this, Items, ItemChecked);
            lvwItems.Adapter = itemsAdapter;

            txtSelectedCount = FindViewById<TextView>(Resource.Id.txtSelectedCount);
            btnSelectAll = FindViewById<Button>(Resource.Id.btnSelectAll);
            btnSelectAll.Click += SelectAll_Click;

            var btnAdd = FindViewById<Button>(Resource.Id.btnAdd);
            btnAdd.Text = AppResources.AddToShoppingList_Add_selected_items;
            btnAdd.Click += Add_Click;

            // Sets the count and the Select all text for the starting checks, before the user
            // touches anything.
            UpdateSelection();
        }

        /// <summary>
        /// The rows the mode offers: a heading per recipe followed by its ingredients, or one row
        /// per item.
        /// </summary>
        public static List<AddToShoppingListItem> CreateItems(AddToShoppingListPageNavigationParameters parameters)
        {
            var items = new List<AddToShoppingListItem>();

            switch (parameters.Mode)
            {
                case AddToShoppingListPageMode.Recipes:
                    for (int i = 0; i < parameters.RecipeIds.Count; i++)
                    {
                        var recipe = RecipeCollection.Instance.GetById(parameters.RecipeIds[i]);
                        if (recipe == null)
                        {
                            // The skipped id's scale is skipped with it, because i still advances,
                            // so later ids keep their own scales.
                            continue;
                        }

                        // A scale past the end of Scales, or an empty one, falls back to "1"; e.g.
                        // ids [a, b] with scales ["2"] show a at 2 and b at 1.
                        var scale = i < parameters.Scales.Count && !string.IsNullOrEmpty(parameters.Scales[i]) ? parameters.Scales[i] : "1";
                        // The heading starts checked like its ingredients, and the ingredients
                        // follow it directly, which is the order ItemChecked relies on.
                        items.Add(new AddToShoppingListItem(AddToShoppingListItemType.Recipe, recipe.Title, recipe.Id, true));
                        // Each scaled line is trimmed and blank ones are dropped, so empty lines
                        // in the recipe give no rows.
                        foreach (var line in recipe.ScaledIngredientsAsLines(scale).Select(l => l.UnformattedValue.Trim()).Where(l => l.Length > 0))
                        {
                            items.Add(new AddToShoppingListItem(AddToShoppingListItemType.Ingredient, line, recipe.Id, true));
                        }
                    }
                    break;

                case AddToShoppingListPageMode.CopyToList:
                    var shoppingList = ShoppingListCollection.Instance.List.FirstOrDefault(sl => sl.Id == parameters.ShoppingListId);
                    if (shoppingList != null)
                    {
                        // Deleted and already checked items are left out; the rest are listed by
                        // descending Position and keep their recipe id.
                        foreach (var item in shoppingList.ShoppingListItems.Where(sli => !sli.IsDeleted && !sli.IsChecked).OrderByDescending(sli => sli.Position))
                        {
                            items.Add(new AddToShoppingListItem(AddToShoppingListItemType.Ingredient, item.Name, item.RecipeId, true));
                        }
                    }
                    break;

                case AddToShoppingListPageMode.Favourites:
                    // The items the user has added before, the most used first.
                    foreach (var item in ShoppingListCategoryItemCollection.Instance.List
                        .Where(slci => !slci.IsHidden && slci.UsedCount > 0)
                        .OrderByDescending(slci => slci.UsedCount)
                        .ThenBy(slci => slci.Name, StringComparer.CurrentCultureIgnoreCase))
                    {
                        // Hidden and never-used items are excluded, ties in use count are ordered
                        // by name ignoring case, and each row starts unchecked with no recipe id.
                        items.Add(new AddToShoppingListItem(AddToShoppingListItemType.Ingredient, item.Name, null, false));
                    }
                    break;

                case AddToShoppingListPageMode.PasteFromClipboard:
                    // Null text gives no rows; "\r\n", "\r" and "\n" all end a line, and trimmed
                    // blank lines are dropped, so "milk\r\n\r\n eggs " gives "milk" and "eggs".
                    foreach (var line in (parameters.Text ?? string.Empty).Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.None).Select(l => l.Trim()).Where(l => l.Length > 0))
                    {
                        items.Add(new AddToShoppingListItem(AddToShoppingListItemType.Ingredient, line, null, true));
                    }
                    break;
            }

            return items;
        }

        public ShoppingList SelectedShoppingList
        {
            get
            {
                // The spinner reports -1 when nothing is selected, e.g. when there is no other
                // list to copy to; the range check turns that into null.
                int position = cboShoppingLists.SelectedItemPosition;
                return position >= 0 && position < shoppingLists.Count ? shoppingLists[position] : null;
            }
        }

        private IEnumerable<AddToShoppingListItem> SelectedIngredients
        {
            // Only ingredient rows count, so checked recipe headings are neither added nor
            // counted.
            get { return Items.Where(i => i.ItemType == AddToShoppingListItemType.Ingredient && i.IsChecked); }
        }

        /// <summary>
        /// A recipe heading checks or unchecks all of its ingredients.
        /// </summary>
        private void ItemChecked(AddToShoppingListItem item, bool isChecked)
        {
            item.IsChecked = isChecked;
            if (item.ItemType == AddToShoppingListItemType.Recipe)
            {
                // A heading's change spreads to the rows after it, up to the next heading;
                // checking an ingredient never changes its heading.
                int index = Items.IndexOf(item);
                for (int i = index + 1; i < Items.Count && Items[i].ItemType == AddToShoppingListItemType.Ingredient; i++)
                {
                    Items[i].IsChecked = isChecked;
                }
            }

            UpdateSelection();
        }

        private void SelectAll_Click(object sender, EventArgs e)
        {
            // Works as a toggle: if any row is unchecked, every row becomes checked, and only when
            // all are checked does it clear them.
            bool selectAll = !Items.All(i => i.IsChecked);
            foreach (var item in Items)
            {
                item.IsChecked = selectAll;
            }

            UpdateSelection();
        }

        private void UpdateSelection()
        {
            txtSelectedCount.Text = string.Format(AppResources.AddToShoppingList_NUMBEROFITEMS_selected, SelectedIngredients.Count());
            // An empty page shows Select all, since All is true when there are no rows.
            btnSelectAll.Text = Items.Count > 0 && Items.All(i => i.IsChecked) ? AppResources.AddToShoppingList_Unselect_all : AppResources.AddToShoppingList_Select_all;
            // Rows must be redrawn because a heading or Select all changes rows other than the one
            // tapped.
            itemsAdapter.NotifyDataSetChanged();
        }

        private async void Add_Click(object sender, EventArgs e)
        {
            var shoppingList = SelectedShoppingList;
            var selectedIngredients = SelectedIngredients.ToList();
            // With no list or no checked ingredient, the tap does nothing and the page stays open.
            if (shoppingList == null || selectedIngredients.Count == 0)
            {
                return;
            }

            // The page closes only after the items are added.
            await shoppingList.AddNewShoppingListItems(selectedIngredients);
            Finish();
        }

        /// <summary>
        /// One check box per row, its text the item's name.
        /// </summary>
        private class AddToShoppingListItemsAdapter : BaseAdapter
        {
            private readonly Context context;
            private readonly List<AddToShoppingListItem> items;
            private readonly Action<AddToShoppingListItem, bool> checkedHandler;

            public AddToShoppingListItemsAdapter(Context context, List<AddToShoppingListItem> items, Action<AddToShoppingListItem, bool> checkedHandler)
            {
                this.context = context;
                this.items = items;
                this.checkedHandler = checkedHandler;
            }

            public override int Count
            {
                get { return items.Count; }
            }

            public override Java.Lang.Object GetItem(int position)
            {
                return null;
            }

            public override long GetItemId(int position)
            {
                return position;
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                if (convertView == null)
                {
                    // The click handler is attached only when a row view is inflated, and recycled
                    // views keep it, so it reads the row from the tag instead of capturing
                    // position.
                    convertView = LayoutInflater.From(context).Inflate(Resource.Layout.listitem_add_to_shopping_list, parent, false);
                    convertView.FindViewById<CheckBox>(Resource.Id.cbxIsChecked).Click += (s, e) =>
                    {
                        var checkBox = (CheckBox)s;
                        checkedHandler(items[((RowHolder)checkBox.Tag).Position], checkBox.Checked);
                    };
                }

                var item = items[position];
                var cbxIsChecked = convertView.FindViewById<CheckBox>(Resource.Id.cbxIsChecked);
                // Renewed on every bind, so a recycled check box reports the row it now shows.
                cbxIsChecked.Tag = new RowHolder { Position = position };
                cbxIsChecked.Checked = item.IsChecked;
                cbxIsChecked.Text = item.Name;
                // Bold marks recipe headings among the ingredient rows.
                cbxIsChecked.SetTypeface(null, item.ItemType == AddToShoppingListItemType.Recipe ? Android.Graphics.TypefaceStyle.Bold : Android.Graphics.TypefaceStyle.Normal);

                return convertView;
            }

            /// <summary>
            /// Derives from Java.Lang.Object because a view's Tag holds Java objects.
            /// </summary>
            private class RowHolder : Java.Lang.Object
            {
                public int Position;
            }
        }
    }
}
