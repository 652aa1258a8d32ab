using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using GarnoLio.Core.DataModel;
using GarnoLio.Core.Interface.DataModel;
using GarnoLio.Core.Sync;
using GarnoLio.DataModel;

namespace GarnoLio.Pages
{
    /// <summary>
    /// Scans a recipe through the web service: from shared photos (the "SharePhotoUris" extra),
    /// photos taken on the camera page ("Params" Photo) or a PDF document chosen ("Params" PDF).
    /// The text found is made into a recipe and opened in the edit page to be saved.
    /// </summary>
    [Activity(Label = "RecipeEditShareScanPage")]
    public class RecipeEditShareScanPage : BasePage
    {
        private const int TakePhotosRequestCode = 1;
        private const int PickPdfRequestCode = 2;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.RecipeWorkingPage);
            SetSupportActionBar(FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar));
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);

            var sharePhotoUris = Intent.GetParcelableArrayListExtra("SharePhotoUris");
            if (sharePhotoUris != null)
            {
                _ = Scan(PhotosOf(sharePhotoUris));
            }
            else if (Intent.GetStringExtra("Params") == ScanPageMode.PDF.ToString())
            {
                var intent = new Intent(Intent.ActionOpenDocument);
                intent.SetType("application/pdf");
                StartActivityForResult(intent, PickPdfRequestCode);
            }
            else
            {
                StartActivityForResult(new Intent(this, typeof(CameraMultiplePhotoPage)), TakePhotosRequestCode);
            }
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            if (resultCode != Result.Ok || data == null)
            {
                Finish();
            }
            else if (requestCode == TakePhotosRequestCode)
            {
                _ = Scan(PhotosOf(data.GetParcelableArrayListExtra("Photos")));
            }
            else if (requestCode == PickPdfRequestCode)
            {
                using (var stream = new MemoryStream())
                {
                    ContentResolver.OpenInputStream(data.Data).CopyTo(stream);
                    _ = Scan(new List<byte[]> { stream.ToArray() });
                }
            }
        }

        private List<byte[]> PhotosOf(IEnumerable<IParcelable> uris)
        {
            return uris.OfType<Android.Net.Uri>().Select(uri => new ScannablePhoto { Uri = uri }.GetPhotoForScan(this)).ToList();
        }

        /// <summary>
        /// Sends the pages to the scan call, then asks for the recipe found in the scan.
        /// </summary>
        private async Task Scan(List<byte[]> photos)
        {
            var txtStatus = FindViewById<TextView>(Resource.Id.txtStatus);
            txtStatus.Text = Localization.Core.AppResources.RecipeScan_Scanning;
            try
            {
                var scanClient = new ScanClient();
                var scanResponse = await scanClient.Scan(new ScanRequest { Photos = photos }, CancellationToken.None);
                var extractResponse = await scanClient.ExtractRecipe(new ScanExtractRecipeRequest { ScanId = scanResponse.ScanId, Recipe = new ScannedRecipe() }, CancellationToken.None);
                var recipe = new Recipe();
                recipe.CopyFromScannedRecipe(extractResponse.CombinedRecipe ?? extractResponse.ScannedRecipe);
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
