using System;
using System.Security.Cryptography;
using System.Text;

namespace TallaRen.Timex.Common.Hash
{
    /// <summary>
    /// Encrypts texts with a key (Triple DES; with useHashing the key is the MD5 hash of the key
    /// text, else its UTF-8 bytes, which must then be 16 or 24 long) into base-64 text, and back.
    /// </summary>
    public static class Encryptor
    {
        public static string Encrypt(string text, string key, bool useHashing)
        {
            using (var algorithm = Create(key, useHashing))
            using (var transform = algorithm.CreateEncryptor())
            {
                var bytes = Encoding.UTF8.GetBytes(text);
                return Convert.ToBase64String(transform.TransformFinalBlock(bytes, 0, bytes.Length));
            }
        }

        /// <summary>
        /// The text, or null when the data is not a text encrypted with this key.
        /// </summary>
        public static string Decrypt(string encrypted, string key, bool useHashing)
        {
            try
            {
                using (var algorithm = Create(key, useHashing))
                using (var transform = algorithm.CreateDecryptor())
                {
                    var bytes = Convert.FromBase64String(encrypted);
                    return Encoding.UTF8.GetString(transform.TransformFinalBlock(bytes, 0, bytes.Length));
                }
            }
            catch (Exception exception) when (exception is FormatException || exception is CryptographicException || exception is ArgumentException)
            {
                return null;
            }
        }

        private static TripleDES Create(string key, bool useHashing)
        {
            byte[] keyBytes;
            if (useHashing)
            {
                using (var md5 = MD5.Create())
                    keyBytes = md5.ComputeHash(Encoding.UTF8.GetBytes(key));
            }
            else
            {
                keyBytes = Encoding.UTF8.GetBytes(key);
            }

            var algorithm = TripleDES.Create();
            algorithm.Key = keyBytes;
            algorithm.Mode = CipherMode.ECB;
            algorithm.Padding = PaddingMode.PKCS7;
            return algorithm;
        }
    }
}
