/*
 * Lets the user link the current recipe to another recipe chosen by title. The recipe id travels
 * in the arguments, and OnCreate reloads the recipe through a new RecipeRepository. The title
 * field gets an autocomplete adapter built for that recipe. Pressing Link or the keyboard's done
 * action searches RecipeCollection.Instance for an exact title match. Only when a match is found
 * is it passed to the activity's listener and the dialog closed.
 */
using System;
using System.Linq;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Android.Views;
using Android.Support.V4.App;
using Android.Views.InputMethods;

using Localization.Core;
using GarnoLio.Core.DataModel;
using GarnoLio.Pages.Adapters;

namespace GarnoLio.Pages.Views
{
    public class RecipeLinkDialog : Android.Support.V4.App.DialogFragment
    {
        public const string DialogTag = "RecipeLinkDialog";

        private IRecipeLinkDialogListener listener;

        private Recipe recipe;

        private AutoCompleteTextView txtTitle;

        public static void Show(FragmentActivity activity, Recipe recipe)
        {
            NewInstance(recipe).Show(activity.SupportFragmentManager, DialogTag);
        }

        public static RecipeLinkDialog NewInstance(Recipe recipe)
        {
            Bundle args = new Bundle();
            args.PutString("RecipeId", recipe.Id);

            return new RecipeLinkDialog() { Cancelable = true, Arguments = args };
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            RecipeRepository repo = new RecipeRepository();
            this.recipe = repo.GetById(this.Arguments.GetString("RecipeId"));
        }

        public override Dialog OnCreateDialog(Bundle bundle)
        {
            base.OnCreateDialog(bundle);

            var builder = new AlertDialog.Builder(this.Activity);

            var view = Activity.LayoutInflater.Inflate(Resource.Layout.RecipeLinkDialog, null);
            builder.SetView(view);

            var lblLabel = view.FindViewById<TextView>(Resource.Id.lblLabel);
            lblLabel.Text = AppResources.App_Recipe;
            
            this.txtTitle = view.FindViewById<AutoCompleteTextView>(Resource.Id.txtTitle);
            this.txtTitle.Adapter = new LinkedRecipeAutoCompleteArrayAdapter(
                this.Activity, 
                Android.Resource.Layout.SimpleDropDownItem1Line,
                this.recipe);

            this.txtTitle.EditorAction += this.txtTitle_EditorAction;

            builder.SetTitle(AppResources.RecipeView_Link_to_another_recipe);
            // A null handler here, with the real click handler attached in OnStart, keeps the
            // dialog open when no recipe matches.
            builder.SetPositiveButton(AppResources.App_Link, (EventHandler<DialogClickEventArgs>)null);

            return builder.Create();
        }

        public override void OnStart()
        {
            base.OnStart();

            // GetButton only returns a button once the AlertDialog has been shown, so the handler
            // is attached here and not in OnCreateDialog.
            AlertDialog dialog = (AlertDialog)this.Dialog;

            // Replacing the button's click listener bypasses AlertDialog's automatic dismiss, so
            // closing depends on LinkButtonPressed.
            dialog.GetButton((int)DialogButtonType.Positive).Click += this.LinkButtonPressed;
        }

        void txtTitle_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            e.Handled = false;

            if (e.ActionId == ImeAction.Done || (e.ActionId == ImeAction.ImeNull && e.Event.Action == KeyEventActions.Down))
            {
                this.LinkButtonPressed(null, null);

                // No Dismiss here: LinkButtonPressed closes the dialog itself, and only on a
                // match.
                e.Handled = true;
            }
        }

        private void LinkButtonPressed(object sender, EventArgs e)
        {
            // Takes the first exact title match; a title no recipe has leaves linkedRecipe null
            // and the dialog open for another try.
            Recipe linkedRecipe = RecipeCollection.Instance.SearchRecipeTitlesExact(txtTitle.Text).FirstOrDefault() as Recipe;
            if (linkedRecipe != null)
            {
                this.listener.OnRecipeLinked(linkedRecipe);
                this.Dialog.Dismiss();
            }
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            this.listener = context as IRecipeLinkDialogListener;
        }
    }
}
