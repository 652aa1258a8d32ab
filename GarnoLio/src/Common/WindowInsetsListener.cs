/*
 * Pads views by the window insets so their content clears the status bar, navigation bar and
 * on-screen keyboard. Each static Apply method installs one listener on the parent view, and that
 * listener applies insets to the top view, one or two bottom views, or one view taking both. Only
 * the padding edge each inset belongs to is replaced, while the other padding values are kept.
 */
using Android.Views;
using AndroidX.Core.View;
using Java.Lang;
using System;
using System.Linq;

namespace GarnoLio.Common
{
    public class WindowInsetsListener : Java.Lang.Object, IOnApplyWindowInsetsListener
    {
        /// <summary>
        /// The view padded at the top; null when only bottom views are handled.
        /// </summary>
        private View topView;
        private View bottomView;
        /// <summary>
        /// Optional second view that receives the same bottom padding as bottomView.
        /// </summary>
        private View? bottomView2;

        public static void ApplyToTopAndBottomViews(View parentView, View topView, View bottomView)
        {
            ViewCompat.SetOnApplyWindowInsetsListener(parentView, new WindowInsetsListener(topView, bottomView));
        }

        public static void ApplyToTopAndMultipleBottomViews(View parentView, View topView, View bottomView, View bottomView2)
        {
            ViewCompat.SetOnApplyWindowInsetsListener(parentView, new WindowInsetsListener(topView, bottomView, bottomView2));
        }

        public static void ApplyToTopView(View parentView, View topView)
        {
            ViewCompat.SetOnApplyWindowInsetsListener(parentView, new WindowInsetsListener(topView, null));
        }

        public static void ApplyToBottomView(View parentView, View bottomView)
        {
            ViewCompat.SetOnApplyWindowInsetsListener(parentView, new WindowInsetsListener(null, bottomView));
        }
        public WindowInsetsListener(View topView, View bottomView)
        {
            this.topView = topView;
            this.bottomView = bottomView;
        }

        public WindowInsetsListener(View topView, View bottomView, View bottomView2) : this(topView, bottomView)
        {
            this.bottomView2 = bottomView2;
        }

        /// <summary>
        /// Returning Consumed stops the insets from reaching child views, so only the views passed
        /// in receive padding.
        /// </summary>
        public WindowInsetsCompat OnApplyWindowInsets(View v, WindowInsetsCompat insets)
        {
            var systemBarsInsets = insets.GetInsets(WindowInsetsCompat.Type.SystemBars());
            var imeInsets = insets.GetInsets(WindowInsetsCompat.Type.Ime());

            int topInset = systemBarsInsets.Top;
            // The larger of the navigation bar and keyboard insets wins; for example a bar of 48
            // and an open keyboard of 800 give 800, and with the keyboard closed 48.
            int bottomInset = System.Math.Max(systemBarsInsets.Bottom, imeInsets.Bottom);

            // When one view is both top and bottom it receives both insets in one SetPadding call.
            if (topView == bottomView)
            {
                topView.SetPadding(topView.PaddingLeft, topInset, topView.PaddingRight, bottomInset);
            }
            else
            {
                if (topView != null)
                {
                    topView.SetPadding(topView.PaddingLeft, topInset, topView.PaddingRight, topView.PaddingBottom);
                }

                if (bottomView != null)
                {
                    bottomView.SetPadding(bottomView.PaddingLeft, bottomView.PaddingTop, bottomView.PaddingRight, bottomInset);
                }

                if (bottomView2 != null)
                {
                    bottomView2.SetPadding(bottomView2.PaddingLeft, bottomView2.PaddingTop, bottomView2.PaddingRight, bottomInset);
                }
            }

            return WindowInsetsCompat.Consumed;
        }
    }
}
