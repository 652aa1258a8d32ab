using System;
using System.Collections.Generic;

namespace GarnoLio.Core.DataModel
{
    /// <summary>
    /// The colour themes the user can choose from and the choice kept in the settings: the theme by
    /// its position in ColourThemes, the light or dark scheme.
    /// </summary>
    public class AppThemeCore
    {
        public static AppThemeCore Instance { get; } = new AppThemeCore();

        /// <summary>
        /// Primary and secondary colour of each theme; the first is the app's own orange.
        /// </summary>
        public List<ColourTheme> ColourThemes { get; } = new List<ColourTheme>
        {
            new ColourTheme("#F57C00", "#FFB74D"),
            new ColourTheme("#D32F2F", "#E57373"),
            new ColourTheme("#C2185B", "#F06292"),
            new ColourTheme("#7B1FA2", "#BA68C8"),
            new ColourTheme("#1976D2", "#64B5F6"),
            new ColourTheme("#00796B", "#4DB6AC"),
            new ColourTheme("#388E3C", "#81C784"),
            new ColourTheme("#5D4037", "#A1887F"),
        };

        /// <summary>
        /// A stored position outside the list (e.g. from a version with more themes) gives the first theme.
        /// </summary>
        public ColourTheme CurrentColourTheme
        {
            get
            {
                var index = AppSettings.ColourTheme;
                return index >= 0 && index < ColourThemes.Count ? ColourThemes[index] : ColourThemes[0];
            }
            set
            {
                AppSettings.ColourTheme = Math.Max(0, ColourThemes.IndexOf(value));
            }
        }

        public ColourScheme CurrentColourScheme
        {
            get { return AppSettings.ColourScheme; }
            set { AppSettings.ColourScheme = value; }
        }
    }
}
