// Stand-in for Android.Views.View: a view that keeps its state (id, visibility, enabled, tag, listeners) and is never drawn.
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.StandIn;
using Android.Util;

namespace Android.Views
{
    /// <summary>
    /// A view of a page. Click and the other events keep the app's handlers; PerformClick raises Click
    /// (or the view's own default action when no handler is set, e.g. a dialog's button).
    /// </summary>
    public class View : Java.Lang.Object
    {
        public const int NoId = -1;

        readonly Context context;
        ViewTreeObserver viewTreeObserver;
        IOnKeyListener keyListener;
        IOnTouchListener touchListener;
        IOnApplyWindowInsetsListener insetsListener;

        public View(Context context)
        {
            this.context = context;
            Id = NoId;
            Enabled = true;
        }

        public View(Context context, IAttributeSet attrs)
            : this(context)
        {
            var set = attrs as LayoutAttributes;
            if (set != null)
            {
                set.ApplyTo(this);
            }
        }

        public View(Context context, IAttributeSet attrs, int defStyleAttr)
            : this(context, attrs)
        {
        }

        public View(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
            Id = NoId;
            Enabled = true;
        }

        public event EventHandler Click;

        public event EventHandler<LongClickEventArgs> LongClick;

        public event EventHandler<DragEventArgs> Drag;

        public event EventHandler<ScrollChangeEventArgs> ScrollChange;

        public event EventHandler<FocusChangeEventArgs> FocusChange;

        /// <summary>What a click does when the app has set no Click handler.</summary>
        internal Action DefaultClick { get; set; }

        public Context Context
        {
            get { return context; }
        }

        public int Id { get; set; }

        /// <summary>The name of the id in the app's Resource class, for the host's screen text.</summary>
        public string IdName
        {
            get { return Id == NoId ? null : ResourceTable.NameOf(Id); }
        }

        public virtual ViewStates Visibility { get; set; }

        /// <summary>The window's system bar flags (e.g. light status bar), kept on the decor view.</summary>
        public StatusBarVisibility SystemUiVisibility { get; set; }

        public virtual bool Enabled { get; set; }

        public bool Focusable { get; set; }

        public bool Selected { get; set; }

        public bool KeepScreenOn { get; set; }

        public bool IsFocused { get; private set; }

        public bool HasFocus
        {
            get { return FindFocus() != null; }
        }

        public Java.Lang.Object Tag { get; set; }

        public string ContentDescription { get; set; }

        public float Alpha { get; set; } = 1;

        public float Elevation { get; set; }

        public float ScaleX { get; set; } = 1;

        public float ScaleY { get; set; } = 1;

        public float TranslationX { get; set; }

        public float TranslationY { get; set; }

        public float Rotation { get; set; }

        public int ScrollX { get; set; }

        public int ScrollY { get; set; }

        public Drawable Background { get; set; }

        public ViewGroup.LayoutParams LayoutParameters { get; set; }

        public IViewParent Parent { get; internal set; }

        public TouchDelegate TouchDelegate { get; set; }

        public int PaddingLeft { get; private set; }

        public int PaddingTop { get; private set; }

        public int PaddingRight { get; private set; }

        public int PaddingBottom { get; private set; }

        public int Left { get; set; }

        public int Top { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        public int Right
        {
            get { return Left + Width; }
        }

        public int Bottom
        {
            get { return Top + Height; }
        }

        public int MeasuredWidth { get; private set; }

        public int MeasuredHeight { get; private set; }

        public LayerType LayerType { get; private set; }

        public IBinder WindowToken
        {
            // A new token is made on every read, so two reads never compare equal, and a view
            // outside any window still gets one, where Android returns null.
            get { return new IBinder(); }
        }

        public View RootView
        {
            get
            {
                View view = this;
                while (view.Parent is View)
                {
                    view = (View)view.Parent;
                }
                return view;
            }
        }

        /// <summary>
        /// Shown when it and every parent are visible.
        /// </summary>
        public bool IsShown
        {
            get
            {
                // A visible view with no parent counts as shown here. Android's IsShown gives
                // false when the parent chain ends without reaching a window.
                for (View view = this; view != null; view = view.Parent as View)
                {
                    if (view.Visibility != ViewStates.Visible)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public ViewTreeObserver ViewTreeObserver
        {
            // Each view gets its own observer. On Android, the views of one attached window share
            // their window's observer.
            get { return viewTreeObserver ?? (viewTreeObserver = new ViewTreeObserver()); }
        }

        public Android.Content.Res.Resources Resources
        {
            get { return context == null ? Device.Resources : context.Resources; }
        }

        public void SetBackgroundColor(Color color)
        {
            Background = new ColorDrawable(color);
        }

        public void SetBackgroundResource(int resid)
        {
            Background = Drawable.FromResource(resid);
        }

        public void SetBackgroundDrawable(Drawable drawable)
        {
            Background = drawable;
        }

        public void SetPadding(int left, int top, int right, int bottom)
        {
            PaddingLeft = left;
            PaddingTop = top;
            PaddingRight = right;
            PaddingBottom = bottom;
        }

        public void SetLayerType(LayerType layerType, Paint paint)
        {
            LayerType = layerType;
        }

        public void SetY(float y)
        {
            // The value goes straight into Top, and GetY and GetX read Top and Left. Android moves
            // TranslationY to reach the value and adds the translation when reading.
            Top = (int)y;
        }

        public float GetY()
        {
            return Top;
        }

        public float GetX()
        {
            return Left;
        }

        public void GetHitRect(Rect outRect)
        {
            outRect.Set(Left, Top, Right, Bottom);
        }

        public virtual View FindViewById(int id)
        {
            return id == Id ? this : null;
        }

        public T FindViewById<T>(int id)
            where T : View
        {
            return (T)FindViewById(id);
        }

        internal virtual View FindViewWith(Func<View, bool> match)
        {
            return match(this) ? this : null;
        }

        internal virtual View FindFocus()
        {
            return IsFocused ? this : null;
        }

        public bool RequestFocus()
        {
            // Focus is taken whatever Focusable, Enabled or Visibility say, and true is always
            // returned. Android refuses focus and returns false for a view that is not focusable,
            // visible and enabled.
            var root = RootView;
            var focused = root.FindFocus();
            if (focused != null && focused != this)
            {
                focused.IsFocused = false;
                focused.FocusChange?.Invoke(focused, new FocusChangeEventArgs(false));
            }
            if (!IsFocused)
            {
                IsFocused = true;
                FocusChange?.Invoke(this, new FocusChangeEventArgs(true));
            }
            return true;
        }

        /// <summary>
        /// Whether the app set a click handler.
        /// </summary>
        public bool HasOnClickListeners
        {
            get { return Click != null; }
        }

        /// <summary>
        /// A tap: raises Click, or runs the view's own click action when the app set no handler.
        /// </summary>
        public virtual bool PerformClick()
        {
            if (Click != null)
            {
                Click(this, EventArgs.Empty);
                return true;
            }
            if (DefaultClick != null)
            {
                DefaultClick();
                return true;
            }
            return false;
        }

        public bool PerformLongClick()
        {
            if (LongClick == null)
            {
                return false;
            }
            var args = new LongClickEventArgs(true);
            LongClick(this, args);
            return args.Handled;
        }

        /// <summary>
        /// A key press: goes to the key listener the app set.
        /// </summary>
        public bool DispatchKeyEvent(KeyEvent e)
        {
            // The listener is called even on a disabled view, and nothing else sees the key.
            // Android skips the listener when disabled, then hands the key to the view's own key
            // handling.
            return keyListener != null && keyListener.OnKey(this, e.KeyCode, e);
        }

        /// <summary>
        /// A step of a drag over this view: goes to the Drag handlers.
        /// </summary>
        public void DispatchDragEvent(DragEvent e)
        {
            Drag?.Invoke(this, new DragEventArgs(true, e));
        }

        internal void RaiseScrollChange(int scrollX, int scrollY, int oldScrollX, int oldScrollY)
        {
            ScrollChange?.Invoke(this, new ScrollChangeEventArgs(scrollX, scrollY, oldScrollX, oldScrollY));
        }

        public bool PerformHapticFeedback(FeedbackConstants feedbackConstant)
        {
            return true;
        }

        public bool PerformHapticFeedback(FeedbackConstants feedbackConstant, FeedbackFlags flags)
        {
            return true;
        }

        public void SetOnKeyListener(IOnKeyListener listener)
        {
            keyListener = listener;
        }

        public void SetOnTouchListener(IOnTouchListener listener)
        {
            touchListener = listener;
        }

        /// <summary>
        /// Hands a touch to the view's touch listener, then, when the listener does not take it, to OnTouchEvent.
        /// </summary>
        public virtual bool DispatchTouchEvent(MotionEvent e)
        {
            if (touchListener != null && Enabled && touchListener.OnTouch(this, e))
            {
                return true;
            }
            return OnTouchEvent(e);
        }

        public virtual bool OnTouchEvent(MotionEvent e)
        {
            // This always returns false, so a touch never turns into a click. Android consumes
            // touches on a clickable view and calls PerformClick when the finger lifts.
            return false;
        }

        public void SetOnApplyWindowInsetsListener(IOnApplyWindowInsetsListener listener)
        {
            // The listener is kept but never called here. Android calls it whenever window insets
            // are dispatched to the view.
            insetsListener = listener;
        }

        public ViewPropertyAnimator Animate()
        {
            return new ViewPropertyAnimator(this);
        }

        public void JumpDrawablesToCurrentState()
        {
        }

        public void ClearAnimation()
        {
        }

        public bool Post(Action action)
        {
            return new Android.OS.Handler().Post(action);
        }

        public bool PostDelayed(Action action, long delayMillis)
        {
            return new Android.OS.Handler().PostDelayed(action, delayMillis);
        }

        public void Measure(int widthMeasureSpec, int heightMeasureSpec)
        {
            OnMeasure(widthMeasureSpec, heightMeasureSpec);
        }

        /// <summary>
        /// Measures to the size the specs allow (nothing is drawn, so content has no size of its own).
        /// </summary>
        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            // The mode is ignored, so an Unspecified spec of size 0 measures as 0. Android's
            // default takes the view's suggested minimum size for Unspecified.
            SetMeasuredDimension(MeasureSpec.GetSize(widthMeasureSpec), MeasureSpec.GetSize(heightMeasureSpec));
        }

        protected void SetMeasuredDimension(int measuredWidth, int measuredHeight)
        {
            MeasuredWidth = measuredWidth;
            MeasuredHeight = measuredHeight;
        }

        public override string ToString()
        {
            return GetType().Name + (IdName == null ? string.Empty : " #" + IdName);
        }

        public interface IOnKeyListener : Android.Runtime.IJavaObject
        {
            bool OnKey(View v, Keycode keyCode, KeyEvent e);
        }

        public interface IOnTouchListener : Android.Runtime.IJavaObject
        {
            bool OnTouch(View v, MotionEvent e);
        }

        public interface IOnApplyWindowInsetsListener : Android.Runtime.IJavaObject
        {
            WindowInsets OnApplyWindowInsets(View v, WindowInsets insets);
        }

        public class DragShadowBuilder : Java.Lang.Object
        {
            public DragShadowBuilder(View view)
            {
            }
        }

        public class LongClickEventArgs : EventArgs
        {
            public LongClickEventArgs(bool handled)
            {
                Handled = handled;
            }

            public bool Handled { get; set; }
        }

        public class DragEventArgs : EventArgs
        {
            public DragEventArgs(bool handled, DragEvent e)
            {
                Handled = handled;
                Event = e;
            }

            public bool Handled { get; set; }

            public DragEvent Event { get; private set; }
        }

        public class ScrollChangeEventArgs : EventArgs
        {
            public ScrollChangeEventArgs(int scrollX, int scrollY, int oldScrollX, int oldScrollY)
            {
                ScrollX = scrollX;
                ScrollY = scrollY;
                OldScrollX = oldScrollX;
                OldScrollY = oldScrollY;
            }

            public int ScrollX { get; private set; }
            public int ScrollY { get; private set; }
            public int OldScrollX { get; private set; }
            public int OldScrollY { get; private set; }
        }

        public class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool hasFocus)
            {
                HasFocus = hasFocus;
            }

            public bool HasFocus { get; private set; }
        }

        /// <summary>
        /// Packs a size and a mode into a measure spec.
        /// </summary>
        public static class MeasureSpec
        {
            const int ModeMask = 0x3 << 30;

            public static int MakeMeasureSpec(int size, MeasureSpecMode mode)
            {
                return (size & ~ModeMask) | ((int)mode & ModeMask);
            }

            public static int GetSize(int measureSpec)
            {
                return measureSpec & ~ModeMask;
            }

            public static MeasureSpecMode GetMode(int measureSpec)
            {
                return (MeasureSpecMode)(measureSpec & ModeMask);
            }
        }
    }

    /// <summary>
    /// A window token (unused by this device beyond being present).
    /// </summary>
    public class IBinder : Java.Lang.Object
    {
    }

    public interface IViewParent
    {
        void RequestDisallowInterceptTouchEvent(bool disallowIntercept);
    }
}
