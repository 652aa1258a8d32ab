/*
 * Lets the user edit a nutrition filter that holds a numeric value and a comparison operator for
 * each of nine nutrients. The incoming NutritionQuery travels in the fragment arguments as a
 * serialized byte array and is restored in OnCreate. OnCreateDialog binds nine text fields and
 * nine spinners and fills them from that query only on first creation. When OK is pressed,
 * NutritionQueryFromFields reads every widget back into a new NutritionQuery. That query goes to
 * the hosting context, which OnAttach captured if it implements INutritionQueryDialogListener.
 */
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Support.V4.App;
using GarnoLio.Common;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using DialogFragment = Android.Support.V4.App.DialogFragment;

namespace GarnoLio.Pages.Views
{
    public class NutritionQueryDialog : DialogFragment
    {
        /// <summary>
        /// When the dialog is opened through Show, the fragment's Tag equals this value, and that
        /// Tag is passed to the listener together with the result.
        /// </summary>
        public const string DialogTag = "NutritionQueryDialog";

        /// <summary>
        /// Null when the attached context does not implement the listener interface. In that case
        /// pressing OK only closes the dialog.
        /// </summary>
        private INutritionQueryDialogListener listener;
        /// <summary>
        /// Used only to seed the widgets on first creation. The result returned on OK is always
        /// built from the widgets, not from this object.
        /// </summary>
        private NutritionQuery nutritionQuery;

        private TextView txtNutCalories;
        private TextView txtNutTotalFat;
        private TextView txtNutSaturatedFat;
        private TextView txtNutCholesterol;
        private TextView txtNutSodium;
        private TextView txtNutTotalCarbohydrate;
        private TextView txtNutDietaryFiber;
        private TextView txtNutSugars;
        private TextView txtNutProtein;

        private Spinner cboCaloriesValueComparer;
        private Spinner cboTotalFatValueComparer;
        private Spinner cboSaturatedFatValueComparer;
        private Spinner cboCholesterolValueComparer;
        private Spinner cboSodiumValueComparer;
        private Spinner cboTotalCarbohydrateValueComparer;
        private Spinner cboDietaryFiberValueComparer;
        private Spinner cboSugarsValueComparer;
        private Spinner cboProteinValueComparer;

        /// <summary>
        /// Builds a new query on every read: first the nine values, then the nine comparers, in the
        /// same nutrient order. Swapping two arguments would pair a value or comparer with the
        /// wrong nutrient.
        /// </summary>
        private NutritionQuery NutritionQueryFromFields
        {
            get {
                return new NutritionQuery(
                    GetNutritionValue(txtNutCalories),
                    GetNutritionValue(txtNutTotalFat),
                    GetNutritionValue(txtNutSaturatedFat),
                    GetNutritionValue(txtNutCholesterol),
                    GetNutritionValue(txtNutSodium),
                    GetNutritionValue(txtNutTotalCarbohydrate),
                    GetNutritionValue(txtNutDietaryFiber),
                    GetNutritionValue(txtNutSugars),
                    GetNutritionValue(txtNutProtein),
                    GetNutritionValueComparer(cboCaloriesValueComparer),
                    GetNutritionValueComparer(cboTotalFatValueComparer),
                    GetNutritionValueComparer(cboSaturatedFatValueComparer),
                    GetNutritionValueComparer(cboCholesterolValueComparer),
                    GetNutritionValueComparer(cboSodiumValueComparer),
                    GetNutritionValueComparer(cboTotalCarbohydrateValueComparer),
                    GetNutritionValueComparer(cboDietaryFiberValueComparer),
                    GetNutritionValueComparer(cboSugarsValueComparer),
                    GetNutritionValueComparer(cboProteinValueComparer)
                );
            }
        }

        public static void Show(FragmentActivity activity, NutritionQuery nutritionQuery)
        {
            NewInstance(nutritionQuery).Show(activity.SupportFragmentManager, DialogTag);
        }

        public static NutritionQueryDialog NewInstance(NutritionQuery nutritionQuery)
        {
            var args = new Bundle();

            // The query is serialized into the arguments Bundle, so a fragment that is recreated
            // from its arguments starts from the same query.
            args.PutByteArray("NutritionQuery", ObjectSerializer.Serialize(nutritionQuery));

            var fragment = new NutritionQueryDialog
            {
                Cancelable = true,
                Arguments = args
            };
            return fragment;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The working query is rebuilt from the arguments on every OnCreate rather than taken
            // from the object passed to NewInstance.
            nutritionQuery = ObjectSerializer.Deserialize<NutritionQuery>(Arguments.GetByteArray("NutritionQuery"));
        }

        public override Dialog OnCreateDialog(Bundle bundle)
        {
            base.OnCreateDialog(bundle);

            var dialog = new AlertDialog.Builder(Activity);
            var view = Activity.LayoutInflater.Inflate(Resource.Layout.NutritionQueryDialog, null);
            dialog.SetView(view);

            // Label texts come from NutritionFormat and include units. They are set on every
            // creation because they are not user state.
            view.FindViewById<TextView>(Resource.Id.txtNutCaloriesLabel).Text = NutritionFormat.Instance.CaloriesLabelWithUnit;
            view.FindViewById<TextView>(Resource.Id.txtNutTotalFatLabel).Text = NutritionFormat.Instance.TotalFatLabelWithUnit;
            view.FindViewById<TextView>(Resource.Id.txtNutSaturatedFatLabel).Text = NutritionFormat.Instance.SaturatedFatLabelWithUnit;
            view.FindViewById<TextView>(Resource.Id.txtNutCholesterolLabel).Text = NutritionFormat.Instance.CholesterolLabelWithUnit;
            view.FindViewById<TextView>(Resource.Id.txtNutSodiumLabel).Text = NutritionFormat.Instance.SodiumLabelWithUnit;
            view.FindViewById<TextView>(Resource.Id.txtNutTotalCarbohydrateLabel).Text = NutritionFormat.Instance.TotalCarbohydrateLabelWithUnit;
            view.FindViewById<TextView>(Resource.Id.txtNutDietaryFiberLabel).Text = NutritionFormat.Instance.DietaryFiberLabelWithUnit;
            view.FindViewById<TextView>(Resource.Id.txtNutSugarsLabel).Text = NutritionFormat.Instance.SugarsLabelWithUnit;
            view.FindViewById<TextView>(Resource.Id.txtNutProteinLabel).Text = NutritionFormat.Instance.ProteinLabelWithUnit;

            txtNutCalories = view.FindViewById<TextView>(Resource.Id.txtNutCalories);
            txtNutTotalFat = view.FindViewById<TextView>(Resource.Id.txtNutTotalFat);
            txtNutSaturatedFat = view.FindViewById<TextView>(Resource.Id.txtNutSaturatedFat);
            txtNutCholesterol = view.FindViewById<TextView>(Resource.Id.txtNutCholesterol);
            txtNutSodium = view.FindViewById<TextView>(Resource.Id.txtNutSodium);
            txtNutTotalCarbohydrate = view.FindViewById<TextView>(Resource.Id.txtNutTotalCarbohydrate);
            txtNutDietaryFiber = view.FindViewById<TextView>(Resource.Id.txtNutDietaryFiber);
            txtNutSugars = view.FindViewById<TextView>(Resource.Id.txtNutSugars);
            txtNutProtein = view.FindViewById<TextView>(Resource.Id.txtNutProtein);


            // Each spinner gets its own adapter listing the descriptions of
            // ValueComparerItem.ValueComparerItems in list order.
            cboCaloriesValueComparer = CreateValueComparerSpinner(view, Resource.Id.cboCaloriesValueComparer);
            cboTotalFatValueComparer = CreateValueComparerSpinner(view, Resource.Id.cboTotalFatValueComparer);
            cboSaturatedFatValueComparer = CreateValueComparerSpinner(view, Resource.Id.cboSaturatedFatValueComparer);
            cboCholesterolValueComparer = CreateValueComparerSpinner(view, Resource.Id.cboCholesterolValueComparer);
            cboSodiumValueComparer = CreateValueComparerSpinner(view, Resource.Id.cboSodiumValueComparer);
            cboTotalCarbohydrateValueComparer = CreateValueComparerSpinner(view, Resource.Id.cboTotalCarbohydrateValueComparer);
            cboDietaryFiberValueComparer = CreateValueComparerSpinner(view, Resource.Id.cboDietaryFiberValueComparer);
            cboSugarsValueComparer = CreateValueComparerSpinner(view, Resource.Id.cboSugarsValueComparer);
            cboProteinValueComparer = CreateValueComparerSpinner(view, Resource.Id.cboProteinValueComparer);

            // When bundle is non-null, Android has already restored the typed text and spinner
            // positions, so seeding again would discard the user's edits.
            if (bundle == null)
            {
                // These lookups return the same views already held in the txtNut fields, found
                // again by id.
                view.FindViewById<TextView>(Resource.Id.txtNutCalories).Text = NutritionFormat.FormatNutritionValue(nutritionQuery.NutCalories);
                view.FindViewById<TextView>(Resource.Id.txtNutTotalFat).Text = NutritionFormat.FormatNutritionValue(nutritionQuery.NutTotalFat);
                view.FindViewById<TextView>(Resource.Id.txtNutSaturatedFat).Text = NutritionFormat.FormatNutritionValue(nutritionQuery.NutSaturatedFat);
                view.FindViewById<TextView>(Resource.Id.txtNutCholesterol).Text = NutritionFormat.FormatNutritionValue(nutritionQuery.NutCholesterol);
                view.FindViewById<TextView>(Resource.Id.txtNutSodium).Text = NutritionFormat.FormatNutritionValue(nutritionQuery.NutSodium);
                view.FindViewById<TextView>(Resource.Id.txtNutTotalCarbohydrate).Text = NutritionFormat.FormatNutritionValue(nutritionQuery.NutTotalCarbohydrate);
                view.FindViewById<TextView>(Resource.Id.txtNutDietaryFiber).Text = NutritionFormat.FormatNutritionValue(nutritionQuery.NutDietaryFiber);
                view.FindViewById<TextView>(Resource.Id.txtNutSugars).Text = NutritionFormat.FormatNutritionValue(nutritionQuery.NutSugars);
                view.FindViewById<TextView>(Resource.Id.txtNutProtein).Text = NutritionFormat.FormatNutritionValue(nutritionQuery.NutProtein);

                // Each stored comparer is mapped to its description, then to that string's
                // position in the adapter. This matching depends on the descriptions being
                // distinct. For example, if the comparer's description is the third entry,
                // position 2 is selected.
                cboCaloriesValueComparer.SetSelection(((ArrayAdapter)cboCaloriesValueComparer.Adapter).GetPosition(ValueComparerItem.GetDescription(nutritionQuery.NutCaloriesValueComparer)));
                cboTotalFatValueComparer.SetSelection(((ArrayAdapter)cboTotalFatValueComparer.Adapter).GetPosition(ValueComparerItem.GetDescription(nutritionQuery.NutTotalFatValueComparer)));
                cboSaturatedFatValueComparer.SetSelection(((ArrayAdapter)cboSaturatedFatValueComparer.Adapter).GetPosition(ValueComparerItem.GetDescription(nutritionQuery.NutSaturatedFatValueComparer)));
                cboCholesterolValueComparer.SetSelection(((ArrayAdapter)cboCholesterolValueComparer.Adapter).GetPosition(ValueComparerItem.GetDescription(nutritionQuery.NutCholesterolValueComparer)));
                cboSodiumValueComparer.SetSelection(((ArrayAdapter)cboSodiumValueComparer.Adapter).GetPosition(ValueComparerItem.GetDescription(nutritionQuery.NutSodiumValueComparer)));
                cboTotalCarbohydrateValueComparer.SetSelection(((ArrayAdapter)cboTotalCarbohydrateValueComparer.Adapter).GetPosition(ValueComparerItem.GetDescription(nutritionQuery.NutTotalCarbohydrateValueComparer)));
                cboDietaryFiberValueComparer.SetSelection(((ArrayAdapter)cboDietaryFiberValueComparer.Adapter).GetPosition(ValueComparerItem.GetDescription(nutritionQuery.NutDietaryFiberValueComparer)));
                cboSugarsValueComparer.SetSelection(((ArrayAdapter)cboSugarsValueComparer.Adapter).GetPosition(ValueComparerItem.GetDescription(nutritionQuery.NutSugarsValueComparer)));
                cboProteinValueComparer.SetSelection(((ArrayAdapter)cboProteinValueComparer.Adapter).GetPosition(ValueComparerItem.GetDescription(nutritionQuery.NutProteinValueComparer)));
            }

            dialog.SetPositiveButton(Localization.Core.AppResources.App_OK, OKButtonPressed);

            return dialog.Create();
        }

        /// <summary>
        /// The adapter lists entries in the same order as ValueComparerItems, and
        /// GetNutritionValueComparer depends on that order to turn a selected position back into a
        /// comparer.
        /// </summary>
        private Spinner CreateValueComparerSpinner(View view, int id)
        {
            var spinner = view.FindViewById<Spinner>(id);

            var spinnerArrayAdapter = new ArrayAdapter<string>(Context, Resource.Layout.SpinnerItem,
                ValueComparerItem.ValueComparerItems.Select(vci => vci.Description).ToList());
            // The closed spinner uses the app's SpinnerItem layout, while its drop-down list uses
            // the platform's simple drop-down item layout.
            spinnerArrayAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            spinner.Adapter = spinnerArrayAdapter;

            return spinner;
        }

        public override void OnResume()
        {
            base.OnResume();

            var dialogParams = Dialog.Window.Attributes;
            // Tablets get a fixed width of 550 dp converted to pixels. Other devices use the full
            // screen width.
            dialogParams.Width = UI.IsTablet ? UI.DPtoPx(550) : UI.ScreenWidthPixels;
            Dialog.Window.Attributes = dialogParams;

            // AdjustResize shrinks the window when the soft keyboard opens, so the lower fields of
            // the form stay reachable.
            Dialog.Window.SetSoftInputMode(SoftInput.AdjustResize);
        }

        /// <summary>
        /// Returns a nullable double. How text is parsed, including blank text, is decided by
        /// NutrtionValueFromString.
        /// </summary>
        private double? GetNutritionValue(TextView textView)
        {
            return NutritionFormat.NutrtionValueFromString(textView.Text);
        }

        private ValueComparer GetNutritionValueComparer(Spinner spinner)
        {
            // The selected position indexes straight into ValueComparerItems, so position 0 yields
            // the first item's comparer. This holds only while the adapter keeps the list's order.
            return ValueComparerItem.ValueComparerItems[spinner.SelectedItemPosition].ValueComparer;
        }

        private void OKButtonPressed(object s, DialogClickEventArgs e)
        {
            // The result is read from the widgets at the moment OK is pressed. The positive button
            // closes the dialog after this handler returns.
            if (listener != null)
            {
                listener.NutritionQueryDialogDismissed(Tag, NutritionQueryFromFields);
            }
        }

        public override void OnAttach(Android.Content.Context context)
        {
            base.OnAttach(context);

            // The `as` cast yields null instead of throwing when the attached context does not
            // implement INutritionQueryDialogListener, which leaves OK without a receiver.
            listener = context as INutritionQueryDialogListener;
        }
    }
}
