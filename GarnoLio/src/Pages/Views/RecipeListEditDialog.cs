/*
 * Shows a dialog for picking one name from a spinner, where the list, title, label and button text
 * depend on a RecipeListEditMode covering add and remove for course, category and collection. Each
 * Show method builds a RecipeListEdit for its mode only to obtain the mode and the item names,
 * which NewInstance places in the arguments. OnCreate rebuilds the RecipeListEdit from those
 * arguments, takes the title and items from it and puts a blank entry first. OnCreateDialog fills
 * the label, the spinner and the update button from the same object. Pressing update sends the
 * mode and the chosen name to the host through IRecipeListEditDialogListener, unless the blank
 * entry is selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using GarnoLio.Common;
using GarnoLio.Core.DataModel;
using GarnoLio.Pages.Adapters;

namespace GarnoLio.Pages.Views
{
    /// <summary>
    /// Dialog to display properties on a recipe item. This dialog will be used to display and manage
    /// Course, Category, and Collection lists. The text to display in the header, update button, and
    /// list being displayed will differ depending on the RecipeListEditMode selected when invoking
    /// </summary>
    public class RecipeListEditDialog : Android.Support.V4.App.DialogFragment
    {
        public const string DialogTag = "RecipeListEditDialog";

        /// <summary>
        /// Set in OnAttach. It is null when the host does not implement the interface, and then
        /// updates are not reported.
        /// </summary>
        private IRecipeListEditDialogListener listener;
        private Spinner cboItems;

        private string pageTitleText;
        public string PageTitleText { get { return pageTitleText; } set { pageTitleText = value; } }

        /// <summary>
        /// This value is inserted at index 0 of Items to stand for no selection, and the update
        /// handler ignores position 0.
        /// </summary>
        private const string NoItemSelectedValue = "";
        private RecipeListEdit recipeListEdit;
        public RecipeListEdit RecipeListEdit { get { return recipeListEdit; } set { recipeListEdit = value; } }

        private string selectedItem;
        /// <summary>
        /// Used only to choose the spinner's starting entry on first creation.
        /// </summary>
        public string SelectedItem { get { return selectedItem; } set { selectedItem = value; } }

        private List<string> items;
        public List<string> Items { get { return items; } set { items = value; } }

        public static void ShowAddCourse(FragmentActivity activity)
        {
            var recipeListEdit = RecipeListEdit.CreateForAddCourse();

            // The Show methods differ only in the factory they call. The Remove variants take the
            // recipes, and only the resulting mode and names go into the arguments.
            RecipeListEditDialog.NewInstance(recipeListEdit.RecipeListEditMode, recipeListEdit.Items)
                .Show(activity.SupportFragmentManager, DialogTag);
        }

        public static void ShowRemoveCourse(FragmentActivity activity, List<Recipe> recipes)
        {
            var recipeListEdit = RecipeListEdit.CreateForRemoveCourse(recipes);

            RecipeListEditDialog.NewInstance(recipeListEdit.RecipeListEditMode, recipeListEdit.Items)
                .Show(activity.SupportFragmentManager, DialogTag);
        }

        public static void ShowAddCategory(FragmentActivity activity)
        {
            var recipeListEdit = RecipeListEdit.CreateForAddCategory();

            RecipeListEditDialog.NewInstance(recipeListEdit.RecipeListEditMode, recipeListEdit.Items)
                .Show(activity.SupportFragmentManager, DialogTag);
        }

        public static void ShowRemoveCategory(FragmentActivity activity, List<Recipe> recipes)
        {
            var recipeListEdit = RecipeListEdit.CreateForRemoveCategory(recipes);

            RecipeListEditDialog.NewInstance(recipeListEdit.RecipeListEditMode, recipeListEdit.Items)
                .Show(activity.SupportFragmentManager, DialogTag);
        }

        public static void ShowAddCollection(FragmentActivity activity)
        {
            var recipeListEdit = RecipeListEdit.CreateForAddCollection();

            RecipeListEditDialog.NewInstance(recipeListEdit.RecipeListEditMode, recipeListEdit.Items)
                .Show(activity.SupportFragmentManager, DialogTag);
        }

        public static void ShowRemoveCollection(FragmentActivity activity, List<Recipe> recipes)
        {
            var recipeListEdit = RecipeListEdit.CreateForRemoveCollection(recipes);

            RecipeListEditDialog.NewInstance(recipeListEdit.RecipeListEditMode, recipeListEdit.Items)
                .Show(activity.SupportFragmentManager, DialogTag);
        }

        public static RecipeListEditDialog NewInstance(RecipeListEditMode recipeListEditMode, List<string> items)
        {
            var bundle = new Bundle();
            bundle.PutInt("RecipeListEditMode", (int)recipeListEditMode);
            // Names are stored as a string array, because the bundle carries strings rather than
            // recipes.
            bundle.PutStringArray("Items", items.ToArray());

            var fragment = new RecipeListEditDialog();
            fragment.Cancelable = true;
            fragment.Arguments = bundle;

            return fragment;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            var recipeListRaw = this.Arguments.GetStringArray("Items");
            // The array is turned back into a list so that the Remove factories can be called with
            // names.
            var recipeList = recipeListRaw.ToList();
            var recipeListEditMode = (RecipeListEditMode)this.Arguments.GetInt("RecipeListEditMode");

            // Create a new RecipeListEdit item from the existing collection provided
            this.RecipeListEdit =
                (recipeListEditMode == RecipeListEditMode.AddCourse) ? RecipeListEdit.CreateForAddCourse() :
                (recipeListEditMode == RecipeListEditMode.RemoveCourse) ? RecipeListEdit.CreateForRemoveCourse(recipeList) :
                (recipeListEditMode == RecipeListEditMode.AddCategory) ? RecipeListEdit.CreateForAddCategory() :
                (recipeListEditMode == RecipeListEditMode.RemoveCategory) ? RecipeListEdit.CreateForRemoveCategory(recipeList) :
                (recipeListEditMode == RecipeListEditMode.AddCollection) ? RecipeListEdit.CreateForAddCollection() : RecipeListEdit.CreateForRemoveCollection(recipeList);

            this.PageTitleText = this.RecipeListEdit.PageTitleText;

            this.Items = this.RecipeListEdit.Items;
            // For example, ["Dessert", "Main"] becomes ["", "Dessert", "Main"], so spinner
            // positions are shifted by one.
            this.Items.Insert(0, NoItemSelectedValue);
        }

        public override Dialog OnCreateDialog(Bundle bundle)
        {
            base.OnCreateDialog(bundle);

            var dialogBuilder = new AlertDialog.Builder(Activity);

            var view = this.Activity.LayoutInflater.Inflate(Resource.Layout.recipe_list_edit, null);

            dialogBuilder.SetView(view);

            var itemLabel = view.FindViewById<TextView>(Resource.Id.lblItem);
            itemLabel.Text = this.RecipeListEdit.ItemLabel;

            this.cboItems = view.FindViewById<Spinner>(Resource.Id.cboItems);

            var items = new HideEmptySelectedSpinnerAdapter(Activity, Resource.Layout.my_spinner_textview, this.Items);
            items.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            this.cboItems.Adapter = items;

            var instanceState = bundle;
            // This runs only on first creation; after recreation the spinner's own saved state
            // decides the selection.
            if (instanceState == null)
                this.cboItems.SetSelection(this.Items.IndexOf(this.SelectedItem));

            dialogBuilder.SetTitle(this.PageTitleText);
            // The button text comes from RecipeListEdit, so it matches the mode.
            dialogBuilder.SetPositiveButton(this.RecipeListEdit.UpdateButtonLabel, UpdateButtonPressed);

            return dialogBuilder.Create();
        }

        public override void OnResume()
        {
            base.OnResume();

            // Shrink DialogFragment to fit within screen
            var windowAttributes = this.Dialog.Window.Attributes;
            // The width is 400 dp converted to pixels and capped at the screen width.
            windowAttributes.Width = Math.Min(UI.DPtoPx(400), UI.ScreenWidthPixels);
            this.Dialog.Window.Attributes = windowAttributes;
        }

        public override void OnStart()
        {
            base.OnStart();
        }

        public override void OnStop()
        {
            base.OnStop();
        }

        private void UpdateButtonPressed(Object s, DialogClickEventArgs e)
        {
            // Position 0 is the blank entry, so nothing is reported.
            if (this.cboItems.SelectedItemPosition == 0)
                return;

            if (this.listener != null)
            {
                // The selected position indexes Items directly: with ["", "Dessert", "Main"],
                // position 2 sends "Main".
                this.listener.RecipeListEditDialogDismissed(
                    this.RecipeListEdit.RecipeListEditMode,
                    this.Items[this.cboItems.SelectedItemPosition]);
            }
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);

            this.listener = context as IRecipeListEditDialogListener;
        }
    }
}
