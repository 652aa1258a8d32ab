using Android.OS;
using GarnoLio.Core;
using GarnoLio.Core.DataModel;
using GarnoLio.Core.ServiceInterface;
using GarnoLio.Pages;
using System;
using System.Linq;
using System.Threading.Tasks;
using LColor = Android.Graphics.Color;

namespace GarnoLio.Common
{
    /// <summary>
    /// Static helpers for screen units, theme colours, shapes and bar heights. Most of them read
    /// the display metrics from App.Current.Resources.
    /// </summary>
    public static class UI
    {
        /// <summary>
        /// The device class comes from a boolean resource, so resource qualifiers decide it rather
        /// than a size calculation.
        /// </summary>
        public static bool IsPhone => Android.App.Application.Context.Resources.GetBoolean(Resource.Boolean.isPhone);
        public static bool IsTablet => !IsPhone;

        public static int ScreenWidthPixels => App.Current.Resources.DisplayMetrics.WidthPixels;
        public static int ScreenHeightPixels => App.Current.Resources.DisplayMetrics.HeightPixels;

        /* Converts from dp units (device-independent) to pixels. */
        public static int DPtoPx(int dp) => (int)Android.Util.TypedValue.ApplyDimension(Android.Util.ComplexUnitType.Dip, dp,
            App.Current.Resources.DisplayMetrics);

		/* Converts from pixels to dp units (device-independent). */
		public static int PxtoDP(int px) => (int)(px / App.Current.Resources.DisplayMetrics.Density + 0.5);

        /* Converts from inches to pixels. */
        public static int InchestoPx(double inches) => (int)(inches *App.Current.Resources.DisplayMetrics.Xdpi);
        
        /* Sets the opacity of a colour. */
        public static LColor WithOpacity(this LColor color, double opacity) => new LColor(color.R, color.G, color.B, (byte)(opacity * 255));

        /* Gets a theme attribute colour. */
        public static LColor ThemeAttributeColour(Android.Content.Res.Resources.Theme theme, int attributeId)
        {
            // With resolveRefs true, Data holds the colour value when the attribute resolves to a
            // literal colour.
            var typedValue = new Android.Util.TypedValue();
            theme.ResolveAttribute(attributeId, typedValue, true);
            return new LColor(typedValue.Data);
        }

        /* Gets a theme attribute colour. */
        public static LColor ThemeAttributeColour(Android.Content.Context context, Android.Content.Res.Resources.Theme theme, int attributeId)
        {
            // A nonzero ResourceId means the attribute points at a colour resource. That resource
            // is looked up through the context, so colour state lists resolve too.
            Android.Util.TypedValue typedValue = new Android.Util.TypedValue();
            theme.ResolveAttribute(attributeId, typedValue, true);
            return new LColor(typedValue.ResourceId != 0 ? Android.Support.V4.Content.ContextCompat.GetColor(context, typedValue.ResourceId) : typedValue.Data);
        }

        /* Gets an Android Colour from a portable colour. */
        public static LColor ColorFromPortableColour(PortableColor color) => new LColor(
                color.Red, color.Green, color.Blue);

        /* Creates a rounded rectangle drawable. */
        public static Android.Graphics.Drawables.Drawable CreateRoundedRectangleDrawable(int radius, LColor color)
        {
            // The radius is given in dp. At density 2.0, a radius of 8 becomes 16 px on each of
            // the eight corner radii.
            int radiusPixels = DPtoPx(radius);
            var drawable = new Android.Graphics.Drawables.ShapeDrawable(new Android.Graphics.Drawables.Shapes.RoundRectShape(
                new float[] { radiusPixels, radiusPixels, radiusPixels, radiusPixels, radiusPixels, radiusPixels, radiusPixels, radiusPixels }, null, null))
            {
                Paint =
                {
                    Color = color
                }
            };
            return drawable;
        }

        /* Gets the height of the status bar. */
        public static int GetStatusBarHeight(Android.Content.Context context)
        {
            // The status bar height is looked up by name in the framework's dimension resources.
            // It falls back to 22 dp when that identifier is absent.
            int resourceId = context.Resources.GetIdentifier("status_bar_height", "dimen", "android");
            if (resourceId > 0)
                return context.Resources.GetDimensionPixelSize(resourceId);
            else
                return DPtoPx(22); // Default height in dp
        }

        /* Gets the height of the action bar. */
        public static int GetToolbarHeight(Android.Content.Context context)
        {
            var styledAttributes = new Android.Util.TypedValue();
            // The size comes from the theme's actionBarSize, so it follows the active theme. The
            // fallback is 56 dp.
            if (context.Theme.ResolveAttribute(Android.Resource.Attribute.ActionBarSize, styledAttributes, true))
            {
                return Android.Util.TypedValue.ComplexToDimensionPixelSize(styledAttributes.Data, App.Current.Resources.DisplayMetrics);
            }
            else
            {
                return DPtoPx(56);
            }
        }
    }

    /* Android implementation of the IUIDispatcher service interface. */
    public class UIDispatcher : IUIDispatcher
    {
        /// <summary>
        /// This stays null until Owner is set. Until then, InvokeOnUI drops the action without
        /// running it.
        /// </summary>
        Android.App.Activity owner = null; /* The Android activity hosting the UI dispatched in this service. */

        public Android.App.Activity Owner { set { owner = value; } }

        /// <summary>
        /// RunOnUiThread runs the action immediately if already on the UI thread. Otherwise it
        /// posts it, and the returned task does not wait for it.
        /// </summary>
        public async Task InvokeOnUI(Action action)
        {
            /* Invoke the action on the UI thread. */
            if (owner != null)
                owner.RunOnUiThread(action);

            await Task.FromResult(0);
        }
    }
}
