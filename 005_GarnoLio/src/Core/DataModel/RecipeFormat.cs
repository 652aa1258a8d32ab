using System;

namespace GarnoLio.Core.DataModel
{
    /// <summary>
    /// Recipe text as printed and shared.
    /// </summary>
    public static class RecipeFormat
    {
        /// <summary>
        /// A web address source prints as its site name ("www.example.com"); any other source
        /// prints as written.
        /// </summary>
        public static string GetPrintFormattedSource(string source)
        {
            Uri uri;
            if (!string.IsNullOrWhiteSpace(source) &&
                Uri.TryCreate(source.Trim(), UriKind.Absolute, out uri) &&
                (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
            {
                return uri.Host;
            }

            return source;
        }
    }
}
