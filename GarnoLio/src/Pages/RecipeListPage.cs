/*
 * Shows a list of recipes chosen by a RecipeListPageNavigationParameters read from the "Params"
 * extra: a typed search, an advanced search query, or one course-and-category group. LoadRecipes
 * rebuilds the list from RecipeCollection on every OnResume and after each search or bulk edit. It
 * wraps each recipe in a SelectableObject and carries the ticks over by Id. In selection mode taps
 * tick recipes, and RecipeListEditDialogDismissed adds or removes a course, category or collection
 * on each ticked recipe, saving each one it changes. While the search box is empty, the recent
 * searches from RecentSearchCollection are listed, pinned and unpinned.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using GarnoLio.Common;
using GarnoLio.Core.DataModel;
using GarnoLio.Pages.Adapters;
using GarnoLio.Pages.Views;
using Localization.Core;

namespace GarnoLio.Pages
{
    /// <summary>
    /// What the recipe list shows: a text search the user types, an advanced search, or the recipes
    /// of one course and category.
    /// </summary>
    public enum RecipeListPageMode
    {
        Search,
        AdvancedSearch,
        CourseAndCategory
    }

    /// <summary>
    /// The serialized "Params" of the recipe list page.
    /// </summary>
    public class RecipeListPageNavigationParameters
    {
        /// <summary>
        /// Decides which fields LoadRecipes reads: AdvancedSearchQuery for AdvancedSearch, the
        /// collection, course and category fields for CourseAndCategory, and none of them for
        /// Search.
        /// </summary>
        public RecipeListPageMode Mode { get; set; }

        public AdvancedSearchQuery AdvancedSearchQuery { get; set; }

        /// <summary>
        /// CollectionType, Collection, CourseGroupType, Course and IsFavourite go to
        /// GetCategoryRecipeGroups as they are.
        /// </summary>
        public CollectionType CollectionType { get; set; }

        public string Collection { get; set; }

        public bool IsFavourite { get; set; }

        public RecipeGroupType CourseGroupType { get; set; }

        public string Course { get; set; }

        /// <summary>
        /// CategoryGroupType and Category pick one group, by type and title, among those returned.
        /// </summary>
        public RecipeGroupType CategoryGroupType { get; set; }

        public string Category { get; set; }
    }

    /// <summary>
    /// A list of recipes: the result of a search, with the recent searches to run again, or the
    /// recipes of a course and category. Tapping a recipe views it, paging through the list; in
    /// selection mode a tap selects it, and the menu adds a course, category or collection to the
    /// selected recipes or removes one from them.
    /// </summary>
    [Activity(Label = "RecipeListPage")]
    public class RecipeListPage : BasePage, IRecipeListEditDialogListener
    {
        private RecipeListPageNavigationParameters parameters;
        /// <summary>
        /// The recipes shown, in order. A tap's position indexes this list and the id list handed
        /// to the view page.
        /// </summary>
        private List<Recipe> recipes = new List<Recipe>();
        /// <summary>
        /// Runs in step with recipes and carries each row's tick; it is replaced on every load.
        /// </summary>
        private List<SelectableObject<Recipe>> selectableRecipes = new List<SelectableObject<Recipe>>();
        /// <summary>
        /// Toggled by the Select menu item; while it is on, taps tick recipes rather than open
        /// them.
        /// </summary>
        private bool isSelectionActive;
        private EditText txtSearch;
        private ListView lsvRecipes;
        private ListView lsvRecentSearches;
        private TextView txtNoRecipes;

        /// <summary>
        /// Opens the list with an empty search box and the recent searches.
        /// </summary>
        public static void Search(Activity activity)
        {
            Open(activity, new RecipeListPageNavigationParameters { Mode = RecipeListPageMode.Search });
        }

        public static void AdvancedSearch(Activity activity, AdvancedSearchQuery advancedSearchQuery)
        {
            Open(activity, new RecipeListPageNavigationParameters { Mode = RecipeListPageMode.AdvancedSearch, AdvancedSearchQuery = advancedSearchQuery });
        }

        /// <summary>
        /// The recipes in the group of the given course within the given category (or of the category
        /// within the course), of the collection given.
        /// </summary>
        public static void NavigateToCourseAndCategory(Activity activity, CollectionType collectionType, string collection, bool isFavourite,
            RecipeGroupType courseGroupType, string course, RecipeGroupType categoryGroupType, string category)
        {
            Open(activity, new RecipeListPageNavigationParameters
            {
                Mode = RecipeListPageMode.CourseAndCategory,
                CollectionType = collectionType,
                Collection = collection,
                IsFavourite = isFavourite,
                CourseGroupType = courseGroupType,
                Course = course,
                CategoryGroupType = categoryGroupType,
                Category = category
            });
        }

        private static void Open(Activity activity, RecipeListPageNavigationParameters parameters)
        {
            // The parameters travel serialized in the "Params" extra and are read back in
            // OnCreate.
            NavigationHelper.Navigate(activity, typeof(RecipeListPage), ParameterSerializer.Serialize(parameters));
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.RecipeListPage);
            SetSupportActionBar(FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar));
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SetupBottomNavigationView();

            // Missing parameters give Search mode, the enum's first value, with no query or group.
            parameters = ParameterSerializer.Deserialize<RecipeListPageNavigationParameters>(Intent.GetStringExtra("Params"))
                ?? new RecipeListPageNavigationParameters();

            txtSearch = FindViewById<EditText>(Resource.Id.txtSearch);
            txtSearch.Hint = AppResources.Recipe_Search_recipes;
            // The keyboard action and the button both run the search on the box's current text.
            txtSearch.EditorAction += (s, e) => RunSearch(txtSearch.Text);
            FindViewById<ImageButton>(Resource.Id.btnSearch).Click += (s, e) => RunSearch(txtSearch.Text);
            // The search box shows only in Search mode.
            FindViewById<View>(Resource.Id.lnrSearch).Visibility = parameters.Mode == RecipeListPageMode.Search ? ViewStates.Visible : ViewStates.Gone;

            lsvRecentSearches = FindViewById<ListView>(Resource.Id.lsvRecentSearches);
            lsvRecentSearches.Adapter = new RecentSearchesListAdapter(this, PinRecentSearch, UnpinRecentSearch);
            lsvRecentSearches.ItemClick += (s, e) =>
            {
                // The row position indexes RecentSearches, and the search is run again from its
                // description.
                txtSearch.Text = RecentSearchCollection.Instance.RecentSearches[e.Position].Description;
                RunSearch(txtSearch.Text);
            };

            txtNoRecipes = FindViewById<TextView>(Resource.Id.txtNoRecipes);
            txtNoRecipes.Text = AppResources.RecipeList_No_recipes_found;
            lsvRecipes = FindViewById<ListView>(Resource.Id.lsvRecipes);
            lsvRecipes.ItemClick += Recipe_Click;

            switch (parameters.Mode)
            {
                case RecipeListPageMode.AdvancedSearch:
                    SupportActionBar.Title = AppResources.App_Search;
                    break;
                case RecipeListPageMode.CourseAndCategory:
                    // Course and category are shown together, for example "Dessert - Cakes".
                    SupportActionBar.Title = parameters.Course + " - " + parameters.Category;
                    break;
                default:
                    SupportActionBar.Title = AppResources.App_Search;
                    break;
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            PopulateBottomNavigationViewMenuItems();

            // Recipes may have been edited or deleted on the pages opened from here.
            LoadRecipes();
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.recipe_list_page, menu);
            // The advanced search item reuses the Search text with an ellipsis added.
            menu.FindItem(Resource.Id.menuItem_advanced_search).SetTitle(AppResources.App_Search + "...");
            menu.FindItem(Resource.Id.menuItem_add).SetTitle(AppResources.App_New_recipe);
            menu.FindItem(Resource.Id.menuItem_select).SetTitle(AppResources.RecipeList_Select_recipes);
            menu.FindItem(Resource.Id.menuItem_add_course).SetTitle(AppResources.RecipeList_Add_course);
            menu.FindItem(Resource.Id.menuItem_remove_course).SetTitle(AppResources.RecipeList_Remove_course);
            menu.FindItem(Resource.Id.menuItem_add_category).SetTitle(AppResources.RecipeList_Add_category);
            menu.FindItem(Resource.Id.menuItem_remove_category).SetTitle(AppResources.RecipeList_Remove_category);
            menu.FindItem(Resource.Id.menuItem_add_collection).SetTitle(AppResources.RecipeList_Add_collection);
            menu.FindItem(Resource.Id.menuItem_remove_collection).SetTitle(AppResources.RecipeList_Remove_collection);
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.menuItem_advanced_search:
                    NavigationHelper.Navigate(this, typeof(AdvancedSearchPage));
                    return true;
                case Resource.Id.menuItem_add:
                    // Not awaited; NewRecipe opens the edit page only if the free version's limit
                    // allows it.
                    _ = RecipeEditPage.NewRecipe(this);
                    return true;
                case Resource.Id.menuItem_select:
                    // Turning selection on or off clears every tick first.
                    isSelectionActive = !isSelectionActive;
                    selectableRecipes.ForEach(r => r.IsChecked = false);
                    ((RecipeListAdapter)lsvRecipes.Adapter).SetSelectionActive(isSelectionActive);
                    ((RecipeListAdapter)lsvRecipes.Adapter).NotifyDataSetChanged();
                    return true;
                case Resource.Id.menuItem_add_course:
                    // Add dialogs get no recipes, while remove dialogs get the ticked recipes.
                    // Either one answers in RecipeListEditDialogDismissed, which works on the
                    // recipes ticked at that time.
                    RecipeListEditDialog.ShowAddCourse(this);
                    return true;
                case Resource.Id.menuItem_remove_course:
                    RecipeListEditDialog.ShowRemoveCourse(this, SelectedRecipes);
                    return true;
                case Resource.Id.menuItem_add_category:
                    RecipeListEditDialog.ShowAddCategory(this);
                    return true;
                case Resource.Id.menuItem_remove_category:
                    RecipeListEditDialog.ShowRemoveCategory(this, SelectedRecipes);
                    return true;
                case Resource.Id.menuItem_add_collection:
                    RecipeListEditDialog.ShowAddCollection(this);
                    return true;
                case Resource.Id.menuItem_remove_collection:
                    RecipeListEditDialog.ShowRemoveCollection(this, SelectedRecipes);
                    return true;
                default:
                    return base.OnOptionsItemSelected(item);
            }
        }

        /// <summary>
        /// Searches for the words typed and keeps the search among the recent ones; an empty box
        /// shows the recent searches again.
        /// </summary>
        private void RunSearch(string text)
        {
            // Blank text is not stored as a recent search, but the list still reloads, which shows
            // the recent searches again.
            if (!string.IsNullOrWhiteSpace(text))
            {
                RecentSearchCollection.Instance.Add(text);
            }

            LoadRecipes();
        }

        private void LoadRecipes()
        {
            switch (parameters.Mode)
            {
                case RecipeListPageMode.AdvancedSearch:
                    recipes = RecipeCollection.Instance.SearchRecipes(parameters.AdvancedSearchQuery);
                    break;
                case RecipeListPageMode.CourseAndCategory:
                    // Gets the category groups for the course in the collection and takes the one
                    // matching both group type and title; no match gives an empty list.
                    recipes = RecipeCollection.Instance
                        .GetCategoryRecipeGroups(parameters.CollectionType, parameters.Collection, parameters.CourseGroupType, parameters.Course, parameters.IsFavourite)
                        .FirstOrDefault(g => g.RecipeGroupType == parameters.CategoryGroupType && g.Title == parameters.Category)?.Recipes
                        ?? new List<Recipe>();
                    break;
                default:
                    // A blank box lists nothing rather than every recipe.
                    recipes = string.IsNullOrWhiteSpace(txtSearch.Text)
                        ? new List<Recipe>()
                        : RecipeCollection.Instance.SearchRecipesForAllWordsOrderedByTitleMatch(txtSearch.Text);
                    break;
            }

            // Recent searches replace the list only in Search mode with a blank box. Otherwise, an
            // empty result shows the no-recipes note, for example after a search with no match.
            bool showRecentSearches = parameters.Mode == RecipeListPageMode.Search && string.IsNullOrWhiteSpace(txtSearch.Text);
            lsvRecentSearches.Visibility = showRecentSearches ? ViewStates.Visible : ViewStates.Gone;
            ((RecentSearchesListAdapter)lsvRecentSearches.Adapter).UpdateDataSet();
            txtNoRecipes.Visibility = !showRecentSearches && recipes.Count == 0 ? ViewStates.Visible : ViewStates.Gone;

            // The recipes ticked stay ticked, so a second bulk edit works on them too.
            var tickedIds = SelectedRecipes.Select(r => r.Id).ToList();
            // Ticks are matched by Id, because the wrapper objects are new on each load.
            selectableRecipes = recipes.ToSelectableObjectList();
            selectableRecipes.ForEach(r => r.IsChecked = tickedIds.Contains(r.Value.Id));
            // The adapter is created on the first load and given new data on later ones.
            if (lsvRecipes.Adapter == null)
            {
                lsvRecipes.Adapter = new RecipeListAdapter(this, selectableRecipes, AppSettings.RecipeListViewSize);
            }
            else
            {
                ((RecipeListAdapter)lsvRecipes.Adapter).UpdateDataSet(selectableRecipes);
            }
        }

        /// <summary>
        /// Worked out from the ticks each time it is read; it is an empty list when nothing is
        /// ticked.
        /// </summary>
        private List<Recipe> SelectedRecipes => selectableRecipes.Where(r => r.IsChecked).Select(r => r.Value).ToList();

        private void Recipe_Click(object sender, AdapterView.ItemClickEventArgs e)
        {
            if (isSelectionActive)
            {
                // The position indexes selectableRecipes, which holds the same rows in the same
                // order as the adapter.
                selectableRecipes[e.Position].IsChecked = !selectableRecipes[e.Position].IsChecked;
                ((RecipeListAdapter)lsvRecipes.Adapter).NotifyDataSetChanged();
            }
            else
            {
                // The view page gets every id in list order and the tapped position, so it can
                // page through the list.
                RecipeViewPage.ViewRecipe(this, e.Position, recipes.Select(r => r.Id).ToList(), null);
            }
        }

        /// <summary>
        /// Adds the course, category or collection chosen to each selected recipe, or removes it.
        /// </summary>
        public async void RecipeListEditDialogDismissed(RecipeListEditMode recipeListEditMode, string text)
        {
            // SelectedRecipes builds a new list here, so changing and saving recipes inside the
            // loop leaves the loop's list as it is.
            foreach (var recipe in SelectedRecipes)
            {
                // The mode picks which list to change: courses, categories, or collections for the
                // remaining modes.
                var list = recipeListEditMode == RecipeListEditMode.AddCourse || recipeListEditMode == RecipeListEditMode.RemoveCourse ? recipe.Courses
                    : recipeListEditMode == RecipeListEditMode.AddCategory || recipeListEditMode == RecipeListEditMode.RemoveCategory ? recipe.Categories
                    : recipe.Collections;
                bool isAdd = recipeListEditMode == RecipeListEditMode.AddCourse || recipeListEditMode == RecipeListEditMode.AddCategory || recipeListEditMode == RecipeListEditMode.AddCollection;
                // Skips recipes that need no change, so only changed recipes are saved. For
                // example, AddCourse "Soup" on a recipe with ["Soup"] gives isAdd true and
                // Contains true, and that recipe is skipped.
                if (isAdd == list.Contains(text))
                {
                    continue;
                }

                if (isAdd)
                {
                    list.Add(text);
                }
                else
                {
                    list.Remove(text);
                }

                // Each changed recipe is saved in turn, one awaited after another.
                await recipe.SaveChanges();
            }

            // Reloads so the list shows the edits; the ticks carry over by Id.
            LoadRecipes();
        }

        /// <summary>
        /// Pinning and unpinning change the stored collection and then redraw the recent searches
        /// from it.
        /// </summary>
        private void PinRecentSearch(RecentSearch recentSearch)
        {
            RecentSearchCollection.Instance.Pin(recentSearch);
            ((RecentSearchesListAdapter)lsvRecentSearches.Adapter).UpdateDataSet();
        }

        private void UnpinRecentSearch(RecentSearch recentSearch)
        {
            RecentSearchCollection.Instance.Unpin(recentSearch);
            ((RecentSearchesListAdapter)lsvRecentSearches.Adapter).UpdateDataSet();
        }
    }
}
