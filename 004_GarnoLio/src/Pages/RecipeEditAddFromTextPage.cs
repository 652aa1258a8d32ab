using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Android.Widget;
using GarnoLio.Core.DataModel;
using GarnoLio.Core.Interface.DataModel;
using GarnoLio.Core.Sync;

namespace GarnoLio.Pages
{
    /// <summary>
    /// Makes a recipe from pasted or shared text ("Params"), or the text file of the "TextUri"
    /// extra, through the web service's extract call, and opens it in the edit page to be saved.
    /// </summary>
    [Activity(Label = "RecipeEditAddFromTextPage")]
    public class RecipeEditAddFromTextPage : BasePage
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.RecipeWorkingPage);
            SetSupportActionBar(FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar));
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);

            var text = Intent.GetStringExtra("Params");
            var textUri = Intent.GetParcelableExtra("TextUri") as Android.Net.Uri;
            if (string.IsNullOrEmpty(text) && textUri != null)
            {
                using (var reader = new StreamReader(ContentResolver.OpenInputStream(textUri)))
                {
                    text = reader.ReadToEnd();
                }
            }

            _ = AddFromText(text);
        }

        private async Task AddFromText(string text)
        {
            var txtStatus = FindViewById<TextView>(Resource.Id.txtStatus);
            try
            {
                var limitedText = text?.Length > RecipeAddFromTextBase.TextMaximumLengthForAddRecipe ? text.Substring(0, RecipeAddFromTextBase.TextMaximumLengthForAddRecipe) : text;
                var response = await new ScanClient().ExtractRecipeFromPlainText(new ScanExtractRecipeFromPlainTextRequest { Text = limitedText, Recipe = new ScannedRecipe() }, CancellationToken.None);
                var recipe = new Recipe();
                recipe.CopyFromScannedRecipe(response.CombinedRecipe ?? response.ScannedRecipe);
                RecipeEditPage.AddRecipe(this, recipe);
                Finish();
            }
            catch (Exception ex)
            {
                txtStatus.Text = ex.Message;
            }
        }
    }
}
