/*
 * Fragment for one page of the recipe photo pager, holding the photo's bytes and its index in the
 * recipe. The bytes are decoded into the image view on every resume and on each update, and the
 * bitmap is recycled on stop and before each redraw. After recreation only the index comes back
 * from saved state, and the bytes are read again from the parent RecipePhotosDialog's recipe.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using GarnoLio.Common;
using GarnoLio.Core.DataModel;

namespace GarnoLio.Pages.Views
{
    public class RecipePhotoSinglePageView : Fragment
    {
        public RecipePhotoSinglePageView(byte[] photo, int photoIndex)
        {
            this.Photo = photo;
            this.PhotoIndex = photoIndex;
        }

        /// <summary>
        /// Parameterless constructor used when the fragment manager recreates the page; the photo
        /// is then read again from the dialog's recipe at the saved index.
        /// </summary>
        public RecipePhotoSinglePageView()
        {
        }

        public byte[] Photo { get; set; }
        public int PhotoIndex { get; set; }

        /// <summary>
        /// Assumes the hosting activity is a RecipeViewPage; the cast throws otherwise.
        /// </summary>
        public RecipeViewPage RecipeViewPage => (RecipeViewPage)this.Activity;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            var view = inflater.Inflate(Resource.Layout.recipe_photos_page, container, false);

            if (savedInstanceState != null)
            {
                this.PhotoIndex = savedInstanceState.GetInt("PhotoIndex");
                // Needs the parent fragment to be the RecipePhotosDialog with its recipe already
                // loaded.
                this.Photo = RecipePhotoDataModel.GetCurrentPhoto(((RecipePhotosDialog)this.ParentFragment).Recipe, this.PhotoIndex);
            }

            return view;
        }

        public override void OnResume()
        {
            base.OnResume();
            // Redrawn on each resume because OnStop recycles the bitmap.
            this.UpdateFromRecipe();
        }

        public override void OnStop()
        {
            base.OnStop();
            this.DisposeImage();
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            // Only the index is saved: three pages of photo bytes would pass the binder's limit.
            outState.PutInt("PhotoIndex", this.PhotoIndex);
            base.OnSaveInstanceState(outState);
        }

        /// <summary>
        /// Stores the new photo and redraws at once; UpdateData alone leaves the view showing the
        /// old bitmap until the next resume.
        /// </summary>
        public void UpdateDataAndViews(byte[] photo, int photoIndex)
        {
            this.UpdateData(photo, photoIndex);
            this.UpdateFromRecipe();
        }

        public void UpdateData(byte[] photo, int photoIndex)
        {
            this.Photo = photo;
            this.PhotoIndex = photoIndex;
        }

        public void UpdateFromRecipe()
        {
            // The old bitmap is released before the new one is decoded, so two are never held for
            // this view. This needs View to exist, so the page must have been created first.
            this.DisposeImage();
            ImageUtils.SetImageViewBitmapFromData(this.View.FindViewById<ScaleImageView>(Resource.Id.imageView_photo), this.Photo, 0, Bitmap.Config.Argb8888);
        }

        private void DisposeImage()
        {
            var imageView = this.View.FindViewById<ImageView>(Resource.Id.imageView_photo);
            BitmapUtils.RecycleBitmap(imageView);
        }
    }
}
