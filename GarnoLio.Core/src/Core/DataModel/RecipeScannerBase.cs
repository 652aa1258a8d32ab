using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GarnoLio.Core.Common;
using GarnoLio.Core.Interface.DataModel;
using GarnoLio.Core.Sync;
using Localization.Core;

namespace GarnoLio.Core.DataModel
{
    /// <summary>
    /// The part of a photo or PDF page the user marks for a scan: four corner points dragged on the
    /// shown image, the rectangle around them, and which parts of the recipe are scanned already.
    /// Each platform says how big its touch targets are and how it crops the photo.
    /// </summary>
    public abstract class RecipeScannerBase : RecipeScannerOrAddFromTextBase
    {
        /// <summary>
        /// A corner of the marked area, in the coordinates of the shown image.
        /// </summary>
        public class CornerPoint
        {
            public double X { get; set; }

            public double Y { get; set; }
        }

        public ScanPageMode ScanPageMode { get; set; }

        public int PdfPageNumber { get; set; }

        public string ScanId { get; set; }

        public byte[] Photo { get; set; }

        public byte[] ScaledPhoto { get; set; }

        public double PhotoWidth { get; set; }

        public double PhotoHeight { get; set; }

        /// <summary>
        /// Top left, top right, bottom right, bottom left.
        /// </summary>
        public CornerPoint[] CornerPoints { get; } = Enumerable.Range(0, 4).Select(i => new CornerPoint()).ToArray();

        public abstract int TouchTargetSize { get; }

        public abstract double MaxPointerX { get; }

        public abstract double MaxPointerY { get; }

        public abstract int ScanRectX { get; }

        public abstract int ScanRectY { get; }

        public abstract int ScanRectWidth { get; }

        public abstract int ScanRectHeight { get; }

        /// <summary>
        /// The rectangle around the four corners.
        /// </summary>
        public double RectX => CornerPoints.Min(p => p.X);

        public double RectY => CornerPoints.Min(p => p.Y);

        public double RectWidth => CornerPoints.Max(p => p.X) - RectX;

        public double RectHeight => CornerPoints.Max(p => p.Y) - RectY;

        /// <summary>
        /// Moves a corner, kept within the image.
        /// </summary>
        public void SetCornerPoint(int index, double x, double y)
        {
            CornerPoints[index].X = Math.Max(0, Math.Min(MaxPointerX, x));
            CornerPoints[index].Y = Math.Max(0, Math.Min(MaxPointerY, y));
            OnPropertyChanged(nameof(CornerPoints));
        }

        /// <summary>
        /// Marks the whole photo.
        /// </summary>
        public void SelectWholePhoto()
        {
            SetCornerPoint(0, 0, 0);
            SetCornerPoint(1, PhotoWidth, 0);
            SetCornerPoint(2, PhotoWidth, PhotoHeight);
            SetCornerPoint(3, 0, PhotoHeight);
        }

        /// <summary>
        /// The corner whose touch target holds the point, the nearest of them; -1 when none does.
        /// </summary>
        public int GetCornerPointAt(double x, double y)
        {
            int found = -1;
            double nearest = double.MaxValue;
            for (int i = 0; i < CornerPoints.Length; i++)
            {
                double dx = Math.Abs(CornerPoints[i].X - x), dy = Math.Abs(CornerPoints[i].Y - y);
                if (dx <= TouchTargetSize / 2.0 && dy <= TouchTargetSize / 2.0 && dx + dy < nearest)
                {
                    nearest = dx + dy;
                    found = i;
                }
            }
            return found;
        }

        /// <summary>
        /// The marked part of the photo, as sent to the scan.
        /// </summary>
        public abstract Task<byte[]> GetSelectedPhoto();

        public abstract Task<object> ShowProgressIndicator(object sender);

        /// <summary>
        /// The messages name a PDF's page or a photo, as the page scans.
        /// </summary>
        public string RecipeNotFoundMessage => ScanPageMode == ScanPageMode.PDF ? AppResources.RecipeScan_RecipeNotFound_Pdf_Android_iOS : AppResources.RecipeScan_RecipeNotFound_Photo_Android_iOS;

        public string RecipeFoundFirstRunMessage => ScanPageMode == ScanPageMode.PDF ? AppResources.RecipeScan_RecipeFound_Pdf_Android_iOS : AppResources.RecipeScan_RecipeFound_Photo_Android_iOS;

        public string RecipePartiallyFoundMessage => ScanPageMode == ScanPageMode.PDF ? AppResources.RecipeScan_Recipe_partially_found_pdf_message_Android_iOS : AppResources.RecipeScan_Recipe_partially_found_photo_message_Android_iOS;

        /// <summary>
        /// Scans the photos (or the PDF's page) whole and reads the recipe in their text, together with
        /// the recipe being edited (the combined recipe keeps its parts and adds those it lacks). Both
        /// are null, after the app's message, when there is no connection, no text, no recipe or an
        /// error; the scan id is kept for the parts scanned next.
        /// </summary>
        public async Task<(Recipe scannedRecipe, Recipe combinedRecipe)> ScanAndGetRecipe(object sender, List<byte[]> photos, Recipe editingRecipe)
        {
            if (!ServiceLocator.NetworkUtils.IsInternetConnectionAvailable())
            {
                await ServiceLocator.MessageBoxUtils.ShowMessageBox(sender, AppResources.RecipeScan_An_internet_connection_is_required_for_scanning, AppResources.RecipeScan_No_internet_connection);
                return (null, null);
            }

            try
            {
                ScanResponse scanResponse;
                ScanExtractRecipeResponse extractResponse = null;
                object progressIndicator = null;
                try
                {
                    progressIndicator = await ShowProgressIndicator(sender);
                    CancellationTokenSource = new CancellationTokenSource();
                    var client = new ScanClient();
                    scanResponse = await client.Scan(new ScanRequest { Photos = photos }, CancellationTokenSource.Token);
                    ScanId = scanResponse.ScanId;
                    if (!string.IsNullOrWhiteSpace(scanResponse.Text))
                    {
                        var request = new ScanExtractRecipeRequest { ScanId = scanResponse.ScanId, Recipe = new ScannedRecipe() };
                        editingRecipe.CopyToScannedRecipe(request.Recipe);
                        extractResponse = await client.ExtractRecipe(request, CancellationTokenSource.Token);
                    }
                    CancellationTokenSource = null;
                }
                finally
                {
                    HideProgressIndicator(sender, progressIndicator);
                }

                if (string.IsNullOrWhiteSpace(scanResponse.Text))
                {
                    await ServiceLocator.MessageBoxUtils.ShowMessageBox(sender, RecipeNotFoundMessage, AppResources.RecipeScan_No_text_found);
                    return (null, null);
                }

                var scannedRecipe = new Recipe();
                if (extractResponse?.ScannedRecipe != null)
                {
                    scannedRecipe.CopyFromScannedRecipe(extractResponse.ScannedRecipe);
                }
                if (!HasAnyRecipePrimaryPropertiesSet(scannedRecipe))
                {
                    await ServiceLocator.MessageBoxUtils.ShowMessageBox(sender, RecipeNotFoundMessage, AppResources.RecipeScan_No_recipe_found);
                    return (null, null);
                }

                var combinedRecipe = new Recipe();
                combinedRecipe.CopyFromScannedRecipe(extractResponse.CombinedRecipe ?? extractResponse.ScannedRecipe);
                return (scannedRecipe, combinedRecipe);
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception)
            {
                await ServiceLocator.MessageBoxUtils.ShowMessageBox(sender, AppResources.RecipeScan_An_error_occured_while_scanning_Please_try_again_later, AppResources.RecipeScan_Scanning_error);
            }

            return (null, null);
        }

        /// <summary>
        /// Scans the marked part of the photo as one part of the recipe: its text cleaned as that part
        /// (cut to the part's length) and the photo of the part, or null text after the app's message.
        /// </summary>
        public async Task<(string text, byte[] selectedPhoto)> ScanAndGetSelectedText(object sender, ExtractProperty extractProperty)
        {
            if (!ServiceLocator.NetworkUtils.IsInternetConnectionAvailable())
            {
                await ServiceLocator.MessageBoxUtils.ShowMessageBox(sender, AppResources.RecipeScan_An_internet_connection_is_required_for_scanning, AppResources.RecipeScan_No_internet_connection);
                return (null, null);
            }

            try
            {
                string text;
                byte[] selectedPhoto;
                object progressIndicator = null;
                try
                {
                    progressIndicator = await ShowProgressIndicator(sender);
                    CancellationTokenSource = new CancellationTokenSource();
                    selectedPhoto = await GetSelectedPhoto();
                    var client = new ScanClient();
                    var scanResponse = await client.Scan(new ScanRequest { Photos = new List<byte[]> { selectedPhoto } }, CancellationTokenSource.Token);
                    var extractResponse = await client.ExtractText(new ScanExtractTextRequest { ScanId = scanResponse.ScanId, ExtractProperty = extractProperty }, CancellationTokenSource.Token);
                    text = extractResponse.Text;
                    CancellationTokenSource = null;
                }
                finally
                {
                    HideProgressIndicator(sender, progressIndicator);
                }

                if (string.IsNullOrWhiteSpace(text))
                {
                    await ServiceLocator.MessageBoxUtils.ShowMessageBox(sender, AppResources.RecipeScan_No_text_was_found_in_the_selection, AppResources.RecipeScan_No_text_found);
                    return (null, null);
                }

                return (Utils.Truncate(text, GetMaximumLengthForExtractProperty(extractProperty)), selectedPhoto);
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception)
            {
                await ServiceLocator.MessageBoxUtils.ShowMessageBox(sender, AppResources.RecipeScan_An_error_occured_while_scanning_Please_try_again_later, AppResources.RecipeScan_Scanning_error);
            }

            return (null, null);
        }

        /// <summary>
        /// The first time a recipe is found whole, the page tells how to save it
        /// (RecipeFoundFirstRunMessage under RecipeFoundFirstRunMessageTitle) before it opens.
        /// </summary>
        public bool ShouldShowFoundRecipeFirstRunMessage => !AppSettings.HasBeenShownRecipeScanRecipeFoundFirstRunMessage;

        public static string RecipeFoundFirstRunMessageTitle(Recipe recipe)
        {
            return string.Format(AppResources.RecipeScan_Found_recipe_RECIPE_TITLE, recipe.Title);
        }

        public void SetHasBeenShownRecipeFoundFirstRunMessage()
        {
            AppSettings.HasBeenShownRecipeScanRecipeFoundFirstRunMessage = true;
        }

        /// <summary>
        /// A recipe found in part, titled by the first primary part it lacks.
        /// </summary>
        public async Task ShowFoundPartialRecipeMessage(object sender, Recipe recipe)
        {
            var missing = !recipe.HasTitle ? AppResources.Recipe_Title : !recipe.HasIngredients ? AppResources.Recipe_Ingredients : AppResources.Recipe_Directions;
            await ServiceLocator.MessageBoxUtils.ShowMessageBox(sender, RecipePartiallyFoundMessage, string.Format(AppResources.RecipeScan_No_RECIPE_PROPERTY_found, missing.ToLower()));
        }

        /// <summary>
        /// Until a recipe has been put together from parts once: the hint for the first primary part
        /// still empty, then that any other parts can be scanned.
        /// </summary>
        public async Task ShowFirstRunSetPropertyMessageIfRequired(object sender, Recipe recipe)
        {
            if (!AppSettings.HasBeenShownRecipeScanSetPropertyFirstRunMessage)
            {
                if (!recipe.HasTitle)
                {
                    await ServiceLocator.MessageBoxUtils.ShowMessageBox(sender, AppResources.RecipeScan_FirstRunMessage_Title_Android_iOS, string.Empty);
                }
                else if (!recipe.HasIngredients)
                {
                    await ServiceLocator.MessageBoxUtils.ShowMessageBox(sender, AppResources.RecipeScan_FirstRunMessage_Ingredients_Android_iOS, string.Empty);
                }
                else if (!recipe.HasDirections)
                {
                    await ServiceLocator.MessageBoxUtils.ShowMessageBox(sender, AppResources.RecipeScan_FirstRunMessage_Directions_Android_iOS, string.Empty);
                }
                else
                {
                    await ServiceLocator.MessageBoxUtils.ShowMessageBox(sender, AppResources.RecipeScan_FirstRunMessage_Now_scan_any_other_parts, string.Empty);
                    AppSettings.HasBeenShownRecipeScanSetPropertyFirstRunMessage = true;
                }
            }
        }

        /// <summary>
        /// The first time a PDF's page, or several photos, are shown to be scanned.
        /// </summary>
        public async Task ShowFirstRunMessageIfRequired(object sender, int photoCount)
        {
            if (ScanPageMode == ScanPageMode.PDF && !AppSettings.HasBeenShownRecipeScanPDFPageSelectAndScanFirstRunMessage)
            {
                await ServiceLocator.MessageBoxUtils.ShowMessageBox(sender, AppResources.RecipeScan_FirstRunMessagePdf, string.Empty);
                AppSettings.HasBeenShownRecipeScanPDFPageSelectAndScanFirstRunMessage = true;
            }
            else if (ScanPageMode == ScanPageMode.Photo && photoCount > 1 && !AppSettings.HasBeenShownRecipeScanMultiplePhotosSelectedFirstRunMessage)
            {
                await ServiceLocator.MessageBoxUtils.ShowMessageBox(sender, AppResources.RecipeScan_FirstRunMessage_MultiplePhotosSelected, string.Empty);
                AppSettings.HasBeenShownRecipeScanMultiplePhotosSelectedFirstRunMessage = true;
            }
        }

        public override Task<object> ShowProgressIndicator(object sender, string message)
        {
            return ShowProgressIndicator(sender);
        }
    }
}
