/*
 * Activity where the user picks recipes to add to a cookbook. The cookbook is passed through one
 * fixed-name temp file: Show writes it before launching the page, and OnCreate reads it into the
 * model's EditingCookbook. OnSaveInstanceState and OnBackPressed write it back, and OnBackPressed
 * also puts the file name into the result intent. Every user action changes
 * CookbookAddRecipesPageModel and then calls UpdateAdapterAndSelectedItems, which refreshes the
 * list, the count text and the buttons. Each keystroke cancels the previous search token, so only
 * the latest search refreshes the list. The spinner handler is attached in OnStart and detached in
 * OnStop.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Views;
using Android.Widget;
using GarnoLio.Common;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using GarnoLio.Pages.Adapters;
using GarnoLio.Pages.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Toolbar = Android.Support.V7.Widget.Toolbar;

namespace GarnoLio.Pages
{
    [Activity]
    public class CookbookAddRecipesPage : BasePage
    {
        /// <summary>
        /// Single source of page state; the adapter and every handler read and change this model.
        /// </summary>
        public CookbookAddRecipesPageModel CookbookAddRecipesPageModel { get; set; } = new CookbookAddRecipesPageModel();

        /// <summary>
        /// Shared by Show, OnCreate, OnSaveInstanceState and OnBackPressed, so each write replaces
        /// the previous cookbook in the same file.
        /// </summary>
        private const string CookbookTempFileName = "CookbookAddRecipesPageCookbook.tmp";

        private TextView txtSelectedItemsCount;
        private Button btnSelectAll;
        private Button btnUnselectAll;
        private Button btnAddSelectedRecipes;

        private EditText txtQueryText;

        private Spinner cboAddRecipeGrouping;

        private ListView lvwRecipes;
        private CookbookAddRecipesAdapter cookbookAddRecipesAdapter;

        /// <summary>
        /// Belongs to the most recent search only; it is replaced on every text change.
        /// </summary>
        private CancellationTokenSource searchQueryCts;

        /// <summary>
        /// The file is written before navigating so that OnCreate in the new activity finds the
        /// cookbook already on disk.
        /// </summary>
        public static void Show(Activity activity, Cookbook cookbook)
        {
            FileUtils.CreateTempFileFromByteArray(CookbookAddRecipesPage.CookbookTempFileName, ObjectSerializer.Serialize(cookbook));

            var intent = new Intent(activity, typeof(CookbookAddRecipesPage));
            NavigationHelper.NavigateForResult(activity, intent);
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.CookbookAddRecipesLayout);

            var toolbar = FindViewById<Toolbar>(Resource.Id.tbActionBar);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.Title = Localization.Core.AppResources.Cookbook_Add_recipes;

            FindViewById<EditText>(Resource.Id.txtSearchRecipesQueryText).Hint = Localization.Core.AppResources.Recipe_Search_recipes;
            FindViewById<TextView>(Resource.Id.lblHideRecipesAlreadyInCookbook).Text = Localization.Core.AppResources.Cookbook_Hide_recipes_in_cookbook;
            FindViewById<TextView>(Resource.Id.lblSelectAll).Text = Localization.Core.AppResources.AddToShoppingList_Select_all;
            FindViewById<TextView>(Resource.Id.lblUnselectAll).Text = Localization.Core.AppResources.AddToShoppingList_Unselect_all;
            FindViewById<TextView>(Resource.Id.lblAddSelectedRecipes).Text = Localization.Core.AppResources.Cookbook_Add_selected_recipes;

            // After a recreation this reads the copy saved by OnSaveInstanceState rather than the
            // one from Show, so edits survive. EditingCookbook is what later gets written back.
            var deserializedCookbook = ObjectSerializer.Deserialize<Cookbook>(FileUtils.GetByteArrayFromTempFilename(CookbookTempFileName));
            CookbookAddRecipesPageModel.EditingCookbook = new Cookbook();
            CookbookAddRecipesPageModel.EditingCookbook.CopyFrom(deserializedCookbook);

            txtQueryText = FindViewById<EditText>(Resource.Id.txtSearchRecipesQueryText);
            txtQueryText.AfterTextChanged += TxtQueryText_AfterTextChanged;

            var swHideRecipesAlreadyInCookbook = FindViewById<Switch>(Resource.Id.swHideRecipesAlreadyInCookbook);
            // Only Click is handled, and that fires on user taps, so setting Checked here does not
            // trigger the handler.
            swHideRecipesAlreadyInCookbook.Checked = CookbookAddRecipesPageModel.HideRecipesAlreadyInCookbook;
            swHideRecipesAlreadyInCookbook.Click += HideRecipesAlreadyInCookbook_Click;

            // The preselected text is the description of the item matching the model's current
            // group type, so AllItems must contain that type.
            cboAddRecipeGrouping = CreateCombo(
                Resource.Id.cboAddRecipeGrouping,
                CookbookAddRecipeGroupTypeItem.AllItems.Select(l => l.Description).ToList(),
                CookbookAddRecipeGroupTypeItem.AllItems.FirstOrDefault(t => t.CookbookAddRecipeGroupType == CookbookAddRecipesPageModel.SelectedCookbookAddRecipeGroupType).Description);

            lvwRecipes = FindViewById<ListView>(Resource.Id.lvwCookbookAddRecipes);
            lvwRecipes.ItemClick += lvwRecipes_ItemClick;

            txtSelectedItemsCount = FindViewById<TextView>(Resource.Id.txtSelectedItemsCount);

            btnSelectAll = FindViewById<Button>(Resource.Id.btnSelectAll);
            btnSelectAll.Click += SelectAll_Click;

            btnUnselectAll = FindViewById<Button>(Resource.Id.btnUnselectAll);
            btnUnselectAll.Click += UnselectAll_Click;

            btnAddSelectedRecipes = FindViewById<Button>(Resource.Id.btnAddSelectedRecipes);
            btnAddSelectedRecipes.Click += AddSelectedRecipes_Click;

            // Items are populated before the first adapter update, which creates the adapter
            // because none exists yet.
            CookbookAddRecipesPageModel.PopulateAddToCookbookItems();
            UpdateAdapterAndSelectedItems(scrollToTop: true);
        }

        protected override void OnStart()
        {
            base.OnStart();

            // Delay wiring up events for spinner controls, so they are not triggered on page load
            cboAddRecipeGrouping.Post(() =>
            {
                cboAddRecipeGrouping.ItemSelected += cboAddRecipeGrouping_ItemSelected;
            });
        }

        protected override void OnStop()
        {
            base.OnStop();

            // Detaching balances the attach in OnStart, so a stop and restart does not run the
            // handler twice per selection.
            cboAddRecipeGrouping.ItemSelected -= cboAddRecipeGrouping_ItemSelected;
        }

        /// <summary>
        /// displayValues is built from AllItems in order, so spinner positions match AllItems
        /// indexes, which cboAddRecipeGrouping_ItemSelected relies on.
        /// </summary>
        private Spinner CreateCombo(int resourceId, IList<string> displayValues, string currentValue)
        {
            var display = FindViewById<Spinner>(resourceId);
            var adapter = new DynamicWidthSpinnerAdapter(this, Resource.Layout.GarnoLioSpinnerItemTextLayout, displayValues, display);
            adapter.SetDropDownViewResource(global::Android.Resource.Layout.SimpleSpinnerDropDownItem);
            display.Adapter = adapter;
            display.SetSelection(adapter.GetPosition(currentValue));

            return display;
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            // Saves the current edits so that a recreated page restores them in OnCreate.
            FileUtils.CreateTempFileFromByteArray(CookbookAddRecipesPage.CookbookTempFileName, ObjectSerializer.Serialize(CookbookAddRecipesPageModel.EditingCookbook));

            base.OnSaveInstanceState(outState);
        }

        public override void OnBackPressed()
        {
            // Ensure the opening CookbookEditPage receives the updated Cookbook object
            FileUtils.CreateTempFileFromByteArray(CookbookAddRecipesPage.CookbookTempFileName, ObjectSerializer.Serialize(CookbookAddRecipesPageModel.EditingCookbook));
            var intent = new Intent();
            // The result's extra holds the name of the file just written with the edited cookbook.
            intent.PutExtra("CookbookTempFileName", CookbookAddRecipesPage.CookbookTempFileName);
            SetResult(Result.Ok, intent);

            base.OnBackPressed();
        }

        private void cboAddRecipeGrouping_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // e.Position indexes AllItems directly; this is valid only because the spinner lists
            // AllItems in the same order.
            CookbookAddRecipesPageModel.SelectedCookbookAddRecipeGroupType = CookbookAddRecipeGroupTypeItem.AllItems[e.Position].CookbookAddRecipeGroupType;

            UpdateAdapterAndSelectedItems(scrollToTop: true);
        }

        private async void TxtQueryText_AfterTextChanged(object sender, Android.Text.AfterTextChangedEventArgs e)
        {
            // The model's query is set first so the next population uses the new text.
            CookbookAddRecipesPageModel.QueryText = txtQueryText.Text;

            // Cancel the previous queryText search still to finish, so we don't repeatedly fire off searches as the user type the query
            if (searchQueryCts != null)
            {
                searchQueryCts.Cancel();
            }

            // Example: typing "a" then "b" quickly starts a search with token1. "b" cancels token1
            // and starts token2. When the "a" search completes, token1 is cancelled, so only the
            // "b" search refreshes the adapter.
            searchQueryCts = new CancellationTokenSource();

            await ProcessSearchQuery(searchQueryCts.Token);
        }

        /// <summary>
        /// The work is posted to the scheduler of the calling UI thread, so it runs after the
        /// current handler returns. Later text changes can cancel this token before it is checked.
        /// The token itself is not passed in; it only decides whether the refresh below happens.
        /// </summary>
        private async Task ProcessSearchQuery(CancellationToken token)
        {
            // Population is queued on the UI thread so the list is never rebuilt while UI
            // handlers read it.
            await Task.Factory.StartNew(() =>
            {
                try
                {
                    // Exceptions here are swallowed and the list stays as it was.
                    CookbookAddRecipesPageModel.PopulateAddToCookbookItems();
                }
                catch // Ignore any page render errors due to threading problems
                {

                }
            }, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());

            // The results may have changed during the rendering of the page, due to repeated calls, so we need to check if the result of the call matches the final page state.
            if (!token.IsCancellationRequested)
            {
                UpdateAdapterAndSelectedItems(scrollToTop: true);
            }
        }

        private void HideRecipesAlreadyInCookbook_Click(object sender, EventArgs e)
        {
            // sender is the switch that was tapped, and its Checked value already reflects the new
            // state.
            CookbookAddRecipesPageModel.HideRecipesAlreadyInCookbook = ((Switch)sender).Checked;
            CookbookAddRecipesPageModel.HideRecipesAlreadyInCookbookClicked();

            UpdateAdapterAndSelectedItems(scrollToTop: true);
        }

        private void lvwRecipes_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // e.Position indexes the model's AddToCookbookItems, so the adapter must show that
            // list in the same order.
            var item = CookbookAddRecipesPageModel.AddToCookbookItems[e.Position];
            CookbookAddRecipesPageModel.AddToCookbookItemClicked(item);

            // No scroll, so the user keeps their place while ticking items one by one.
            UpdateAdapterAndSelectedItems(scrollToTop: false);
        }

        /// <summary>
        /// The first call creates the adapter bound to the model and attaches it to the list. Later
        /// calls refresh that same adapter's data in place.
        /// </summary>
        private void UpdateCookbookAddRecipesAdapter(bool scrollToTop = false)
        {
            if (cookbookAddRecipesAdapter == null)
            {
                cookbookAddRecipesAdapter = new CookbookAddRecipesAdapter(this, CookbookAddRecipesPageModel);
                lvwRecipes.Adapter = cookbookAddRecipesAdapter;
            }
            else
            {
                cookbookAddRecipesAdapter.UpdateDataSet();
            }

            if (scrollToTop)
            {
                ScrollToTop();
            }
        }

        private void ScrollToTop()
        {
            lvwRecipes.SetSelection(0);
        }

        private void SelectAll_Click(object sender, EventArgs e)
        {
            CookbookAddRecipesPageModel.SelectAll();

            UpdateAdapterAndSelectedItems(scrollToTop: false);
        }

        private void UnselectAll_Click(object sender, EventArgs e)
        {
            CookbookAddRecipesPageModel.UnselectAll();

            UpdateAdapterAndSelectedItems(scrollToTop: false);
        }


        private void AddSelectedRecipes_Click(object sender, EventArgs e)
        {
            // The model adds the selected recipes and reports messages through this toast
            // callback.
            CookbookAddRecipesPageModel.AddSelectedCookbookItems(
                showToast: (string s) =>
                {
                    ToastHelper.ShowToast(this, s);
                });

            // Redraw all the items, including any that have positions that have changed, scroll to the top if needed.
            bool scrollToTop = !String.IsNullOrEmpty(txtQueryText.Text);
            if (txtQueryText.Text != CookbookAddRecipesPageModel.QueryText)
            {
                // Assigning Text fires AfterTextChanged, which starts a new search.
                txtQueryText.Text = CookbookAddRecipesPageModel.QueryText;
            }
            UpdateAdapterAndSelectedItems(scrollToTop: scrollToTop);

            // Once the model reports that all recipes are added, the page closes through
            // OnBackPressed, which also writes the cookbook and sets the result.
            if (CookbookAddRecipesPageModel.AllRecipesAddToCookbook)
            {
                OnBackPressed();
            }
        }

        /// <summary>
        /// The single refresh path: the list first, then the count text and the buttons.
        /// </summary>
        private void UpdateAdapterAndSelectedItems(bool scrollToTop = false)
        {
            UpdateCookbookAddRecipesAdapter(scrollToTop);
            UpdateSelectedItemsCount();
        }

        private void UpdateSelectedItemsCount()
        {
            txtSelectedItemsCount.Text = CookbookAddRecipesPageModel.ItemsSelectedText;
            // Add is enabled only with at least one selection. Select all and Unselect all swap
            // visibility, so exactly one of them shows.
            btnAddSelectedRecipes.Enabled = CookbookAddRecipesPageModel.SelectedItemsCount > 0;
            btnSelectAll.Visibility = CookbookAddRecipesPageModel.AllItemsSelected ? ViewStates.Gone : ViewStates.Visible;
            btnUnselectAll.Visibility = CookbookAddRecipesPageModel.AllItemsSelected ? ViewStates.Visible : ViewStates.Gone;
        }
    }
}
