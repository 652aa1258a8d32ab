/*
 * Reports the device's language and region from the Java default locale, and sets the .NET default
 * cultures for threads.
 */
using System.Globalization;
using Java.Util;
using GarnoLio.Core.ServiceInterface;

namespace GarnoLio.Common
{
    public class LocalizationUtils : ILocalizationUtils
    {
        /// <summary>
        /// Locale.Default.ToString() uses underscores, as in 'zh_CN' or 'en_US'. zh_CN, zh_SG and
        /// any zh locale naming Hans become 'zh-Hans'; zh_HK, zh_MO, zh_TW and any naming Hant
        /// become 'zh-Hant'. Every other value is returned unchanged, such as 'en_US'.
        /// </summary>
        public string GetDefaultLanguage()
        {
            // don't want weird Kindle Fire language codes, e.g. zh_rCN, to be returned for Simplified or Traditional Chinese
            var language = Locale.Default.ToString();
            if (language.StartsWith("zh-Hans") || language == "zh_CN" || language == "zh_SG" || (language.StartsWith("zh") && language.Contains("Hans")))
                return "zh-Hans";
            if (language.StartsWith("zh-Hant") || language == "zh_HK" || language == "zh_MO" || language == "zh_TW" || (language.StartsWith("zh") && language.Contains("Hant")))
                return "zh-Hant";

            return language;
        }

        public void SetLanguage(string language)
        {
            // An unknown name throws CultureNotFoundException. The defaults apply to threads that
            // have not set their own culture.
            var currentCulture = new CultureInfo(language);
            CultureInfo.DefaultThreadCurrentCulture = currentCulture;
            CultureInfo.DefaultThreadCurrentUICulture = currentCulture;
        }

        public string GetRegionCode()
        {
            return Locale.Default.Country;
        }
    }
}
