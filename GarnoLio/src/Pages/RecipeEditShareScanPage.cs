/*
 * Drives a RecipeScanner over photos. OnCreate picks PDF or photo mode from the "Params" extra and
 * gets its input from shared URIs, a PDF picker or the camera page; OnActivityResult then fills
 * the photo strip or renders the first PDF page. Each photo or page shown reaches the scanner
 * through ShowPhoto, which resets the selection to the whole image, and OnTouch moves the
 * selection's corners. Scan results are merged into editingRecipe, the one recipe built up across
 * scans, and OpenRecipe hands it to RecipeEditPage.AddRecipe. The photos, PDF address, recipe and
 * last selection target are kept across re-creation in OnSaveInstanceState.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Pdf;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using GarnoLio.Common;
using GarnoLio.Core.DataModel;
using GarnoLio.Core.Interface.DataModel;
using GarnoLio.DataModel;
using GarnoLio.Pages.Adapters;
using GarnoLio.Pages.Views;
using Localization.Core;

namespace GarnoLio.Pages
{
    /// <summary>
    /// Scans a recipe through a RecipeScanner: from shared photos (the "SharePhotoUris" extra),
    /// photos taken on the camera page ("Params" Photo) or the pages of a PDF document chosen
    /// ("Params" PDF), each page rendered to a photo here. The chosen photo or page shows the
    /// selection of the scanner's corner points, which a touch drags; the whole is scanned for the
    /// recipe, the selection for one part of it, and the recipe opens in the edit page to be saved.
    /// </summary>
    [Activity(Label = "RecipeEditShareScanPage")]
    public class RecipeEditShareScanPage : BasePage, View.IOnTouchListener, IRecipeEditScannedTextDialogListener, IMessageBoxDialogListener
    {
        /// <summary>
        /// Request codes tell OnActivityResult which started activity is answering.
        /// </summary>
        private const int TakePhotosRequestCode = 1;
        private const int PickPdfRequestCode = 2;
        /// <summary>
        /// These tags route MessageBoxDialogDismissed to the right case.
        /// </summary>
        private const string OverwriteAppendDialogTag = "RecipeScanOverwriteAppend";
        private const string RecipeFoundDialogTag = "RecipeScanRecipeFound";

        /// <summary>
        /// The parts a selection is scanned to, in the order of spnScanSelectionTo.
        /// </summary>
        private static readonly ExtractProperty[] SelectionProperties = { ExtractProperty.Title, ExtractProperty.ServingSize, ExtractProperty.Ingredients, ExtractProperty.Directions, ExtractProperty.Notes };

        /// <summary>
        /// Holds the shown photo, its size, the selection corners and the PDF page number that the
        /// methods below share.
        /// </summary>
        private readonly RecipeScanner scanner = new RecipeScanner();
        /// <summary>
        /// Replaced, not changed in place, on each load; each new collection is handed to the
        /// adapter through UpdateDataSet.
        /// </summary>
        private ObservableCollection<ScannablePhoto> scannablePhotos = new ObservableCollection<ScannablePhoto>();
        private ScannablePhotosRecyclerListAdapter scannablePhotosAdapter;
        /// <summary>
        /// Index of the shown photo in scannablePhotos. SelectPhoto sets it, and only with an index
        /// in range.
        /// </summary>
        private int selectedPhotoIndex;
        /// <summary>
        /// Set only in PDF mode. Whether it is present in saved state is what RestoreInstanceState
        /// uses to choose PDF over photos.
        /// </summary>
        private Android.Net.Uri pdfUri;
        /// <summary>
        /// Read again on every render attempt, for the page label.
        /// </summary>
        private int pdfPageCount;
        /// <summary>
        /// Collects every part scanned. Each scan receives it, and at the end it goes to the edit
        /// page unsaved.
        /// </summary>
        private Recipe editingRecipe = new Recipe();
        /// <summary>
        /// The last whole-recipe scan and its merge with editingRecipe, kept while the Add or
        /// Change dialog is open.
        /// </summary>
        private Recipe scannedRecipe;
        private Recipe combinedRecipe;
        /// <summary>
        /// The part the last selection scan was for, used once its text dialog is accepted. It is
        /// saved across re-creation as an int.
        /// </summary>
        private ExtractProperty scannedProperty;
        /// <summary>
        /// Index of the corner being dragged, or -1 when none is; Down sets it and Up clears it.
        /// </summary>
        private int draggedCornerPoint = -1;

        private ImageView imgScanPhoto;
        private TextView txtPdfPage;
        private Spinner spnScanSelectionTo;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.RecipeEditShareScanPage);
            SetSupportActionBar(FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar));
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);

            // Any value other than the PDF mode's name, including none at all, gives Photo mode.
            scanner.ScanPageMode = Intent.GetStringExtra("Params") == ScanPageMode.PDF.ToString() ? ScanPageMode.PDF : ScanPageMode.Photo;

            var lstScannablePhotos = FindViewById<RecyclerView>(Resource.Id.lstScannablePhotos);
            lstScannablePhotos.SetLayoutManager(new LinearLayoutManager(this, LinearLayoutManager.Horizontal, false));
            // SelectPhoto is the adapter's tap callback.
            scannablePhotosAdapter = new ScannablePhotosRecyclerListAdapter(this, scannablePhotos, SelectPhoto);
            lstScannablePhotos.SetAdapter(scannablePhotosAdapter);

            imgScanPhoto = FindViewById<ImageView>(Resource.Id.imgScanPhoto);
            imgScanPhoto.SetOnTouchListener(this);
            txtPdfPage = FindViewById<TextView>(Resource.Id.txtPdfPage);
            FindViewById(Resource.Id.layoutPdfPages).Visibility = scanner.ScanPageMode == ScanPageMode.PDF ? ViewStates.Visible : ViewStates.Gone;
            // ShowPdfPage rejects page numbers out of range, and the shown page and label then
            // stay as they were.
            FindViewById<Button>(Resource.Id.btnPreviousPdfPage).Click += (s, e) => ShowPdfPage(scanner.PdfPageNumber - 1);
            FindViewById<Button>(Resource.Id.btnNextPdfPage).Click += (s, e) => ShowPdfPage(scanner.PdfPageNumber + 1);

            var btnScanRecipe = FindViewById<Button>(Resource.Id.btnScanRecipe);
            btnScanRecipe.Text = AppResources.RecipeScan_Scan_recipe;
            btnScanRecipe.Click += async (s, e) => await ScanRecipe();
            var btnScanSelection = FindViewById<Button>(Resource.Id.btnScanSelection);
            btnScanSelection.Text = AppResources.RecipeScan_Scan_selection_to;
            btnScanSelection.Click += async (s, e) => await ScanSelection();
            spnScanSelectionTo = FindViewById<Spinner>(Resource.Id.spnScanSelectionTo);
            // The spinner's labels follow SelectionProperties in order, so ScanSelection can use
            // the spinner position as an index into that array.
            spnScanSelectionTo.Adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, SelectionProperties.Select(RecipeScannerBase.GetLabelForExtractProperty).ToList());
            var btnPreviewRecipe = FindViewById<Button>(Resource.Id.btnPreviewRecipe);
            btnPreviewRecipe.Text = AppResources.RecipeScan_Preview_recipe;
            btnPreviewRecipe.Click += async (s, e) => await PreviewRecipe();

            // Saved state is checked before the share extra, so a re-created page is not reloaded
            // from the share. Otherwise the PDF picker or the camera page is started, and the page
            // waits for OnActivityResult.
            var sharePhotoUris = Intent.GetParcelableArrayListExtra("SharePhotoUris");
            if (bundle != null)
            {
                RestoreInstanceState(bundle);
            }
            else if (sharePhotoUris != null)
            {
                ShowPhotos(sharePhotoUris);
            }
            else if (scanner.ScanPageMode == ScanPageMode.PDF)
            {
                // The open-document picker is filtered to PDF files.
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

            // A cancelled or empty result closes the page, as there is nothing to scan.
            if (resultCode != Result.Ok || data == null)
            {
                Finish();
            }
            else if (requestCode == TakePhotosRequestCode)
            {
                ShowPhotos(data.GetParcelableArrayListExtra("Photos"));
            }
            else if (requestCode == PickPdfRequestCode)
            {
                pdfUri = data.Data;
                // The first-run message shows only when the first page rendered; on failure
                // ShowPdfPage has already shown an error.
                if (ShowPdfPage(0))
                {
                    // A PDF counts as one photo for the message.
                    _ = scanner.ShowFirstRunMessageIfRequired(this, 1);
                }
            }
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);

            scanner.OnSaveInstanceState(outState);
            // Photos are kept as their URI strings, and RestoreInstanceState rebuilds them from
            // these.
            outState.PutStringArray("ScannablePhotos", scannablePhotos.Select(p => p.UriString).ToArray());
            outState.PutInt("SelectedPhotoIndex", selectedPhotoIndex);
            // Null in photo mode; RestoreInstanceState reads a null here as photo mode.
            outState.PutString("PdfUri", pdfUri?.ToString());
            // The recipe goes through the same serializer as page parameters.
            outState.PutString("EditingRecipe", ParameterSerializer.Serialize(editingRecipe));
            outState.PutInt("ScannedProperty", (int)scannedProperty);
        }

        /// <summary>
        /// The photo or page is shown again first, so the scanner's corners are restored within it.
        /// </summary>
        private void RestoreInstanceState(Bundle bundle)
        {
            editingRecipe = ParameterSerializer.Deserialize<Recipe>(bundle.GetString("EditingRecipe"));
            scannedProperty = (ExtractProperty)bundle.GetInt("ScannedProperty");
            var pdf = bundle.GetString("PdfUri");
            if (pdf != null)
            {
                pdfUri = Android.Net.Uri.Parse(pdf);
                // Rendering the page again sets scanner.PdfPageNumber and reselects the whole page
                // before the scanner's own state is restored below.
                ShowPdfPage(bundle.GetInt("RecipeScannerPdfPageNumber"));
            }
            else
            {
                scannablePhotos = new ObservableCollection<ScannablePhoto>(bundle.GetStringArray("ScannablePhotos").Select(uri => new ScannablePhoto { UriString = uri }));
                scannablePhotosAdapter.UpdateDataSet(scannablePhotos);
                SelectPhoto(bundle.GetInt("SelectedPhotoIndex"));
            }

            // ShowPdfPage or SelectPhoto has just set the photo. It is kept aside in case the
            // scanner's restored state has none, and the restore then replaces the whole-photo
            // selection that ShowPhoto made.
            var photo = scanner.Photo;
            scanner.RestoreInstanceState(bundle);
            scanner.Photo = scanner.Photo ?? photo;
        }

        private void ShowPhotos(IEnumerable<IParcelable> uris)
        {
            // OfType drops any parcelable that is not a URI. With an empty result nothing is
            // shown, since SelectPhoto(0) is then out of range.
            scannablePhotos = new ObservableCollection<ScannablePhoto>(uris.OfType<Android.Net.Uri>().Select(uri => new ScannablePhoto { Uri = uri }));
            scannablePhotosAdapter.UpdateDataSet(scannablePhotos);
            SelectPhoto(0);
            // The number of photos is passed on to the first-run message.
            _ = scanner.ShowFirstRunMessageIfRequired(this, scannablePhotos.Count);
        }

        private void SelectPhoto(int index)
        {
            // Indexes out of range, such as 0 on an empty list, are ignored.
            if (index >= 0 && index < scannablePhotos.Count)
            {
                selectedPhotoIndex = index;
                ShowPhoto(scannablePhotos[index].GetPhotoForScan(this));
            }
        }

        /// <summary>
        /// Renders the PDF's page to a photo, as the service reads photos only.
        /// </summary>
        private bool ShowPdfPage(int pageNumber)
        {
            try
            {
                // The descriptor and the renderer are opened again for each page and disposed
                // after it.
                using (var fileDescriptor = ContentResolver.OpenFileDescriptor(pdfUri, "r"))
                using (var renderer = new PdfRenderer(fileDescriptor))
                {
                    pdfPageCount = renderer.PageCount;
                    // The check comes after the count is read, so the label's total stays current.
                    // For example, a 3-page file accepts 0 to 2.
                    if (pageNumber < 0 || pageNumber >= pdfPageCount)
                    {
                        return false;
                    }

                    using (var page = renderer.OpenPage(pageNumber))
                    {
                        // Scales the longer side to 2000 pixels. For example, a 612 × 792 page
                        // gives a scale of 2000/792 ≈ 2.525 and a 1545 × 2000 bitmap.
                        double scale = 2000.0 / Math.Max(page.Width, page.Height);
                        var bitmap = Bitmap.CreateBitmap((int)(page.Width * scale), (int)(page.Height * scale), Bitmap.Config.Argb8888);
                        // The page is rendered over white rather than over the bitmap's empty
                        // pixels.
                        bitmap.EraseColor(Color.White);
                        page.Render(bitmap, null, null, PdfRenderMode.ForDisplay);
                        // The page number is recorded only after the render has succeeded.
                        scanner.PdfPageNumber = pageNumber;
                        ShowPhoto(ImageUtils.ScaleBitmapForScanning(bitmap, 2000));
                        // The source bitmap is freed once ScaleBitmapForScanning has produced the
                        // bytes that are shown.
                        bitmap.Recycle();
                    }
                }
                // Shown 1-based: page index 0 of 3 reads "1 / 3".
                txtPdfPage.Text = (pageNumber + 1) + " / " + pdfPageCount;
                return true;
            }
            catch (Exception)
            {
                MessageBoxUtils.ShowMessageBox(this, AppResources.RecipeScan_Unrecognized_file_format, AppResources.RecipeScan_Scanning_error, AppResources.App_OK);
                return false;
            }
        }

        /// <summary>
        /// Shows the photo with the whole of it selected.
        /// </summary>
        private void ShowPhoto(byte[] photo)
        {
            // Item1 is taken as the width and Item2 as the height.
            var size = ImageUtils.GetImageDimensions(photo);
            scanner.Photo = photo;
            scanner.PhotoWidth = size.Item1;
            scanner.PhotoHeight = size.Item2;
            // Each new photo or page starts fully selected, dropping any corners placed on the one
            // before.
            scanner.SelectWholePhoto();
            ImageUtils.SetImageViewBitmapFromData(imgScanPhoto, photo, 0, Bitmap.Config.Argb8888);
        }

        /// <summary>
        /// A finger put on a corner of the selection drags it; points are taken in the photo's pixels.
        /// </summary>
        public bool OnTouch(View v, MotionEvent e)
        {
            // Converts view coordinates to photo pixels by the width ratio; a view of zero width
            // uses a scale of 1. For example, a 4000-pixel photo in a 1000-pixel view gives a
            // scale of 4, so a touch at x 250 becomes pixel 1000.
            double scale = v.Width > 0 ? scanner.PhotoWidth / v.Width : 1;
            double x = e.GetX() * scale, y = e.GetY() * scale;
            // The mask strips the pointer index bits, so multi-touch events compare as their base
            // action.
            switch ((MotionEventActions)((int)e.Action & (int)MotionEventActions.Mask))
            {
                case MotionEventActions.Down:
                    // A negative result means no corner was hit, and the drag then moves nothing.
                    draggedCornerPoint = scanner.GetCornerPointAt(x, y);
                    break;
                case MotionEventActions.Move:
                case MotionEventActions.Up:
                    if (draggedCornerPoint >= 0)
                    {
                        scanner.SetCornerPoint(draggedCornerPoint, x, y);
                    }
                    if (e.Action == MotionEventActions.Up)
                    {
                        draggedCornerPoint = -1;
                    }
                    break;
            }
            // Returning true consumes every event, so Move and Up keep arriving after Down.
            return true;
        }

        private async Task ScanRecipe()
        {
            // A PDF scan uses only the page shown. Photo mode scans every photo in the strip,
            // loading each one again.
            var photos = scanner.ScanPageMode == ScanPageMode.PDF ? new List<byte[]> { scanner.Photo } : scannablePhotos.Select(p => p.GetPhotoForScan(this)).ToList();
            (scannedRecipe, combinedRecipe) = await scanner.ScanAndGetRecipe(this, photos, editingRecipe);
            // Null means no recipe came back, and the page stays as it is.
            if (scannedRecipe == null)
            {
                return;
            }

            // The user chooses only when editingRecipe already holds parts and the scanner asks
            // for the dialog. The answer comes back in MessageBoxDialogDismissed.
            if (scanner.HasExistingRecipe(editingRecipe) && scanner.ShouldShowRecipeOverwriteAppendDialog(scannedRecipe, editingRecipe))
            {
                MessageBoxDialog.Show(this, AppResources.RecipeScan_Add_or_replace_recipe, AppResources.RecipeScan_Add_or_replace_recipe_description, AppResources.App_Add, AppResources.App_Change, true, OverwriteAppendDialogTag);
                return;
            }

            // Otherwise the merged recipe is taken without asking.
            SetScannedRecipe(combinedRecipe);
        }

        /// <summary>
        /// Add keeps the parts the recipe has and adds those it lacks; Change replaces them by those scanned.
        /// </summary>
        public void MessageBoxDialogDismissed(string tag, CustomMessageBoxResult result)
        {
            // Add is the positive button and takes the merge; Change is the negative one and takes
            // the new scan alone.
            if (tag == OverwriteAppendDialogTag && result == CustomMessageBoxResult.PositiveButton)
            {
                SetScannedRecipe(combinedRecipe);
            }
            else if (tag == OverwriteAppendDialogTag && result == CustomMessageBoxResult.NegativeButton)
            {
                SetScannedRecipe(scannedRecipe);
            }
            else if (tag == RecipeFoundDialogTag)
            {
                // Closing the found-recipe message opens the recipe whichever button was used.
                OpenRecipe();
            }
        }

        /// <summary>
        /// A recipe found whole opens to be saved; one found in part stays for its other parts to be scanned.
        /// </summary>
        private void SetScannedRecipe(Recipe recipe)
        {
            // Notes are handled after the scanner's update: a scan with notes replaces them, and a
            // scan without notes keeps the ones already there.
            scanner.UpdateRecipeFromScannedRecipe(editingRecipe, recipe);
            editingRecipe.Notes = string.IsNullOrEmpty(recipe.Notes) ? editingRecipe.Notes : recipe.Notes;
            // The flag follows whether editingRecipe now has notes.
            scanner.IsNotesSet = !string.IsNullOrEmpty(editingRecipe.Notes);
            // When primary parts are missing, the page stays open with the partial message so more
            // parts can be scanned.
            if (!RecipeScannerBase.HasAllRecipePrimaryPropertiesSet(editingRecipe))
            {
                _ = scanner.ShowFoundPartialRecipeMessage(this, editingRecipe);
            }
            else if (scanner.ShouldShowFoundRecipeFirstRunMessage)
            {
                MessageBoxDialog.Show(this, RecipeScannerBase.RecipeFoundFirstRunMessageTitle(editingRecipe), scanner.RecipeFoundFirstRunMessage, AppResources.App_OK, string.Empty, true, RecipeFoundDialogTag);
                // Marked as shown right away; the recipe opens when the message is dismissed,
                // through the RecipeFoundDialogTag case.
                scanner.SetHasBeenShownRecipeFoundFirstRunMessage();
            }
            else
            {
                OpenRecipe();
            }
        }

        private async Task ScanSelection()
        {
            // A spinner with no selection reports -1, which is taken as the first entry, Title.
            var extractProperty = SelectionProperties[Math.Max(0, spnScanSelectionTo.SelectedItemPosition)];
            // The scanner reads only its current selection, and null text means there is nothing
            // to offer.
            var (text, selectedPhoto) = await scanner.ScanAndGetSelectedText(this, extractProperty);
            if (text != null)
            {
                // Remembered for the dialog's answer, which arrives in
                // RecipeEditScannedTextDialogDismissed.
                scannedProperty = extractProperty;
                RecipeEditScannedTextDialog.Show(this, extractProperty, text, selectedPhoto);
            }
        }

        public async void RecipeEditScannedTextDialogDismissed(RecipeEditScannedTextDialogResult result, string scannedText)
        {
            // Only text that is accepted and not blank is written, to the part chosen when the
            // selection was scanned; anything else changes nothing.
            if (result == RecipeEditScannedTextDialogResult.Accept && !string.IsNullOrWhiteSpace(scannedText))
            {
                scanner.SetScannedProperty(editingRecipe, scannedProperty, scannedText);
                await scanner.ShowFirstRunSetPropertyMessageIfRequired(this, editingRecipe);
            }
        }

        private async Task PreviewRecipe()
        {
            // Preview needs at least one part scanned; otherwise a message explains and the page
            // stays open.
            if (!RecipeScannerBase.HasAnyRecipePropertiesSet(editingRecipe))
            {
                await Core.ServiceLocator.MessageBoxUtils.ShowMessageBox(this, scanner.RecipeNotFoundMessage, AppResources.RecipeScan_No_recipe_found);
                return;
            }

            OpenRecipe();
        }

        private void OpenRecipe()
        {
            // The recipe is passed on unsaved, and the edit page's Save stores it. Finishing here
            // takes this page off the back stack.
            RecipeEditPage.AddRecipe(this, editingRecipe);
            Finish();
        }
    }
}
