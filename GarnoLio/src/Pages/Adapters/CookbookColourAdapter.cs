/*
 * Draws each colour of a list as a filled circle in a list or grid cell and marks the selected
 * one. GetView builds an oval GradientDrawable from the colour's red, green and blue channels and
 * adds an outline when the colour matches the app's white. It shows the lnrBorder ring only for
 * the entry whose ToIntValue equals the stored colour. UpdateColour changes that value and rebinds
 * all visible cells.
 */
using System.Collections.Generic;

using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;

using GarnoLio.Core.DataModel;

namespace GarnoLio.Pages.Adapters
{
	public class CookbookColourAdapter : BaseAdapter
	{
		private readonly Context context;

		private List<PortableColor> colours;
		/// <summary>
		/// Integer value of the selected colour, compared with PortableColor.ToIntValue; if no
		/// entry matches, no ring is shown, and if several match, each of them shows one.
		/// </summary>
		private int colour;

		public CookbookColourAdapter(Context context, List<PortableColor> colours, int colour)
		{
			this.context = context;
			this.colours = colours;
			this.colour = colour;
		}

		public void UpdateColour(int colour)
		{
			this.colour = colour;

			// Refresh
			NotifyDataSetChanged();
		}

		public override int Count
		{
			get
			{
				return colours.Count;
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

			LayoutInflater inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);

			if (convertView == null)
			{
				int resourceId = Resource.Layout.ListCookbookColourItem;

				convertView = inflater.Inflate(resourceId, parent, false);

				viewHolder = new ViewHolder();

				viewHolder.vwColour = convertView.FindViewById<View>(Resource.Id.vwColour);
				viewHolder.lnrBorder = convertView.FindViewById<LinearLayout>(Resource.Id.lnrBorder);

				convertView.Tag = viewHolder;
			}
			else
			{
				viewHolder = convertView.Tag as ViewHolder;
			}

			GradientDrawable shape = new GradientDrawable();
			// The three-channel Color constructor sets alpha to 255, so the white check below can
			// match only when the AppWhite resource is fully opaque as well.
			Android.Graphics.Color color = new Android.Graphics.Color(colours[position].Red, colours[position].Green, colours[position].Blue);
			shape.SetColor(color);
			shape.SetShape(ShapeType.Oval);

			// Add border for white
			if (color == new Android.Graphics.Color(ContextCompat.GetColor(context, Resource.Color.AppWhite)))
			{
				shape.SetStroke(Common.UI.DPtoPx(2), new Android.Graphics.Color(ContextCompat.GetColor(context, Resource.Color.AppShadowMid)));
			}

			viewHolder.vwColour.Background = shape;

			viewHolder.lnrBorder.Visibility = colours[position].ToIntValue == colour ? ViewStates.Visible : ViewStates.Gone;

			return convertView;
		}

		private class ViewHolder : Java.Lang.Object
		{
			public View vwColour;
			public LinearLayout lnrBorder;
		}
	}
}
