using System.Net;

namespace GarnoLio.Core.Common
{
    /// <summary>
    /// Web text helpers.
    /// </summary>
    public static class WebUtils
    {
        /// <summary>
        /// Decodes HTML entities such as &amp;amp;, &amp;nbsp; and &amp;#39;. Null stays null.
        /// </summary>
        public static string HtmlDecode(string value)
        {
            return WebUtility.HtmlDecode(value);
        }
    }
}
