using Android.App;
using Android.OS;
using GarnoLio.Common;
using GarnoLio.Core.DataModel;
using GarnoLio.DataModel;
using GarnoLio.Pages.Views;

namespace GarnoLio.Pages
{
    /// <summary>
    /// The serialized "Params" of the recipe print page.
    /// </summary>
    public class RecipePrintPageNavigationParameters
    {
        public string RecipeId { get; set; }

        public string Scale { get; set; }
    }

    /// <summary>
    /// Asks for the print options of a recipe, then prints it at the scale it is viewed at; the page
    /// closes once the print manager has the job, or when the options are cancelled.
    /// </summary>
    [Activity(Label = "RecipePrintPage")]
    public class RecipePrintPage : BasePage, IRecipePrintDialogListener
    {
        private Recipe recipe;
        private string scale;

        public static void Show(Activity activity, Recipe recipe, string scale)
        {
            NavigationHelper.Navigate(activity, typeof(RecipePrintPage), ParameterSerializer.Serialize(new RecipePrintPageNavigationParameters { RecipeId = recipe.Id, Scale = scale }));
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.RecipeWorkingPage);
            SetSupportActionBar(FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar));
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);

            var parameters = ParameterSerializer.Deserialize<RecipePrintPageNavigationParameters>(Intent.GetStringExtra("Params"));
            recipe = RecipeCollection.Instance.GetById(parameters.RecipeId);
            scale = parameters.Scale;
            SupportActionBar.Title = recipe?.Title;

            if (bundle == null)
            {
                RecipePrintDialog.Show(this);
            }
        }

        public async void RecipePrintDialogDismissed(string tag)
        {
            await new RecipePrint(this, recipe, scale).Print();
        }
    }
}
