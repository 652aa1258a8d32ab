/*
 * Shows the meal planner by mirroring MealPlannerPageModel into views. The model holds the day
 * groups, the page mode, the selected meals and the flags for which buttons show; the calendar's
 * current date and type live on MealCollection.Instance. Refresh rebuilds the day groups, redraws
 * the grid and resets the buttons. It runs on resume, on collection updates while the page is
 * started, and after most of the page's own changes. The page mode decides what the grid's
 * callbacks do: in the default mode a day's add button opens MealEditPage, while in the copying
 * and moving modes that button picks the target date.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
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
    /// The meal planner: a week or a month of days with their meals. Meals are added and edited
    /// from the days, selected to be copied, moved or sent to the shopping list, and the planner
    /// is shared as a calendar link.
    /// </summary>
    [Activity]
    public class MealPlannerPage : BasePage, IShareMealPlannerDialogListener
    {
        private GridView gvwMealDayGroups;
        /// <summary>
        /// Replaced whenever the calendar type changes.
        /// </summary>
        private MealPlannerMealDayGroupAdapter mealDayGroupAdapter;
        private TextView txtPageTitle;
        private Button btnBackward;
        private Button btnForward;
        private Button btnCreateMealPlan;
        private Button btnAddToShoppingList;
        private Button btnCopyMoveMeals;
        private Button btnCalendarType;
        private Button btnCancel;
        private Button btnSelectAll;
        private Button btnAddSelectedMeals;
        private Button btnCopy;
        private Button btnMove;
        private Button btnShare;
        private Button btnSettings;

        /// <summary>
        /// The meal last long-pressed, which a drop on a day moves there.
        /// </summary>
        private Meal draggedMeal;

        public MealPlannerPageModel PageModel { get; } = new MealPlannerPageModel();

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.meal_planner_page);

            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.Title = AppResources.App_Meal_planner;

            SetupBottomNavigationView();
            PopulateBottomNavigationViewMenuItems();

            // A recipe handed to the planner becomes the default of the meals added.
            var parameters = ParameterSerializer.Deserialize<MealPlannerPageNavigationParameters>(Intent.GetStringExtra("Params"));
            if (parameters != null)
            {
                // A missing recipe title becomes an empty string and a missing scale becomes "1".
                // In the default mode, each day's add button passes these to MealEditPage.AddMeal.
                PageModel.DefaultRecipeTitleForAdd = parameters.RecipeTitle ?? string.Empty;
                PageModel.DefaultRecipeScaleForAdd = string.IsNullOrEmpty(parameters.RecipeScale) ? "1" : parameters.RecipeScale;
            }

            txtPageTitle = FindViewById<TextView>(Resource.Id.txtPageTitle);
            txtPageTitle.Click += PageTitle_Click;
            btnBackward = SetupButton(Resource.Id.btnBackward, "<", Backward_Click);
            btnForward = SetupButton(Resource.Id.btnForward, ">", Forward_Click);
            btnCreateMealPlan = SetupButton(Resource.Id.btnCreateMealPlan, AppResources.MealPlanner_Create_meal_plan, CreateMealPlan_Click);
            btnAddToShoppingList = SetupButton(Resource.Id.btnAddToShoppingList, AppResources.ShoppingList_Add_to_shopping_list, AddToShoppingList_Click);
            btnCopyMoveMeals = SetupButton(Resource.Id.btnCopyMoveMeals, AppResources.MealPlanner_Copy_Move_meals, CopyMoveMeals_Click);
            // These two buttons start with no text; UpdateButtons sets it from the calendar type
            // and from the selection.
            btnCalendarType = SetupButton(Resource.Id.btnCalendarType, string.Empty, CalendarType_Click);
            btnCancel = SetupButton(Resource.Id.btnCancel, AppResources.App_Cancel, Cancel_Click);
            btnSelectAll = SetupButton(Resource.Id.btnSelectAll, string.Empty, SelectAll_Click);
            btnAddSelectedMeals = SetupButton(Resource.Id.btnAddSelectedMeals, AppResources.MealPlanner_Add_selected_meals, AddSelectedMeals_Click);
            btnCopy = SetupButton(Resource.Id.btnCopy, AppResources.MealPlanner_Copy_meals, Copy_Click);
            btnMove = SetupButton(Resource.Id.btnMove, AppResources.MealPlanner_Move_meals, Move_Click);
            btnShare = SetupButton(Resource.Id.btnShare, AppResources.ShareMealPlanner_Share_meal_planner, Share_Click);
            btnSettings = SetupButton(Resource.Id.btnSettings, AppResources.App_Settings, Settings_Click);

            gvwMealDayGroups = FindViewById<GridView>(Resource.Id.gvwMealDayGroups);
            // The groups are filled before the adapter is made, so the adapter starts with the
            // current days.
            PageModel.PopulateMealDayGroups();
            CreateMealDayGroupAdapter();

            // Subscribed only after the adapter exists, since the handler redraws it.
            PageModel.PropertyChanged += PageModel_PropertyChanged;
            UpdateButtons();
        }

        /// <summary>
        /// Finds the button, sets its text and hooks up its click handler in one step.
        /// </summary>
        private Button SetupButton(int id, string text, EventHandler handler)
        {
            var button = FindViewById<Button>(id);
            button.Text = text;
            button.Click += handler;
            return button;
        }

        /// <summary>
        /// A new adapter for each calendar type, since the day views keep the layout they were
        /// made with; a month shows a week on each row.
        /// </summary>
        private void CreateMealDayGroupAdapter()
        {
            var calendarType = MealCollection.Instance.CalendarType;
            // A month uses seven columns, one per weekday, while a week lists each day on its own
            // row.
            gvwMealDayGroups.NumColumns = calendarType == MealPlannerCalendarType.Monthly ? 7 : 1;
            mealDayGroupAdapter = new MealPlannerMealDayGroupAdapter(this, PageModel, calendarType,
                AddMealClicked, MealClicked, MealLongClicked, MealChecked, DateDragged);
            gvwMealDayGroups.Adapter = mealDayGroupAdapter;
        }

        protected override void OnStart()
        {
            base.OnStart();

            // Subscribing in OnStart and unsubscribing in OnStop limits collection-driven
            // refreshes to the time the page is visible. It also stops the singleton's event from
            // holding a reference to the page after it stops.
            MealCollection.Instance.CollectionUpdatedEvent += Refresh;
        }

        protected override void OnStop()
        {
            base.OnStop();

            MealCollection.Instance.CollectionUpdatedEvent -= Refresh;
        }

        protected override void OnResume()
        {
            base.OnResume();

            UpdateBottomNavigationShoppingListBadge();
            // Resuming also picks up changes made on pages opened from here, such as MealEditPage.
            Refresh();
        }

        public override void OnBackPressed()
        {
            // Back leaves a selection mode before it leaves the page.
            if (PageModel.MealPlannerPageMode != MealPlannerPageMode.Default)
            {
                // The selection is ended through the model and the grid rebuilt; the page stays
                // open.
                PageModel.EndSelectionMode();
                Refresh();
                return;
            }

            base.OnBackPressed();
        }

        /// <summary>
        /// Rebuilds the days shown from the meals, keeping the selection.
        /// </summary>
        public void Refresh()
        {
            // The groups are rebuilt before the adapter is notified, so the redraw shows the new
            // days.
            PageModel.PopulateMealDayGroups();
            PageModel.UpdatePageTitle();
            mealDayGroupAdapter.NotifyDataSetChanged();
            UpdateButtons();
        }

        private void PageModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The page mode changes what each day and meal shows, so only that property needs a
            // full redraw; other property changes only update the buttons.
            if (e.PropertyName == nameof(MealPlannerPageModel.MealPlannerPageMode))
            {
                mealDayGroupAdapter.NotifyDataSetChanged();
            }

            UpdateButtons();
        }

        private void UpdateButtons()
        {
            txtPageTitle.Text = PageModel.PageTitle;
            SetVisible(btnBackward, PageModel.IsBackwardForwardButtonVisible);
            SetVisible(btnForward, PageModel.IsBackwardForwardButtonVisible);
            SetVisible(btnCreateMealPlan, PageModel.IsCreateMealPlanButtonVisible);
            SetVisible(btnAddToShoppingList, PageModel.IsAddToShoppingListButtonVisible);
            SetVisible(btnCopyMoveMeals, PageModel.IsCopyMoveMealsButtonVisible);
            SetVisible(btnCalendarType, PageModel.IsWeeklyPlannerMonthlyPlannerButtonVisible);
            SetVisible(btnCancel, PageModel.IsCancelButtonVisible);
            SetVisible(btnSelectAll, PageModel.IsSelectUnselectAllMealsButtonVisible);
            SetVisible(btnAddSelectedMeals, PageModel.IsAddSelectedMealsButtonVisible);
            SetVisible(btnCopy, PageModel.IsCopyMoveMealButtonVisible);
            SetVisible(btnMove, PageModel.IsCopyMoveMealButtonVisible);
            SetVisible(btnShare, PageModel.IsShareButtonVisible);
            SetVisible(btnSettings, PageModel.IsOverflowButtonVisible);

            // The button names the other view: the weekly planner offers the monthly one, and the
            // monthly planner offers the weekly one.
            btnCalendarType.Text = MealCollection.Instance.CalendarType == MealPlannerCalendarType.Weekly ? AppResources.MealPlanner_Monthly_planner : AppResources.MealPlanner_Weekly_planner;
            // "Unselect all" shows only when there is at least one meal and every meal is checked.
            // With no meals All would be true, so Any keeps the label at "Select all".
            btnSelectAll.Text = AllMeals.Any() && AllMeals.All(m => m.IsChecked) ? AppResources.MealPlanner_Unselect_all : AppResources.MealPlanner_Select_all;
        }

        private static void SetVisible(View view, bool isVisible)
        {
            view.Visibility = isVisible ? ViewStates.Visible : ViewStates.Gone;
        }

        private IEnumerable<SelectableObject<Meal>> AllMeals
        {
            // Enumerated afresh on each use, so it reflects the groups present at that moment.
            get { return PageModel.MealDayGroups.SelectMany(mdg => mdg.Meals); }
        }

        #region Days and meals

        private async void AddMealClicked(MealDayGroup mealDayGroup)
        {
            // In the selecting modes a day's add button does nothing.
            switch (PageModel.MealPlannerPageMode)
            {
                case MealPlannerPageMode.Default:
                    // The last argument is false, so saving from there shows no "added" toast.
                    MealEditPage.AddMeal(this, PageModel.DefaultRecipeTitleForAdd, PageModel.DefaultRecipeScaleForAdd, mealDayGroup.Date, false);
                    break;

                case MealPlannerPageMode.Copying:
                    // Copying keeps the mode, so more days can be tapped to copy the same meals
                    // again; moving ends it.
                    await CopySelectedMeals(mealDayGroup.Date);
                    break;

                case MealPlannerPageMode.Moving:
                    await MoveSelectedMeals(mealDayGroup.Date);
                    break;
            }
        }

        /// <summary>
        /// While meals are being selected a tap checks the meal; otherwise it opens it.
        /// </summary>
        private void MealClicked(SelectableObject<Meal> meal)
        {
            // When check boxes are shown, a tap toggles the meal. In a non-default mode without
            // check boxes, a tap does nothing.
            if (PageModel.IsCheckboxVisible)
            {
                MealChecked(meal, !meal.IsChecked);
                // MealChecked updates only the buttons, so the grid is redrawn here to show the
                // new check mark.
                mealDayGroupAdapter.NotifyDataSetChanged();
            }
            else if (PageModel.MealPlannerPageMode == MealPlannerPageMode.Default)
            {
                MealEditPage.EditMeal(this, meal.Value);
            }
        }

        /// <summary>
        /// A long press picks the meal up, to be dropped on another day, and selects it for copying
        /// or moving.
        /// </summary>
        private void MealLongClicked(View view, Meal meal)
        {
            // Long presses count only in the default mode, so a drag cannot start during a
            // selection.
            if (PageModel.MealPlannerPageMode != MealPlannerPageMode.Default)
            {
                return;
            }

            draggedMeal = meal;
            PageModel.MealPlannerPageMode = MealPlannerPageMode.SelectingForCopyMove;
            // The wrapper is found by id among the shown meals. When none matches, the meal is
            // still picked up for dragging but is not checked.
            var selectableMeal = AllMeals.FirstOrDefault(m => m.Value.Id == meal.Id);
            if (selectableMeal != null)
            {
                MealChecked(selectableMeal, true);
            }
        }

        private void MealChecked(SelectableObject<Meal> meal, bool isChecked)
        {
            meal.IsChecked = isChecked;
            // Removing by id before adding keeps at most one entry per meal: checking a meal twice
            // leaves it in SelectedMeals once, and unchecking removes it.
            PageModel.SelectedMeals.RemoveAll(m => m.Id == meal.Value.Id);
            if (isChecked)
            {
                PageModel.SelectedMeals.Add(meal.Value);
            }

            UpdateButtons();
        }

        private async void DateDragged(View view, View.DragEventArgs e, DateTime date)
        {
            // Every drag event is marked handled, including the start of the drag, so the day
            // keeps receiving events up to the drop.
            e.Handled = true;
            if (e.Event.Action == DragAction.Drop && draggedMeal != null)
            {
                // The field is cleared before the save is awaited, so another drop arriving in the
                // meantime finds no meal and moves nothing.
                var meal = draggedMeal;
                draggedMeal = null;
                meal.MealDate = date;
                await meal.SaveChanges();
                // The drop also ends the copy/move selection that the long press started.
                PageModel.EndSelectionMode();
                Refresh();
            }
        }

        #endregion

        #region Calendar

        private void Backward_Click(object sender, EventArgs e)
        {
            MoveCalendar(-1);
        }

        private void Forward_Click(object sender, EventArgs e)
        {
            MoveCalendar(1);
        }

        /// <summary>
        /// Goes a week or a month forward or back.
        /// </summary>
        private void MoveCalendar(int step)
        {
            var mealCollection = MealCollection.Instance;
            // A month step uses AddMonths, which keeps the day of the month where it exists and
            // otherwise takes the month's last day, so 31 January plus one month gives 28 or 29
            // February. A week step is seven days.
            mealCollection.CurrentDate = mealCollection.CalendarType == MealPlannerCalendarType.Monthly
                ? mealCollection.CurrentDate.AddMonths(step)
                : mealCollection.CurrentDate.AddDays(7 * step);
            Refresh();
        }

        private void PageTitle_Click(object sender, EventArgs e)
        {
            // The date picker opens only when the model shows a date header.
            if (!PageModel.IsDateHeaderVisible)
            {
                return;
            }

            // The date can be set from five years before today to five years after.
            Views.DatePicker.Show(this, MealCollection.Instance.CurrentDate, DateTime.Today.AddYears(-5), DateTime.Today.AddYears(5), (year, month, day) =>
            {
                MealCollection.Instance.CurrentDate = new DateTime(year, month, day);
                Refresh();
            });
        }

        private void CalendarType_Click(object sender, EventArgs e)
        {
            MealCollection.Instance.CalendarType = MealCollection.Instance.CalendarType == MealPlannerCalendarType.Weekly ? MealPlannerCalendarType.Monthly : MealPlannerCalendarType.Weekly;
            // The groups are rebuilt for the new type before a new adapter is made with the new
            // column count; Refresh then redraws the grid and updates the buttons.
            PageModel.PopulateMealDayGroups();
            CreateMealDayGroupAdapter();
            Refresh();
        }

        #endregion

        #region Selection modes

        private void AddToShoppingList_Click(object sender, EventArgs e)
        {
            // Only the mode changes here; PageModel_PropertyChanged redraws the grid and the
            // buttons.
            PageModel.MealPlannerPageMode = MealPlannerPageMode.SelectingForAddToShoppingList;
        }

        private void CopyMoveMeals_Click(object sender, EventArgs e)
        {
            PageModel.MealPlannerPageMode = MealPlannerPageMode.SelectingForCopyMove;
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            PageModel.EndSelectionMode();
            Refresh();
        }

        private void SelectAll_Click(object sender, EventArgs e)
        {
            // Selects every meal unless all are already checked, in which case it clears them all.
            // With no meals nothing happens.
            bool select = !AllMeals.All(m => m.IsChecked);
            // A list is taken first, so the loop does not depend on the live enumeration while
            // MealChecked changes the selection.
            foreach (var meal in AllMeals.ToList())
            {
                MealChecked(meal, select);
            }

            mealDayGroupAdapter.NotifyDataSetChanged();
        }

        private async void Copy_Click(object sender, EventArgs e)
        {
            await StartCopyingOrMoving(MealPlannerPageMode.Copying, AppResources.MealPlanner_Select_one_or_more_meals_to_copy, AppResources.MealPlanner_Copy_meals);
        }

        private async void Move_Click(object sender, EventArgs e)
        {
            await StartCopyingOrMoving(MealPlannerPageMode.Moving, AppResources.MealPlanner_Select_one_or_more_meals_to_move, AppResources.MealPlanner_Move_meals);
        }

        /// <summary>
        /// With meals selected, the add buttons of the days become the targets of the copy or move.
        /// </summary>
        private async Task StartCopyingOrMoving(MealPlannerPageMode mode, string noMealsMessage, string caption)
        {
            // With nothing selected, a message is shown and the mode stays as it is.
            if (PageModel.SelectedMeals.Count == 0)
            {
                await MessageBoxUtils.ShowMessageBox(this, noMealsMessage, caption);
                return;
            }

            PageModel.MealPlannerPageMode = mode;
            // The mode is set before the first-run message is shown.
            await PageModel.ShowMonthlyPlannerCopyMoveFirstRunMessageIfRequired(this);
        }

        /// <summary>
        /// Adds a copy of each selected meal on the date; the meals stay selected for another date.
        /// </summary>
        public async Task CopySelectedMeals(DateTime date)
        {
            var copies = PageModel.SelectedMeals.Select(m =>
            {
                var copy = new Meal();
                copy.CopyFrom(m);
                // The id is cleared so the copy does not carry its original's id.
                copy.Id = null;
                copy.MealDate = date;
                return copy;
            }).ToList();

            await Meal.AddMeals(copies);
            // The mode stays at copying and the meals stay selected.
            Refresh();
        }

        /// <summary>
        /// Moves the selected meals to the date and ends the selection.
        /// </summary>
        public async Task MoveSelectedMeals(DateTime date)
        {
            // The dates are changed on the selected Meal objects themselves, taken as a list
            // before the selection is ended.
            var meals = PageModel.SelectedMeals.ToList();
            foreach (var meal in meals)
            {
                meal.MealDate = date;
            }

            await Meal.SaveAllChanges(meals, true);
            PageModel.EndSelectionMode();
            Refresh();
        }

        /// <summary>
        /// Offers the ingredients of the recipes of the selected meals, each at its meal's scale.
        /// </summary>
        private async void AddSelectedMeals_Click(object sender, EventArgs e)
        {
            if (PageModel.SelectedMeals.Count == 0)
            {
                await MessageBoxUtils.ShowMessageBox(this, AppResources.MealPlanner_Select_one_or_more_meals_to_add_to_the_shopping_list, AppResources.MealPlanner_No_meals_selected);
                return;
            }

            var recipeIds = new List<string>();
            var scales = new List<string>();
            // Meals are taken in date order, then meal-time order, so recipes reach the shopping
            // list in plan order. recipeIds and scales are filled together and stay index-aligned.
            foreach (var meal in PageModel.SelectedMeals.OrderBy(m => m.MealDate).ThenBy(m => m.MealTime))
            {
                var recipe = MealEditPage.FindRecipe(meal.Title);
                if (recipe == null)
                {
                    // A meal whose title matches no recipe gets a message and is skipped; the
                    // other meals still go to the shopping list.
                    await MessageBoxUtils.ShowMessageBox(this, AppResources.Meal_No_recipe_found_for_RECIPENAME.Replace("RECIPENAME", meal.Title), AppResources.Meal_Recipe_not_found);
                    continue;
                }

                recipeIds.Add(recipe.Id);
                scales.Add(meal.Scale);
            }

            // The selection ends even when no recipe was found.
            PageModel.EndSelectionMode();
            Refresh();

            if (recipeIds.Count > 0)
            {
                // Nothing opens when none of the selected meals had a recipe.
                AddToShoppingListPage.ShowRecipes(this, recipeIds, scales);
            }
        }

        #endregion

        #region Create, share and settings

        private void CreateMealPlan_Click(object sender, EventArgs e)
        {
            NavigationHelper.Navigate(this, typeof(MealPlanCreatorPage));
        }

        private void Share_Click(object sender, EventArgs e)
        {
            ShareMealPlannerDialog.Show(this);
        }

        /// <summary>
        /// Called when the share dialog closes. Share sends the planner's share link as plain text
        /// through a chooser, StopSharing ends sharing for that planner, and any other result does
        /// nothing.
        /// </summary>
        public async void ShareMealPlannerDialogDismissed(string tag, ShareMealPlannerDialogResult result, MealPlanner mealPlanner)
        {
            if (result == ShareMealPlannerDialogResult.Share)
            {
                var sendIntent = new Intent();
                sendIntent.SetAction(Intent.ActionSend);
                sendIntent.SetType("text/plain");
                sendIntent.PutExtra(Intent.ExtraSubject, AppResources.App_Meal_planner);
                sendIntent.PutExtra(Intent.ExtraText, mealPlanner.ShareUri);
                StartActivity(Intent.CreateChooser(sendIntent, AppResources.ShareMealPlanner_Share_meal_planner));
            }
            else if (result == ShareMealPlannerDialogResult.StopSharing)
            {
                await MealPlannerSharing.StopSharing(mealPlanner);
            }
        }

        private void Settings_Click(object sender, EventArgs e)
        {
            NavigationHelper.Navigate(this, typeof(MealPlannerSettingsPage));
        }

        #endregion
    }
}
