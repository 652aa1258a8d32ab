/*
 * A FrameLayout cell that is measured to be as tall as it is wide.
 */
using Android.Content;
using Android.Util;
using Android.Widget;

namespace GarnoLio.Pages.Views
{
    public class SquareGridViewItem : FrameLayout
    {
        public SquareGridViewItem(Context context) : base(context)
        {
        }

        public SquareGridViewItem(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public SquareGridViewItem(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            // Passing the width spec as the height spec gives the height the same constraint as
            // the width, which makes the cell square.
            base.OnMeasure(widthMeasureSpec, widthMeasureSpec);
        }
    }
}
