// Stand-in for the enums and small types of Android.Views (visibility, gravity, keys, touch, feedback, soft input).
using System;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8,
    }

    [Flags]
    public enum StatusBarVisibility
    {
        Visible = 0,
    }

    [Flags]
    public enum SystemUiFlags
    {
        LightStatusBar = 0x2000,
    }

    [Flags]
    public enum GravityFlags
    {
        NoGravity = 0,
        CenterHorizontal = 0x1,
        Left = 0x3,
        Right = 0x5,
        CenterVertical = 0x10,
        Top = 0x30,
        Bottom = 0x50,
        Center = 0x11,
        Start = 0x800003,
        End = 0x800005,
    }

    public enum LayerType
    {
        None = 0,
        Software = 1,
        Hardware = 2,
    }

    public enum FeedbackConstants
    {
        LongPress = 0,
        VirtualKey = 1,
        KeyboardTap = 3,
        ContextClick = 6,
    }

    [Flags]
    public enum FeedbackFlags
    {
        IgnoreViewSetting = 1,
        IgnoreGlobalSetting = 2,
    }

    public enum MeasureSpecMode
    {
        Unspecified = 0,
        Exactly = 0x40000000,
        AtMost = unchecked((int)0x80000000),
    }

    public enum FocusSearchDirection
    {
        Backward = 1,
        Forward = 2,
        Left = 17,
        Up = 33,
        Right = 66,
        Down = 130,
    }

    public enum KeyEventActions
    {
        Down = 0,
        Up = 1,
        Multiple = 2,
    }

    public enum Keycode
    {
        Unknown = 0,
        Back = 4,
        Del = 67,
        Enter = 66,
        DpadCenter = 23,
        Tab = 61,
        NumpadEnter = 160,
    }

    public enum MotionEventActions
    {
        Down = 0,
        Up = 1,
        Move = 2,
        Cancel = 3,
        Outside = 4,
        Mask = 255,
    }

    [Flags]
    public enum SoftInput
    {
        StateUnspecified = 0,
        StateHidden = 2,
        StateAlwaysHidden = 3,
        StateVisible = 4,
        StateAlwaysVisible = 5,
        AdjustResize = 0x10,
        AdjustPan = 0x20,
        AdjustNothing = 0x30,
    }

    public enum WindowFeatures
    {
        NoTitle = 1,
    }

    [Flags]
    public enum WindowManagerFlags
    {
        DimBehind = 0x2,
        NotFocusable = 0x8,
        NotTouchable = 0x10,
        KeepScreenOn = 0x80,
        LayoutNoLimits = 0x200,
        Fullscreen = 0x400,
        TranslucentStatus = 0x4000000,
        TranslucentNavigation = 0x8000000,
        DrawsSystemBarBackgrounds = unchecked((int)0x80000000),
    }

    public enum LayoutInDisplayCutoutMode
    {
        Default = 0,
        ShortEdges = 1,
        Never = 2,
    }

    public enum DragAction
    {
        Started = 1,
        Location = 2,
        Drop = 3,
        Ended = 4,
        Entered = 5,
        Exited = 6,
    }

    /// <summary>
    /// A key press, as the host types it.
    /// </summary>
    public class KeyEvent : Java.Lang.Object
    {
        public KeyEvent(KeyEventActions action, Keycode code)
        {
            Action = action;
            KeyCode = code;
        }

        public KeyEventActions Action { get; private set; }

        public Keycode KeyCode { get; private set; }
    }

    /// <summary>
    /// A touch at a point.
    /// </summary>
    public class MotionEvent : Java.Lang.Object
    {
        public MotionEvent(MotionEventActions action, float x, float y)
        {
            Action = action;
            RawX = x;
            RawY = y;
        }

        public MotionEventActions Action { get; private set; }

        public float RawX { get; private set; }

        public float RawY { get; private set; }

        public float GetX()
        {
            // This stub gives the same value as RawX. On Android, GetX is relative to the view
            // receiving the event and RawX is relative to the screen.
            return RawX;
        }

        public float GetY()
        {
            return RawY;
        }
    }

    /// <summary>
    /// A step of a drag and drop.
    /// </summary>
    public class DragEvent : Java.Lang.Object
    {
        public DragEvent(DragAction action, float x, float y, Java.Lang.Object localState)
        {
            Action = action;
            X = x;
            Y = y;
            LocalState = localState;
        }

        public DragAction Action { get; private set; }

        public float X { get; private set; }

        public float Y { get; private set; }

        public Java.Lang.Object LocalState { get; private set; }

        public float GetX()
        {
            return X;
        }

        public float GetY()
        {
            return Y;
        }
    }

    /// <summary>
    /// Makes a larger area around a view delegate its touches to it.
    /// </summary>
    public class TouchDelegate : Java.Lang.Object
    {
        public TouchDelegate(Android.Graphics.Rect bounds, View delegateView)
        {
            Bounds = bounds;
            DelegateView = delegateView;
        }

        public Android.Graphics.Rect Bounds { get; private set; }

        public View DelegateView { get; private set; }
    }

    /// <summary>
    /// Listeners of a view tree; nothing is drawn, so they are kept and not called.
    /// </summary>
    public class ViewTreeObserver : Java.Lang.Object
    {
        readonly System.Collections.Generic.List<IOnPreDrawListener> preDrawListeners = new System.Collections.Generic.List<IOnPreDrawListener>();

        public bool IsAlive
        {
            get { return true; }
        }

        public void AddOnPreDrawListener(IOnPreDrawListener listener)
        {
            preDrawListeners.Add(listener);
        }

        public void RemoveOnPreDrawListener(IOnPreDrawListener listener)
        {
            preDrawListeners.Remove(listener);
        }

        public interface IOnPreDrawListener : Android.Runtime.IJavaObject
        {
            bool OnPreDraw();
        }
    }

    /// <summary>
    /// Animates view properties; the end values are set at once and the end action runs.
    /// </summary>
    public class ViewPropertyAnimator : Java.Lang.Object
    {
        readonly View view;

        internal ViewPropertyAnimator(View view)
        {
            this.view = view;
        }

        public ViewPropertyAnimator Alpha(float value)
        {
            view.Alpha = value;
            return this;
        }

        public ViewPropertyAnimator TranslationY(float value)
        {
            view.TranslationY = value;
            return this;
        }

        public ViewPropertyAnimator TranslationX(float value)
        {
            view.TranslationX = value;
            return this;
        }

        public ViewPropertyAnimator ScaleX(float value)
        {
            view.ScaleX = value;
            return this;
        }

        public ViewPropertyAnimator ScaleY(float value)
        {
            view.ScaleY = value;
            return this;
        }

        public ViewPropertyAnimator Rotation(float value)
        {
            view.Rotation = value;
            return this;
        }

        public ViewPropertyAnimator SetDuration(long duration)
        {
            // The duration is ignored here, like the interpolator below, because the values were
            // already set at once.
            return this;
        }

        public ViewPropertyAnimator SetInterpolator(Android.Views.Animations.IInterpolator interpolator)
        {
            return this;
        }

        public ViewPropertyAnimator WithEndAction(Action action)
        {
            new Android.OS.Handler().Post(action);
            return this;
        }

        public ViewPropertyAnimator WithEndAction(Java.Lang.IRunnable runnable)
        {
            return WithEndAction(runnable.Run);
        }

        public void Start()
        {
        }

        /// <summary>
        /// Cancel does nothing in this stub, since the values are already set and any end action is
        /// already posted. Android stops the animation and skips its end action.
        /// </summary>
        public void Cancel()
        {
        }
    }

    /// <summary>
    /// Insets of the system bars around a window; none on this device.
    /// </summary>
    public class WindowInsets : Java.Lang.Object
    {

    }
}

namespace Android.Views.Animations
{
    public interface IInterpolator : Android.Runtime.IJavaObject
    {
    }

    public class DecelerateInterpolator : Java.Lang.Object, IInterpolator
    {
        public DecelerateInterpolator()
        {
        }

        public DecelerateInterpolator(float factor)
        {
        }
    }
}
