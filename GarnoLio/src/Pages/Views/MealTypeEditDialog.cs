/*
 * Shows an alert dialog that builds a new meal type from the name passed to NewInstance and lets
 * the user edit its name, time and colour before saving it. Show or NewInstance puts the name in
 * the fragment arguments. OnCreate turns that name into EditingMealType, and OnCreateDialog wires
 * the name box, the time box and the colour grid to that one object. The time picker and the
 * colour grid write straight into EditingMealType, and OnSaveInstanceState carries the time and
 * colour across recreation. Saving copies the name from the text box, persists the meal type and
 * then notifies the host activity, if it implements IMealTypeEditDialogListener.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using GarnoLio.Common;
using GarnoLio.Core.DataModel;
using GarnoLio.Pages.Adapters;
using Localization.Core;

namespace GarnoLio.Pages.Views
{
    /// <summary>
    /// Dialog to edit the properties regarding a meal. Allows the meal's name, time, and color
    /// to be edited.
    /// </summary>
    public class MealTypeEditDialog : Android.Support.V4.App.DialogFragment
    {
        /// <summary>
        /// Tag under which Show adds the fragment to the activity's support fragment manager.
        /// </summary>
        public const string DialogTag = "MealTypeEditDialog";

        /// <summary>
        /// Set in OnAttach from the host context. It stays null when the host does not implement
        /// the interface, and then saves complete without any notification.
        /// </summary>
        private IMealTypeEditDialogListener listener;
        private EditText txtName;
        private EditText txtMealTime;

        private MealTypeColourAdapter mealTypeColourAdapter;

        /// <summary>
        /// The colour grid shows one cell per entry in this list, and a meal type's Colour is an
        /// index into it.
        /// </summary>
        public List<PortableColor> MealTypeColours => MealTypeData.MealTypeColours;

        private string pageTitleText;
        public string PageTitleText { get { return pageTitleText; } set { pageTitleText = value; } }

        private MealType editingMealType;
        public MealType EditingMealType { get { return editingMealType; } set { editingMealType = value; } }

        public static void Show(FragmentActivity activity, string name)
        {
            var fragment = MealTypeEditDialog.NewInstance(name);
            fragment.Show(activity.SupportFragmentManager, DialogTag);
        }

        public static MealTypeEditDialog NewInstance(string name)
        {
            var bundle = new Bundle();
            // The name travels in the arguments bundle so that OnCreate can rebuild the meal type
            // when the system recreates the fragment.
            bundle.PutString("Name", name);

            var fragment = new MealTypeEditDialog();
            fragment.Cancelable = true;
            fragment.Arguments = bundle;

            return fragment;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // The title is the add-meal text whatever name was passed.
            this.PageTitleText = AppResources.Settings_Meal_planner_Add_meal;
            // A fresh meal type is built on every OnCreate, including after recreation, so an
            // edited time and colour must be put back from the saved state in OnCreateDialog.
            this.EditingMealType = MealType.CreateNewMealType(this.Arguments.GetString("Name"));
        }

        public override Dialog OnCreateDialog(Bundle bundle)
        {
            base.OnCreateDialog(bundle);

            var dialogBuilder = new AlertDialog.Builder(Activity);

            var view = this.Activity.LayoutInflater.Inflate(Resource.Layout.meal_type_edit, null);

            dialogBuilder.SetView(view);

            view.FindViewById<TextView>(Resource.Id.lblName).Text = AppResources.Meal_Meal;
            view.FindViewById<TextView>(Resource.Id.lblTime).Text = AppResources.Meal_Time;
            view.FindViewById<TextView>(Resource.Id.lblColor).Text = AppResources.Meal_Color;

            this.txtName = view.FindViewById<EditText>(Resource.Id.txtName);
            // Editor actions on the name box save and close the dialog; see editText_EditorAction.
            this.txtName.EditorAction += editText_EditorAction;
            this.txtName.SetOnKeyListener(new IgnoreEnterKeyListener());

            this.txtMealTime = view.FindViewById<EditText>(Resource.Id.txtTime);
            // The time box opens a picker on click instead of relying on typed input.
            this.txtMealTime.Click += txtMealTime_Click;

            // bundle is the saved instance state. On first creation it is null and the boxes are
            // filled from the new meal type; otherwise the time and colour stored by
            // OnSaveInstanceState are put back on it.
            if (bundle == null)
            {
                this.txtName.Text = this.EditingMealType.Name;
                this.txtMealTime.Text = this.EditingMealType.MealTimeFormatted;
            }
            else
            {
                EditingMealType.MealTime = bundle.GetInt("MealTime");
                EditingMealType.Colour = bundle.GetInt("Colour");
            }

            // The adapter receives the meal type being edited, and Colour_Click asks it to redraw
            // after changing that object's Colour.
            this.mealTypeColourAdapter = new MealTypeColourAdapter(this.Activity, this.MealTypeColours, this.editingMealType);

            var gridView = view.FindViewById<GridView>(Resource.Id.gridView);
            gridView.Adapter = this.mealTypeColourAdapter;
            // The column count equals the number of colours, so all swatches sit on a single row.
            view.FindViewById<GridView>(Resource.Id.gridView).NumColumns = this.MealTypeColours.Count;
            view.FindViewById<GridView>(Resource.Id.gridView).ItemClick += Colour_Click;

            dialogBuilder.SetTitle(this.PageTitleText);
            // Save is the only button; the dialog can otherwise be closed by cancelling, because
            // Cancelable was set to true.
            dialogBuilder.SetPositiveButton(AppResources.App_Save, SaveButtonPressed);

            return dialogBuilder.Create();
        }

        public override void OnResume()
        {
            base.OnResume();

            // Shrink DialogFragment to fit within screen
            var windowAttributes = this.Dialog.Window.Attributes;
            // The width is 400 dp converted to pixels and capped at the screen width. At 3 px per
            // dp that gives 1200 px, which a 1080 px wide screen caps to 1080.
            windowAttributes.Width = System.Math.Min(UI.DPtoPx(400), UI.ScreenWidthPixels);
            this.Dialog.Window.Attributes = windowAttributes;
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            // Only the time and colour are stored, because OnCreate rebuilds the meal type from
            // the name argument and would otherwise lose them.
            outState.PutInt("MealTime", this.EditingMealType.MealTime);
            outState.PutInt("Colour", this.EditingMealType.Colour);

            base.OnSaveInstanceState(outState);
        }

        private void editText_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            e.Handled = false;
            // Done from the soft keyboard saves at once. ImeNull comes from an Enter key, and only
            // its Down event counts, so one key press does not save twice. The Done test comes
            // first, so e.Event is read only in the ImeNull case.
            if (e.ActionId == Android.Views.InputMethods.ImeAction.Done
                || (e.ActionId == Android.Views.InputMethods.ImeAction.ImeNull
                && e.Event.Action == KeyEventActions.Down))
            {
                // SaveButtonPressed is async void, so the dismiss below runs without waiting for
                // the save to finish.
                this.SaveButtonPressed(null, null);
                e.Handled = true;
                this.Dismiss();
            }
        }

        private void txtMealTime_Click(object sender, System.EventArgs e)
        {
            // Display TimePickerDialog
            var timePicker = new TimePickerDialogFragment(
                this.Activity,
                AppResources.Meal_Time,
                System.TimeSpan.FromMinutes(this.EditingMealType.MealTime),
                (int hours, int minutes) =>
                {
                    // Convert hours & minutes values into total minutes
                    this.EditingMealType.MealTime = (int)(new System.TimeSpan(hours, minutes, 0).TotalMinutes);
                    // Seven hours and 30 minutes gives 450, the total-minutes unit that MealTime
                    // holds, and the box then shows the formatted value.
                    this.txtMealTime.Text = this.EditingMealType.MealTimeFormatted;
                });

            timePicker.Show(this.FragmentManager, string.Empty);
        }

        private void Colour_Click(object sender, Android.Widget.AdapterView.ItemClickEventArgs e)
        {
            // The tapped grid position becomes the colour index, so tapping the third swatch
            // stores 2.
            EditingMealType.Colour = e.Position;
            this.mealTypeColourAdapter.NotifyDataSetChanged();
        }

        private async void SaveButtonPressed(object s, DialogClickEventArgs e)
        {
            // Empty strings are not allowed as a meal name
            this.EditingMealType.Name = this.txtName.Text;
            // A whitespace-only name stops the save here, although the typed text has already been
            // written to EditingMealType.Name.
            if (string.IsNullOrWhiteSpace(this.EditingMealType.Name))
                return;

            await this.EditingMealType.SaveMealTypeFromEdit();

            // The listener hears of the dialog only after the save has completed.
            if (this.listener != null)
                this.listener.MealTypeEditDialogDismissed();
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            this.listener = context as IMealTypeEditDialogListener;
        }
    }
}
