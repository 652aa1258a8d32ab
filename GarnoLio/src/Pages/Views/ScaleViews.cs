using System;
using Android.Content;
using Android.Util;

namespace GarnoLio.Pages.Views
{
    /// <summary>
    /// An image view the user can pinch to zoom, up to MaxScale; it may open zoomed to the width.
    /// </summary>
    public class ScaleImageView : ImageView
    {
        public ScaleImageView(Context context)
            : base(context)
        {
        }

        public ScaleImageView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public float MaxScale { get; set; } = 4;

        public bool ZoomToFillWidthOnLoad { get; set; }
    }

    /// <summary>
    /// A list view that reports pinch gestures, so its owner can resize the text.
    /// </summary>
    public class ScaleListView : ListView
    {
        public ScaleListView(Context context)
            : base(context)
        {
        }

        public ScaleListView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public event Action ScaleBeganEvent;

        public event Action<float> ScaleEvent;

        /// <summary>
        /// A pinch gesture of the given factor.
        /// </summary>
        public void Pinch(float scaleFactor)
        {
            ScaleBeganEvent?.Invoke();
            ScaleEvent?.Invoke(scaleFactor);
        }
    }

    /// <summary>
    /// A scroll view that reports pinch gestures, so its owner can resize the text.
    /// </summary>
    public class ScaleScrollView : ScrollView
    {
        public ScaleScrollView(Context context)
            : base(context)
        {
        }

        public ScaleScrollView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public event Action ScaleBeganEvent;

        public event Action<float> ScaleEvent;

        /// <summary>
        /// A pinch gesture of the given factor.
        /// </summary>
        public void Pinch(float scaleFactor)
        {
            ScaleBeganEvent?.Invoke();
            ScaleEvent?.Invoke(scaleFactor);
        }
    }
}
