using System.IO;
using System.Security.Cryptography;
using System;
using System.Threading.Tasks;
using GarnoLio.Core.ServiceInterface;

namespace GarnoLio.Common
{
    public class Encryption : IEncryption
    {
        /// <summary>
        /// Both directions use this same key and IV, so bytes from EncryptMessage only decrypt
        /// through this class.
        /// </summary>
        private readonly byte[] key = Convert.FromBase64String("AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA=");
        private readonly byte[] iv = Convert.FromBase64String("AAAAAAAAAAAAAAAAAAAAAA==");

        public async Task<byte[]> EncryptMessage(string message)
        {
            await Task.FromResult(0); // to remove async warning, method must be async so extension methods can use as an async function
            // Null or empty text yields null instead of bytes, so callers never see the exception
            // EncryptStringToBytes throws for empty input.
            if (string.IsNullOrEmpty(message))
                return null;
            return EncryptStringToBytes(message, key, iv);
        }

        public async Task<string> DecryptMessage(byte[] bytes)
        {
            await Task.FromResult(0); // to remove async warning, method must be async so extension methods can use as an async function
            // Only null maps to an empty string; an empty array still reaches
            // DecryptStringFromBytes and throws ArgumentNullException.
            if (bytes == null)
                return string.Empty;
            return DecryptStringFromBytes(bytes, key, iv);
        }

        // https://msdn.microsoft.com/en-us/library/system.security.cryptography.rijndaelmanaged(v=vs.110).aspx
        static byte[] EncryptStringToBytes(string plainText, byte[] Key, byte[] IV)
        {
            // Check arguments. 
            if (plainText == null || plainText.Length <= 0)
            {
                // An empty string is rejected here too, under ArgumentNullException rather than
                // ArgumentException.
                throw new ArgumentNullException("plainText");
            }
            if (Key == null || Key.Length == 0)
            {
                throw new ArgumentNullException("Key");
            }
            if (IV == null || IV.Length == 0)
            {
                throw new ArgumentNullException("IV");
            }
            byte[] encrypted;

            // Create a RijndaelManaged object 
            // with the specified key and IV. 
            using (RijndaelManaged rijAlg = new RijndaelManaged())
            {
                rijAlg.Key = Key;
                rijAlg.IV = IV;

                // Create an encryptor to perform the stream transform.
                ICryptoTransform encryptor = rijAlg.CreateEncryptor(rijAlg.Key, rijAlg.IV);

                // Create the streams used for encryption. 
                using (MemoryStream msEncrypt = new MemoryStream())
                {
                    using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                    {
                        // Disposing the writer flushes it and closes the CryptoStream, which
                        // writes the final padded block; reading msEncrypt before that would lose
                        // the block. ToArray still works on the closed MemoryStream.
                        using (StreamWriter swEncrypt = new StreamWriter(csEncrypt))
                        {
                            //Write all data to the stream.
                            swEncrypt.Write(plainText);
                        }
                        // Output is padded up to whole 16-byte blocks: 5 bytes of UTF-8 text give
                        // 16 bytes, exactly 16 give 32.
                        encrypted = msEncrypt.ToArray();
                    }
                }
            }

            // Return the encrypted bytes from the memory stream. 
            return encrypted;
        }

        // https://msdn.microsoft.com/en-us/library/system.security.cryptography.rijndaelmanaged(v=vs.110).aspx
        static string DecryptStringFromBytes(byte[] cipherText, byte[] Key, byte[] IV)
        {
            // Check arguments. 
            if (cipherText == null || cipherText.Length == 0)
            {
                throw new ArgumentNullException("cipherText");
            }
            if (Key == null || Key.Length == 0)
            {
                throw new ArgumentNullException("Key");
            }
            if (IV == null || IV.Length == 0)
            {
                throw new ArgumentNullException("IV");
            }

            // Declare the string used to hold 
            // the decrypted text. 
            string plaintext = null;

            // Create an RijndaelManaged object 
            // with the specified key and IV. 
            using (RijndaelManaged rijAlg = new RijndaelManaged())
            {
                rijAlg.Key = Key;
                rijAlg.IV = IV;

                // Create a decrytor to perform the stream transform.
                ICryptoTransform decryptor = rijAlg.CreateDecryptor(rijAlg.Key, rijAlg.IV);

                // Create the streams used for decryption. 
                using (MemoryStream msDecrypt = new MemoryStream(cipherText))
                {
                    using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                    {
                        // The reader expects the UTF-8 the writer produced; a different key or
                        // damaged bytes fail the padding check while reading and throw
                        // CryptographicException.
                        using (StreamReader srDecrypt = new StreamReader(csDecrypt))
                        {
                            // Read the decrypted bytes from the decrypting stream
                            // and place them in a string.
                            plaintext = srDecrypt.ReadToEnd();
                        }
                    }
                }
            }

            return plaintext;
        }

        public byte[] CalculateSHA1Hash(byte[] buffer1, byte[] buffer2)
        {
            using (var sha1Hash = new SHA1Managed())
            {
                // Hashes buffer1 followed by buffer2, the same as SHA-1 of their concatenation,
                // giving 20 bytes; a null buffer throws.
                sha1Hash.TransformBlock(buffer1, 0, buffer1.Length, null, 0);
                sha1Hash.TransformFinalBlock(buffer2, 0, buffer2.Length);

                // Hash is only available after TransformFinalBlock has run.
                var checksum = sha1Hash.Hash;
                return checksum;
            }
        }
    }
}
