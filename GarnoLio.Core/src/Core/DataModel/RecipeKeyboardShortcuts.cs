/*
 * Holds strings to insert while editing a recipe: a fixed set of fraction and degree characters,
 * plus unit abbreviations that depend on the language flags read once when the type first
 * initialises. A unit whose language check fails is set to an empty string. Values then drops
 * empty entries, so it only offers the units that apply to the current language.
 */
using Localization.Core;
using System.Collections.Generic;
using System.Linq;

namespace GarnoLio.Core.DataModel
{
    public class RecipeKeyboardShortcuts
    {
        public static string OneEighth = "\u215B";
        public static string OneQuarter = "\u00BC";
        public static string OneThird = "\u2153";
        public static string Half = "\u00BD";
        public static string TwoThirds = "\u2154";
        public static string ThreeQuarters = "\u00BE";
        public static string Degree = "\u00B0";
        /// <summary>
        /// Teaspoon and tablespoon take their text from the localized resources when the language
        /// is English or European; any other language gets an empty string, which leaves them out
        /// of Values.
        /// </summary>
        public static string Tsp = LocalizationCore.Instance.IsEnglishLanguage || LocalizationCore.Instance.IsEuropeanLanguage ? AppResources.Recipe_tsp : string.Empty;
        public static string Tbsp = LocalizationCore.Instance.IsEnglishLanguage || LocalizationCore.Instance.IsEuropeanLanguage ? AppResources.Recipe_tbsp : string.Empty;
        /// <summary>
        /// Cup, ounce and pound are offered only for English, while the metric units below also
        /// cover European languages.
        /// </summary>
        public static string Cup = LocalizationCore.Instance.IsEnglishLanguage ? "cup" : string.Empty;
        public static string Ounce = LocalizationCore.Instance.IsEnglishLanguage ? "oz" : string.Empty;
        public static string Pound = LocalizationCore.Instance.IsEnglishLanguage ? "lb" : string.Empty;
        public static string Gramme = LocalizationCore.Instance.IsEnglishLanguage || LocalizationCore.Instance.IsEuropeanLanguage ? "g" : string.Empty;
        public static string Kilogramme = LocalizationCore.Instance.IsEnglishLanguage || LocalizationCore.Instance.IsEuropeanLanguage ? "kg" : string.Empty;
        public static string Millilitre = LocalizationCore.Instance.IsEnglishLanguage || LocalizationCore.Instance.IsEuropeanLanguage ? "ml" : string.Empty;
        public static string Litre = LocalizationCore.Instance.IsEnglishLanguage || LocalizationCore.Instance.IsEuropeanLanguage ? "l" : string.Empty;

        /// <summary>
        /// Static field initializers run in the order they are written, so this list must stay
        /// below the fields it reads. It is built once, so a later change of language does not
        /// change its contents.
        /// </summary>
        public static List<string> Values = new List<string>()
        {
            OneEighth,
            OneQuarter,
            OneThird,
            Half,
            TwoThirds,
            ThreeQuarters,
            Degree,
            Tsp,
            Tbsp,
            Cup,
            Ounce,
            Pound,
            Gramme,
            Kilogramme,
            Millilitre,
            Litre
        }
        .Where(s => !string.IsNullOrEmpty(s)).ToList();
    }
}
