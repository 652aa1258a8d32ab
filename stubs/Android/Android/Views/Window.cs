// Stand-in for Android.Views.Window and WindowManagerLayoutParams: the window of an activity or dialog, holding its flags.
using Android.Content;
using Android.Graphics.Drawables;

namespace Android.Views
{
    /// <summary>
    /// Keeps the flags, soft input mode, layout attributes and background the app sets; its decor view
    /// is the content frame.
    /// </summary>
    public class Window : Java.Lang.Object
    {
        readonly Context context;
        readonly View decorView;
        readonly WindowManagerLayoutParams attributes = new WindowManagerLayoutParams();

        internal Window(Context context, View decorView)
        {
            this.context = context;
            this.decorView = decorView;
        }

        public View DecorView
        {
            get { return decorView; }
        }

        public WindowManagerLayoutParams Attributes
        {
            get { return attributes; }
            set { attributes.CopyFrom(value); }
        }

        public Drawable BackgroundDrawable { get; private set; }

        public SoftInput SoftInputMode { get; private set; }

        /// <summary>
        /// This always returns true and never throws in this stub; Android returns false for
        /// features it lacks and throws once content has been added.
        /// </summary>
        public bool RequestFeature(WindowFeatures feature)
        {
            attributes.Features.Add(feature);
            return true;
        }

        public void AddFlags(WindowManagerFlags flags)
        {
            attributes.Flags |= flags;
        }

        public void ClearFlags(WindowManagerFlags flags)
        {
            attributes.Flags &= ~flags;
        }

        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask)
        {
            attributes.Flags = (attributes.Flags & ~mask) | (flags & mask);
        }

        /// <summary>
        /// Only this property changes, and Attributes.SoftInputMode keeps its old value; Android
        /// writes the mode into the window's attributes.
        /// </summary>
        public void SetSoftInputMode(SoftInput mode)
        {
            SoftInputMode = mode;
        }

        public void SetBackgroundDrawable(Drawable drawable)
        {
            BackgroundDrawable = drawable;
        }

        public void SetGravity(GravityFlags gravity)
        {
            attributes.Gravity = gravity;
        }

    }

    /// <summary>
    /// A window's size, position, gravity and flags.
    /// </summary>
    public class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        internal readonly System.Collections.Generic.HashSet<WindowFeatures> Features = new System.Collections.Generic.HashSet<WindowFeatures>();

        public WindowManagerLayoutParams()
            : base(MatchParent, MatchParent)
        {
        }

        public WindowManagerFlags Flags { get; set; }

        public GravityFlags Gravity { get; set; }

        public int X { get; set; }

        public int Y { get; set; }

        public float DimAmount { get; set; }

        public float Alpha { get; set; } = 1;

        public int WindowAnimations { get; set; }

        public SoftInput SoftInputMode { get; set; }

        public LayoutInDisplayCutoutMode LayoutInDisplayCutoutMode { get; set; }

        public void CopyFrom(WindowManagerLayoutParams other)
        {
            Width = other.Width;
            Height = other.Height;
            Flags = other.Flags;
            Gravity = other.Gravity;
            X = other.X;
            Y = other.Y;
            DimAmount = other.DimAmount;
            Alpha = other.Alpha;
            WindowAnimations = other.WindowAnimations;
            SoftInputMode = other.SoftInputMode;
            LayoutInDisplayCutoutMode = other.LayoutInDisplayCutoutMode;
        }
    }
}
