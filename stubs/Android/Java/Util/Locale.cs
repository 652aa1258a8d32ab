// Stand-in for Java.Util.Locale of Mono.Android, made from .NET's culture data.
using System.Globalization;

namespace Java.Util
{
    /// <summary>
    /// A language and country pair; Default is the culture the process runs in.
    /// </summary>
    public sealed class Locale : Java.Lang.Object
    {
        public Locale(string language) : this(language, "")
        {
        }

        public Locale(string language, string country)
        {
            Language = (language ?? "").ToLowerInvariant();
            Country = (country ?? "").ToUpperInvariant();
        }

        public string Language { get; }

        public string Country { get; }

        /// <summary>
        /// The locale of the current culture, e.g. en_GB; the invariant culture of a host with the C
        /// locale is en_US, as Java reads that locale.
        /// </summary>
        public static Locale Default
        {
            get
            {
                CultureInfo culture = CultureInfo.CurrentCulture;
                if (culture.Name.Length == 0)
                {
                    return new Locale("en", "US");
                }
                string country = "";
                if (!culture.IsNeutralCulture)
                {
                    country = new RegionInfo(culture.Name).TwoLetterISORegionName;
                }
                return new Locale(culture.TwoLetterISOLanguageName, country);
            }
        }

        /// <summary>
        /// Language and country joined by an underscore, as Java writes them.
        /// </summary>
        public override string ToString()
        {
            return Country.Length == 0 ? Language : Language + "_" + Country;
        }
    }
}
