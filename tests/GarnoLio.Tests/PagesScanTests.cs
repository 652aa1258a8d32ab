using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Android.App;
using Android.Content;
using Android.OS;
using Android.StandIn;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using GarnoLio.Core;
using GarnoLio.Core.DataModel;
using GarnoLio.Core.ServiceInterface;
using GarnoLio.Core.Sync;
using GarnoLio.Pages;
using GarnoLioService;
using Localization.Core;
using Xunit;

namespace GarnoLio.Tests
{
    /// <summary>
    /// The scan page on the device from the MainLauncher: shared photos, one chosen from their
    /// thumbnails and scanned part by part, then all scanned whole; a PDF's page rendered on the
    /// device and scanned; the app's messages when a scan fails or finds nothing. The service
    /// replacement runs in-process, with no account signed in.
    /// </summary>
    [Collection("Core")]
    public class PagesScanTests : DevicePageTests, IDisposable
    {
        /// <summary>
        /// Started once per test instance and stopped in Dispose after the inherited cleanup.
        /// </summary>
        private readonly GarnoLioServer server;

        public PagesScanTests(CoreFixture fixture)
            : base(fixture)
        {
            server = StartService(new ServiceOptions());
            // Each test scans as on the first run, with the first-run messages still to show.
            AppSettings.HasBeenShownRecipeScanRecipeFoundFirstRunMessage = false;
            AppSettings.HasBeenShownRecipeScanSetPropertyFirstRunMessage = false;
            AppSettings.HasBeenShownRecipeScanPDFPageSelectAndScanFirstRunMessage = false;
            AppSettings.HasBeenShownRecipeScanMultiplePhotosSelectedFirstRunMessage = false;
        }

        void IDisposable.Dispose()
        {
            // Resolves to the accessible Dispose method, not this explicit implementation, so the
            // page cleanup runs before the server stops.
            Dispose();
            server.Dispose();
        }

        [TesseractFact]
        public void Shared_photos_are_scanned_part_by_part_through_the_scanned_text_dialog_then_whole_into_the_recipe()
        {
            // The blank photo is index 0 and the printed recipe is index 1, which is why row
            // holder 1 is the thumbnail clicked below.
            var photos = new List<IParcelable> { Android.Net.Uri.FromFile(new Java.IO.File(BlankPhoto())), Android.Net.Uri.FromFile(new Java.IO.File(TestFile("PrintedRecipe.png"))) };
            // Sending several streams at once is what raises the multiple-photos first-run message
            // checked next.
            Device.StartActivity(new Intent(Intent.ActionSendMultiple).SetType("image/png").PutParcelableArrayListExtra(Intent.ExtraStream, photos), null, -1);
            WaitFor(() => Device.TopWindow is AlertDialog);
            Assert.Equal(AppResources.RecipeScan_FirstRunMessage_MultiplePhotosSelected, ((AlertDialog)Device.TopWindow).Message);
            PressPositive();
            var thumbnails = Device.TopActivity.FindViewById<RecyclerView>(Resource.Id.lstScannablePhotos);
            // There is one thumbnail per shared photo.
            Assert.Equal(2, thumbnails.GetAdapter().ItemCount);
            thumbnails.GetRowHolder(1).ItemView.FindViewById(Resource.Id.imgPhoto).PerformClick();

            // The printed photo is 700 x 420 and all of it is selected at first; the title's line is at the top.
            Drag(700, 420, 700, 65);
            Drag(0, 420, 0, 65);
            // Spinner position 0 is the part whose scanned text the next line expects to be the
            // title.
            ScanSelectionTo(0);
            Assert.Equal("Lemon Pancakes", DialogText("txtScannedText"));
            PressPositive();
            WaitFor(() => Device.TopWindow is AlertDialog);
            // Accepting the first part brings up the next first-run message, which has to be
            // dismissed before the selection can be dragged again.
            Assert.Equal(AppResources.RecipeScan_FirstRunMessage_Ingredients_Android_iOS, ((AlertDialog)Device.TopWindow).Message);
            PressPositive();

            // The page made anew, as when the device turns, keeps the photo chosen, the selection and the title.
            Device.TopActivity.Recreate();
            // Lets the recreated activity finish restoring before the next touches reach its photo
            // view.
            Device.RunUntilIdle(50);

            // The ingredients with their heading, which the part leaves out.
            Drag(700, 65, 700, 240);
            Drag(0, 65, 0, 240);
            Drag(0, 0, 0, 80);
            Drag(700, 0, 700, 80);
            ScanSelectionTo(2);
            // Only the start is pinned, because the tail of the recognised ingredient text is not
            // checked.
            Assert.StartsWith("2 eggs\n1 cup flour\n1", DialogText("txtScannedText"));
            PressPositive();
            WaitFor(() => Device.TopWindow is AlertDialog);
            PressPositive();

            // The whole photo into a recipe that has content: Add keeps the parts scanned and adds the directions.
            Tap(Resource.Id.btnScanRecipe);
            WaitFor(() => Device.TopWindow is AlertDialog dialog && dialog.Title == AppResources.RecipeScan_Add_or_replace_recipe);
            PressPositive();
            WaitFor(() => Device.TopWindow is AlertDialog);
            // The found dialog's title is the format string filled with the title scanned earlier.
            Assert.Equal(string.Format(AppResources.RecipeScan_Found_recipe_RECIPE_TITLE, "Lemon Pancakes"), Device.TopWindow.Title);
            PressPositive();
            WaitFor(() => Device.TopActivity is RecipeEditPage);

            Assert.Equal("Lemon Pancakes", Text(Resource.Id.txtTitle));
            Assert.StartsWith("2 eggs\n1 cup flour\n1", Text(Resource.Id.txtIngredients));
            // The title and ingredients come from the parts kept by Add, and the directions come
            // from the whole-photo scan.
            Assert.Equal("Whisk the eggs with the flour.\nFry in a hot pan.", Text(Resource.Id.txtDirections));
        }

        [TesseractFact]
        public void A_PDF_page_is_rendered_on_the_device_and_scanned_into_a_recipe()
        {
            // The device hands this file to the app's document picker; the finally block clears it
            // so later tests pick nothing.
            Device.PickedDocument = TestFile("PrintedRecipePages.pdf");
            try
            {
                Menu(Resource.Id.item_add);
                ((MenuWindow)Device.TopWindow).Pick(Resource.Id.item_scanpdf);
                WaitFor(() => Device.TopWindow is AlertDialog);
                Assert.Equal(AppResources.RecipeScan_FirstRunMessagePdf, ((AlertDialog)Device.TopWindow).Message);
                PressPositive();
                // The counter reads current page / page count, and stepping back to page 1 means
                // that page is the one scanned.
                Assert.Equal("1 / 2", Text(Resource.Id.txtPdfPage));
                Tap(Resource.Id.btnNextPdfPage);
                Assert.Equal("2 / 2", Text(Resource.Id.txtPdfPage));
                Tap(Resource.Id.btnPreviousPdfPage);

                Tap(Resource.Id.btnScanRecipe);
                WaitFor(() => Device.TopWindow is AlertDialog);
                PressPositive();
                WaitFor(() => Device.TopActivity is RecipeEditPage);

                Assert.Equal("Tomato Soup", Text(Resource.Id.txtTitle));
                Assert.Equal("4 tomatoes\n1 onion", Text(Resource.Id.txtIngredients));
                Assert.Equal("Chop the onion.\nSimmer for 20 minutes.", Text(Resource.Id.txtDirections));
            }
            finally
            {
                Device.PickedDocument = null;
            }
        }

        [TesseractFact]
        public void A_scan_that_fails_or_finds_nothing_shows_the_apps_message_and_opens_no_edit_page()
        {
            Share(BlankPhoto(), "image/png");
            WaitFor(() => Device.TopActivity is RecipeEditShareScanPage);

            // Scanning the whole blank photo gives the no-text title.
            ScanAndExpect(AppResources.RecipeScan_No_text_found);
            ScanSelectionTo(0);
            Assert.Equal(AppResources.RecipeScan_No_text_found, Device.TopWindow.Title);
            // A selection scan on the same photo has the same title but its own message.
            Assert.Equal(AppResources.RecipeScan_No_text_was_found_in_the_selection, ((AlertDialog)Device.TopWindow).Message);
            PressPositive();

            var networkUtils = ServiceLocator.NetworkUtils;
            // Reports no connection; the original is put back in finally so later scans see the
            // real check.
            ServiceLocator.NetworkUtils = new OfflineNetworkUtils();
            try
            {
                ScanAndExpect(AppResources.RecipeScan_No_internet_connection);
            }
            finally
            {
                ServiceLocator.NetworkUtils = networkUtils;
            }

            // No service answers at this address.
            WebServiceClient.BaseAddress = "http://127.0.0.1:" + FreePort() + "/";
            // ScanAndExpect leaves this dialog open, so its message can still be read here.
            ScanAndExpect(AppResources.RecipeScan_Scanning_error);
            Assert.Equal(AppResources.RecipeScan_An_error_occured_while_scanning_Please_try_again_later, ((AlertDialog)Device.TopWindow).Message);

            // A preview after the failed scans finds no recipe, and the page stays open.
            Tap(Resource.Id.btnPreviewRecipe);
            Assert.Equal(AppResources.RecipeScan_No_recipe_found, Device.TopWindow.Title);
            Assert.IsType<RecipeEditShareScanPage>(Device.TopActivity);
        }

        /// <summary>
        /// Taps scan, waits for the dialog and checks that no edit page opened. Every dialog is
        /// dismissed except the scanning error, which stays up for the caller to inspect.
        /// </summary>
        private void ScanAndExpect(string title)
        {
            Tap(Resource.Id.btnScanRecipe);
            WaitFor(() => Device.TopWindow is AlertDialog);
            Assert.Equal(title, Device.TopWindow.Title);
            Assert.IsType<RecipeEditShareScanPage>(Device.TopActivity);
            if (title != AppResources.RecipeScan_Scanning_error)
            {
                PressPositive();
            }
        }

        /// <summary>
        /// Chooses the spinner position, taps the selection scan and waits for the result dialog,
        /// which the caller then reads and dismisses.
        /// </summary>
        private static void ScanSelectionTo(int part)
        {
            Device.TopActivity.FindViewById<Spinner>(Resource.Id.spnScanSelectionTo).Select(part);
            Tap(Resource.Id.btnScanSelection);
            WaitFor(() => Device.TopWindow is AlertDialog);
        }

        /// <summary>
        /// Dialog views are looked up through ResourceTable by their name, then read as a TextView
        /// in the top window.
        /// </summary>
        private static string DialogText(string idName)
        {
            return ((TextView)Device.TopWindow.FindViewById(ResourceTable.Id("id", idName))).Text;
        }

        /// <summary>
        /// Sends a down at the first point, then a single move and an up at the second, all in the
        /// photo view's coordinates.
        /// </summary>
        private static void Drag(float x1, float y1, float x2, float y2)
        {
            var view = Device.TopActivity.FindViewById(Resource.Id.imgScanPhoto);
            view.DispatchTouchEvent(new MotionEvent(MotionEventActions.Down, x1, y1));
            view.DispatchTouchEvent(new MotionEvent(MotionEventActions.Move, x2, y2));
            view.DispatchTouchEvent(new MotionEvent(MotionEventActions.Up, x2, y2));
        }

        private static void Share(string file, string type)
        {
            var share = new Intent(Intent.ActionSend).SetType(type);
            share.PutExtra(Intent.ExtraStream, Android.Net.Uri.FromFile(new Java.IO.File(file)));
            Device.StartActivity(share, null, -1);
            Device.RunUntilIdle(50);
        }

        /// <summary>
        /// A white photo of 400 x 300 with no text.
        /// </summary>
        private static string BlankPhoto()
        {
            // File.Create truncates, so every call rewrites the same file.
            var blank = Path.Combine(Device.Folder("files"), "blank-page.png");
            using (var file = File.Create(blank))
            {
                // PNG is lossless, so the quality argument of 100 has no effect on the output.
                Android.Graphics.Bitmap.CreateBitmap(400, 300, Android.Graphics.Bitmap.Config.Argb8888).Compress(Android.Graphics.Bitmap.CompressFormat.Png, 100, file);
            }
            return blank;
        }

        private static string TestFile(string name)
        {
            var path = Path.Combine(Device.Folder("files"), name);
            // The resource name is the fixed prefix plus the file name; if no resource matches,
            // the stream is null and CopyTo throws.
            using (var stream = typeof(PagesScanTests).Assembly.GetManifestResourceStream("GarnoLio.Tests.Resources." + name))
            using (var file = File.Create(path))
            {
                stream.CopyTo(file);
            }
            return path;
        }

        /// <summary>
        /// Stands in for the network check so the scan takes its no-connection path.
        /// </summary>
        private sealed class OfflineNetworkUtils : INetworkUtils
        {
            public bool IsInternetConnectionAvailable() => false;
        }
    }
}
