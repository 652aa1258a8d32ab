using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Widget;
using GarnoLio.Core.DataModel;
using GarnoLio.Pages.Adapters;
using GarnoLio.Pages.Views;
using Localization.Core;

namespace GarnoLio.Pages
{
    /// <summary>
    /// The meal planner settings: the first day of the week and the meal types, which can be added
    /// and deleted.
    /// </summary>
    [Activity]
    public class MealPlannerSettingsPage : BasePage, IMealTypeEditDialogListener
    {
        private Spinner cboStartWeekOn;
        private MealTypesListAdapter mealTypesListAdapter;

        public ObservableCollection<MealType> MealTypes { get; private set; }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.meal_planner_settings_page);

            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.Title = AppResources.App_Meal_planner;

            FindViewById<TextView>(Resource.Id.lblDescription).Text = AppResources.Settings_Meal_planner_description;
            FindViewById<TextView>(Resource.Id.lblStartWeekOn).Text = AppResources.Settings_Meal_planner_Start_week_on;

            // The days in the order of DayOfWeek, so a position is the day's value.
            cboStartWeekOn = FindViewById<Spinner>(Resource.Id.cboStartWeekOn);
            cboStartWeekOn.Adapter = new ArrayAdapter<string>(this, Resource.Layout.support_simple_spinner_dropdown_item, CultureInfo.CurrentCulture.DateTimeFormat.DayNames.ToList());
            cboStartWeekOn.SetSelection((int)MealCollection.Instance.FirstDayOfWeek);
            cboStartWeekOn.ItemSelected += StartWeekOn_ItemSelected;

            MealTypes = GetMealTypes();
            mealTypesListAdapter = new MealTypesListAdapter(this, MealTypes, DeleteMealType);
            FindViewById<ListView>(Resource.Id.lvwMealTypes).Adapter = mealTypesListAdapter;

            var btnAddMealType = FindViewById<Button>(Resource.Id.btnAddMealType);
            btnAddMealType.Text = AppResources.Settings_Meal_planner_Add_meal;
            btnAddMealType.Click += AddMealType_Click;
        }

        /// <summary>
        /// The meal types shown, in order of their time.
        /// </summary>
        private static ObservableCollection<MealType> GetMealTypes()
        {
            return new ObservableCollection<MealType>(new MealTypeRepository().GetAll(mt => mt.IsDeleted == false && mt.IsHidden == false).OrderBy(mt => mt.MealTime));
        }

        private void StartWeekOn_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            MealCollection.Instance.FirstDayOfWeek = (DayOfWeek)e.Position;
        }

        private void AddMealType_Click(object sender, EventArgs e)
        {
            MealTypeEditDialog.Show(this, string.Empty);
        }

        public void MealTypeEditDialogDismissed()
        {
            MealTypes = GetMealTypes();
            mealTypesListAdapter.UpdateDataSet(MealTypes);
        }

        private async void DeleteMealType(MealType mealType)
        {
            await mealType.DeleteMealTypeFromEdit();
            MealTypes.Remove(mealType);
            mealTypesListAdapter.UpdateDataSet(MealTypes);
        }
    }
}
