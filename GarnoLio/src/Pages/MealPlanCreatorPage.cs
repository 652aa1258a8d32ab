/*
 * Builds a draft meal plan through MealPlannerCreatorPageModel. OnCreate fills the query controls,
 * mostly from AppSettings. Create_Click turns them into a MealPlanCreatorSearchQuery, resets the
 * model's recipe index and random seed, asks the model to create the plan, and binds its
 * MealDayGroups to a new list adapter. Changing one meal, changing all meals and adding the plan
 * to the planner all go through the model, and the list is redrawn after each change. The
 * change-all and add buttons stay hidden while the model has no day groups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using GarnoLio.Common;
using GarnoLio.Core.DataModel;
using GarnoLio.Pages.Adapters;
using Localization.Core;

namespace GarnoLio.Pages
{
    /// <summary>
    /// Creates a meal plan from a search: one meal of the chosen type on each day, picked from the
    /// recipes holding any of the words; meals can be changed before the plan is added to the
    /// meal planner.
    /// </summary>
    [Activity]
    public class MealPlanCreatorPage : BasePage
    {
        private List<MealType> mealTypes;
        private Spinner cboMealType;
        private EditText txtNumberOfDays;
        private TextView txtStartDate;
        private CheckBox cbxExcludeWeekends;
        private EditText txtAnyWords;
        private ListView lvwMeals;
        private Button btnChangeAll;
        private Button btnAddToMealPlanner;
        private MealPlanCreatorListAdapter mealPlanCreatorListAdapter;
        /// <summary>
        /// The start date begins at today; it is not read from AppSettings.
        /// </summary>
        private DateTime startDate = DateTime.Today;

        public MealPlannerCreatorPageModel PageModel { get; } = new MealPlannerCreatorPageModel();

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.meal_plan_creator_page);

            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.Title = AppResources.MealPlanner_Create_meal_plan;

            // Uses the same filter and order as the meal edit page; spinner positions index this
            // list.
            mealTypes = new MealTypeRepository().GetAll(mt => mt.IsDeleted == false && mt.IsHidden == false).OrderBy(mt => mt.MealTime).ToList();

            // The last query's settings are offered again.
            FindViewById<TextView>(Resource.Id.lblMealType).Text = AppResources.Meal_Meal;
            cboMealType = FindViewById<Spinner>(Resource.Id.cboMealType);
            cboMealType.Adapter = new ArrayAdapter<string>(this, Resource.Layout.support_simple_spinner_dropdown_item, mealTypes.Select(mt => mt.Name).ToList());
            // If the saved meal type name is no longer in the list, FindIndex gives -1 and
            // Math.Max selects the first type.
            cboMealType.SetSelection(Math.Max(mealTypes.FindIndex(mt => mt.Name == AppSettings.MealPlanCreatorMealTypeName), 0));

            FindViewById<TextView>(Resource.Id.lblNumberOfDays).Text = AppResources.MealPlanner_Number_of_days;
            txtNumberOfDays = FindViewById<EditText>(Resource.Id.txtNumberOfDays);
            txtNumberOfDays.Text = AppSettings.MealPlanCreatorNumberOfDays.ToString();

            FindViewById<TextView>(Resource.Id.lblStartDate).Text = AppResources.MealPlanner_Start_date;
            txtStartDate = FindViewById<TextView>(Resource.Id.txtStartDate);
            txtStartDate.Text = startDate.ToString("D");
            txtStartDate.Click += StartDate_Click;

            cbxExcludeWeekends = FindViewById<CheckBox>(Resource.Id.cbxExcludeWeekends);
            cbxExcludeWeekends.Text = AppResources.MealPlanner_Exclude_weekends;
            cbxExcludeWeekends.Checked = AppSettings.MealPlanCreatorExcludeWeekends;

            FindViewById<TextView>(Resource.Id.lblAnyWords).Text = AppResources.RecipeList_Any_of_these_words;
            txtAnyWords = FindViewById<EditText>(Resource.Id.txtAnyWords);

            var btnCreate = FindViewById<Button>(Resource.Id.btnCreate);
            btnCreate.Text = AppResources.App_Create;
            btnCreate.Click += Create_Click;

            lvwMeals = FindViewById<ListView>(Resource.Id.lvwMeals);

            btnChangeAll = FindViewById<Button>(Resource.Id.btnChangeAll);
            btnChangeAll.Text = AppResources.MealPlanner_Change_all_meals;
            btnChangeAll.Click += ChangeAll_Click;

            btnAddToMealPlanner = FindViewById<Button>(Resource.Id.btnAddToMealPlanner);
            btnAddToMealPlanner.Text = AppResources.RecipeView_Add_to_meal_planner;
            btnAddToMealPlanner.Click += AddToMealPlanner_Click;

            // No plan has been created yet, so this hides the plan buttons unless the model
            // already has day groups.
            UpdatePlanButtons();
        }

        protected override async void OnResume()
        {
            base.OnResume();

            // Runs each time the page resumes; the model decides whether the message is shown.
            await MealPlannerCreatorPageModel.ShowMealPlanCreatorQueryFirstRunMessageIfRequired(this);
        }

        private void StartDate_Click(object sender, EventArgs e)
        {
            // The start date can be set from one year before today to five years after.
            Views.DatePicker.Show(this, startDate, DateTime.Today.AddYears(-1), DateTime.Today.AddYears(5), (year, month, day) =>
            {
                startDate = new DateTime(year, month, day);
                txtStartDate.Text = startDate.ToString("D");
            });
        }

        private async void Create_Click(object sender, EventArgs e)
        {
            // Without any visible meal type there is nothing to query, so no plan is made.
            if (mealTypes.Count == 0)
            {
                return;
            }

            // TryParse leaves 0 when the text is not a number, and Math.Max below raises anything
            // under 1 to 1. Both "abc" and "-3" give one day.
            int.TryParse(txtNumberOfDays.Text, out int numberOfDays);
            // The words are split on spaces and commas and empty entries are dropped. "chicken,
            // rice" gives two words; an empty box gives an empty list.
            PageModel.MealPlanCreatorSearchQuery = new MealPlanCreatorSearchQuery
            {
                MealType = mealTypes[Math.Max(cboMealType.SelectedItemPosition, 0)],
                NumberOfDays = Math.Max(numberOfDays, 1),
                StartDate = startDate,
                ExcludeWeekends = cbxExcludeWeekends.Checked,
                AnyWordsList = (txtAnyWords.Text ?? string.Empty).Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries).ToList()
            };
            // A new plan draws a new order of recipes.
            PageModel.RecipeIndex = 0;
            PageModel.RandomSeed = 0;
            // CreateMealPlan fills MealDayGroups, which the adapter created next takes.
            PageModel.CreateMealPlan();

            // A new adapter is made for each plan. The last two handlers are empty, so those list
            // events do nothing on this page.
            mealPlanCreatorListAdapter = new MealPlanCreatorListAdapter(this, PageModel.MealDayGroups, ChangeMeal, MealClicked, (view, meal) => { }, (view, args, date) => { });
            lvwMeals.Adapter = mealPlanCreatorListAdapter;
            // The plan buttons appear now if the created plan has any days.
            UpdatePlanButtons();

            await PageModel.ShowMealPlanCreatorListFirstRunMessageIfRequired(this);
        }

        private void UpdatePlanButtons()
        {
            bool hasPlan = PageModel.MealDayGroups != null && PageModel.MealDayGroups.Count > 0;
            btnChangeAll.Visibility = hasPlan ? ViewStates.Visible : ViewStates.Gone;
            btnAddToMealPlanner.Visibility = hasPlan ? ViewStates.Visible : ViewStates.Gone;
        }

        /// <summary>
        /// The meal of one day gets the next recipe.
        /// </summary>
        private void ChangeMeal(SelectableObject<Meal> meal)
        {
            // The wrapper keeps its place in the day group but gets a newly created meal for the
            // same date, so the adapter must be told to redraw.
            meal.Value = PageModel.CreateNextMeal(meal.Value.MealDate);
            mealPlanCreatorListAdapter.NotifyDataSetChanged();
        }

        private void MealClicked(SelectableObject<Meal> meal)
        {
            // Tapping a meal opens its recipe when the title matches one exactly; otherwise
            // nothing happens.
            var recipe = MealEditPage.FindRecipe(meal.Value.Title);
            if (recipe != null)
            {
                RecipeViewPage.ViewRecipe(this, recipe.Id);
            }
        }

        private void ChangeAll_Click(object sender, EventArgs e)
        {
            PageModel.ChangeAllMeals();
            mealPlanCreatorListAdapter.NotifyDataSetChanged();
        }

        private async void AddToMealPlanner_Click(object sender, EventArgs e)
        {
            // Messages from the model are shown as toasts, and the page closes after the meals
            // have been added.
            await PageModel.AddToMealPlanner(message => this.ShowToast(message));
            Finish();
        }
    }
}
