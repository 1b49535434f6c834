using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using TallaRen.GalvoLor.Data;

namespace TallaRen.GalvoLor.Common
{
    /// <summary>
    /// The symmetric cipher of encrypted controller traffic: AES with the key size of the
    /// cryptographic type, CBC mode with a zero IV and PKCS7 padding, applied to whole frames.
    /// The controller uses the same.
    /// </summary>
    public sealed class Cryptography
    {
        public byte[] Key { get; set; }

        public ECryptographicType CryptographicType { get; private set; } = ECryptographicType.AES128;

        /// <summary>
        /// Makes a new random key of the type's size.
        /// </summary>
        public void GenerateKey(ECryptographicType cryptographicType)
        {
            using (var aes = Aes.Create())
            {
                aes.KeySize = (int) cryptographicType;
                aes.GenerateKey();
                Key = aes.Key;
            }

            CryptographicType = cryptographicType;
        }

        public List<byte> Encrypt(List<byte> data)
        {
            return Transform(data, aes => aes.CreateEncryptor());
        }

        public IList<byte> Decrypt(IList<byte> data)
        {
            return Transform(data, aes => aes.CreateDecryptor());
        }

        private List<byte> Transform(IEnumerable<byte> data, System.Func<Aes, ICryptoTransform> createTransform)
        {
            using (var aes = Aes.Create())
            {
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;
                aes.Key = Key;
                aes.IV = new byte[aes.BlockSize / 8];
                using (var transform = createTransform(aes))
                {
                    var bytes = data.ToArray();
                    return transform.TransformFinalBlock(bytes, 0, bytes.Length).ToList();
                }
            }
        }
    }
}
