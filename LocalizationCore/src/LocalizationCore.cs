using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Localization.Core
{
    /// <summary>
    /// A language the app can be shown in: its name as the language settings page lists it and its code.
    /// </summary>
    public class LanguageItem
    {
        public LanguageItem(string code, string name)
        {
            Code = code;
            Name = name;
        }

        /// <summary>
        /// The culture name, e.g. "en", "de" or "zh-Hans".
        /// </summary>
        public string Code { get; private set; }

        /// <summary>
        /// The language's own name for itself.
        /// </summary>
        public string Name { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// The language the app's strings are shown in. Unless one is set, it is the language of the
    /// current UI culture, or English when that culture's language is not one of the app's.
    /// </summary>
    public class LocalizationCore
    {
        private static LocalizationCore instance;

        private static readonly string[] europeanLanguageCodes = { "da", "de", "es", "fr", "it", "nb", "nl", "pt", "sv" };

        private LanguageItem language;

        private LocalizationCore()
        {
            Languages = new List<LanguageItem>
            {
                new LanguageItem("en", "English"),
                new LanguageItem("da", "Dansk"),
                new LanguageItem("de", "Deutsch"),
                new LanguageItem("es", "Español"),
                new LanguageItem("fr", "Français"),
                new LanguageItem("it", "Italiano"),
                new LanguageItem("nl", "Nederlands"),
                new LanguageItem("nb", "Norsk"),
                new LanguageItem("pt", "Português"),
                new LanguageItem("sv", "Svenska"),
                new LanguageItem("zh-Hans", "中文(简体)"),
                new LanguageItem("zh-Hant", "中文(繁體)"),
            };
        }

        public static LocalizationCore Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new LocalizationCore();
                }
                return instance;
            }
        }

        /// <summary>
        /// The languages the language settings page offers, in the order it shows them.
        /// </summary>
        public List<LanguageItem> Languages { get; private set; }

        /// <summary>
        /// The language set, else the one of the current UI culture. Setting it makes it the UI culture
        /// of the app's threads, so the strings are looked up in it.
        /// </summary>
        public LanguageItem Language
        {
            get
            {
                return language ?? FindLanguage(CultureInfo.CurrentUICulture);
            }
            set
            {
                language = value;
                if (value != null)
                {
                    var culture = new CultureInfo(value.Code);
                    CultureInfo.DefaultThreadCurrentUICulture = culture;
                    CultureInfo.CurrentUICulture = culture;
                }
            }
        }

        /// <summary>
        /// The two-letter code of the language (or "zh-Hans"/"zh-Hant"), e.g. "en".
        /// </summary>
        public string LanguageCode
        {
            get { return Language.Code; }
        }

        public bool IsEnglishLanguage
        {
            get { return LanguageCode == "en"; }
        }

        /// <summary>
        /// True for the languages of continental Europe, whose recipes use metric units.
        /// </summary>
        public bool IsEuropeanLanguage
        {
            get { return europeanLanguageCodes.Contains(LanguageCode); }
        }

        private LanguageItem FindLanguage(CultureInfo culture)
        {
            // zh-CN and zh-SG are written in Simplified Chinese, zh-TW, zh-HK and zh-MO in Traditional.
            for (var c = culture; c != null && !string.IsNullOrEmpty(c.Name); c = c.Parent)
            {
                var match = Languages.FirstOrDefault(l => string.Equals(l.Code, c.Name, StringComparison.OrdinalIgnoreCase));
                if (match != null)
                {
                    return match;
                }
            }
            var code = culture.TwoLetterISOLanguageName;
            if (code == "no" || code == "nn")
            {
                code = "nb";
            }
            return Languages.FirstOrDefault(l => l.Code == code) ?? Languages[0];
        }
    }
}
