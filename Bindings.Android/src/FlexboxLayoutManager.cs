using Android.Content;
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;

namespace Google.Android.Flexbox
{
    /// <summary>
    /// Lays the rows of a RecyclerView out as a flexbox: items run along a line and wrap onto the
    /// next one when the line is full.
    /// </summary>
    [Register("com/google/android/flexbox/FlexboxLayoutManager", DoNotGenerateAcw = true)]
    public class FlexboxLayoutManager : RecyclerView.LayoutManager
    {
        public FlexboxLayoutManager(Context context)
        {
        }

        /// <summary>
        /// The layout params of an item under a FlexboxLayoutManager, with its flex factors.
        /// </summary>
        [Register("com/google/android/flexbox/FlexboxLayoutManager$LayoutParams", DoNotGenerateAcw = true)]
        public class LayoutParams : ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int width, int height)
                : base(width, height)
            {
            }

            /// <summary>
            /// How much of a line's free space the item takes, relative to the other items; 0 keeps
            /// its own size.
            /// </summary>
            public float FlexGrow { get; set; }
        }
    }
}
