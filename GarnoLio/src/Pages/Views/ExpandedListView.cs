/*
 * A ListView that, unless given an exact height, measures every adapter row and reports their
 * total height, so it takes the room its content needs rather than a scrolling window.
 */
using System;

using Android.Content;
using Android.Util;
using Android.Widget;
using Android.Views;

namespace GarnoLio.Pages.Views
{
    public class ExpandedListView : ListView
    {
        public ExpandedListView(Context context) : base(context) { }

        public ExpandedListView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public ExpandedListView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);

            int totalHeight = 0;
            var heightMode = MeasureSpec.GetMode(heightMeasureSpec);
            
            var height = MeasureSpec.GetSize(heightMeasureSpec);

            if (heightMode != MeasureSpecMode.Exactly)
            {
                var listAdapter = this.Adapter;
                if (listAdapter != null && !listAdapter.IsEmpty)
                {
                    int dividerHeight = this.DividerHeight;

                    for (int i = 0; i < listAdapter.Count; i++)
                    {
                        // Passing null as the convert view makes the adapter build a fresh row for
                        // each position; each row is measured with the list's own width and height
                        // specs.
                        View listItem = listAdapter.GetView(i, null, this);
                        if (listItem is ViewGroup)
                        {
                            listItem.LayoutParameters = new AbsListView.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
                        }

                        listItem.Measure(widthMeasureSpec, heightMeasureSpec);
                        totalHeight += listItem.MeasuredHeight;
                    }

                    // One divider per item is added: three 40-pixel rows with a 2-pixel divider
                    // give 120 + 6 = 126.
                    totalHeight += dividerHeight * (listAdapter.Count);
                }

                // Under AtMost the total is clamped to the offered size, so 126 becomes 100 if the
                // parent allows 100; under Unspecified it is kept whole.
                if (heightMode == MeasureSpecMode.AtMost && totalHeight > height)
                {
                    totalHeight = height;
                }
            }
            else
            {
                // With an Exactly spec, the height base.OnMeasure already computed is kept.
                totalHeight = this.MeasuredHeight;
            }
            
            this.SetMeasuredDimension(this.MeasuredWidth, totalHeight);
        }
    }
}
