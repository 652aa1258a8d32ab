using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using GarnoLio.Common;
using GarnoLio.Core.DataModel;
using Localization.Core;
using System;
using System.Threading.Tasks;

namespace GarnoLio.DataModel
{
    // This class exists in each platform because the scanner is very tightly coupled to the platform - the save instance, restore instance and get selected photo is different on each platform
    public class RecipeScanner : RecipeScannerBase
    {
        // Android Helpers - no equivalent on other platforms
        // Android touches are more sensitive it seems - bit hard to say because the point positioning is different on each device.
        public readonly float CornerMidCircleSizeRadius = UI.InchestoPx(0.0625f); // Radius is about the same as the corners look at 1cm x 1cm

        /// <summary>
        /// Four times the corner circle radius, which makes the touch target twice the circle's
        /// diameter.
        /// </summary>
        public override int TouchTargetSize
        {
            get
            {
                return (int)(CornerMidCircleSizeRadius * 4);
            }
        }

        // Android's max points are the size of the image being displayed. It keeps the math much easier as we mostly deal with points relative to image size anyway
        public override double MaxPointerX => PhotoWidth;

        public override double MaxPointerY => PhotoHeight;

        public override int ScanRectX { get { return (int)RectX; } }

        public override int ScanRectY { get { return (int)RectY; } }

        public override int ScanRectWidth { get { return (int)RectWidth; } }

        public override int ScanRectHeight { get { return (int)RectHeight; } }

        // OnSaveInstanceState
        public void OnSaveInstanceState(Bundle outState)
        {
            // The PDF page number is saved only in PDF mode.
            if (ScanPageMode == ScanPageMode.PDF)
            {
                outState.PutInt("RecipeScannerPdfPageNumber", PdfPageNumber);
            }

            if (ScanPageMode == ScanPageMode.Photo)
            {
                outState.PutByteArray("RecipeScannerPhoto", Photo);
                outState.PutByteArray("RecipeScannerScaledPhoto", ScaledPhoto);
            }

            // Four corner points are stored as separate X and Y doubles under indexed keys. These
            // keys must match the ones RestoreInstanceState reads.
            for (int i = 0; i < 4; i++)
            {
                outState.PutDouble("RecipeScannerCornerPoint" + i + "X", CornerPoints[i].X);
                outState.PutDouble("RecipeScannerCornerPoint" + i + "Y", CornerPoints[i].Y);
            }

            outState.PutString("RecipeScannerScanId", ScanId);
            outState.PutBoolean("RecipeScannerIsTitleSet", IsTitleSet);
            outState.PutBoolean("RecipeScannerIsServingSizeSet", IsServingSizeSet);
            outState.PutBoolean("RecipeScannerIsIngredientsSet", IsIngredientsSet);
            outState.PutBoolean("RecipeScannerIsDirectionsSet", IsDirectionsSet);
            outState.PutBoolean("RecipeScannerIsNotesSet", IsNotesSet);
            outState.PutBoolean("RecipeScannerIsPhotosSet", IsPhotosSet);
        }

        public void RestoreInstanceState(Bundle savedInstanceState)
        {
            // ScanPageMode must already be set before this call, because it decides which keys are
            // read.
            if (ScanPageMode == ScanPageMode.Photo)
            {
                Photo = savedInstanceState.GetByteArray("RecipeScannerPhoto");
                ScaledPhoto = savedInstanceState.GetByteArray("RecipeScannerScaledPhoto");
            }
            else
            {
                PdfPageNumber = savedInstanceState.GetInt("RecipeScannerPdfPageNumber");
            }

            for (int i = 0; i < 4; i++)
            {
                // Goes through SetCornerPoint rather than writing CornerPoints directly, so the
                // same setter path runs as during normal editing.
                SetCornerPoint(i, savedInstanceState.GetDouble("RecipeScannerCornerPoint" + i + "X"), savedInstanceState.GetDouble("RecipeScannerCornerPoint" + i + "Y"));
            }

            ScanId = savedInstanceState.GetString("RecipeScannerScanId");
            IsTitleSet = savedInstanceState.GetBoolean("RecipeScannerIsTitleSet");
            IsServingSizeSet = savedInstanceState.GetBoolean("RecipeScannerIsServingSizeSet");
            IsIngredientsSet = savedInstanceState.GetBoolean("RecipeScannerIsIngredientsSet");
            IsDirectionsSet = savedInstanceState.GetBoolean("RecipeScannerIsDirectionsSet");
            IsNotesSet = savedInstanceState.GetBoolean("RecipeScannerIsNotesSet");
            IsPhotosSet = savedInstanceState.GetBoolean("RecipeScannerIsPhotosSet");
        }

        public override async Task<byte[]> GetSelectedPhoto()
        {
            await Task.FromResult(0);
            // Crops to the selected rectangle in photo pixels. The 960 is passed to
            // CropAndScaleBitmap along with the crop.
            return ImageUtils.CropAndScaleBitmap(Photo, ScanRectX, ScanRectY, ScanRectWidth, ScanRectHeight, 960);
        }

        public override async Task<object> ShowProgressIndicator(object sender)
        {
            // The sender must be an Activity. The screen is kept on while scanning and cleared
            // again in HideProgressIndicator.
            await Task.FromResult(0);
            ((Android.App.Activity)sender).Window.SetFlags(WindowManagerFlags.KeepScreenOn, WindowManagerFlags.KeepScreenOn);

            return PopupHelper.ShowProgressPopup((Android.App.Activity)sender, AppResources.RecipeScan_Scanning);
        }

        public override void HideProgressIndicator(object sender, object progressIndcator)
        {
            ((Android.App.Activity)sender).Window.ClearFlags(WindowManagerFlags.KeepScreenOn);

            ((PopupWindow)progressIndcator).Dismiss();
        }
    }
}
