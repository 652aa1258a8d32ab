/*
 * Adds or edits a single meal through a working copy. AddMeal and EditMeal serialize either the
 * new meal's fields or the meal's id into the navigation extra. OnCreate reads them back, looks
 * the stored meal up in MealCollection by id, and fills Meal either from that meal or from the
 * given title, scale and date. The controls are loaded from this copy. Save_Click writes them back
 * onto the copy, saves it and closes the page, while Delete_Click deletes it. FindRecipe links a
 * meal title to a recipe by exact title and is also called by the meal planner and plan creator
 * pages.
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
using GarnoLio.Pages.Views;
using Localization.Core;

namespace GarnoLio.Pages
{
    /// <summary>
    /// The meal edit page's parameters, serialized into the "Params" extra: the meal to edit, or
    /// the fields of a new one.
    /// </summary>
    public class MealEditPageNavigationParameters
    {
        public string MealId;
        public string Title;
        public string Scale;
        public DateTime Date;
        public bool IsAddingFromRecipe;
    }

    /// <summary>
    /// Adds or edits one meal: its recipe or description, scale, date, meal type and notes.
    /// </summary>
    [Activity]
    public class MealEditPage : BasePage
    {
        private MealEditPageNavigationParameters parameters;
        private List<MealType> mealTypes;
        private AutoCompleteTextView txtTitle;
        private EditText txtScale;
        private TextView txtDate;
        private Spinner cboMealType;
        private EditText txtNotes;

        public Meal Meal { get; private set; }

        /// <summary>
        /// Opens the page for a new meal; from a recipe, saving shows that the recipe was added.
        /// </summary>
        public static void AddMeal(Activity activity, string title, string scale, DateTime date, bool isAddingFromRecipe)
        {
            // Only the day is kept: a date of 14:30 on some day is passed as midnight of that day.
            var parameters = new MealEditPageNavigationParameters { Title = title, Scale = scale, Date = date.Date, IsAddingFromRecipe = isAddingFromRecipe };
            NavigationHelper.Navigate(activity, typeof(MealEditPage), ParameterSerializer.Serialize(parameters));
        }

        public static void EditMeal(Activity activity, Meal meal)
        {
            // Only the id and the date are passed; OnCreate looks the meal up again in
            // MealCollection and edits a copy of it.
            var parameters = new MealEditPageNavigationParameters { MealId = meal.Id, Date = meal.MealDate.Date };
            NavigationHelper.Navigate(activity, typeof(MealEditPage), ParameterSerializer.Serialize(parameters));
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.meal_edit_page);

            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);

            parameters = ParameterSerializer.Deserialize<MealEditPageNavigationParameters>(Intent.GetStringExtra("Params"));
            // If the id is missing, or no longer in the collection, meal is null. The page then
            // behaves as for a new meal, with the add title and no delete button, and is built
            // from the parameters' title, scale and date.
            var meal = string.IsNullOrEmpty(parameters.MealId) ? null : MealCollection.Instance.List.FirstOrDefault(m => m.Id == parameters.MealId);
            // Edits are made on a copy, so the planner keeps the stored meal until it is saved.
            Meal = new Meal();
            if (meal != null)
            {
                Meal.CopyFrom(meal);
            }
            else
            {
                Meal.Title = parameters.Title;
                // A new meal given no scale starts at "1".
                Meal.Scale = string.IsNullOrEmpty(parameters.Scale) ? "1" : parameters.Scale;
                Meal.MealDate = parameters.Date;
            }

            SupportActionBar.Title = meal != null ? AppResources.Meal_Edit_meal : AppResources.MealPlanner_Add_meal;

            // Deleted and hidden meal types are left out and the rest are sorted by meal time.
            // Spinner positions index this list, which Save_Click relies on.
            mealTypes = new MealTypeRepository().GetAll(mt => mt.IsDeleted == false && mt.IsHidden == false).OrderBy(mt => mt.MealTime).ToList();

            FindViewById<TextView>(Resource.Id.lblTitle).Text = AppResources.Meal_Recipe_or_description;
            txtTitle = FindViewById<AutoCompleteTextView>(Resource.Id.txtTitle);
            txtTitle.Adapter = new MealTitleAutoCompleteArrayAdapter(this, Resource.Layout.support_simple_spinner_dropdown_item);
            txtTitle.Text = Meal.Title;

            txtScale = FindViewById<EditText>(Resource.Id.txtScale);
            txtScale.Text = Meal.Scale;

            FindViewById<TextView>(Resource.Id.lblDate).Text = AppResources.Meal_Date;
            txtDate = FindViewById<TextView>(Resource.Id.txtDate);
            txtDate.Click += Date_Click;
            UpdateDate();

            FindViewById<TextView>(Resource.Id.lblMealType).Text = AppResources.Meal_Meal;
            cboMealType = FindViewById<Spinner>(Resource.Id.cboMealType);
            cboMealType.Adapter = new ArrayAdapter<string>(this, Resource.Layout.support_simple_spinner_dropdown_item, mealTypes.Select(mt => mt.MealTimeFormatted + " " + mt.Name).ToList());
            // An edited meal keeps its type; a new one takes the type nearest after the current time.
            int mealTypeIndex = meal != null
                ? mealTypes.FindIndex(mt => mt.Name == meal.MealTypeName)
                : mealTypes.FindIndex(mt => mt.MealTime >= (int)DateTime.Now.TimeOfDay.TotalMinutes);
            // FindIndex gives -1 when nothing matches, for example when an edited meal's type is
            // now hidden, or when a new meal is added after the last meal time; Math.Max then
            // picks the first type. With types at 480, 720 and 1080 and the time of day at 600
            // minutes, index 1 is chosen; at 1140 minutes none match and index 0 is chosen.
            cboMealType.SetSelection(Math.Max(mealTypeIndex, 0));

            txtNotes = FindViewById<EditText>(Resource.Id.txtNotes);
            txtNotes.Text = Meal.Notes;

            var btnSave = FindViewById<Button>(Resource.Id.btnSave);
            btnSave.Text = AppResources.App_Save;
            btnSave.Click += Save_Click;

            var btnDelete = FindViewById<Button>(Resource.Id.btnDelete);
            btnDelete.Text = AppResources.Meal_Delete_meal;
            // Only a meal found in the collection can be deleted.
            btnDelete.Visibility = meal != null ? ViewStates.Visible : ViewStates.Gone;
            btnDelete.Click += Delete_Click;

            var btnViewRecipe = FindViewById<Button>(Resource.Id.btnViewRecipe);
            btnViewRecipe.Text = AppResources.Meal_View_recipe;
            // Visibility is decided once, from the title the page opened with; ViewRecipe_Click
            // looks the recipe up again from the current text.
            btnViewRecipe.Visibility = FindRecipe(Meal.Title) != null ? ViewStates.Visible : ViewStates.Gone;
            btnViewRecipe.Click += ViewRecipe_Click;
        }

        /// <summary>
        /// The recipe whose title is the meal's, if there is one.
        /// </summary>
        public static Recipe FindRecipe(string title)
        {
            // A blank or whitespace title matches nothing. Otherwise the trimmed title is searched
            // exactly and the first match is returned, or null if there is none.
            return string.IsNullOrWhiteSpace(title) ? null : RecipeCollection.Instance.SearchRecipeTitlesExact(title.Trim()).FirstOrDefault();
        }

        private void UpdateDate()
        {
            txtDate.Text = Meal.MealDate.ToString("D");
        }

        private void Date_Click(object sender, EventArgs e)
        {
            // The picker allows dates from five years before today to five years after.
            Views.DatePicker.Show(this, Meal.MealDate, DateTime.Today.AddYears(-5), DateTime.Today.AddYears(5), (year, month, day) =>
            {
                // The chosen day has no time part, like the dates AddMeal passes.
                Meal.MealDate = new DateTime(year, month, day);
                UpdateDate();
            });
        }

        private async void Save_Click(object sender, EventArgs e)
        {
            // A meal needs a recipe or a description.
            var title = (txtTitle.Text ?? string.Empty).Trim();
            // An empty or whitespace title shows a message and returns, so nothing is saved and
            // the page stays open.
            if (title.Length == 0)
            {
                await MessageBoxUtils.ShowMessageBox(this, AppResources.Meal_Select_a_recipe_or_enter_a_meal_description, AppResources.Meal_Select_a_meal);
                return;
            }

            Meal.Title = title;
            // A blank scale falls back to "1". Other text is trimmed and stored as given, with no
            // numeric check here.
            Meal.Scale = string.IsNullOrWhiteSpace(txtScale.Text) ? "1" : txtScale.Text.Trim();
            Meal.Notes = txtNotes.Text;
            // With no visible meal types, the meal keeps the type fields it already had.
            if (mealTypes.Count > 0)
            {
                // SelectedItemPosition can be -1 when nothing is selected, so Math.Max falls back
                // to the first type.
                var mealType = mealTypes[Math.Max(cboMealType.SelectedItemPosition, 0)];
                Meal.MealTypeName = mealType.Name;
                Meal.MealTime = mealType.MealTime;
                Meal.Colour = mealType.Colour;
            }

            await Meal.SaveChanges();

            if (parameters.IsAddingFromRecipe)
            {
                // The "RECIPE TITLE" placeholder in the resource string is replaced by the saved
                // title.
                this.ShowToast(AppResources.Meal_RECIPE_TITLE_added_to_meal_planner.Replace("RECIPE TITLE", Meal.Title));
            }

            // The page closes only after the save has completed.
            Finish();
        }

        private async void Delete_Click(object sender, EventArgs e)
        {
            // The delete button is shown only for a meal found in the collection, so Meal here is
            // a copy of a stored meal.
            await Meal.DeleteMeal();
            Finish();
        }

        private void ViewRecipe_Click(object sender, EventArgs e)
        {
            // The current text is used instead of Meal.Title, so an unsaved change of title is
            // followed.
            var recipe = FindRecipe(txtTitle.Text);
            if (recipe != null)
            {
                RecipeViewPage.ViewRecipe(this, recipe.Id);
            }
        }
    }
}
