/*
 * Shows recipe photos that are held as raw image bytes. Each photo is decoded into its cell's
 * ImageView at the display size defined by RecipeGroupAdapter. UpdateDataSet swaps in a new list
 * and refreshes the view. When a cell is recycled, its previous bitmap is released through
 * BitmapUtils before the next photo is decoded into it.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using GarnoLio.Common;

namespace GarnoLio.Pages.Adapters
{
	public class RecipePhotosAdapter : BaseAdapter
	{
		private readonly Context context;
		private List<byte[]> recipePhotos;

		public RecipePhotosAdapter(Context context, List<byte[]> recipePhotos)
		{
			this.context = context;
			this.recipePhotos = recipePhotos;
		}

		/// <summary>
		/// Replaces the list reference and calls NotifyDataSetChanged, so Count and GetView read
		/// the new photos on the next layout.
		/// </summary>
		public void UpdateDataSet(List<byte[]> recipePhotos)
		{
			this.recipePhotos = recipePhotos;
			this.NotifyDataSetChanged();
		}

		public override int Count
		{
			get { return this.recipePhotos.Count; }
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

			if (convertView == null)
			{
				LayoutInflater inflater =  (LayoutInflater)this.context.GetSystemService(Context.LayoutInflaterService);
				convertView = inflater.Inflate(Resource.Layout.cell_recipe_page_photo, parent, false);
				viewHolder = new ViewHolder();
				viewHolder.ImgPhoto = convertView.FindViewById<ImageView>(Resource.Id.imgPhoto);
				convertView.Tag = viewHolder;
			}
			else
			{
				viewHolder = convertView.Tag as ViewHolder;
				// Only reused cells still hold the bitmap of the photo they showed before, so it
				// is released here before another is decoded into the same view.
				BitmapUtils.RecycleBitmap(viewHolder.ImgPhoto);
			}

			// Rgb565 stores two bytes per pixel instead of four and has no alpha channel, which
			// halves the memory each decoded photo uses.
			ImageUtils.SetImageViewBitmapFromData(viewHolder.ImgPhoto, this.recipePhotos[position], RecipeGroupAdapter.DisplayPhotoSizePixels, Bitmap.Config.Rgb565);

			return convertView;
		}

		#region Helper Classes

		private class ViewHolder : Java.Lang.Object
		{
			public ImageView ImgPhoto;
		}

		#endregion
	}
}
