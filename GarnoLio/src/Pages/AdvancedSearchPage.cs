/*
 * An Android activity that lets the user build an advanced recipe search from text fields,
 * multi-select and single-select spinners, a rating bar, a favourites switch and a nutrition
 * dialog. OnCreate first restores any saved query from the bundle, then fills each control from
 * AdvancedSearchQuery. After that the controls hold the live state, and
 * AdvancedSearchQueryFromFields rebuilds a fresh query from them whenever a search runs or state
 * is saved. The nutrition filter is the exception: it lives only in
 * AdvancedSearchQuery.NutritionQuery and is replaced when the nutrition dialog reports back.
 * Search, whether from the button or the keyboard, passes the rebuilt query to RecipeListPage only
 * when it reports HasQuery.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Views.Animations;
using Android.Views;
using Android.Support.Design.Widget;
using GarnoLio.Pages.Adapters;
using System.ComponentModel;
using GarnoLio.Core.DataModel;
using GarnoLio.Core.Common;
using Android.Views.InputMethods;
using Android.Content;
using GarnoLio.Pages.Views;
using Android.Net;
using Android.Text.Style;
using Android.Text;

namespace GarnoLio.Pages
{
    [Activity]
    public class AdvancedSearchPage : BasePage, IMultiSpinnerListener, INutritionQueryDialogListener
    {
        /// <summary>
        /// Starts as a default query so the controls have values to show on a first launch, when
        /// there is no saved bundle.
        /// </summary>
        AdvancedSearchQuery advancedSearchQuery = new AdvancedSearchQuery();
        public AdvancedSearchQuery AdvancedSearchQuery
        {
            get { return advancedSearchQuery; }
            set { SetProperty(ref advancedSearchQuery, value); }
        }

        /// <summary>
        /// Builds a new query from the controls on every read, so it can only be used after
        /// OnCreate has looked them up. Spinner positions index straight into SelectableTimes and
        /// SelectableDaysInMealPlanner, which works because CreateTimeCombo and CreateDaysCombo
        /// fill the adapters from those same lists in the same order. For example, position 2 of
        /// cboPrepTime maps to SelectableTimes[2].Minutes. The search modes and the nutrition query
        /// have no control of their own here, so they are copied from the stored query.
        /// </summary>
        public AdvancedSearchQuery AdvancedSearchQueryFromFields => new AdvancedSearchQuery(
            txtAllWords.Text,
            txtExactWords.Text,
            txtAnyWords.Text,
            txtNoneWords.Text,
            AdvancedSearchQuery.CourseSearchMode, cboCourses.SelectedItems,
            AdvancedSearchQuery.CategorySearchMode, cboCategories.SelectedItems,
            AdvancedSearchQuery.CollectionSearchMode, cboCollections.SelectedItems,
            AdvancedSearchQuery.SelectableTimes[cboPrepTime.SelectedItemPosition].Minutes,
            AdvancedSearchQuery.SelectableTimes[cboCookTime.SelectedItemPosition].Minutes,
            AdvancedSearchQuery.SelectableTimes[cboTotalTime.SelectedItemPosition].Minutes,
            (int)rating.Rating,
            swtIsFavourite.Checked,
            AdvancedSearchQuery.NutritionQuery,
            AdvancedSearchQuery.SelectableDaysInMealPlanner[cboExcludeMealsDays.SelectedItemPosition].Days,
            AdvancedSearchQuery.SelectableDaysInMealPlanner[cboIncludeMealsDays.SelectedItemPosition].Days);

        private EditText txtAllWords;
        private EditText txtExactWords;
        private EditText txtAnyWords;
        private EditText txtNoneWords;
        private MultiSelectSpinner cboCourses;
        private MultiSelectSpinner cboCategories;
        private MultiSelectSpinner cboCollections;
        private Spinner cboPrepTime;
        private Spinner cboCookTime;
        private Spinner cboTotalTime;
        private RatingBar rating;
        private Switch swtIsFavourite;
        private EditText txtNutrition;
        private Spinner cboExcludeMealsDays;
        private Spinner cboIncludeMealsDays;
        private Button btnSearch;

        /// <summary>
        /// LoadState must run before the controls are filled, because every control reads its
        /// starting value from AdvancedSearchQuery.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.AdvancedSearchPage);
            SetSupportActionBar(FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar));
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.Title = Localization.Core.AppResources.RecipeList_Find_recipes_that_have;

            LoadState(bundle);

            FindViewById<TextView>(Resource.Id.lblAllWords).Text = Localization.Core.AppResources.RecipeList_All_of_these_words;
            FindViewById<TextView>(Resource.Id.lblExactWords).Text = Localization.Core.AppResources.RecipeList_This_exact_phrase;
            FindViewById<TextView>(Resource.Id.lblAnyWords).Text = Localization.Core.AppResources.RecipeList_Any_of_these_words;
            FindViewById<TextView>(Resource.Id.lblNoneWords).Text = Localization.Core.AppResources.RecipeList_None_of_these_words;
            FindViewById<TextView>(Resource.Id.lblCourses).Text = Localization.Core.AppResources.RecipeList_In_any_of_these_courses;
            FindViewById<TextView>(Resource.Id.lblCategories).Text = Localization.Core.AppResources.RecipeList_In_any_of_these_categories;
            FindViewById<TextView>(Resource.Id.lblCollections).Text = Localization.Core.AppResources.RecipeList_In_any_of_these_collections;
            FindViewById<TextView>(Resource.Id.lblPrepTime).Text = Localization.Core.AppResources.Recipe_Prep_time;
            FindViewById<TextView>(Resource.Id.lblCookTime).Text = Localization.Core.AppResources.Recipe_Cook_time;
            FindViewById<TextView>(Resource.Id.lblTotalTime).Text = Localization.Core.AppResources.Recipe_Total_time;
            FindViewById<TextView>(Resource.Id.lblRating).Text = Localization.Core.AppResources.Recipe_Rating;
            FindViewById<TextView>(Resource.Id.lblIsFavourite).Text = Localization.Core.AppResources.RecipeList_Favorites_only;
            FindViewById<TextView>(Resource.Id.lblNutrition).Text = Localization.Core.AppResources.Recipe_Nutrition;
            FindViewById<TextView>(Resource.Id.lblExcludeMeals).Text = Localization.Core.AppResources.MealPlanner_Exclude_recipes_appearing_in_meal_planner_within_previous;
            FindViewById<TextView>(Resource.Id.lblIncludeMeals).Text = Localization.Core.AppResources.MealPlanner_Include_recipes_appearing_in_meal_planner_within_previous;
            ((TextView)FindViewById<Button>(Resource.Id.btnSearch)).Text = Localization.Core.AppResources.App_Search;

            txtAllWords = FindViewById<EditText>(Resource.Id.txtAllWords);
            txtAllWords.Text = AdvancedSearchQuery.AllWords;

            txtExactWords = FindViewById<EditText>(Resource.Id.txtExactWords);
            txtExactWords.Text = AdvancedSearchQuery.ExactWords;

            txtAnyWords = FindViewById<EditText>(Resource.Id.txtAnyWords);
            txtAnyWords.Text = AdvancedSearchQuery.AnyWords;

            txtNoneWords = FindViewById<EditText>(Resource.Id.txtNoneWords);
            txtNoneWords.Text = AdvancedSearchQuery.NoneWords;

            cboCourses = FindViewById<MultiSelectSpinner>(Resource.Id.cboCourses);
            // The page is passed as the listener, but OnItemsSelected does nothing, so the chosen
            // items are read later through SelectedItems.
            cboCourses.SetItems(CourseCollection.Instance.Names, this.AdvancedSearchQuery.Courses, this);

            cboCategories = FindViewById<MultiSelectSpinner>(Resource.Id.cboCategories);
            cboCategories.SetItems(CategoryCollection.Instance.Names, this.AdvancedSearchQuery.Categories, this);

            cboCollections = FindViewById<MultiSelectSpinner>(Resource.Id.cboCollections);
            cboCollections.SetItems(CollectionCollection.Instance.Names, this.AdvancedSearchQuery.Collections, this);

            cboPrepTime = FindViewById<Spinner>(Resource.Id.cboPrepTime);
            CreateTimeCombo(cboPrepTime, AdvancedSearchQuery.PrepTime);

            cboCookTime = FindViewById<Spinner>(Resource.Id.cboCookTime);
            CreateTimeCombo(cboCookTime, AdvancedSearchQuery.CookTime);

            cboTotalTime = FindViewById<Spinner>(Resource.Id.cboTotalTime);
            CreateTimeCombo(cboTotalTime, this.AdvancedSearchQuery.TotalTime);

            rating = FindViewById<RatingBar>(Resource.Id.rating);
            rating.Rating = this.AdvancedSearchQuery.Rating;

            swtIsFavourite = FindViewById<Switch>(Resource.Id.swtIsFavourite);

            txtNutrition = FindViewById<EditText>(Resource.Id.txtNutrition);
            // The field only displays the nutrition query's description; tapping it opens the
            // dialog instead.
            txtNutrition.Text = AdvancedSearchQuery.NutritionQuery.Description;

            cboExcludeMealsDays = FindViewById<Spinner>(Resource.Id.cboExcludeMealsDays);
            CreateDaysCombo(cboExcludeMealsDays, this.AdvancedSearchQuery.ExcludeRecipesInMealPlannerDays);

            cboIncludeMealsDays = FindViewById<Spinner>(Resource.Id.cboIncludeMealsDays);
            CreateDaysCombo(cboIncludeMealsDays, this.AdvancedSearchQuery.IncludeRecipesInMealPlannerDays);

            // Add event handlers
            ((TextView)txtAllWords).EditorAction += EditText_EditorAction;
            ((TextView)txtExactWords).EditorAction += EditText_EditorAction;
            ((TextView)txtAnyWords).EditorAction += EditText_EditorAction;
            ((TextView)txtNoneWords).EditorAction += EditText_EditorAction;
            txtNutrition.Click += TxtNutrition_Click;

            btnSearch = FindViewById<Button>(Resource.Id.btnSearch);
            btnSearch.Click += Search_Click;
        }

        /// <summary>
        /// The bundle is null on a first launch, which keeps the default query. On recreation, the
        /// bytes saved under the nameof(AdvancedSearchQuery) key in OnSaveInstanceState are
        /// deserialized and replace the whole query.
        /// </summary>
        void LoadState(Bundle bundle)
        {
            if (bundle != null)
            {
                AdvancedSearchQuery = ObjectSerializer.Deserialize<AdvancedSearchQuery>(bundle.GetByteArray(nameof(AdvancedSearchQuery)));
            }
        }

        /// <summary>
        /// Shows every SelectableTimes description. The initial selection is found by taking the
        /// entry whose Minutes equals currentTime and looking up the position of its description.
        /// For this to work, currentTime must equal the Minutes of one of the entries. If two
        /// entries shared a description, GetPosition would return the first one.
        /// </summary>
        void CreateTimeCombo(Spinner spinner, int currentTime)
        {
            var adapter = new ArrayAdapter<string>(this, Resource.Layout.support_simple_spinner_dropdown_item,
                AdvancedSearchQuery.SelectableTimes.Select(l => l.Description).ToList());
            // The closed spinner uses the support layout, while the open list uses the platform
            // dropdown layout.
            adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            spinner.Adapter = adapter;
            spinner.SetSelection(adapter.GetPosition(AdvancedSearchQuery.SelectableTimes.FirstOrDefault(t => t.Minutes == currentTime).Description));
        }


        /// <summary>
        /// Works the same way as CreateTimeCombo, but matches on the Days of
        /// SelectableDaysInMealPlanner entries.
        /// </summary>
        void CreateDaysCombo(Spinner spinner, int days)
        {
            var adapter = new ArrayAdapter<string>(this, Resource.Layout.support_simple_spinner_dropdown_item,
                AdvancedSearchQuery.SelectableDaysInMealPlanner.Select(l => l.Description).ToList());
            adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            spinner.Adapter = adapter;
            spinner.SetSelection(adapter.GetPosition(AdvancedSearchQuery.SelectableDaysInMealPlanner.FirstOrDefault(t => t.Days == days).Description));
        }

        /// <summary>
        /// Saves the query rebuilt from the controls rather than the stored field, so edits that
        /// were never searched survive recreation. LoadState reads them back under the same key.
        /// </summary>
        protected override void OnSaveInstanceState(Bundle outState)
        {
            outState.PutByteArray(nameof(AdvancedSearchQuery), ObjectSerializer.Serialize(this.AdvancedSearchQueryFromFields));
            base.OnSaveInstanceState(outState);
        }

        void TxtNutrition_Click(object sender, System.EventArgs e)
        {
            // The current nutrition query is passed in so the dialog opens with it. The result
            // comes back through NutritionQueryDialogDismissed, since the page implements the
            // listener.
            NutritionQueryDialog.Show(this, AdvancedSearchQuery.NutritionQuery);
        }

        /// <summary>
        /// This is the only path by which a changed nutrition filter reaches
        /// AdvancedSearchQueryFromFields, because that property copies NutritionQuery from the
        /// stored query.
        /// </summary>
        public void NutritionQueryDialogDismissed(string tag, NutritionQuery nutritionQuery)
        {
            AdvancedSearchQuery.NutritionQuery = nutritionQuery;
            txtNutrition.Text = AdvancedSearchQuery.NutritionQuery.Description;
            ClearFocusToHideKeyboard();
        }

        #region EventHandlers

        /// <summary>
        /// Left empty because multi-select choices are read on demand when the query is built.
        /// </summary>
        public void OnItemsSelected(List<string> selectedItems)
        {
        }

        void EditText_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            // Marked unhandled by default so other keys keep their normal behaviour.
            e.Handled = false;
            // Fires on the Done action, or on Enter from a hardware keyboard (reported as
            // ImeNull). Checking for key-down stops a single key press from searching twice, once
            // on down and once on up.
            if (e.ActionId == ImeAction.Done || (e.ActionId == ImeAction.ImeNull && e.Event.Action == KeyEventActions.Down))
            {
                // Null sender and arguments are fine because Search_Click uses neither.
                this.Search_Click(null, null);
                e.Handled = true;
            }
        }

        void Search_Click(object sender, System.EventArgs e)
        {
            // Focus leaves the text fields before their values are read, so the keyboard hides
            // even when the search is skipped.
            ClearFocusToHideKeyboard();
            var advancedSearchQuery = AdvancedSearchQueryFromFields;
            // An empty query does nothing, so the user stays on this page.
            if (advancedSearchQuery.HasQuery == true)
            {
                RecipeListPage.AdvancedSearch(this, advancedSearchQuery);
            }
        }

        /// <summary>
        /// Called before searching and after the nutrition dialog closes, so the keyboard does not
        /// stay open over the form.
        /// </summary>
        void ClearFocusToHideKeyboard()
        {
            // clear focus to hide keyboard
            FindViewById<LinearLayout>(Resource.Id.llLayout).RequestFocus();
        }

        #endregion
    }
}
