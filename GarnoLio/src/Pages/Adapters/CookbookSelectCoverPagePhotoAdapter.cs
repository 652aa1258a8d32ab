/*
 * Shows a rendered cookbook cover preview for each entry in a list of cover photo options, using
 * the same row layout as the cover layout adapter. An inflated row's ImageView and the
 * ImageViewCanvasCookbookRenderer wrapped around it live in a ViewHolder stored in the row's Tag.
 * Recycled rows reuse both. Each bind builds a fresh CookbookCreator from the entry's Cookbook and
 * that renderer, initialises the renderer, then calls AddCoverPage.
 */
using System.Collections.Generic;

using Android.Content;
using Android.Views;
using Android.Widget;

using GarnoLio.Core.DataModel;
using GarnoLio.DataModel;

namespace GarnoLio.Pages.Adapters
{
	public class CookbookSelectCoverPagePhotoAdapter : BaseAdapter
	{
		private readonly Context context;

		private List<CookbookCoverPagePhotoItemWithCookbook> list;

		public CookbookSelectCoverPagePhotoAdapter(Context context, List<CookbookCoverPagePhotoItemWithCookbook> cookbookCoverPagePhotoItemWithCookbooks)
		{
			this.context = context;
			this.list = cookbookCoverPagePhotoItemWithCookbooks;
		}

		public override int Count
		{
			get
			{
				return list.Count;
			}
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
				int resourceId = Resource.Layout.PageCookbookSelectLayoutOption;

				LayoutInflater inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);

				convertView = inflater.Inflate(resourceId, parent, false);

				viewHolder = new ViewHolder();

				viewHolder.imgCookbookCoverPageView = convertView.FindViewById<ImageView>(Resource.Id.imgCookbookCoverPageView);
				// Created only when the row is first inflated; later binds of a recycled row reuse
				// this renderer and its ImageView.
				viewHolder.imageViewCanvasCookbookRenderer = new ImageViewCanvasCookbookRenderer(viewHolder.imgCookbookCoverPageView);
				convertView.Tag = viewHolder;
			}
			else
			{
				viewHolder = convertView.Tag as ViewHolder;
			}

			CookbookCoverPagePhotoItemWithCookbook cookbookLayoutWithCookbook = list[position];
			viewHolder.cookbookCoverPageLayoutItemWithCookbook = cookbookLayoutWithCookbook;

			CookbookCreator cookbookCreator = new CookbookCreator(cookbookLayoutWithCookbook.Cookbook, viewHolder.imageViewCanvasCookbookRenderer, 72);
			// Called before AddCoverPage on every bind, so a recycled row's renderer is
			// initialised again before the new entry's cover is drawn.
			viewHolder.imageViewCanvasCookbookRenderer.Initialise();
			cookbookCreator.AddCoverPage();

			return convertView;
		}

		private class ViewHolder : Java.Lang.Object
		{
			public CookbookCoverPagePhotoItemWithCookbook cookbookCoverPageLayoutItemWithCookbook;

			public ImageView imgCookbookCoverPageView;

			public ImageViewCanvasCookbookRenderer imageViewCanvasCookbookRenderer;
		}
	}
}
