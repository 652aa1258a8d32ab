/*
 * Shows a print-options dialog with two spinners, for page layout and text size, and three
 * checkboxes, for notes, nutrition and photos. Each control saves its choice at once to a static
 * selection or to AppSettings, not when the dialog is confirmed. OnAttach captures the host
 * context as the listener. Pressing Print only tells that listener the dialog closed, passing the
 * fragment tag. Cancelling finishes the host activity instead. OnResume sets the window width
 * after the dialog has been created.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Widget;
using Android.OS;
using Android.Views;
using Android.Content;
using Android.Support.V4.App;
using Localization.Core;
using GarnoLio.DataModel;
using GarnoLio.Core.DataModel;
using GarnoLio.Common;

namespace GarnoLio.Pages.Views
{
    /// <summary>
    /// Implemented by the hosting activity to learn that the user confirmed the options with the
    /// Print button.
    /// </summary>
    public interface IRecipePrintDialogListener
    {
        void RecipePrintDialogDismissed(string tag);
    }
    
    public class RecipePrintDialog : Android.Support.V4.App.DialogFragment 
    {
        /// <summary>
        /// Fragment tag used by Show; it comes back through RecipePrintDialogDismissed as this.Tag.
        /// </summary>
        public const string DialogTag = "RecipePrintDialog";

		/// <summary>
		/// Null when the host context does not implement the interface; in that case the Print
		/// button just closes the dialog.
		/// </summary>
		private IRecipePrintDialogListener listener;

        /// <summary>
        /// The item lists and current selections live as statics on their item classes, so a choice
        /// made here is still in place for the next dialog instance and for any other code reading
        /// them.
        /// </summary>
        public List<RecipePrintPageLayoutItem> RecipePrintPageLayoutItems
        {
            get
            {
                return RecipePrintPageLayoutItem.AllItems;
            }
        }

        public RecipePrintPageLayoutItem SelectedRecipePrintPageLayoutItem
        {
            get
            {
                return RecipePrintPageLayoutItem.SelectedRecipePrintPageLayoutItem;
            }
            set
            {
                RecipePrintPageLayoutItem.SelectedRecipePrintPageLayoutItem = value;
            }
        }

        public List<RecipePrintTextSizeItem> RecipePrintTextSizeItems
        {
            get
            {
                return RecipePrintTextSizeItem.AllItems;
            }
        }

        public RecipePrintTextSizeItem SelectedRecipePrintTextSizeItem
        {
            get
            {
                return RecipePrintTextSizeItem.SelectedRecipePrintTextSizeItem;
            }
            set
            {
                RecipePrintTextSizeItem.SelectedRecipePrintTextSizeItem = value;
            }
        }

        /// <summary>
        /// Creates a fresh instance and shows it under DialogTag on the activity's support fragment
        /// manager.
        /// </summary>
        public static void Show(FragmentActivity activity)
        {
            RecipePrintDialog option = RecipePrintDialog.NewInstance();
            option.Show(activity.SupportFragmentManager, DialogTag);
        }
        
        public static RecipePrintDialog NewInstance()
        {
            var bundle = new Bundle();
            // Cancelable lets Back or an outside tap cancel the dialog, which reaches OnCancel and
            // closes the activity.
            var frag = new RecipePrintDialog
            {
                Cancelable = true,
                Arguments = bundle
            };

            return frag;
        }
			
		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
		}

        public override Dialog OnCreateDialog(Bundle bundle)
        {
            base.OnCreateDialog(bundle);

			var builder = new AlertDialog.Builder(Activity);

            // Build the dialog box
            var subview = ((Activity)Activity).LayoutInflater.Inflate(Resource.Layout.RecipePrintDialogBox, null);
            builder.SetView(subview);

            subview.FindViewById<TextView>(Resource.Id.PageLayoutLabel).Text = AppResources.Recipe_Print_Page_layout;
            var PageLayoutSpinner = subview.FindViewById<Spinner>(Resource.Id.PageLayoutSpinner);
            // Spinner rows are the item descriptions in AllItems order, so a spinner position is
            // also an index into that list, which the ItemSelected handlers rely on.
            var PageLayoutArrayAdapter = new ArrayAdapter<string>(
                this.Context, 
                Resource.Layout.support_simple_spinner_dropdown_item, 
                RecipePrintPageLayoutItems
                    .Select(mti => mti.Description)
                    .ToList());
            PageLayoutArrayAdapter.SetDropDownViewResource (Android.Resource.Layout.SimpleSpinnerDropDownItem);

            PageLayoutSpinner.Adapter = PageLayoutArrayAdapter;
            PageLayoutSpinner.ItemSelected += cboPageLayout_ItemSelected;
            // Opens on the stored selection by finding its index in the same AllItems list the
            // adapter was built from.
            PageLayoutSpinner.SetSelection(this.RecipePrintPageLayoutItems.IndexOf(this.SelectedRecipePrintPageLayoutItem));
            
            subview.FindViewById<TextView>(Resource.Id.TextSizeLabel).Text = AppResources.Recipe_Print_Text_size;
            var TextSizeSpinner = subview.FindViewById<Spinner>(Resource.Id.TextSizeSpinner);
            var TextSizeArrayAdapter = new ArrayAdapter<string>(
                this.Context, 
                Resource.Layout.support_simple_spinner_dropdown_item, 
                RecipePrintTextSizeItems
                    .Select(mti => mti.Description)
                    .ToList());
            
            TextSizeArrayAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

            TextSizeSpinner.Adapter = TextSizeArrayAdapter;
            TextSizeSpinner.ItemSelected += cboTextSize_ItemSelected;
            TextSizeSpinner.SetSelection(this.RecipePrintTextSizeItems.IndexOf(this.SelectedRecipePrintTextSizeItem));


            subview.FindViewById<TextView>(Resource.Id.PrintOptionLabel).Text = AppResources.RecipeView_PrintOption_Include;
            var cbxIncludeNotes = subview.FindViewById<CheckBox>(Resource.Id.cbxPrintIncludeNotes);
            cbxIncludeNotes.Text = AppResources.Recipe_Notes;
            // Each checkbox starts from its saved setting, and its Click handler writes the new
            // checked state straight back to AppSettings.
            cbxIncludeNotes.Checked = AppSettings.RecipePrintIncludeNotes;
            cbxIncludeNotes.Click += cbxRecipePrintIncludeNotes_Click;

            var cbxIncludeNutrition = subview.FindViewById<CheckBox>(Resource.Id.cbxPrintIncludeNutrition);
            cbxIncludeNutrition.Text = AppResources.Recipe_Nutrition;
            cbxIncludeNutrition.Checked = AppSettings.RecipePrintIncludeNutrition;
            cbxIncludeNutrition.Click += cbxRecipePrintIncludeNutrition_Click;

            var cbxIncludePhotos = subview.FindViewById<CheckBox>(Resource.Id.cbxPrintIncludePhotos);
            cbxIncludePhotos.Text = AppResources.Recipe_Photos;
            cbxIncludePhotos.Checked = AppSettings.RecipePrintIncludePhotos;
            cbxIncludePhotos.Click += cbxRecipePrintIncludePhotos_Click;
            
            builder.SetTitle(AppResources.App_Print_options);
            // The positive button both dismisses the AlertDialog and calls PrintButtonPressed.
            builder.SetPositiveButton(AppResources.App_Print, PrintButtonPressed);

            return builder.Create();
        }

        void cbxRecipePrintIncludeNotes_Click(object sender, System.EventArgs e)
        {
            AppSettings.RecipePrintIncludeNotes = ((CheckBox)sender).Checked;
        }

        void cbxRecipePrintIncludeNutrition_Click(object sender, System.EventArgs e)
        {
            AppSettings.RecipePrintIncludeNutrition = ((CheckBox)sender).Checked;
        }

        void cbxRecipePrintIncludePhotos_Click(object sender, System.EventArgs e)
        {
            AppSettings.RecipePrintIncludePhotos = ((CheckBox)sender).Checked;
        }

        public override void OnResume()
        {
            base.OnResume();

            // Window attributes can only be changed once the dialog exists. The width becomes
            // 550dp converted to pixels on tablets, and the full screen width in pixels on phones.
            var paramsObj = Dialog.Window.Attributes;

            var isTabletDevice = UI.IsTablet;
            paramsObj.Width = isTabletDevice ? UI.DPtoPx(550) : UI.ScreenWidthPixels;

            Dialog.Window.Attributes = paramsObj;
        }

        void cboPageLayout_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // Position 2, for example, selects the third entry of AllItems, matching the third row
            // the adapter shows.
            SelectedRecipePrintPageLayoutItem = this.RecipePrintPageLayoutItems[e.Position];
        }

        void cboTextSize_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // Same position-to-index mapping as the page layout spinner, applied to the text size
            // items.
            SelectedRecipePrintTextSizeItem = this.RecipePrintTextSizeItems[e.Position];
        }

        void PrintButtonPressed(object s, DialogClickEventArgs e)
        {
			if (listener != null)
			{
				listener.RecipePrintDialogDismissed(this.Tag);
			}
        }

        /// <summary>
        /// Cancelling the options closes the print page they were shown over.
        /// </summary>
        public override void OnCancel(IDialogInterface dialog)
        {
            base.OnCancel(dialog);
            Activity.Finish();
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach (context);
            // Uses 'as', so a host that does not implement the interface gives a null listener
            // instead of an exception.
            listener = context as IRecipePrintDialogListener;
        }
    }
}
