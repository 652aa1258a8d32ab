/*
 * Holds the meal planner page's bindable state. A single MealPlannerPageMode value drives the page
 * title, the add-button text and every visibility and enabled flag, and each of these is computed
 * on read rather than stored. Meal data comes from the shared MealCollection singleton.
 * PopulateMealDayGroups rebuilds the day groups and then re-checks any meal whose id is in
 * SelectedMeals. EndSelectionMode returns the page to Default and clears the selection in both the
 * groups and the list.
 */
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using Localization.Core;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.Core.DataModel
{
    public class MealPlannerPageModel : BindableBase
    {
        /// <summary>
        /// Meals picked while in a selecting mode. The list survives PopulateMealDayGroups, so
        /// checks can be restored after a rebuild, and EndSelectionMode empties it.
        /// </summary>
        public List<Meal> SelectedMeals { get; set; } = new List<Meal>();

        private MealPlannerPageMode mealPlannerPageMode;
        public MealPlannerPageMode MealPlannerPageMode
        {
            get { return mealPlannerPageMode; }
            set
            {
                // The names below are computed properties that read the mode, so each one must be
                // notified by hand. A new mode-dependent property needs its name added here, or
                // bound views keep showing the old value. These notifications are raised on every
                // set, even when the mode does not change.
                SetProperty(ref mealPlannerPageMode, value);
                OnPropertyChanged("PageTitle");
                OnPropertyChanged("IsDateHeaderVisible");
                OnPropertyChanged("IsBackwardForwardButtonVisible");
                OnPropertyChanged("IsCreateMealPlanButtonVisible");
                OnPropertyChanged("IsAddToShoppingListButtonVisible");
                OnPropertyChanged("IsCopyMoveMealsButtonVisible");
                OnPropertyChanged("IsWeeklyPlannerMonthlyPlannerButtonVisible");
                OnPropertyChanged("IsCancelButtonVisible");
                OnPropertyChanged("IsSelectUnselectAllMealsButtonVisible");
                OnPropertyChanged("IsAddSelectedMealsButtonVisible");
                OnPropertyChanged("IsCopyMoveMealButtonVisible");
                OnPropertyChanged("IsShareButtonVisible");
                OnPropertyChanged("IsPrintButtonVisible");
                OnPropertyChanged("IsOverflowButtonVisible");
                OnPropertyChanged("IsCheckboxVisible");
                OnPropertyChanged("IsAddButtonEnabled");
                OnPropertyChanged("AddButtonText");
            }
        }

        /// <summary>
        /// Always returns the singleton; the page model keeps no reference of its own.
        /// </summary>
        public MealCollection MealCollection
        {
            get { return MealCollection.Instance; }
        }

        private ObservableCollection<MealDayGroup> mealDayGroups;
        public ObservableCollection<MealDayGroup> MealDayGroups
        {
            get { return mealDayGroups; }
            set { SetProperty(ref mealDayGroups, value); }
        }

        private string defaultRecipeTitleForAdd = string.Empty;
		public string DefaultRecipeTitleForAdd
		{
			get { return defaultRecipeTitleForAdd; }
			set { SetProperty(ref defaultRecipeTitleForAdd, value); }
		}

		/// <summary>
		/// The scale is held as text and starts at "1", while the title starts empty.
		/// </summary>
		private string defaultRecipeScaleForAdd = "1";
		public string DefaultRecipeScaleForAdd
		{
			get { return defaultRecipeScaleForAdd; }
			set { SetProperty(ref defaultRecipeScaleForAdd, value); }
		}

        /// <summary>
        /// Default, Copying and Moving show the calendar's short date description.
        /// SelectingForAddToShoppingList shows the shopping-list heading. Any other mode, such as
        /// SelectingForCopyMove, falls through to the copy/move heading. The date text is read from
        /// MealCollection and not stored here, so UpdatePageTitle must be called to refresh
        /// bindings when it changes.
        /// </summary>
        public string PageTitle
		{
			get
            {
                if (MealPlannerPageMode == MealPlannerPageMode.Default || MealPlannerPageMode == MealPlannerPageMode.Copying || MealPlannerPageMode == MealPlannerPageMode.Moving)
                {
                    return MealCollection.Instance.CalendarShortDateDescription;
                }
                else if (MealPlannerPageMode == MealPlannerPageMode.SelectingForAddToShoppingList)
                {
                    return AppResources.ShoppingList_Add_to_shopping_list;
                }

                return AppResources.MealPlanner_Copy_Move_meals;
            }
		}

        private bool isSelectionActive;

		/// <summary>
		/// Default, Copying and Moving form the calendar-browsing group: the date header, the
		/// back/forward buttons, the weekly/monthly toggle and the add button are visible or
		/// enabled only in these modes.
		/// </summary>
		public bool IsDateHeaderVisible
		{
			get { return MealPlannerPageMode == MealPlannerPageMode.Default || MealPlannerPageMode == MealPlannerPageMode.Copying || MealPlannerPageMode == MealPlannerPageMode.Moving; }
		}

		public bool IsBackwardForwardButtonVisible
		{
			get { return MealPlannerPageMode == MealPlannerPageMode.Default || MealPlannerPageMode == MealPlannerPageMode.Copying || MealPlannerPageMode == MealPlannerPageMode.Moving; }
		}

		/// <summary>
		/// This button, like the shopping-list, copy/move, share, print and overflow buttons, is
		/// visible only in Default.
		/// </summary>
		public bool IsCreateMealPlanButtonVisible
		{
			get { return MealPlannerPageMode == MealPlannerPageMode.Default; }
		}

        public bool IsAddToShoppingListButtonVisible
		{
			get { return MealPlannerPageMode == MealPlannerPageMode.Default; }
		}

        public bool IsCopyMoveMealsButtonVisible
		{
			get { return MealPlannerPageMode == MealPlannerPageMode.Default; }
		}

        public bool IsWeeklyPlannerMonthlyPlannerButtonVisible
		{
			get { return MealPlannerPageMode == MealPlannerPageMode.Default || MealPlannerPageMode == MealPlannerPageMode.Copying || MealPlannerPageMode == MealPlannerPageMode.Moving; }
		}

        /// <summary>
        /// True in both selecting modes and in Copying and Moving; false in Default.
        /// </summary>
        public bool IsCancelButtonVisible
		{
            get { return MealPlannerPageMode == MealPlannerPageMode.SelectingForAddToShoppingList || MealPlannerPageMode == MealPlannerPageMode.SelectingForCopyMove || MealPlannerPageMode == MealPlannerPageMode.Copying || MealPlannerPageMode == MealPlannerPageMode.Moving; }
		}

        /// <summary>
        /// Shown together with the checkboxes in the two selecting modes, so that bulk select and
        /// per-meal checks appear at the same time.
        /// </summary>
        public bool IsSelectUnselectAllMealsButtonVisible
		{
            get { return MealPlannerPageMode == MealPlannerPageMode.SelectingForAddToShoppingList || MealPlannerPageMode == MealPlannerPageMode.SelectingForCopyMove; }
		}

		/// <summary>
		/// Each selecting mode has its own confirm button: this one for the shopping list, and the
		/// next one for copy/move.
		/// </summary>
		public bool IsAddSelectedMealsButtonVisible
		{
            get { return MealPlannerPageMode == MealPlannerPageMode.SelectingForAddToShoppingList; }
		}

        public bool IsCopyMoveMealButtonVisible
        {
            get { return MealPlannerPageMode == MealPlannerPageMode.SelectingForCopyMove; }
        }

		public bool IsShareButtonVisible
		{
            get { return MealPlannerPageMode == MealPlannerPageMode.Default; }
		}

		public bool IsPrintButtonVisible
		{
            get { return MealPlannerPageMode == MealPlannerPageMode.Default; }
		}

        public bool IsOverflowButtonVisible
		{
            get { return MealPlannerPageMode == MealPlannerPageMode.Default; }
		}

        public bool IsCheckboxVisible
		{
            get { return MealPlannerPageMode == MealPlannerPageMode.SelectingForAddToShoppingList || MealPlannerPageMode == MealPlannerPageMode.SelectingForCopyMove; }
		}

        public bool IsAddButtonEnabled
        {
            get { return MealPlannerPageMode == MealPlannerPageMode.Default || MealPlannerPageMode == MealPlannerPageMode.Copying || MealPlannerPageMode == MealPlannerPageMode.Moving; }
        }

        /// <summary>
        /// Copying and Moving relabel the add action as "copy here" or "move here"; every other
        /// mode uses the normal add-meal text.
        /// </summary>
        public string AddButtonText
        {
            get
            {
                if (MealPlannerPageMode == MealPlannerPageMode.Copying)
                {
                    return AppResources.MealPlanner_Copy_here;
                }
                else if (MealPlannerPageMode == MealPlannerPageMode.Moving)
                {
                    return AppResources.MealPlanner_Move_here;
                }
                else
                {
                    return AppResources.MealPlanner_Add_meal;
                }
            }
        }

        /// <summary>
        /// The mode is reset first, then the checks are cleared both in the displayed groups and in
        /// SelectedMeals. Clearing the list matters because PopulateMealDayGroups re-checks every
        /// meal whose id it still holds.
        /// </summary>
        public void EndSelectionMode()
        {
            MealPlannerPageMode = MealPlannerPageMode.Default;
            // case 26076 - sometimes meals are still selected after returning to default mode,
            // leading to weird UI behaviour - add SelectedMeals.Clear() to fix this problem
            MealCollection.UnselectAllMeals(MealDayGroups);
            SelectedMeals.Clear();
        }

        /// <summary>
        /// Only raises the notification; the title itself is recomputed from the current mode and
        /// calendar date.
        /// </summary>
        public void UpdatePageTitle()
        {
			OnPropertyChanged("PageTitle");
		}

        /// <summary>
        /// Replacing MealDayGroups throws away the IsChecked flags on the old items, and the loop
        /// puts them back. Example: a selected meal moved to another date appears in a different
        /// group after the rebuild but keeps its id, so it is checked again there.
        /// </summary>
        public void PopulateMealDayGroups()
        {
            MealDayGroups = MealCollection.Instance.GetMealDayGroups();

            // restore any check state after any updates - this allows a user to move a meal between dates
            var selectedMealIds = SelectedMeals.Select(m => m.Id).ToList();
            foreach (var group in MealDayGroups)
            {
                foreach (var meal in group.Meals)
                {
                    if (selectedMealIds.Contains(meal.Value.Id))
                    {
                        meal.IsChecked = true;
                    }
                }
            }
        }

        /// <summary>
        /// Shows the hint only for the monthly calendar and only until the settings flag is set.
        /// Copying gets the copy text, and any other mode gets the move text.
        /// </summary>
        public async Task ShowMonthlyPlannerCopyMoveFirstRunMessageIfRequired(object sender)
        {
            if (MealCollection.CalendarType == MealPlannerCalendarType.Monthly && !AppSettings.HasBeenShownMonthlyPlannerCopyMoveFirstRunMessage)
            {
                if (MealPlannerPageMode == MealPlannerPageMode.Copying)
                {
                    await ServiceLocator.MessageBoxUtils.ShowMessageBox(sender, AppResources.MealPlanner_Tap_one_or_more_dates_to_copy_the_selected_meals_to, AppResources.MealPlanner_Copy_meals);
                }
                else
                {
                    await ServiceLocator.MessageBoxUtils.ShowMessageBox(sender, AppResources.MealPlanner_Tap_the_date_to_move_the_selected_meals_to, AppResources.MealPlanner_Move_meals);
                }

                // Set only after the message box is awaited, so if showing it throws, the hint
                // appears again next time.
                AppSettings.HasBeenShownMonthlyPlannerCopyMoveFirstRunMessage = true;
            }
        }
    }
}
