/*
 * Shows a dialog for renaming or deleting one stored category. Show puts only the category id in
 * the fragment arguments. OnCreate looks the category up again in CategoryCollection.Instance and
 * keeps two separate copies: one left as it was and one that receives edits. OnCreateDialog builds
 * an AlertDialog around an inflated layout with a single name field, and OnResume caps its width.
 * Save, from the button or the keyboard action, writes the typed name into the editing copy and
 * hands both copies to SaveCategoryFromEdit; Delete calls DeleteCategoryFromEdit on the editing
 * copy.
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
    public class CategoryEditDialog : Android.Support.V4.App.DialogFragment
    {
        public const string DialogTag = "CategoryEditDialog";

        private EditText txtName;

        private string pageTitleText;
        public string PageTitleText
        {
            get { return this.pageTitleText; }
            set { this.pageTitleText = value; }
        }
        
        /// <summary>
        /// Snapshot of the category as it was when the dialog was created; SaveCategoryFromEdit
        /// receives it alongside the edited copy.
        /// </summary>
        private Category originalCategory;
        public Category OriginalCategory
        {
            get { return this.originalCategory; }
            set { this.originalCategory = value; }
        }

        private Category editingCategory;
        public Category EditingCategory
        {
            get { return this.editingCategory; }
            set { this.editingCategory = value; }
        }

        public static void Show(FragmentActivity activity, Category Category)
        {
            NewInstance(Category).Show(activity.SupportFragmentManager, DialogTag);
        }

        /// <summary>
        /// Only the id goes into the arguments bundle, which the framework keeps when the fragment
        /// is recreated, so the category is fetched again in OnCreate rather than held by
        /// reference.
        /// </summary>
        public static CategoryEditDialog NewInstance(Category Category)
        {
            Bundle args = new Bundle();
            args.PutString("CategoryId", Category.Id);

            return new CategoryEditDialog() { Cancelable = true, Arguments = args };
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Category originalCategory = CategoryCollection.Instance.GetById(this.Arguments.GetString("CategoryId"));

            // Both objects are new instances filled by CopyFrom, so edits land on an object other
            // than the one the collection returned.
            Category originalCategoryCopy = new Category();
            originalCategoryCopy.CopyFrom(originalCategory);

            Category editingCategory = new Category();
            editingCategory.CopyFrom(originalCategory);

            string messageText = AppResources.Settings_Courses_and_Categories_Edit_category;
            this.PageTitleText = messageText;
            this.OriginalCategory = originalCategoryCopy;
            this.EditingCategory = editingCategory;
        }

        public override Dialog OnCreateDialog(Bundle bundle)
        {
            base.OnCreateDialog(bundle);

            var builder = new AlertDialog.Builder(this.Activity);

            var view = Activity.LayoutInflater.Inflate(Resource.Layout.CategoryEditDialog, null);
            builder.SetView(view);

            var lblLabel = view.FindViewById<TextView>(Resource.Id.lblLabel);
            lblLabel.Text = AppResources.Recipe_Category;

            this.txtName = view.FindViewById<EditText>(Resource.Id.txtName);
            this.txtName.EditorAction += this.editText_EditorAction;
            this.txtName.SetOnKeyListener(new IgnoreEnterKeyListener());

            // A null bundle means first creation; after recreation the EditText restores what the
            // user had typed, and refilling it here would overwrite that.
            if (bundle == null)
            {
                this.txtName.Text = this.EditingCategory.Name;
            }

            builder.SetTitle(this.PageTitleText);

            builder.SetPositiveButton(AppResources.App_Save, (s, e) => SaveButtonPressed(s, e));
            builder.SetNeutralButton(AppResources.App_Delete, (s, e) => DeleteButtonPressed(s, e));

            return builder.Create();
        }

        public override void OnResume()
        {
            base.OnResume();
            var window = this.Dialog.Window;
            var param = window.Attributes;
            param.Width = Math.Min(UI.DPtoPx(400), UI.ScreenWidthPixels);

            window.Attributes = param;
        }

        void editText_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            e.Handled = false;

            // Done comes from the soft keyboard; a hardware Enter arrives as ImeNull with a key
            // event, and only its key-down is taken, so one press saves once.
            if (e.ActionId == ImeAction.Done || (e.ActionId == ImeAction.ImeNull && e.Event.Action == KeyEventActions.Down))
            {
                this.SaveButtonPressed(null, null);

                e.Handled = true;
                this.Dismiss();
            }
        }

        /// <summary>
        /// The name is copied before the check, so a blank or whitespace-only entry returns without
        /// saving, while the dialog still closes because the button or the editor action dismisses
        /// it.
        /// </summary>
        private async void SaveButtonPressed(object s, DialogClickEventArgs e)
        {
            this.EditingCategory.Name = this.txtName.Text;
            if (string.IsNullOrWhiteSpace(this.EditingCategory.Name)) return;

            await this.EditingCategory.SaveCategoryFromEdit(OriginalCategory);
        }

        private async void DeleteButtonPressed(object s, DialogClickEventArgs e)
        {
            await this.EditingCategory.DeleteCategoryFromEdit();
        }
    }
}
