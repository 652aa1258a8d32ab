/*
 * A GridView that, when its height is wrap-content, sizes itself to all of its rows instead of to
 * the height its parent offered.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace GarnoLio.Pages.Views
{
    public class WrappingGridView : GridView
    {
        public WrappingGridView(Context context) : base(context) { }

        public WrappingGridView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public WrappingGridView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            int newHeightSpec = heightMeasureSpec;
            if (this.LayoutParameters.Height == LayoutParams.WrapContent)
            {
                // int.MaxValue >> 2 is the largest size a MeasureSpec can carry, since its top two
                // bits hold the mode; AtMost then lets the base measure use the rows' full height.
                newHeightSpec = MeasureSpec.MakeMeasureSpec(int.MaxValue >> 2, MeasureSpecMode.AtMost);
            }

            base.OnMeasure(widthMeasureSpec, newHeightSpec);
        }
    }
}
