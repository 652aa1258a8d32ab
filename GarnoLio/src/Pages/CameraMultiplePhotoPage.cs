/*
 * An Android activity that takes a series of photos with the back camera, shows each one for
 * review, lets the user retake the latest or add another, and returns all saved photo URIs to the
 * caller as an activity result. It switches between a capture mode (live preview and shutter
 * button) and a review mode (last photo, thumbnails, retake, add and scan buttons) through
 * SetIsTakingPhotoState, which is driven by the isTakingPhoto flag. The photoUris list is the
 * shared state: a capture appends to it, retake removes its last entry, and the thumbnail adapter
 * and scan button title read it. The list and the mode flag are saved and restored when the
 * activity is recreated. Capture is asynchronous: the click disables the button and plays a flash
 * and sound, then after a short delay the camera controller saves to a temp file and reports back
 * through a callback.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Camera.Core;
using AndroidX.Camera.View;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.Core.Content;
using AndroidX.RecyclerView.Widget;
using Java.IO;
using Java.Lang;
using Localization.Core;
using GarnoLio.Common;
using GarnoLio.Core;
using GarnoLio.Pages.Adapters;
using System.Collections.Generic;
using System.Linq;

namespace GarnoLio.Pages
{
    [Activity]
    public class CameraMultiplePhotoPage : BasePage
    {
        /// <summary>
        /// Ordered list of captured photos. The last entry is the one shown in review mode and the
        /// one Retake removes. On restore, the whole list is replaced.
        /// </summary>
        private List<Android.Net.Uri> photoUris = new List<Android.Net.Uri>();

        private LifecycleCameraController cameraController;
        private PreviewView previewView;
        private View shutterOverlay;
        private ImageView imgCaptured;
        private ImageButton btnTakePhoto;
        private TextView txtRetakePhoto;
        private TextView txtAddAnotherPhoto;
        private Button btnScanPhotos;
        private ImageButton btnPreviewClose;
        private ImageButton btnCapturedClose;
        private RecyclerView lvwCameraThumbnails;
        private MediaActionSound shutterSound;
        /// <summary>
        /// True while capture mode is shown. A fresh start sets it to true, and a restore takes its
        /// saved value.
        /// </summary>
        private bool isTakingPhoto;

        /// <summary>
        /// Integer math with the multiply done first, so a 1080 px wide screen gives 1080 * 4 / 3 =
        /// 1440 px as the target preview size.
        /// </summary>
        private int PreviewPhotoSizePixels => UI.ScreenWidthPixels * 4 / 3;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Both layouts must supply every view id looked up below. The tablet layout uses its
            // left panel, not the toolbar, for the top inset.
            if (!UI.IsTablet)
            {
                SetContentView(Resource.Layout.camera_multiple_photo_page_phone);

                SetWindowInsetsListenerForTopAndBottom(
                    FindViewById<ConstraintLayout>(Resource.Id.toolbarLayout),
                    FindViewById<ConstraintLayout>(Resource.Id.controlsLayout)
                );
            }
            else
            {
                SetContentView(Resource.Layout.camera_multiple_photo_page_tablet);

                SetWindowInsetsListenerForTopAndBottom(
                    FindViewById<ConstraintLayout>(Resource.Id.leftPanel),
                    FindViewById<ConstraintLayout>(Resource.Id.controlsLayout)
                );
            }

            // A non-null bundle means the activity is being recreated, so the mode and photo list
            // come from OnSaveInstanceState. Otherwise it starts in capture mode.
            if (bundle != null)
            {
                isTakingPhoto = bundle.GetBoolean("isTakingPhoto");

                // If the key is absent, the list is null and photoUris stays empty.
                var set = bundle.GetParcelableArrayList("photoUris");
                if (set != null)
                {
                    photoUris = set.Cast<Android.Net.Uri>().ToList();
                }
            }
            else
            {
                isTakingPhoto = true;
            }

            previewView = FindViewById<PreviewView>(Resource.Id.previewView);
            shutterOverlay = FindViewById<View>(Resource.Id.shutterOverlay);
            imgCaptured = FindViewById<ImageView>(Resource.Id.imgCaptured);
            btnTakePhoto = FindViewById<ImageButton>(Resource.Id.btnTakePhoto);
            txtRetakePhoto = FindViewById<TextView>(Resource.Id.txtRetakePhoto);
            txtAddAnotherPhoto = FindViewById<TextView>(Resource.Id.txtAddAnotherPhoto);
            btnScanPhotos = FindViewById<Button>(Resource.Id.btnScanPhotos);
            btnPreviewClose = FindViewById<ImageButton>(Resource.Id.btnPreviewClose);
            btnCapturedClose = FindViewById<ImageButton>(Resource.Id.btnCapturedClose);

            // The controller is bound to this activity's lifecycle, so the camera follows the
            // activity's start and stop. The preview view is attached to it afterwards.
            cameraController = new LifecycleCameraController(this);
            cameraController.CameraSelector = CameraSelector.DefaultBackCamera;
            cameraController.BindToLifecycle(this);

            previewView.Controller = cameraController;

            // The click sound is loaded here so that Play in TakePhoto_Click does not have to wait
            // for loading.
            shutterSound = new MediaActionSound();
            shutterSound.Load(MediaActionSoundType.ShutterClick);

            // Set button text
            txtRetakePhoto.Text = AppResources.Camera_Retake;
            txtAddAnotherPhoto.Text = AppResources.Camera_Add_another_photo;

            // Add event handlers
            btnTakePhoto.Click += TakePhoto_Click;
            txtRetakePhoto.Click += RetakePhoto_Click;
            txtAddAnotherPhoto.Click += AddAnotherPhoto_Click;
            btnScanPhotos.Click += ScanPhotos_Click;
            btnPreviewClose.Click += Close_Click;
            btnCapturedClose.Click += Close_Click;

            // Setup thumbnails
            lvwCameraThumbnails = FindViewById<RecyclerView>(Resource.Id.lvwCameraThumbnails);
            lvwCameraThumbnails.HasFixedSize = true;
            lvwCameraThumbnails.SetLayoutManager(new LinearLayoutManager(this, LinearLayoutManager.Horizontal, false));
            // This sets the thumbnail list to Gone in capture mode, but SetIsTakingPhotoState runs
            // later and overrides that with Invisible or Visible.
            UpdateCameraThumbnails();

            // After a restore, the last photo is put back in the review image. This also happens
            // in capture mode, where the image stays hidden until review mode is shown.
            if (photoUris.Count > 0)
            {
                SetImagePreview(photoUris.Last());
            }

            // Last step, Set state
            SetIsTakingPhotoState(isTakingPhoto);
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            outState.PutBoolean("isTakingPhoto", isTakingPhoto);
            // Each Android.Net.Uri is parcelable, so the list can be cast for the bundle and cast
            // back in OnCreate.
            outState.PutParcelableArrayList("photoUris", photoUris.Cast<IParcelable>().ToList());

            base.OnSaveInstanceState(outState);
        }

        private void Close_Click(object sender, System.EventArgs e)
        {
            // Finishes without setting a result, unlike ScanPhotos_Click.
            Finish();
        }

        private void ScanPhotos_Click(object sender, System.EventArgs e)
        {
            // Pass back via activity result
            Intent intent = new Intent();
            // The caller receives the photos under the "Photos" extra with Result.Ok.
            intent.PutParcelableArrayListExtra("Photos", photoUris.ToArray());
            SetResult(Result.Ok, intent);

            Finish();
        }

        /// <summary>
        /// The adapter is created on the first call. Later calls hand the same list to
        /// UpdateDataSet.
        /// </summary>
        public void UpdateCameraThumbnails()
        {
            lvwCameraThumbnails.Visibility = isTakingPhoto
                ? ViewStates.Gone
                : ViewStates.Visible;

            if (lvwCameraThumbnails.GetAdapter() == null)
            {
                lvwCameraThumbnails.SetAdapter(new CameraThumbnailsRecyclerListAdapter(this, photoUris));
            }
            else
            {
                ((CameraThumbnailsRecyclerListAdapter)lvwCameraThumbnails.GetAdapter()).UpdateDataSet(photoUris);
            }
        }

        private void TakePhoto_Click(object sender, System.EventArgs e)
        {
            // Only one capture runs at a time; the button is enabled again when capture mode is
            // shown or the capture fails.
            btnTakePhoto.Enabled = false;
            AnimateShutter();
            shutterSound.Play(MediaActionSoundType.ShutterClick);

            // Allow time for animation to run
            previewView.PostDelayed(() =>
            {
                // Each capture writes to the path returned by GetCameraPhotoTempFileNameAndPath.
                // The callbacks are dispatched on the main executor.
                var outputOptions = new ImageCapture.OutputFileOptions.Builder(new Java.IO.File(RecipePhotoFileUtils.GetCameraPhotoTempFileNameAndPath())).Build();

                cameraController.TakePicture(
                    outputOptions,
                    ContextCompat.GetMainExecutor(this),
                    new PhotoSavedCallback(
                        (ImageCapture.OutputFileResults outputFileResults) =>
                        {
                            // Success
                            if (outputFileResults.SavedUri != null)
                            {
                                // A successful save with a URI moves to review mode. Without a
                                // URI, the button is re-enabled and the page stays in capture
                                // mode.
                                PhotoTaken(outputFileResults.SavedUri);
                            }
                            else
                            {
                                btnTakePhoto.Enabled = true;
                            }
                        },
                        (ImageCaptureException imageCaptureException) =>
                        {
                            // Error
                            btnTakePhoto.Enabled = true;
                        }
                    )
                );
            }, 150);
        }

        private void AnimateShutter()
        {
            // Stopping any running animation and resetting alpha makes every flash start from
            // fully transparent.
            shutterOverlay.ClearAnimation();
            shutterOverlay.Alpha = 0f;
            shutterOverlay.SetLayerType(LayerType.Hardware, null); // GPU animation

            // The fade-out is chained in the end action, so it starts only after the 40 ms fade-in
            // has finished.
            shutterOverlay.Animate()
                .Alpha(1f)
                .SetDuration(40)
                .WithEndAction(new Runnable(() =>
                {
                    shutterOverlay.Animate()
                        .Alpha(0f)
                        .SetDuration(110)
                        .Start();
                }))
                .Start();
        }

        private void AddAnotherPhoto_Click(object sender, System.EventArgs e)
        {
            SetIsTakingPhotoState(true);
        }

        private void PhotoTaken(Android.Net.Uri photoUri)
        {
            // The list and the views are changed on the UI thread through the dispatcher. The
            // preview and thumbnails are refreshed before the switch to review mode.
            ServiceLocator.UIDispatcher.InvokeOnUI(() =>
            {
                photoUris.Add(photoUri);

                SetImagePreview(photoUri);
                UpdateCameraThumbnails();

                SetIsTakingPhotoState(false);
            });
        }

        private void SetImagePreview(Android.Net.Uri photoUri)
        {
            // The descriptor is opened read-only and disposed when the method returns.
            using var pfd = ContentResolver.OpenFileDescriptor(photoUri, "r");
            // The image is scaled toward PreviewPhotoSizePixels and turned by the rotation read
            // from the photo's EXIF data, then decoded as RGB565 into the review image.
            var imageData = ImageUtils.ScaleBitmapForMultipleCameraPhotoPreview(
                pfd.FileDescriptor,
                PreviewPhotoSizePixels, 
                MediaUtils.GetImageRotationFromUriExif(this, photoUri));

            ImageUtils.SetImageViewBitmapFromData(imgCaptured, imageData, 0, Bitmap.Config.Rgb565);
        }

        private void RetakePhoto_Click(object sender, System.EventArgs e)
        {
            // Remove last photo
            photoUris.RemoveAt(photoUris.Count - 1);

            UpdateCameraThumbnails();

            // Show takin photo layout
            SetIsTakingPhotoState(true);
        }

        /// <summary>
        /// Adapts two .NET delegates to CameraX's Java save callback. Deriving from
        /// Java.Lang.Object lets it be passed to Java, and OnCaptureStarted is left empty.
        /// </summary>
        private class PhotoSavedCallback : Java.Lang.Object, ImageCapture.IOnImageSavedCallback
        {
            private readonly System.Action<ImageCapture.OutputFileResults> _onSaved;
            private readonly System.Action<ImageCaptureException> _onError;

            public PhotoSavedCallback(
                System.Action<ImageCapture.OutputFileResults> onSaved,
                System.Action<ImageCaptureException> onError)
            {
                _onSaved = onSaved;
                _onError = onError;
            }

            public void OnError(ImageCaptureException exc)
            {
                _onError?.Invoke(exc);
            }

            public void OnCaptureStarted()
            {
            }

            public void OnImageSaved(ImageCapture.OutputFileResults output)
            {
                _onSaved?.Invoke(output);
            }
        }

        private void SetIsTakingPhotoState(bool isTakingPhoto)
        {
            // Every view below is visible in one mode and invisible in the other. The shutter
            // button is always re-enabled here, which ends the disabled state set in
            // TakePhoto_Click.
            this.isTakingPhoto = isTakingPhoto;

            previewView.Visibility = isTakingPhoto ? ViewStates.Visible : ViewStates.Invisible;
            btnPreviewClose.Visibility = isTakingPhoto ? ViewStates.Visible : ViewStates.Invisible;
            imgCaptured.Visibility = isTakingPhoto ? ViewStates.Invisible : ViewStates.Visible;
            btnCapturedClose.Visibility = isTakingPhoto ? ViewStates.Invisible : ViewStates.Visible;
            lvwCameraThumbnails.Visibility = isTakingPhoto ? ViewStates.Invisible : ViewStates.Visible;
            btnTakePhoto.Visibility = isTakingPhoto ? ViewStates.Visible : ViewStates.Invisible;
            btnTakePhoto.Enabled = true;
            txtRetakePhoto.Visibility = isTakingPhoto ? ViewStates.Invisible : ViewStates.Visible;
            // Adding is capped at 10 photos: with 10 in the list, the add button stays hidden even
            // in review mode.
            txtAddAnotherPhoto.Visibility = (isTakingPhoto || photoUris.Count >= 10) ? ViewStates.Invisible : ViewStates.Visible;
            btnScanPhotos.Visibility = isTakingPhoto ? ViewStates.Invisible : ViewStates.Visible;

            SetScanPhotosButtonTitle();
        }

        private void SetScanPhotosButtonTitle()
        {
            // With 0 or 1 photos the singular text is used. With 3 photos the count is formatted
            // into the plural text, giving the "n photos" form with 3.
            var buttonText = photoUris.Count <= 1
                ? AppResources.RecipeScan_Scan_photo
                : string.Format(AppResources.RecipeScan_Scan_n_photos, photoUris.Count);

            btnScanPhotos.Text = buttonText;
        }
    }
}
