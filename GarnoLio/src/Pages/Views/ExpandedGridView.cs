/*
 * Measures the grid with its height capped at three column widths, based on screen width and the
 * configured column count, then fixes its layout height to that result.
 */
using Android.Content;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Support.V4.View;
using Android.Util;
using Android.Views;
using Android.Widget;
using GarnoLio.Common;

namespace GarnoLio.Pages.Views
{
    public class ExpandedGridView : GridView
    {
        public ExpandedGridView(Context context) : base(context)
        {
        }

        public ExpandedGridView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ExpandedGridView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
			var width = UI.ScreenWidthPixels / App.Current.Resources.GetInteger(Resource.Integer.grid_num_of_columns);
			// AtMost lets the grid be shorter but never taller; 360-pixel columns cap it at 1080
			// pixels.
			int expandSpec = MeasureSpec.MakeMeasureSpec(width * 3, MeasureSpecMode.AtMost);
            base.OnMeasure(widthMeasureSpec, expandSpec);
            ViewGroup.LayoutParams _params = LayoutParameters;
            // Stores the measured height in the layout parameters so layout keeps that fixed
            // height.
            _params.Height = MeasuredHeight;
		}
	}
}
