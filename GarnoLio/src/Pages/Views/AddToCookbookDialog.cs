/*
 * Lets the user pick one of the cookbooks in the shared CookbookCollection list, or ask for a new
 * one, and reports the choice to the hosting context. OnCreate builds the list of names with a
 * blank entry at position 0, OnCreateDialog binds that list to the spinner, and the button
 * handlers map the spinner position back into Cookbooks by subtracting one. The listener comes
 * from the context passed to OnAttach.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using GarnoLio.Common;
using GarnoLio.Core.DataModel;
using GarnoLio.Pages.Adapters;

namespace GarnoLio.Pages.Views
{
    public class AddToCookbookDialog : Android.Support.V4.App.DialogFragment
	{
        public const string DialogTag = "AddToCookbookDialog";
        /// <summary>
        /// Placeholder entry at spinner position 0, which puts every spinner position one ahead of
        /// its Cookbooks index.
        /// </summary>
        private const string NoItemSelectedValue = "";
        IAddToCookbookDialogListener listener;
        private Spinner cboItems;
        private string selectedItem;
        private List<string> items;
        public ObservableCollection<Cookbook> Cookbooks => CookbookCollection.Instance.List;
        public List<string> Items { get => items; set => items = value; }
        public string SelectedItem { get => selectedItem; set => selectedItem = value; }

        /// <summary>
        /// Registers the dialog with the activity's support fragment manager under DialogTag.
        /// </summary>
        public static void Show(FragmentActivity activity)
        {
            var dialog = AddToCookbookDialog.NewInstance();
            dialog.Show(activity.SupportFragmentManager, DialogTag);
        }

        public static AddToCookbookDialog NewInstance()
        {
            var bundle = new Bundle();

            // Cancelable lets the user dismiss the dialog without pressing a button, and then no
            // listener call is made.
            var fragment = new AddToCookbookDialog
            {
                Cancelable = true,
                // Set the arguments:
                Arguments = bundle
            };

            return fragment;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Rebuilt on each creation from the current cookbook names; with cookbooks A and B,
            // Items becomes the blank entry, then A, then B.
            Items = Cookbooks.Select(c => c.Name).ToList();
            Items.Insert(0, NoItemSelectedValue);
        }

        public override Dialog OnCreateDialog(Bundle bundle)
        {
            base.OnCreateDialog(bundle);
            var builder = new Android.App.AlertDialog.Builder(Activity);
            var view = Activity.LayoutInflater.Inflate(Resource.Layout.EditCookbookItem, null);
            builder.SetView(view);

            var tvTitle = view.FindViewById<TextView>(Resource.Id.tvTitle);
            tvTitle.Text = Localization.Core.AppResources.App_Cookbook;
            
            cboItems = (Spinner)view.FindViewById(Resource.Id.cboItems);
            var dataAdapter = new HideEmptySelectedSpinnerAdapter(Activity, Resource.Layout.SpinnerItemMedium, Items);
            dataAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleDropDownItem1Line);
            cboItems.Adapter = dataAdapter;

            // On a fresh creation the spinner is moved to SelectedItem's position; after a state
            // restore the spinner keeps its restored selection.
            if (bundle == null)
            {
                cboItems.SetSelection(Items.IndexOf(SelectedItem));
            }

            builder.SetTitle(Localization.Core.AppResources.Cookbook_Add_to_cookbook);

            builder.SetPositiveButton(Localization.Core.AppResources.App_Add, AddButtonPressed);
            builder.SetNeutralButton(Localization.Core.AppResources.Cookbook_New_cookbook, NewCookbookButtonPressed);
            // Create the AlertDialog object and return it
            return builder.Create();
        }

        public override void OnResume()
        {
            base.OnResume();
            var attribs = Dialog.Window.Attributes;
            // Caps the width at 400 dp, or at the screen width when the screen is narrower.
            attribs.Width = Math.Min(UI.DPtoPx(400), UI.ScreenWidthPixels);
            Dialog.Window.Attributes = attribs;
        }

        public override void OnStart()
        {
            base.OnStart();
        }

        public override void OnStop()
        {
            base.OnStop();
        }

        private void AddButtonPressed(object s, DialogClickEventArgs e)
        {
            // Position 0 is the blank placeholder, so pressing Add with nothing chosen reports
            // nothing.
            if(cboItems.SelectedItemPosition == 0)
                return;

            // False means an existing cookbook was chosen; position 2 maps to Cookbooks[1].
            if (listener != null)
                listener.AddToCookbookDialogDismissed(false, Cookbooks[cboItems.SelectedItemPosition - 1]);
        }

        private void NewCookbookButtonPressed(object s, DialogClickEventArgs e)
        {
            // True with a null cookbook asks the listener to create a new cookbook.
            if (listener != null)
                listener.AddToCookbookDialogDismissed(true, null);
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            // The cast gives null when the context does not implement the listener interface, and
            // both button handlers then do nothing.
            listener = context as IAddToCookbookDialogListener;
        }
    }

}
