using System;
using System.Security.Cryptography;
using System.Text;

namespace GarnoLio.Core.Common
{
    /// <summary>
    /// Name-based GUIDs (RFC 4122 version 5) and a short URL-safe text form of a GUID.
    /// </summary>
    public static class GuidUtils
    {
        /// <summary>
        /// The RFC 4122 namespace for ISO OIDs.
        /// </summary>
        public static readonly Guid IsoOidNamespace = new Guid("6ba7b812-9dad-11d1-80b4-00c04fd430c8");

        /// <summary>
        /// The same namespace and name always give the same GUID.
        /// </summary>
        public static Guid Create(Guid namespaceId, string name)
        {
            var namespaceBytes = namespaceId.ToByteArray();
            SwapByteOrder(namespaceBytes);

            var nameBytes = Encoding.UTF8.GetBytes(name);
            var data = new byte[namespaceBytes.Length + nameBytes.Length];
            Buffer.BlockCopy(namespaceBytes, 0, data, 0, namespaceBytes.Length);
            Buffer.BlockCopy(nameBytes, 0, data, namespaceBytes.Length, nameBytes.Length);

            var hash = SHA1.HashData(data);
            var guidBytes = new byte[16];
            Array.Copy(hash, guidBytes, 16);

            // Version 5 in the high nibble of time_hi, the RFC 4122 variant in clock_seq_hi.
            guidBytes[6] = (byte)((guidBytes[6] & 0x0F) | 0x50);
            guidBytes[8] = (byte)((guidBytes[8] & 0x3F) | 0x80);

            SwapByteOrder(guidBytes);
            return new Guid(guidBytes);
        }

        /// <summary>
        /// The 22-character URL-safe Base64 form of the GUID's bytes.
        /// </summary>
        public static string EncodeToShortString(Guid guid)
        {
            return Convert.ToBase64String(guid.ToByteArray()).Replace('/', '_').Replace('+', '-').Substring(0, 22);
        }

        /// <summary>
        /// Reverses EncodeToShortString; text that is not such a form throws FormatException.
        /// </summary>
        public static Guid DecodeFromShortString(string shortString)
        {
            var bytes = Convert.FromBase64String(shortString.Replace('_', '/').Replace('-', '+') + "==");
            return new Guid(bytes);
        }

        /// <summary>
        /// Converts between .NET's GUID byte order and the network order that RFC 4122 hashes.
        /// </summary>
        private static void SwapByteOrder(byte[] guid)
        {
            Swap(guid, 0, 3);
            Swap(guid, 1, 2);
            Swap(guid, 4, 5);
            Swap(guid, 6, 7);
        }

        private static void Swap(byte[] bytes, int left, int right)
        {
            var temp = bytes[left];
            bytes[left] = bytes[right];
            bytes[right] = temp;
        }
    }
}
