/*
 * Runs the app's home screen: a spinner of recipe collections, a horizontal strip of pinned
 * recipes, and a four-tab pager of courses, categories, favourites and recently viewed recipes.
 * The activity holds the lists for the selected collection, and each tab fragment reads them
 * through its owning activity, calling PopulateRecipeGroups itself if they are still null.
 * OnResume rebuilds the collections, then the lists, then pushes them into every live fragment.
 * Events from the recipe, pinned-recipe, shopping-list and sync singletons are subscribed in
 * OnStart, removed in OnStop, and re-run the same refresh steps on the UI thread.
 */
#region Using

using GarnoLio.Core;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using GarnoLio.Core.Sync;
using GarnoLio.Pages.Adapters;
using GarnoLio.Pages.Views;
using static Localization.Core.AppResources;

using Android.App;
using Android.Support.V7.Widget;
using System.Collections.Generic;
using System.Linq;
using Android.Widget;
using System;
using Android.Support.V4.View;
using Android.Support.Design.Widget;
using GarnoLio.Common;
using System.ComponentModel;
using Android.Views;
using GarnoLio.Pages;
using Android.Graphics;
using Android.OS;

#endregion

namespace GarnoLio.Pages
{
    [Activity]
    public class HomePage : BasePage
    {
        #region Menu item constants

        /// <summary>
        /// Id given to the single item of the pinned-recipe popup menu; the menu's click handler
        /// compares against it to decide whether to unpin.
        /// </summary>
        private const int MENU_ITEM_UNPIN = 0;

        #endregion

        #region Private variables

        /// <summary>
        /// Replaced on each PopulateCollections with the singleton's list; spinner positions index
        /// into it, so its order must match the descriptions given to the spinner adapter.
        /// </summary>
        private List<SelectableCollection> collections;
        /// <summary>
        /// Must be non-null before PopulateRecipeGroups runs, because that method reads its
        /// CollectionType and Collection without a null check.
        /// </summary>
        private SelectableCollection selectedCollection;

        private List<RecipeGroup> courseRecipeGroups;
        private List<RecipeGroup> categoryRecipeGroups;
        private List<RecipeGroup> favouriteRecipeGroups;

        private List<SelectableObject<Recipe>> recentlyViewedRecipes;

        /// <summary>
        /// An instance field, so it starts false again whenever the activity is recreated.
        /// </summary>
        private bool hasOnResumeRunBefore; // Flag to indicate if this is the first time OnResume is called

        #endregion

        #region Properties

        public List<SelectableCollection> Collections
        {
            get => collections;
            set => SetProperty(ref collections, value);
        }
        public SelectableCollection SelectedCollection
        {
            get => selectedCollection;
            set => SetProperty(ref selectedCollection, value);
        }

        public List<RecipeGroup> CourseRecipeGroups
        {
            get => courseRecipeGroups;
            set => SetProperty(ref courseRecipeGroups, value);
        }

        public List<RecipeGroup> CategoryRecipeGroups
        {
            get => categoryRecipeGroups;
            set => SetProperty(ref categoryRecipeGroups, value);
        }

        public List<RecipeGroup> FavouriteRecipeGroups
        {
            get => favouriteRecipeGroups;
            set => SetProperty(ref favouriteRecipeGroups, value);
        }

        public List<SelectableObject<Recipe>> RecentlyViewedRecipes
        {
            get => recentlyViewedRecipes;
            set => SetProperty(ref recentlyViewedRecipes, value);
        }

        #endregion

        #region UI elements

        private ProgressBar progressBar;

        private Spinner cboCollections;

        #endregion

        #region Fragments

        /// <summary>
        /// Gives the activity one parameterless refresh call it can use on any tab without knowing
        /// the subclass; the call does nothing while the fragment has no view, for example before
        /// OnCreateView or after its view is destroyed.
        /// </summary>
        private abstract class RecipeTabBaseFragment : Android.Support.V4.App.Fragment
        {
            protected abstract void UpdateFragmentFromRecipe(View view);

            public void UpdateFragmentFromRecipe()
            {
                if (View != null)
                {
                    UpdateFragmentFromRecipe(View);
                }
            }
        }
        
        private class CourseRecipeGroupFragment : RecipeTabBaseFragment
        {
            /// <summary>
            /// Reads the list straight from the owning activity; if it is still null,
            /// PopulateRecipeGroups fills all four lists at once, not just this one.
            /// </summary>
            private List<RecipeGroup> recipeGroups
            {
                get
                {
                    var homePage = ((HomePage)Activity);

                    // Lazy load the recipe groups if required
                    if (homePage.CourseRecipeGroups == null)
                    {
                        homePage.PopulateRecipeGroups();
                    }

                    return homePage.CourseRecipeGroups;
                }
            }

            public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
            {
                base.OnCreateView(inflater, container, savedInstanceState);

                // attachToRoot is false because the ViewPager adds the returned view to its
                // container itself.
                var view = inflater.Inflate(Resource.Layout.activity_home_page_recipe_grid, container, false);

                // The fresh view is passed explicitly because the fragment's View property is not
                // set until OnCreateView returns, so the parameterless overload would do nothing
                // here.
                UpdateFragmentFromRecipe(view);

                var gridView = view.FindViewById<GridView>(Resource.Id.GridViewRecipeGroup);
                // A new grid is inflated on each OnCreateView, so each view gets exactly one
                // subscription; the position in the click event indexes CourseRecipeGroups because
                // the adapter is built from that same list.
                gridView.ItemClick += ((HomePage)Activity).CourseRecipeGroup_Click;

                return view;
            }

            protected override void UpdateFragmentFromRecipe(View view)
            {
                var recyclerView = view.FindViewById<GridView>(Resource.Id.GridViewRecipeGroup);
                // The first call builds the adapter; later calls reuse it and swap in the current
                // list, so scroll position and the grid's adapter reference survive a refresh.
                if (recyclerView.Adapter == null)
                {
                    recyclerView.Adapter = new RecipeGroupAdapter(Activity, recipeGroups);
                }
                else
                {
                    ((RecipeGroupAdapter)recyclerView.Adapter).UpdateDataSet(recipeGroups);
                }
            }
        }

        #endregion

        /// <summary>
        /// Same flow as the course tab, but bound to CategoryRecipeGroups and
        /// CategoryRecipeGroup_Click.
        /// </summary>
        private class CategoryRecipeGroupFragment : RecipeTabBaseFragment
        {
            private List<RecipeGroup> recipeGroups
            {
                get
                {
                    var homePage = ((HomePage)Activity);

                    // Lazy load the recipe groups if required
                    if (homePage.CategoryRecipeGroups == null)
                    {
                        homePage.PopulateRecipeGroups();
                    }

                    return homePage.CategoryRecipeGroups;
                }
            }

            public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
            {
                base.OnCreateView(inflater, container, savedInstanceState);

                var view = inflater.Inflate(Resource.Layout.activity_home_page_recipe_grid, container, false);

                UpdateFragmentFromRecipe(view);

                var gridView = view.FindViewById<GridView>(Resource.Id.GridViewRecipeGroup);
                gridView.ItemClick += ((HomePage)Activity).CategoryRecipeGroup_Click;

                return view;
            }

            protected override void UpdateFragmentFromRecipe(View view)
            {
                var recyclerView = view.FindViewById<GridView>(Resource.Id.GridViewRecipeGroup);
                if (recyclerView.Adapter == null)
                {
                    recyclerView.Adapter = new RecipeGroupAdapter(Activity, recipeGroups);
                }
                else
                {
                    ((RecipeGroupAdapter)recyclerView.Adapter).UpdateDataSet(recipeGroups);
                }
            }
        }

        /// <summary>
        /// Same flow as the course tab, but bound to FavouriteRecipeGroups and
        /// FavouriteRecipeGroup_Click.
        /// </summary>
        private class FavouritesRecipeGroupFragment : RecipeTabBaseFragment
        {
            private List<RecipeGroup> recipeGroups
            {
                get
                {
                    var homePage = ((HomePage)Activity);

                    // Lazy load the recipe groups if required
                    if (homePage.FavouriteRecipeGroups == null)
                    {
                        homePage.PopulateRecipeGroups();
                    }

                    return homePage.FavouriteRecipeGroups;
                }
            }

            public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
            {
                base.OnCreateView(inflater, container, savedInstanceState);

                var view = inflater.Inflate(Resource.Layout.activity_home_page_recipe_grid, container, false);

                UpdateFragmentFromRecipe(view);

                var gridView = view.FindViewById<GridView>(Resource.Id.GridViewRecipeGroup);
                gridView.ItemClick += ((HomePage)Activity).FavouriteRecipeGroup_Click;

                return view;
            }

            protected override void UpdateFragmentFromRecipe(View view)
            {
                var recyclerView = view.FindViewById<GridView>(Resource.Id.GridViewRecipeGroup);
                if (recyclerView.Adapter == null)
                {
                    recyclerView.Adapter = new RecipeGroupAdapter(Activity, recipeGroups);
                }
                else
                {
                    ((RecipeGroupAdapter)recyclerView.Adapter).UpdateDataSet(recipeGroups);
                }
            }
        }

        /// <summary>
        /// Uses its own layout and grid id, and a RecipeListAdapter in the Small size instead of a
        /// group adapter, because its items are recipes rather than groups.
        /// </summary>
        private class RecentlyViewedRecipesFragment : RecipeTabBaseFragment
        {
            private List<SelectableObject<Recipe>> recentlyViewedRecipes
            {
                get
                {
                    var homePage = ((HomePage)Activity);

                    // Lazy load the data if required
                    if (homePage.RecentlyViewedRecipes == null)
                    {
                        // RecentlyViewedRecipes is filled by the same PopulateRecipeGroups call
                        // that fills the three group lists.
                        homePage.PopulateRecipeGroups();
                    }

                    return homePage.RecentlyViewedRecipes;
                }
            }

            public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
            {
                base.OnCreateView(inflater, container, savedInstanceState);

                var view = inflater.Inflate(Resource.Layout.activity_home_page_recent, container, false);

                UpdateFragmentFromRecipe(view);

                var gridView = view.FindViewById<GridView>(Resource.Id.GridViewRecipe);
                gridView.ItemClick += ((HomePage)Activity).RecentlyViewedRecipe_Click;

                return view;
            }

            protected override void UpdateFragmentFromRecipe(View view)
            {
                var recyclerView = view.FindViewById<GridView>(Resource.Id.GridViewRecipe);
                if (recyclerView.Adapter == null)
                {
                    recyclerView.Adapter = new RecipeListAdapter(Activity, recentlyViewedRecipes, RecipeListViewSize.Small);
                }
                else
                {
                    ((RecipeListAdapter)recyclerView.Adapter).UpdateDataSet(recentlyViewedRecipes);
                }
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.activity_home_page);

            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.Toolbar);
            SetSupportActionBar(toolbar);
            // The title is hidden because the layout shows the app name in its own TextView
            // instead.
            SupportActionBar.SetDisplayShowTitleEnabled(false);

            SetupBottomNavigationView();

            // Tint the header icon with the theme's primary colour
            var icon = FindViewById<ImageView>(Resource.Id.ImageViewNavigateToMenu);
            icon.SetColorFilter(AppTheme.Instance.PrimaryColour);

            FindViewById<TextView>(Resource.Id.TextViewAppName).Text = App_Name;

            progressBar = FindViewById<ProgressBar>(Resource.Id.ProgressBar);
            cboCollections = FindViewById<Spinner>(Resource.Id.CboCollections);

            // The restored collection is only a lookup key; PopulateCollections in OnResume swaps
            // it for the matching entry by type and Collection string, or falls back to the User
            // collection when nothing matches.
            if (bundle != null)
            {
                // Recover which collection was last selected
                SelectedCollection = new SelectableCollection(
                    (CollectionType)bundle.GetInt("SelectedCollectionCollectionType"),
                    bundle.GetString("SelectedCollectionCollection"),
                    0);
            }

            // The pinned strip scrolls horizontally; its adapter is not set here but on the first
            // UpdatePinnedRecipes call.
            var rvg = FindViewById<RecyclerView>(Resource.Id.RecyclerViewPinnedRecipesGrid);
            rvg.HasFixedSize = true;
            rvg.SetLayoutManager(new LinearLayoutManager(this, LinearLayoutManager.Horizontal, false));

            var tabs = new List<Adapters.FragmentTab>()
            {
                new Adapters.FragmentTab() { Title = Recipe_Courses, Fragment = new CourseRecipeGroupFragment() },
                new Adapters.FragmentTab() { Title = Recipe_Categories, Fragment = new CategoryRecipeGroupFragment() },
                new Adapters.FragmentTab() { Title = Recipe_Favorites, Fragment = new FavouritesRecipeGroupFragment() },
                new Adapters.FragmentTab() { Title = Recipe_Recent, Fragment = new RecentlyViewedRecipesFragment() },
            };

            var adapter = new Adapters.FragmentTabPagerAdapter(this.SupportFragmentManager, tabs);

            var viewPager = FindViewById<ViewPager>(Resource.Id.ViewPagerTabs);
            viewPager.Adapter = adapter;
            // With 4 tabs this is 3, so every page other than the visible one stays alive; that
            // keeps all four fragments in the fragment manager, where UpdateFragmentsFromRecipe
            // can find them.
            viewPager.OffscreenPageLimit = tabs.Count - 1;
            var tabLayout = FindViewById<TabLayout>(Resource.Id.TabLayoutCategoryTabs);
            tabLayout.SetupWithViewPager(viewPager);
            // Subscribed before the restored tab is selected below, so that selection writes the
            // same value back to AppSettings.
            tabLayout.TabSelected += TabLayout_TabSelected;

            // Restore the active tab
            var tab = tabLayout.GetTabAt(
                AppSettings.HomePageRecipeGroupType == HomePageRecipeGroupType.Courses ? 0 :
                AppSettings.HomePageRecipeGroupType == HomePageRecipeGroupType.Categories ? 1 :
                AppSettings.HomePageRecipeGroupType == HomePageRecipeGroupType.Favourites ? 2 :
                3);

            tab.Select();
        }

        protected override void OnStart()
        {
            base.OnStart();

            // Each subscription here has a matching removal in OnStop; without it, every return to
            // the foreground would add another handler and the singletons would keep this activity
            // reachable after it stops.
            RecipeCollection.Instance.CollectionUpdatedEvent += OnRecipeCollectionUpdated;
            PinnedRecipeCollection.Instance.PinnedRecipesCollectionUpdatedEvent += OnPinnedRecipesCollectionUpdated;
            ShoppingListCollection.Instance.ShoppingListItemUpdatedEvent += OnShoppingListItemsUpdated;
            SyncManager.Instance.PropertyChanged += Instance_PropertyChanged;

            // Ensure the spinner isn't hooked up until after initial setup
            cboCollections.Post(() =>
            {
                cboCollections.ItemSelected += CboCollections_ItemSelected;
            });
        }

        protected override void OnStop()
        {
            base.OnStop();

            RecipeCollection.Instance.CollectionUpdatedEvent -= OnRecipeCollectionUpdated;
            PinnedRecipeCollection.Instance.PinnedRecipesCollectionUpdatedEvent -= OnPinnedRecipesCollectionUpdated;
            ShoppingListCollection.Instance.ShoppingListItemUpdatedEvent -= OnShoppingListItemsUpdated;
            SyncManager.Instance.PropertyChanged -= Instance_PropertyChanged;
            // Removing the spinner handler here pairs with the posted add in OnStart, so a stop
            // and start cycle leaves exactly one handler attached.
            cboCollections.ItemSelected -= CboCollections_ItemSelected;
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Clear expired view state
            RecipeViewStateCollection.Instance.ClearExpiredState();

            // Order matters: collections first because PopulateRecipeGroups reads
            // SelectedCollection, then the lists, then pushing those lists into the fragments that
            // already exist.
            PopulateCollections();
            PopulateRecipeGroups();
            UpdateFragmentsFromRecipe();
            UpdatePinnedRecipes();
            PopulateBottomNavigationViewMenuItems();
            UpdateSyncStatusProgressBarVisibility();

            ShowFirstRunMessageIfRequired();

            // Notifications are skipped on the first resume after creation and shown on each later
            // return to this page.
            if (hasOnResumeRunBefore)
            {
                NotificationControl.ShowAnyNotificatons(this);
            }

            // Set last so the check above sees false on the first pass only.
            hasOnResumeRunBefore = true;
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // The inflated items get localized titles from the app resources, replacing whatever
            // titles the menu resource defines.
            MenuInflater.Inflate(Resource.Menu.menu_home_page, menu);

            menu.FindItem(Resource.Id.item_add).SetTitle(App_New_recipe);
            menu.FindItem(Resource.Id.item_search).SetTitle(App_Search);

            return base.OnCreateOptionsMenu(menu);
        }

        #region Private methods

        private void ShowFirstRunMessageIfRequired()
        {
            // Two cases qualify: a first run, which opens onboarding, and a version newer than the
            // previous one, which shows the first-run message; HasShownFirstRunMessage then stops
            // either from repeating on later resumes.
            if (App.Current.AppCore.IsFirstRun || (App.Current.AppCore.AppVersion > App.Current.AppCore.PreviousAppVersion))
            {
                if (!App.Current.AppCore.HasShownFirstRunMessage)
                {
                    if (App.Current.AppCore.IsFirstRun)
                    {
                        // If both conditions hold, only onboarding is shown, because of the
                        // else-if below.
                        NavigationHelper.NavigateWithNoTransition(this, typeof(OnboardingPage));
                    }
                    else if (App.Current.AppCore.AppVersion > App.Current.AppCore.PreviousAppVersion)
                    {
                        var firstRunMessage = new FirstRunMessage();
                        firstRunMessage.ShowMessage(this);
                    }

                    App.Current.AppCore.HasShownFirstRunMessage = true;
                }
            }
        }

        /// <summary>
        /// Uses the same two keys that OnCreate reads; when nothing is selected no keys are
        /// written, so OnCreate's bundle reads fall back to the Bundle defaults of 0 and null.
        /// </summary>
        protected override void OnSaveInstanceState(Bundle outState)
        {
            // Persist the selected collection so it can be restored in OnCreate
            if (SelectedCollection != null)
            {
                outState.PutInt("SelectedCollectionCollectionType", (int)SelectedCollection.CollectionType);
                outState.PutString("SelectedCollectionCollection", SelectedCollection.Collection);
            }

            base.OnSaveInstanceState(outState);
        }

        private void UpdateFragmentsFromRecipe()
        {
            // Fragments is checked for null before enumeration; OfType skips any fragment that is
            // not one of the four tab types.
            if (SupportFragmentManager.Fragments != null)
            {
                foreach (var fragment in SupportFragmentManager
                    .Fragments
                    .OfType<RecipeTabBaseFragment>())
                {
                    fragment.UpdateFragmentFromRecipe();
                }
            }
        }

        private void TabLayout_TabSelected(object sender, TabLayout.TabSelectedEventArgs e)
        {
            // Save the selected tab
            AppSettings.HomePageRecipeGroupType = e.Tab.Position == 0 ? HomePageRecipeGroupType.Courses :
                e.Tab.Position == 1 ? HomePageRecipeGroupType.Categories :
                e.Tab.Position == 2 ? HomePageRecipeGroupType.Favourites : HomePageRecipeGroupType.RecentlyViewed;
        }

        private void CboCollections_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // The spinner position indexes Collections directly, which holds because
            // PopulateCollections builds the spinner items from that list in the same order.
            SelectedCollection = Collections[e.Position];

            // The favourites collection is calculated across all collections, so it makes no sense to use this,
            // so default to the user's local library
            if (SelectedCollection.CollectionType == CollectionType.Favourites)
            {
                // SetSelection changes the spinner position and raises ItemSelected again for the
                // User entry, so returning here leaves the reload to that second call.
                SelectedCollection = Collections.FirstOrDefault(sc => sc.CollectionType == CollectionType.User);
                cboCollections.SetSelection(Collections.IndexOf(SelectedCollection));
                return;
            }

            PopulateRecipeGroups();
            UpdateFragmentsFromRecipe();
        }

        private void PopulateCollections()
        {
            var originalSelectedCollection = SelectedCollection;

            // The list comes from RecipeCollection's singleton, and the earlier selection is then
            // looked up in it again.
            Collections = RecipeCollection.Instance.SelectableCollections;

            // Preserve any previous selection, by attempting to find the previously selected collection in the new list
            if (originalSelectedCollection != null)
            {
                // Matching is by value, CollectionType plus the Collection string, not by
                // reference, because the new list holds different objects.
                SelectedCollection = Collections.FirstOrDefault(sc =>
                    sc.CollectionType == originalSelectedCollection.CollectionType &&
                    sc.Collection == originalSelectedCollection.Collection);
            }

            // If we can't find the previously selected collection (e.g. if this is a new install, or the source document has been deleted),
            // default to the user's local collection.
            if (SelectedCollection == null)
            {
                SelectedCollection = Collections.FirstOrDefault(sc => sc.CollectionType == CollectionType.User);
            }

            var descriptions = Collections.Select(c => c.Description).ToList();

            // The adapter is created only once; later calls refill the existing one so the spinner
            // keeps the same adapter instance.
            if (cboCollections.Adapter == null)
            {
                var adapter = new DynamicWidthSpinnerAdapter(this, Resource.Layout.template_spinner_item, descriptions, cboCollections);
                adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleDropDownItem1Line);
                cboCollections.Adapter = adapter;
            }
            else
            {
                var adapter = (DynamicWidthSpinnerAdapter)cboCollections.Adapter;
                adapter.Clear();
                adapter.AddAll(descriptions);

                // NotifyDataSetChanged will be called as part of calling 'Clear', however on this custom adapter, it doesn't
                // recalculate the width of the spinner if we call Clear and AddAll in the same action, so we need to call notify again
                // to instruct the spinner on the new maximum width
                adapter.NotifyDataSetChanged();
            }

            // Called after the adapter is refilled so the spinner shows the entry found above; if
            // SelectedCollection is null, IndexOf returns -1.
            cboCollections.SetSelection(Collections.IndexOf(SelectedCollection));
        }

        /// <summary>
        /// Fills all four lists for the current collection in one pass; the favourites call differs
        /// from the category call only in passing Recipe_Favorites and true.
        /// </summary>
        private void PopulateRecipeGroups()
        {
            CourseRecipeGroups = 
                RecipeCollection.Instance.GetCourseRecipeGroups(SelectedCollection.CollectionType, SelectedCollection.Collection, 
                    RecipeGroupType.Course, string.Empty, false);
            CategoryRecipeGroups = 
                RecipeCollection.Instance.GetCategoryRecipeGroups(SelectedCollection.CollectionType, SelectedCollection.Collection,
                    RecipeGroupType.Category, string.Empty, false);
            FavouriteRecipeGroups = 
                RecipeCollection.Instance.GetCategoryRecipeGroups(SelectedCollection.CollectionType, SelectedCollection.Collection, 
                    RecipeGroupType.Category, Recipe_Favorites, true);
            // Recently viewed recipes are taken from the singleton as a whole and do not depend on
            // SelectedCollection.
            RecentlyViewedRecipes = RecipeCollection.Instance.RecentlyViewedRecipes.ToSelectableObjectList();
        }

        /// <summary>
        /// async void because it is an event handler; the work is sent to the UI thread because the
        /// event may not arrive there.
        /// </summary>
        private async void OnRecipeCollectionUpdated()
        {
            await ServiceLocator.UIDispatcher.InvokeOnUI(() =>
            {
                // The handler is removed before PopulateCollections calls SetSelection, so that
                // programmatic selection does not re-run the reload through
                // CboCollections_ItemSelected.
                cboCollections.ItemSelected -= CboCollections_ItemSelected;

                PopulateCollections();
                PopulateRecipeGroups();
                UpdateFragmentsFromRecipe();

                // Ensure the spinner isn't hooked up until after initial setup
                cboCollections.Post(() =>
                {
                    cboCollections.ItemSelected += CboCollections_ItemSelected;
                });
            });
        }

        private async void OnPinnedRecipesCollectionUpdated()
        {
            await ServiceLocator.UIDispatcher.InvokeOnUI(() =>
            {
                UpdatePinnedRecipes();
            });
        }

        private async void OnShoppingListItemsUpdated()
        {
            await ServiceLocator.UIDispatcher.InvokeOnUI(() =>
            {
                UpdateBottomNavigationShoppingListBadge();
            });
        }

        /// <summary>
        /// The strip, its header and its footer share one visibility: all shown when at least one
        /// recipe is pinned and all removed from layout when none are.
        /// </summary>
        public void UpdatePinnedRecipes()
        {
            var pinnedRecipes = PinnedRecipeCollection.Instance.PinnedRecipes;

            var visibility = pinnedRecipes.Count > 0 ? ViewStates.Visible : ViewStates.Gone;
            FindViewById<RecyclerView>(Resource.Id.RecyclerViewPinnedRecipesGrid).Visibility = visibility;
            FindViewById<View>(Resource.Id.ViewPinnedRecipesGridFooter).Visibility = visibility;
            FindViewById<View>(Resource.Id.ViewPinnedRecipesGridHeader).Visibility = visibility;

            var gridView = FindViewById<RecyclerView>(Resource.Id.RecyclerViewPinnedRecipesGrid);
            if (gridView.GetAdapter() == null)
            {
                // The click and long-click callbacks are bound once, when the adapter is created;
                // later refreshes only pass in the new list.
                gridView.SetAdapter(new Adapters.PinnedRecipesRecyclerListAdapter(this, pinnedRecipes,
                    PinnedRecipeSelected, PinnedRecipeLongClicked));
            }
            else
            {
                ((Adapters.PinnedRecipesRecyclerListAdapter)gridView.GetAdapter()).UpdateDataSet(pinnedRecipes);
            }
        }

        private void Instance_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only changes to SyncStatusMessage refresh the bar; other SyncManager property
            // changes are ignored.
            if (e.PropertyName == nameof(SyncManager.SyncStatusMessage))
            {
                UpdateSyncStatusProgressBarVisibility();
            }
        }

        private void UpdateSyncStatusProgressBarVisibility()
        {
            // The bar is shown whenever a sync status message exists and hidden when it is null or
            // empty.
            progressBar.Visibility = !string.IsNullOrEmpty(SyncManager.Instance.SyncStatusMessage) ? ViewStates.Visible : ViewStates.Gone;
        }

        #endregion

        #region Recipe actions

        private void CourseRecipeGroup_Click(object sender, AdapterView.ItemClickEventArgs e)
        {
            // The position indexes the list the grid's adapter was last given; both come from
            // CourseRecipeGroups.
            var recipe = CourseRecipeGroups[e.Position];

            CoursePage.NavigateToCourse(this, SelectedCollection.CollectionType, SelectedCollection.Collection, recipe.RecipeGroupType, false, recipe.Title);
        }

        private void CategoryRecipeGroup_Click(object sender, AdapterView.ItemClickEventArgs e)
        {
            var recipe = CategoryRecipeGroups[e.Position];

            CoursePage.NavigateToCategory(this, SelectedCollection.CollectionType, SelectedCollection.Collection, recipe.RecipeGroupType, 
                false, recipe.Title);
        }

        private void FavouriteRecipeGroup_Click(object sender, AdapterView.ItemClickEventArgs e)
        {
            var recipe = FavouriteRecipeGroups[e.Position];

            var title = recipe.Title;
            var subCategoryType = recipe.RecipeGroupType;

            // Navigation opens the favourites course as the top level, with the tapped group's
            // type and title as the sub level.
            RecipeListPage.NavigateToCourseAndCategory(this, SelectedCollection.CollectionType, SelectedCollection.Collection, true, RecipeGroupType.Course,
                Recipe_Favorites, subCategoryType, title);
        }

        private void RecentlyViewedRecipe_Click(object sender, AdapterView.ItemClickEventArgs e)
        {
            var recipeId = RecentlyViewedRecipes[e.Position].Value.Id;
            // Sends the tapped recipe's id along with the ids of every recently viewed recipe, in
            // the order the grid shows them.
            RecipeViewPage.ViewRecipe(this, recipeId, RecentlyViewedRecipes.Select(sr => sr.Value.Id).ToList());
        }

        #endregion

        #region Pinned recipe actions

        /// <summary>
        /// Forwards the adapter's index, ids and scales to the recipe viewer without changes.
        /// </summary>
        private void PinnedRecipeSelected(int recipeIndex, List<string> recipeIds, List<string> recipeScales)
        {
            RecipeViewPage.ViewRecipe(this, recipeIndex, recipeIds, recipeScales);
        }

        private void PinnedRecipeLongClicked(PinnedRecipe pinnedRecipe, View view)
        {
            var recipeRepo = new RecipeRepository();
            // A fresh copy is loaded by id, so the menu appears only if the stored recipe still
            // exists and is still pinned, regardless of the stale state held by the adapter item.
            var recipe = recipeRepo.GetById(pinnedRecipe.Recipe.Id);

            if (recipe != null && recipe.IsPinned)
            {
                var menu = new Android.Support.V7.Widget.PopupMenu(this, view);
                menu.Menu.Add(0, MENU_ITEM_UNPIN, 0, RecipeView_Unpin);
                // The lambda captures the freshly loaded recipe, so unpinning acts on that copy
                // and not on the adapter's PinnedRecipe.
                menu.MenuItemClick += ((object s, Android.Support.V7.Widget.PopupMenu.MenuItemClickEventArgs args) =>
                {
                    if (args.Item.ItemId == MENU_ITEM_UNPIN)
                    {
                        UnpinRecipe(recipe);
                    }
                });
                menu.Show();
            }
        }

        private void UnpinRecipe(Recipe recipe)
        {
            // Only the flag on the loaded recipe is cleared here; nothing in this method refreshes
            // the pinned strip.
            recipe.IsPinned = false;
        }

        #endregion
    }
}
