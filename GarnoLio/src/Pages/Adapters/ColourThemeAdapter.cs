/*
 * Supplies one cell per colour theme to an Android list or grid, painting each cell's background
 * with the theme's primary colour. A border is shown only around the theme that AppThemeCore
 * reports as current. Cells are inflated once and then reused through a ViewHolder kept in the
 * view's Tag, so child views are looked up only when a cell is first created.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using GarnoLio.Common;
using GarnoLio.Core.DataModel;

namespace GarnoLio.Pages.Adapters
{
	public class ColourThemeAdapter : BaseAdapter
	{
		private readonly Context context;
		private List<ColourTheme> colourThemes;

		public ColourThemeAdapter(Context context, List<ColourTheme> colourThemes)
		{
			this.context = context;
			this.colourThemes = colourThemes;
		}

		public override int Count
		{
			get { return this.colourThemes.Count; }
		}

		/// <summary>
		/// Returns null for every position, so callers must read the theme from the list they
		/// passed in rather than from the adapter.
		/// </summary>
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
				LayoutInflater inflater = (LayoutInflater)this.context.GetSystemService(Context.LayoutInflaterService);
				convertView = inflater.Inflate(Resource.Layout.cell_colour_theme, parent, false);
				viewHolder = new ViewHolder();
				viewHolder.lnrColour = convertView.FindViewById<LinearLayout>(Resource.Id.lnrColourTheme);
				viewHolder.lnrBorder = convertView.FindViewById<LinearLayout>(Resource.Id.lnrColourThemeBorder);
				convertView.Tag = viewHolder;
			}
			else
			{
				viewHolder = convertView.Tag as ViewHolder;
			}

			viewHolder.lnrColour.Background = new ColorDrawable(UI.ColorFromPortableColour(this.colourThemes[position].PrimaryColour));
			// Visibility is set on every bind, both ways, because a recycled cell may still carry
			// the border state of the position it showed before.
			viewHolder.lnrBorder.Visibility = (this.colourThemes[position] == AppThemeCore.Instance.CurrentColourTheme) ? ViewStates.Visible : ViewStates.Gone;
			return convertView;
		}

		#region Helper Classes

		/// <summary>
		/// Derives from Java.Lang.Object because View.Tag only holds Java objects.
		/// </summary>
		private class ViewHolder : Java.Lang.Object
		{
			public LinearLayout lnrColour;
			public LinearLayout lnrBorder;
		}

		#endregion
	}
}
