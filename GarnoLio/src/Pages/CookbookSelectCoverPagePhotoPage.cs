using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Provider;
using Android.Widget;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Views;
using GarnoLio.Common;
using GarnoLio.Core.DataModel;
using GarnoLio.Core.Common;
using GarnoLio.Pages.Adapters;
using Android.Graphics;
using Android.Net;
using Android.Support.Media;
using Java.IO;
using Android.Webkit;

namespace GarnoLio.Pages
{
    [Activity]
    public class CookbookSelectCoverPagePhotoPage : BasePage
    {
        /// <summary>
        /// One temp file name serves both directions: the cookbook going in and the chosen photo
        /// coming out. SetPhotoAndClose overwrites the cookbook bytes with the photo bytes under
        /// this name.
        /// </summary>
        private const string CookbookTempFileName = "CookbookCoverPagePhoto.tmp";

        // for the AddPhoto button popup menu
        private const int MENU_ITEM_TAKE_PHOTO = 0;
        private const int MENU_ITEM_CHOOSE_FROM_GALLERY = 1;

        /// <summary>
        /// Request codes are told apart in OnActivityResult. They must not clash with other codes
        /// this activity uses.
        /// </summary>
        private const int INTENT_REQUEST_TAKE_PHOTO = 1010;
        private const int INTENT_REQUEST_CHOOSE_FROM_GALLERY = 1011;

        private Button btnAddPhoto;

        private Java.IO.File photoDirectory;
        protected Java.IO.File photoFile;

        // all the cookbooks that can provide a cover page photo
        public List<CookbookCoverPagePhotoItemWithCookbook> CookbookCoverPagePhotoItemWithCookbooks;

        public static void Show(Activity activity, Cookbook cookbook, int requestCode)
        {
            // write the cookbook that requested the cover page photo to a temp file
            byte[] cookbookBytes = ObjectSerializer.Serialize(cookbook);
            // The cookbook goes through a temp file rather than the Intent. OnCreate reads it back
            // under the same name, so this must be written before the page starts.
            FileUtils.CreateTempFileFromByteArray(CookbookSelectCoverPagePhotoPage.CookbookTempFileName, cookbookBytes);

            var intent = new Intent(activity, typeof(CookbookSelectCoverPagePhotoPage));
            NavigationHelper.NavigateForResult(activity, intent, requestCode);
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            if (bundle != null)
            {
                this.RestoreInstanceState(bundle);
            }

            SetContentView(Resource.Layout.CookbookSelectCoverPagePhoto);

            // set up the Toolbar
            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.Title = Localization.Core.AppResources.Cookbook_Select_cover_page_background;

            // get the cookbook that requested the cover page photo
            var cookbook = ObjectSerializer.Deserialize<Cookbook>(FileUtils.GetByteArrayFromTempFilename(CookbookSelectCoverPagePhotoPage.CookbookTempFileName));

            // set the "Add your own photo" button text
            FindViewById<Button>(Resource.Id.btnAddPhoto).Text = Localization.Core.AppResources.Cookbook_Use_your_own_photo;
            
            // get all the cookbooks/cover pages that can provide a cover page photo
            CookbookCoverPagePhotoItemWithCookbooks = Cookbook.CreateCookbookCoverPagePhotoItemWithCookbooks(cookbook);

            // need to set the thumbnails here, since getting them in the adapter would require re-reading from the DB
            // each time the GridView calls GetView
            // also doing this once on screen load, since scaling the thumbnail is a time consuming operation
            foreach (var cookbookCoverPagePhotoItemWithCookbook in CookbookCoverPagePhotoItemWithCookbooks)
            {
                // set the thumbnail for this cookbook in the model
                cookbookCoverPagePhotoItemWithCookbook.Cookbook.CoverPagePhotoThumbnail = cookbookCoverPagePhotoItemWithCookbook.CookbookCoverPagePhotoItem.HasPhoto
                    ? ImageUtils.ScaleBitmapForCookbookCoverPagePhotoThumbnail(
                        ImageUtils.GetCookbookCoverPagePhoto(cookbookCoverPagePhotoItemWithCookbook.CookbookCoverPagePhotoItem.Filename), Cookbook.CookbookCoverPagePhotoThumbnailMaxWidthHeight) // path to a large photo -- scaled in this method call
                    : null;
            }

            // set up the GridView
            var gridView = FindViewById<GridView>(Resource.Id.GridView);
            var gridViewAdapter = new CookbookSelectCoverPagePhotoAdapter(this, CookbookCoverPagePhotoItemWithCookbooks);
            gridView.Adapter = gridViewAdapter;
            gridView.ItemClick += gridView_ItemClick;
            
            // set the events to add a photo from the gallery
            btnAddPhoto = FindViewById<Button>(Resource.Id.btnAddPhoto);
            btnAddPhoto.Click += AddPhoto_Click;
        }

        /// <summary>
        /// This saves the capture target so OnActivityResult can still find photoFile if the
        /// activity is recreated while the camera is open; OnSaveInstanceState calls it.
        /// </summary>
        public void SaveInstanceState(Bundle outState)
        {
            if (this.photoDirectory != null)
            {
                outState.PutString("photoDirectory", this.photoDirectory.Path);
            }

            if (this.photoFile != null)
            {
                outState.PutString("photoFileName", this.photoFile.Path);
            }
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            this.SaveInstanceState(outState);
        }

        public virtual void RestoreInstanceState(Bundle savedInstanceState)
        {
            if (savedInstanceState.ContainsKey("photoDirectory"))
            {
                this.photoDirectory = new Java.IO.File(savedInstanceState.GetString("photoDirectory"));
            }

            if (savedInstanceState.ContainsKey("photoFileName"))
            {
                this.photoFile = new Java.IO.File(savedInstanceState.GetString("photoFileName"));
            }
        }

        private void gridView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // The position indexes the same list given to the adapter, so list order and grid
            // order must match.
            var cookbookCoverPagePhotoItemWithCookbook = this.CookbookCoverPagePhotoItemWithCookbooks[e.Position];
            byte[] coverPagePhoto = cookbookCoverPagePhotoItemWithCookbook.CookbookCoverPagePhotoItem.HasPhoto
                ? ImageUtils.GetCookbookCoverPagePhoto(cookbookCoverPagePhotoItemWithCookbook.CookbookCoverPagePhotoItem.Filename)
                : null;

            SetPhotoAndClose(coverPagePhoto);
        }

        private void SetPhotoAndClose(byte[] photo)
        {
            var intent = new Intent();

            // With a null photo the result is still Ok, but it carries no temp file extra. The
            // caller can take that as choosing a cover with no photo.
            if (photo != null)
            {
                // write the photo to a temp file, since intent has issues moving too many bytes around
                byte[] photoBytes = ObjectSerializer.Serialize(photo);
                // This overwrites the temp file that held the incoming cookbook. The caller must
                // read the photo from the name in the extra before starting this page again.
                FileUtils.CreateTempFileFromByteArray(CookbookSelectCoverPagePhotoPage.CookbookTempFileName, photoBytes);

                intent.PutExtra("CookbookCoverPagePhotoTmpFile", CookbookSelectCoverPagePhotoPage.CookbookTempFileName);
            }

            // set the cover page photo on the parent fragment
            SetResult(Result.Ok, intent);
            // This calls the base OnBackPressed, skipping the override below, so the temp file
            // that now holds the photo is not deleted before the caller reads it.
            base.OnBackPressed();
        }

        // if the user backs out of this page, we want to delete the temp file we wrote the CookbookCoverPagePhoto.CoverPagePhoto to
        public override void OnBackPressed()
        {
            // Backing out with no choice removes the temp file. No result is set, so the caller
            // gets the default canceled result.
            FileUtils.DeleteFile(CookbookSelectCoverPagePhotoPage.CookbookTempFileName);

            base.OnBackPressed();
        }

        private void AddPhoto_Click(object sender, System.EventArgs e)
        {
            var popup = new Android.Support.V7.Widget.PopupMenu(this, this.btnAddPhoto);

            // to be able to take a photo we need at least one app that supports the IMAGE_CAPTURE intents
            if (GarnoLio.Common.LocalUtils.IsThereAnAppToTakePictures(this))
            {
                popup.Menu.Add(0, MENU_ITEM_TAKE_PHOTO, 0, Localization.Core.AppResources.RecipeEdit_Take_photo);
            }

            popup.Menu.Add(0, MENU_ITEM_CHOOSE_FROM_GALLERY, 0, Localization.Core.AppResources.RecipeEdit_Choose_photo_from_Gallery);

            popup.MenuItemClick += (s, args) =>
            {
                switch (args.Item.ItemId)
                {
                    case MENU_ITEM_TAKE_PHOTO:
                        TakePhoto();
                        break;
                    case MENU_ITEM_CHOOSE_FROM_GALLERY:
                        ChoosePhotoFromGallery();
                        break;
                }

            };

            popup.Show();
        }

        protected void ChoosePhotoFromGallery()
        {
            var intent = new Intent();
            intent.SetType("image/*");
            intent.SetAction(Intent.ActionGetContent);
            this.StartActivityForResult(Intent.CreateChooser(intent, Localization.Core.AppResources.RecipeEdit_Select_photo), CookbookSelectCoverPagePhotoPage.INTENT_REQUEST_CHOOSE_FROM_GALLERY);
        }

        protected void TakePhoto()
        {
            // The capture only starts if permission is already granted. If a request is shown
            // instead, nothing here resumes the capture after the user answers.
            if (GarnoLio.Common.PermissionHelper.CheckOrRequestPermissionForWriteExternalStorage(this))
            {
                this.StartImageCaptureIntent();
            }
        }

        protected void StartImageCaptureIntent()
        {
            // photos are to be saved in GarnoLio directory under the Pictures directory under the External Storage directory
            CreateDirectoryForPictures();

            // start the image capture Intent
            var intent = new Intent(MediaStore.ActionImageCapture);

            // create the uniquely named file to save the photo to and save it to photoFile
            photoFile = new Java.IO.File(this.photoDirectory, string.Format("GarnoLio_{0:yyyyMMdd_HHmmss}.jpg", System.DateTime.Now));

            Android.Net.Uri photoFileUri;

            // Android.Net.Uri.FromFile throws Android.OS.FileUriExposedException in Android 7+ (SDK 24+)
            // per their advice, we use a FileProvider to create the Uri for the file instead
            if ((int) Android.OS.Build.VERSION.SdkInt >= 24)
            {
                // remember, use this authority string in the Android manifest too
                photoFileUri = Android.Support.V4.Content.FileProvider.GetUriForFile(this, "com.syrotor.fileprovider",
                    photoFile);
            }
            else
            {
                // FromFile deprecated in Android 7+ (SDK 24+) but should still work on older Android versions
                photoFileUri = Android.Net.Uri.FromFile(photoFile);
            }

            // place the file to save the photo to in the Intent
            intent.PutExtra(MediaStore.ExtraOutput, photoFileUri);
            // These grant the camera app access to the FileProvider Uri. Without them it cannot
            // write the photo.
            intent.AddFlags(ActivityFlags.GrantReadUriPermission);
            intent.AddFlags(ActivityFlags.GrantWriteUriPermission);

            // start the Intent, asking for results (which will come back in OnActivityResults)
            this.StartActivityForResult(intent, CookbookSelectCoverPagePhotoPage.INTENT_REQUEST_TAKE_PHOTO);
        }

        protected int GetImageRotationFromFileExif(string path)
        {
            try
            {
                // get the image rotation from the EXIF data. If there is no rotation related EXIF data just return zero.
                var exif = new Android.Media.ExifInterface(path);
                // A default of 1 (normal orientation) maps to a rotation of 0 when the tag is
                // absent.
                int orientation = (int)exif.GetAttributeInt(Android.Media.ExifInterface.TagOrientation, 1);
                return this.GetImageRotationFromOrientation(orientation);
            }
            catch
            {
                // if we have any trouble getting the ExifInterface just proceed with no rotation
            }

            return 0;
        }

        protected int GetImageRotationFromUriExif(Android.Net.Uri uri)
        {
            try
            {
                // get the image rotation from the photo taken by the device's camera or photo chooser
                var stream = this.ContentResolver.OpenInputStream(uri);
                // This uses the support library ExifInterface, since the platform one has no
                // stream constructor on older APIs.
                var exif = new ExifInterface(stream);
                int orientation = (int)exif.GetAttributeInt(Android.Media.ExifInterface.TagOrientation, 1);
                // The stream is only closed on success. If parsing throws, the catch below leaves
                // it open.
                stream.Close();
                return this.GetImageRotationFromOrientation(orientation);
            }
            catch
            {
                // if we have any trouble getting the ExifInterface just proceed with no rotation
            }

            return 0;
        }

        /// <summary>
        /// EXIF orientation 6 becomes 90, 3 becomes 180 and 8 becomes 270 degrees. All other
        /// values, including mirrored ones, give 0.
        /// </summary>
        protected int GetImageRotationFromOrientation(int orientation)
        {
            // would prefer to use the ExifInterface orientation constants, but on some older devices they aren't set, so instead using their actual values -- yikes!
            if (orientation == 6)
            {
                return 90;
            }
            else if (orientation == 3)
            {
                return 180;
            }
            else if (orientation == 8)
            {
                return 270;
            }

            return 0;
        }

        protected void CreateDirectoryForPictures()
        {
            // photos are to be saved in GarnoLio directory under the Pictures directory under the External Storage directory
            photoDirectory = new Java.IO.File(Android.OS.Environment.GetExternalStoragePublicDirectory(
                Android.OS.Environment.DirectoryPictures), "GarnoLio");

            // create the directory (if it doesn't already exist) to save the photo to
            if (!photoDirectory.Exists())
            {
                // The Mkdirs result is not checked. If it fails, the capture proceeds with a file
                // in a missing directory.
                photoDirectory.Mkdirs();
            }
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            if (resultCode == Result.Ok)
            {
                if (requestCode == CookbookSelectCoverPagePhotoPage.INTENT_REQUEST_TAKE_PHOTO
                    || requestCode == INTENT_REQUEST_CHOOSE_FROM_GALLERY)
                {
                    // when taking a picture from the camera, broadcast this to the media scanner to make it available to other apps
                    if (requestCode == CookbookSelectCoverPagePhotoPage.INTENT_REQUEST_TAKE_PHOTO)
                    {
                        var mediaScanIntent = new Intent(Android.Content.Intent.ActionMediaScannerScanFile);
                        var contentUri = Android.Net.Uri.FromFile(photoFile);
                        mediaScanIntent.SetData(contentUri);
                        this.SendBroadcast(mediaScanIntent);
                    }

                    // for taking a photo, if all we get back from the Intent is a success code then get the photo using the file location we supplied to the camera Intent
                    // for selecting one from gallery we should get data back (the file URI), but for some reason not all photo galleries provide this data back, so workaround like before
                    var backUri = (Android.Net.Uri)null;
                    var rotation = 0;

                    // Gallery apps that return a content Uri are read through the ContentResolver.
                    // Otherwise the camera's file at photoFile is used, which needs photoFile to
                    // have survived any activity recreation.
                    if (data != null && data.Data != null)
                    {
                        backUri = data.Data;
                        rotation = this.GetImageRotationFromUriExif(backUri);
                    }
                    else
                    {
                        if (photoFile == null)
                        {
                            return;
                        }

                        backUri = Android.Net.Uri.FromFile(photoFile);
                        rotation = this.GetImageRotationFromFileExif(photoFile.AbsolutePath);
                    }

                    // Decodes the photo at a target size of 3300 and applies the EXIF rotation. A
                    // null result means the source was too small, and then nothing happens and the
                    // page stays open.
                    using var pfd = ContentResolver.OpenFileDescriptor(backUri, "r");
                    byte[] backPhotoBytes = ImageUtils.ScaleBitmapForCookbookCoverPage(pfd.FileDescriptor, Cookbook.CookbookCoverPagePhotoMaxWidthHeight, rotation);

                    // get the photo from the ScaleBitmapForCookbookCoverPage result -- it will return null if the source photo is too small
                    if (backPhotoBytes != null)
                    {
                        // guard against very large photos -- under 10Mb is all we can handle (write to DB, pass around between sockets, etc.)
                        if (backPhotoBytes.Length > 10000000)
                        {
                            MessageBoxUtils.ShowMessageBox(this, Localization.Core.AppResources.Cookbook_Please_select_a_smaller_photo, Localization.Core.AppResources.Cookbook_Photo_too_large);
                        }
                        else
                        {
                            SetPhotoAndClose(backPhotoBytes);
                        }
                    }
                }
            }
        }
    }
}
