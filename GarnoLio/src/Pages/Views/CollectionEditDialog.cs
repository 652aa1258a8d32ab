/*
 * Shows a dialog for renaming or deleting one stored collection, in the same way as the category
 * editor. Show and NewInstance pass just the collection id as an argument. OnCreate resolves that
 * id through CollectionCollection.Instance and builds two fresh Collection objects from the
 * result: an untouched reference copy and a working copy. The inflated layout offers one name
 * field plus Save and Delete buttons, and OnResume narrows the window. Save copies the field text
 * into the working copy and, unless it is blank, awaits SaveCollectionFromEdit with the reference
 * copy; Delete awaits DeleteCollectionFromEdit.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Android.Views;
using Android.Support.V4.App;
using Android.Views.InputMethods;

using Localization.Core;
using GarnoLio.Core.DataModel;
using GarnoLio.Common;

namespace GarnoLio.Pages.Views
{
    public class CollectionEditDialog : Android.Support.V4.App.DialogFragment
    {
        public const string DialogTag = "CollectionEditDialog";

        private EditText txtName;

        private string pageTitleText;
        public string PageTitleText
        {
            get { return this.pageTitleText; }
            set { this.pageTitleText = value; }
        }
        
        /// <summary>
        /// Pre-edit copy, kept apart from EditingCollection and passed to SaveCollectionFromEdit.
        /// </summary>
        private Collection originalCollection;
        public Collection OriginalCollection
        {
            get { return this.originalCollection; }
            set { this.originalCollection = value; }
        }

        private Collection editingCollection;
        public Collection EditingCollection
        {
            get { return this.editingCollection; }
            set { this.editingCollection = value; }
        }

        public static void Show(FragmentActivity activity, Collection Collection)
        {
            NewInstance(Collection).Show(activity.SupportFragmentManager, DialogTag);
        }

        public static CollectionEditDialog NewInstance(Collection Collection)
        {
            Bundle args = new Bundle();
            args.PutString("CollectionId", Collection.Id);

            return new CollectionEditDialog() { Cancelable = true, Arguments = args };
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Runs again whenever the fragment is recreated, so the collection is re-read each
            // time by the id stored in the arguments.
            Collection originalCollection = CollectionCollection.Instance.GetById(this.Arguments.GetString("CollectionId"));

            Collection originalCollectionCopy = new Collection();
            originalCollectionCopy.CopyFrom(originalCollection);

            Collection editingCollection = new Collection();
            editingCollection.CopyFrom(originalCollection);

            string messageText = AppResources.Settings_Courses_and_Categories_Edit_collection;
            this.PageTitleText = messageText;
            this.OriginalCollection = originalCollectionCopy;
            this.EditingCollection = editingCollection;
        }

        public override Dialog OnCreateDialog(Bundle bundle)
        {
            base.OnCreateDialog(bundle);

            var builder = new AlertDialog.Builder(this.Activity);

            var view = Activity.LayoutInflater.Inflate(Resource.Layout.CollectionEditDialog, null);
            builder.SetView(view);

            var lblLabel = view.FindViewById<TextView>(Resource.Id.lblLabel);
            lblLabel.Text = AppResources.Recipe_Collection;

            this.txtName = view.FindViewById<EditText>(Resource.Id.txtName);
            this.txtName.EditorAction += this.editText_EditorAction;
            this.txtName.SetOnKeyListener(new IgnoreEnterKeyListener());

            // Fills the field only on first creation; when the fragment is restored, the EditText
            // brings back its own saved text.
            if (bundle == null)
            {
                this.txtName.Text = this.EditingCollection.Name;
            }

            builder.SetTitle(this.PageTitleText);

            // AlertDialog buttons close the dialog after their handler runs, so neither Save nor
            // Delete dismisses it explicitly.
            builder.SetPositiveButton(AppResources.App_Save, (s, e) => SaveButtonPressed(s, e));
            builder.SetNeutralButton(AppResources.App_Delete, (s, e) => DeleteButtonPressed(s, e));

            return builder.Create();
        }

        public override void OnResume()
        {
            base.OnResume();
            var window = this.Dialog.Window;
            var param = window.Attributes;
            // Width is the smaller of UI.DPtoPx(400) and the screen width; if the first returned
            // 1200 and the screen were 1080 pixels wide, the window would be 1080 wide.
            param.Width = Math.Min(UI.DPtoPx(400), UI.ScreenWidthPixels);

            window.Attributes = param;
        }

        void editText_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            e.Handled = false;

            if (e.ActionId == ImeAction.Done || (e.ActionId == ImeAction.ImeNull && e.Event.Action == KeyEventActions.Down))
            {
                this.SaveButtonPressed(null, null);

                e.Handled = true;
                // Unlike a button click, the editor action does not close the dialog by itself,
                // hence the explicit Dismiss after saving.
                this.Dismiss();
            }
        }

        private async void SaveButtonPressed(object s, DialogClickEventArgs e)
        {
            // A whitespace-only name such as three spaces is stored in the working copy, but the
            // method returns before SaveCollectionFromEdit runs.
            this.EditingCollection.Name = this.txtName.Text;
            if (string.IsNullOrWhiteSpace(this.EditingCollection.Name)) return;

            await this.EditingCollection.SaveCollectionFromEdit(OriginalCollection);
        }

        private async void DeleteButtonPressed(object s, DialogClickEventArgs e)
        {
            await this.EditingCollection.DeleteCollectionFromEdit();
        }
    }
}
