using Android.Graphics;
using Android.Views;
using GarnoLio.Common;
using GarnoLio.Core.DataModel;

namespace GarnoLio
{
    /// <summary>
    /// The app's look on Android: the style of the chosen scheme (light or dark) and the colours the
    /// pages tint their views with, taken from the chosen colour theme.
    /// </summary>
    public class AppTheme
    {
        public static AppTheme Instance { get; } = new AppTheme();

        /// <summary>
        /// The style the pages set before their content is created.
        /// </summary>
        public int CurrentTheme => AppThemeCore.Instance.CurrentColourScheme == ColourScheme.Dark ? Resource.Style.AppTheme_Dark : Resource.Style.AppTheme;

        public Color PrimaryColour => UI.ColorFromPortableColour(AppThemeCore.Instance.CurrentColourTheme.PrimaryColour);

        /// <summary>
        /// Icons of image buttons: the secondary text colour of the scheme.
        /// </summary>
        public Color ImageButtonColour => new Color(App.Current.Resources.GetColor(
            AppThemeCore.Instance.CurrentColourScheme == ColourScheme.Dark ? Resource.Color.textDescriptionColorDark : Resource.Color.textDescriptionColor));

        /// <summary>
        /// The background of an item while it is dragged: the theme's secondary colour.
        /// </summary>
        public Color DragItemBackgroundColour => UI.ColorFromPortableColour(AppThemeCore.Instance.CurrentColourTheme.SecondaryColour);

        /// <summary>
        /// Pages take the new theme when they are created again.
        /// </summary>
        public void SetColourTheme(ColourTheme colourTheme)
        {
            AppThemeCore.Instance.CurrentColourTheme = colourTheme;
        }

        public void SetColourScheme(ColourScheme colourScheme)
        {
            AppThemeCore.Instance.CurrentColourScheme = colourScheme;
        }

        /// <summary>
        /// White status bar icons, for a toolbar that lies over a photo.
        /// </summary>
        public void DisableLightStatusBar(Activity activity)
        {
            var decorView = activity.Window.DecorView;
            decorView.SystemUiVisibility = (StatusBarVisibility)((SystemUiFlags)decorView.SystemUiVisibility & ~SystemUiFlags.LightStatusBar);
        }

        /// <summary>
        /// The scheme's own status bar icons: dark on the light scheme, white on the dark one.
        /// </summary>
        public void SetDefaultLightStatusBar(Activity activity)
        {
            DisableLightStatusBar(activity);
            if (AppThemeCore.Instance.CurrentColourScheme != ColourScheme.Dark)
            {
                var decorView = activity.Window.DecorView;
                decorView.SystemUiVisibility = (StatusBarVisibility)((SystemUiFlags)decorView.SystemUiVisibility | SystemUiFlags.LightStatusBar);
            }
        }
    }
}
