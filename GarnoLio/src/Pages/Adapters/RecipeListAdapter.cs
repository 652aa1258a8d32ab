/*
 * Shows recipes as photo tiles in small, medium or large layouts, with title, rating and selection
 * marks taken from each SelectableObject<Recipe>. The chosen size sets both the row layout and the
 * pixel size the photo bytes are decoded to; pixel sizes come from dimension resources read once
 * by the static constructor. GetView discards recycled rows of another layout, releases a recycled
 * row's photo bitmap before decoding the next one, and shows the shared default image for recipes
 * with no photo.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using GarnoLio.Core.DataModel;
using System.Collections.Generic;
using GarnoLio.Common;

namespace GarnoLio.Pages.Adapters
{
	public class RecipeListAdapter : BaseAdapter
	{
		private readonly Context context;
		private List<SelectableObject<Recipe>> recipes;
		private RecipeListViewSize recipeListViewSize;
		private bool isSelectionActive;

		private static int smallRecipeListPhotoSizePixels;
		private static int mediumRecipeListPhotoSizePixels;
        private static int largeRecipeListPhotoSizePixels;

        /// <summary>
        /// GetDimension returns pixels as a float, truncated here; large has no resource of its own
        /// and is twice medium, so 150 px medium gives 300 px large.
        /// </summary>
        static RecipeListAdapter()
		{
			var res = App.Current.Resources;
			smallRecipeListPhotoSizePixels = (int)res.GetDimension(Resource.Dimension.recipetile_imageview_length_small);
			mediumRecipeListPhotoSizePixels = (int)res.GetDimension(Resource.Dimension.recipetile_imageview_length_medium);
            largeRecipeListPhotoSizePixels = (int)(mediumRecipeListPhotoSizePixels * 2);
		}

		private int displayPhotoSizePixels
		{
			get
			{
				switch (recipeListViewSize)
				{
					case RecipeListViewSize.Small:
						return smallRecipeListPhotoSizePixels;
					case RecipeListViewSize.Medium:
						return mediumRecipeListPhotoSizePixels;
					// The default arm covers Large and any other enum value.
					default:
						return largeRecipeListPhotoSizePixels;
				}
			}
		}
		
		private int layoutId
		{
			get
			{
				switch (recipeListViewSize)
				{
					case RecipeListViewSize.Small:
						return Resource.Layout.listitem_recipe_small;
					case RecipeListViewSize.Medium:
						return Resource.Layout.listitem_recipe_medium;
					default:
						return Resource.Layout.listitem_recipe_large;
				}
			}
		}

		public RecipeListAdapter(
			Context context,
			List<SelectableObject<Recipe>> recipes, 
			RecipeListViewSize recipeListViewSize)
		{
			this.context = context;
			this.recipes = recipes;
			this.recipeListViewSize = recipeListViewSize;
		}

		public void UpdateDataSet(List<SelectableObject<Recipe>> recipes)
		{
			this.recipes = recipes;
			NotifyDataSetChanged();
		}

		public void UpdateRecipeListViewSize(RecipeListViewSize recipeListViewSize)
		{
			this.recipeListViewSize = recipeListViewSize;
			NotifyDataSetChanged();
		}

		/// <summary>
		/// Only stores the flag; checkbox visibility changes on the next GetView, not immediately.
		/// </summary>
		public void SetSelectionActive(bool isSelectionActive)
		{
			this.isSelectionActive = isSelectionActive;
		}

		public override int Count
		{
			get => recipes.Count;
		}

		public override Java.Lang.Object GetItem(int position)
		{
			return null;
		}

		public override long GetItemId(int position)
		{
			return 0;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			ViewHolder viewHolder;
			// Inflates with the current size layout; after UpdateRecipeListViewSize recycled views
			// inflated with another layout are not reused.
			if (convertView != null && (convertView.Tag as ViewHolder)?.LayoutId != layoutId)
			{
				// A recycled view with no ViewHolder tag is also discarded, since the
				// null-conditional yields null, which never equals layoutId.
				convertView = null;
			}
			if (convertView == null)  // if it's not recycled, initialize some attributes
			{
				var layoutInflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
				convertView = layoutInflater.Inflate(layoutId, parent, false);

				viewHolder = new ViewHolder();
				viewHolder.LayoutId = layoutId;
				viewHolder.ImgPhoto = convertView.FindViewById<ImageView>(Resource.Id.imgPhoto);
				viewHolder.TxtDescription = convertView.FindViewById<TextView>(Resource.Id.txtDescription);
				viewHolder.RtgRating = convertView.FindViewById<RatingBar>(Resource.Id.rtgRating);
				viewHolder.ImgSelected = convertView.FindViewById<ImageView>(Resource.Id.imgSelected);
				viewHolder.CbxIsChecked = convertView.FindViewById<CheckBox>(Resource.Id.cbxIsChecked);
				viewHolder.LnrTitleGradient = convertView.FindViewById<LinearLayout>(Resource.Id.lnrTitleGradient);
				viewHolder.LnrRatingGradient = convertView.FindViewById<LinearLayout>(Resource.Id.lnrRatingGradient);

				convertView.Tag = viewHolder;
			}
			else
			{
				// If this is a recycled view, first recycle the existing bitmap (if not default photo)
				viewHolder = convertView.Tag as ViewHolder;
				// The cast requires a BitmapDrawable; SetImageBitmap, used for the default image,
				// produces one.
				var existingBitmap = ((BitmapDrawable)viewHolder.ImgPhoto.Drawable).Bitmap;
				// Reference comparison: the shared default image is left alone because other rows
				// may display it at the same time.
				if (existingBitmap != (Bitmap)Recipe.DefaultSmallImage)
				{
					BitmapUtils.RecycleBitmap(viewHolder.ImgPhoto);
				}
			}

			var item = recipes[position];
			var recipe = item.Value;

			var photoBytes = recipe.PhotoDb;
			if (photoBytes != null)
			{
				// Rgb565 stores each pixel in two bytes with no alpha channel.
				ImageUtils.SetImageViewBitmapFromData(viewHolder.ImgPhoto, photoBytes, displayPhotoSizePixels, Bitmap.Config.Rgb565);						
			}
			else
			{
				viewHolder.ImgPhoto.SetImageBitmap((Bitmap)Recipe.DefaultSmallImage);		
			}

			viewHolder.TxtDescription.Text = recipe.Title;
			// NumStars follows the rating, so a rating of 3 draws three filled stars and a rating
			// of 0 draws none.
			viewHolder.RtgRating.NumStars = recipe.Rating;
			viewHolder.RtgRating.Rating = recipe.Rating;
			// These views may be missing from a given size layout, so each is checked for null
			// before use.
			if (viewHolder.ImgSelected != null) viewHolder.ImgSelected.Visibility = item.IsChecked ? ViewStates.Visible : ViewStates.Gone;
			if (viewHolder.CbxIsChecked != null)
			{
				viewHolder.CbxIsChecked.Checked = item.IsChecked;
				viewHolder.CbxIsChecked.Visibility = isSelectionActive ? ViewStates.Visible : ViewStates.Gone;
			}
			// The title gradient appears only over a real photo; the rating gradient also needs a
			// rating above 0.
			if (viewHolder.LnrTitleGradient != null) viewHolder.LnrTitleGradient.Visibility = photoBytes != null ? ViewStates.Visible : ViewStates.Gone;
			if (viewHolder.LnrRatingGradient != null) viewHolder.LnrRatingGradient.Visibility = photoBytes != null && recipe.Rating > 0 ? ViewStates.Visible : ViewStates.Gone;

			return convertView;
		}

		private class ViewHolder : Java.Lang.Object
		{
			public ImageView ImgPhoto;
			public TextView TxtDescription;
			public RatingBar RtgRating;
			public ImageView ImgSelected;
			public CheckBox CbxIsChecked;
			public LinearLayout LnrTitleGradient;
			public LinearLayout LnrRatingGradient;
			/// <summary>
			/// Records which size layout the row was inflated from, compared against the current
			/// layout when the row is recycled.
			/// </summary>
			public int LayoutId;

			public ViewHolder() { }
		}
	}
}
