using System;

namespace GarnoLio.Core.Common
{
    /// <summary>
    /// Image helpers shared by the platforms: data URIs and the PNG signature.
    /// </summary>
    public static class ImageUtilsCommon
    {
        private static readonly byte[] PngSignature = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };

        /// <summary>
        /// A data URI, e.g. data:image/jpeg;base64,BASE64STRING.
        /// </summary>
        public static bool IsDataUri(string uri)
        {
            return uri != null && uri.StartsWith("data:", StringComparison.OrdinalIgnoreCase) && uri.Contains(",");
        }

        /// <summary>
        /// The bytes a data URI carries: base64 when it says so, else the text after the comma.
        /// </summary>
        public static byte[] PhotoFromDataUri(string uri)
        {
            var comma = uri.IndexOf(',');
            var header = uri.Substring(0, comma);
            var data = uri.Substring(comma + 1);

            return header.EndsWith(";base64", StringComparison.OrdinalIgnoreCase)
                ? Convert.FromBase64String(data)
                : System.Text.Encoding.UTF8.GetBytes(Uri.UnescapeDataString(data));
        }

        /// <summary>
        /// True when the bytes start with the PNG file signature.
        /// </summary>
        public static bool IsPngImage(this byte[] data)
        {
            if (data == null || data.Length < PngSignature.Length)
            {
                return false;
            }

            for (int i = 0; i < PngSignature.Length; i++)
            {
                if (data[i] != PngSignature[i])
                {
                    return false;
                }
            }

            return true;
        }
    }
}
