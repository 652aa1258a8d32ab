// Stand-in for the layouts and simple views of Android.Widget (FrameLayout, LinearLayout, RelativeLayout, ScrollView,
// ImageView, ImageButton, ProgressBar, RatingBar, TimePicker, DatePicker): they keep their children and state.
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.StandIn;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context)
            : base(context)
        {
        }

        public FrameLayout(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        /// <summary>
        /// The defStyleAttr argument is ignored here, whereas Android applies the default style it
        /// names.
        /// </summary>
        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs)
        {
        }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height)
                : base(width, height)
            {
            }

            public LayoutParams(int width, int height, GravityFlags gravity)
                : base(width, height)
            {
                Gravity = gravity;
            }

            public GravityFlags Gravity { get; set; }
        }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context)
            : base(context)
        {
        }

        public LinearLayout(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            var set = attrs as LayoutAttributes;
            if (set != null && set["orientation"] == "vertical")
            {
                Orientation = Orientation.Vertical;
            }
        }

        public Orientation Orientation { get; set; }

        /// <summary>
        /// The body is empty, so the gravity is not kept, whereas Android's LinearLayout uses it to
        /// place its children.
        /// </summary>
        public void SetGravity(GravityFlags gravity)
        {
        }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height)
                : base(width, height)
            {
            }

            public LayoutParams(int width, int height, float weight)
                : base(width, height)
            {
                Weight = weight;
            }

            public float Weight { get; set; }

            public GravityFlags Gravity { get; set; }
        }
    }

    public enum Orientation
    {
        Horizontal = 0,
        Vertical = 1,
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context)
            : base(context)
        {
        }

        public RelativeLayout(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public new class LayoutParams : MarginLayoutParams
        {
            readonly System.Collections.Generic.Dictionary<LayoutRules, int> rules = new System.Collections.Generic.Dictionary<LayoutRules, int>();

            public LayoutParams(int width, int height)
                : base(width, height)
            {
            }

            public LayoutParams(ViewGroup.LayoutParams source)
                : base(source)
            {
            }

            public void AddRule(LayoutRules verb)
            {
                rules[verb] = -1;
            }

            public void AddRule(LayoutRules verb, int subject)
            {
                rules[verb] = subject;
            }

        }
    }

    public enum LayoutRules
    {
        LeftOf = 0,
        RightOf = 1,
        Above = 2,
        Below = 3,
        AlignParentLeft = 9,
        AlignParentTop = 10,
        AlignParentRight = 11,
        AlignParentBottom = 12,
        CenterInParent = 13,
        CenterHorizontal = 14,
        CenterVertical = 15,
    }

    /// <summary>
    /// Keeps its scroll position; scrolling raises ScrollChange.
    /// </summary>
    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context)
            : base(context)
        {
        }

        public ScrollView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        /// <summary>
        /// The position is set exactly as given, with no clamping, whereas Android's ScrollView
        /// keeps it within the bounds of its content.
        /// </summary>
        public void ScrollTo(int x, int y)
        {
            int oldX = ScrollX, oldY = ScrollY;
            ScrollX = x;
            ScrollY = y;
            RaiseScrollChange(x, y, oldX, oldY);
        }

        /// <summary>
        /// This stub always returns true and never moves the scroll position, whereas Android
        /// scrolls to the top or bottom and reports whether the scroll was handled.
        /// </summary>
        public bool FullScroll(FocusSearchDirection direction)
        {
            return true;
        }
    }

    /// <summary>
    /// Keeps the image it is given (bitmap, drawable or resource) and its colour filter.
    /// </summary>
    public class ImageView : View
    {
        public ImageView(Context context)
            : base(context)
        {
        }

        public ImageView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            var set = attrs as LayoutAttributes;
            if (set != null && set["src"] != null)
            {
                Drawable = new ResourceDrawable(ResourceTable.Reference(set["src"]));
            }
        }

        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr)
            : this(context, attrs)
        {
        }

        public Drawable Drawable { get; private set; }

        public ColorFilter ColorFilter { get; private set; }

        public void SetImageBitmap(Bitmap bitmap)
        {
            Drawable = bitmap == null ? null : new BitmapDrawable(Resources, bitmap);
        }

        public void SetImageDrawable(Drawable drawable)
        {
            Drawable = drawable;
        }

        public void SetColorFilter(Color color)
        {
            ColorFilter = new PorterDuffColorFilter(color, PorterDuff.Mode.SrcAtop);
        }

        public void SetColorFilter(Color color, PorterDuff.Mode mode)
        {
            ColorFilter = new PorterDuffColorFilter(color, mode);
        }

        public void SetColorFilter(ColorFilter filter)
        {
            ColorFilter = filter;
        }

        public void ClearColorFilter()
        {
            ColorFilter = null;
        }
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context)
            : base(context)
        {
        }

        public ImageButton(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }
    }

    public class ProgressBar : View
    {
        public ProgressBar(Context context)
            : base(context)
        {
        }

        public ProgressBar(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public int Max { get; set; } = 100;

        public Drawable IndeterminateDrawable { get; set; } = new ColorDrawable(Color.Black);

    }

    /// <summary>
    /// Keeps its rating; a change raises RatingBarChange. A finger lifted on it sets the rating to the star under it.
    /// </summary>
    public class RatingBar : ProgressBar
    {
        /// <summary>The width of a star in pixels: nothing is laid out, so each star is as wide as a device's.</summary>
        public const int StarWidth = 48;

        float rating;

        public RatingBar(Context context)
            : base(context)
        {
        }

        public RatingBar(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public event EventHandler<RatingBarChangeEventArgs> RatingBarChange;

        public int NumStars { get; set; } = 5;

        public float Rating
        {
            get { return rating; }
            // Each set raises RatingBarChange with fromUser true, even when the rating is set from
            // code or does not change; Android reports false for a rating set in code.
            set
            {
                rating = value;
                RatingBarChange?.Invoke(this, new RatingBarChangeEventArgs(this, value, true));
            }
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            if (e.Action == MotionEventActions.Up && Enabled)
            {
                // Touches round up to whole stars at a fixed StarWidth; for example, x 100 gives
                // 100 / 48, about 2.08, which rounds up to 3. Android's default step is half a
                // star.
                Rating = Math.Max(0, Math.Min(NumStars, (float)Math.Ceiling(e.GetX() / StarWidth)));
            }
            return Enabled;
        }

        public class RatingBarChangeEventArgs : EventArgs
        {
            public RatingBarChangeEventArgs(RatingBar ratingBar, float rating, bool fromUser)
            {
                RatingBar = ratingBar;
                Rating = rating;
                FromUser = fromUser;
            }

            public RatingBar RatingBar { get; private set; }
            public float Rating { get; private set; }
            public bool FromUser { get; private set; }
        }
    }

    public class TimePicker : FrameLayout
    {
        public TimePicker(Context context)
            : base(context)
        {
        }

        public TimePicker(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public int Hour { get; set; }

        public int Minute { get; set; }
    }

    public class DatePicker : FrameLayout
    {
        public DatePicker(Context context)
            : base(context)
        {
        }

        public DatePicker(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public int Year { get; set; }

        public int Month { get; set; }

        public int DayOfMonth { get; set; }

        public long MinDate { get; set; }

        public long MaxDate { get; set; }

        /// <summary>The first day of a week in the calendar: 1 Sunday, 2 Monday ... 7 Saturday.</summary>
        public int FirstDayOfWeek { get; set; } = 1;

        public void UpdateDate(int year, int month, int dayOfMonth)
        {
            Year = year;
            Month = month;
            DayOfMonth = dayOfMonth;
        }
    }

    public enum ToastLength
    {
        Short = 0,
        Long = 1,
    }

    /// <summary>
    /// A short message; Show records its text in the device's toasts.
    /// </summary>
    public class Toast : Java.Lang.Object
    {
        Toast(string text, ToastLength duration)
        {
            Text = text;
            Duration = duration;
        }

        public Toast(Context context)
        {
        }

        public string Text { get; private set; }

        public ToastLength Duration { get; set; }

        /// <summary>A custom view; its first text view's text is the toast's.</summary>
        public View View { get; set; }

        public void SetText(string text)
        {
            Text = text;
        }

        public static Toast MakeText(Context context, string text, ToastLength duration)
        {
            return new Toast(text, duration);
        }

        public static Toast MakeText(Context context, Java.Lang.ICharSequence text, ToastLength duration)
        {
            return new Toast(text == null ? null : text.ToString(), duration);
        }

        public static Toast MakeText(Context context, int resId, ToastLength duration)
        {
            return new Toast(context.Resources.GetString(resId), duration);
        }

        /// <summary>
        /// The body is empty, so the position is ignored, whereas Android places the toast by this
        /// gravity and these offsets.
        /// </summary>
        public void SetGravity(GravityFlags gravity, int xOffset, int yOffset)
        {
        }

        /// <summary>
        /// Nothing is drawn; the text is only added to Device.Toasts, whereas Android displays the
        /// toast on screen.
        /// </summary>
        public void Show()
        {
            var text = View == null ? null : View.FindViewWith(v => v is TextView) as TextView;
            lock (Device.Toasts)
            {
                Device.Toasts.Add(text != null ? text.Text : Text);
            }
        }
    }
}

namespace Android.Widget
{
    /// <summary>
    /// A floating view (e.g. a progress message): shown, it stands on the window stack as a window the back
    /// key does not close.
    /// </summary>
    public class PopupWindow : Java.Lang.Object
    {
        readonly Android.App.Dialog window;

        /// <summary>
        /// The width and height are ignored, and focusable is used as the dialog's cancelable flag,
        /// whereas Android uses focusable to let the popup take focus.
        /// </summary>
        public PopupWindow(View contentView, int width, int height, bool focusable)
        {
            ContentView = contentView;
            window = new Android.App.Dialog(contentView.Context);
            window.SetCancelable(focusable);
        }

        public View ContentView { get; private set; }

        public bool IsShowing
        {
            get { return window.IsShowing; }
        }

        /// <summary>
        /// The gravity, x and y are ignored, whereas Android places the popup at that location.
        /// </summary>
        public void ShowAtLocation(View parent, GravityFlags gravity, int x, int y)
        {
            if (ContentView.Parent == null)
            {
                window.SetContentView(ContentView);
            }
            window.Show();
        }

        public void Dismiss()
        {
            window.Dismiss();
        }
    }
}
