using System.Security.Cryptography;
using System.Text;

namespace Galravia.API.Security
{
    /// <summary>
    /// Text encryption with AES. A value encrypted with a key decrypts with the same key.
    /// </summary>
    public static class ClsEncryption
    {
        /// <summary>
        /// Base64 text to the UTF-8 string it encodes; null or empty text is returned as it is.
        /// </summary>
        public static string Decode(string encodedText)
        {
            return string.IsNullOrEmpty(encodedText) ? encodedText : Encoding.UTF8.GetString(Convert.FromBase64String(encodedText));
        }

        /// <summary>
        /// AES-256 under the SHA-256 of the key, a fresh IV in front of the cipher text, Base64.
        /// </summary>
        public static string EncryptString(string plainText, string key) => Encrypt(plainText, key, true);

        public static string DecryptString(string cipherText, string key)
        {
            byte[] data = Convert.FromBase64String(cipherText);
            using Aes aes = Aes.Create();
            aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(key));
            return Encoding.UTF8.GetString(aes.DecryptCbc(data.AsSpan(16), data.AsSpan(0, 16)));
        }

        /// <summary>
        /// As EncryptString; with useHashing false the key's UTF-8 bytes, padded or cut to 32,
        /// are the AES key. Null text (nothing given) is returned as it is.
        /// </summary>
        public static string Encrypt(string plainText, string key, bool useHashing)
        {
            if (plainText == null)
            {
                return null;
            }
            byte[] keyBytes = Encoding.UTF8.GetBytes(key);
            using Aes aes = Aes.Create();
            aes.Key = useHashing ? SHA256.HashData(keyBytes) : keyBytes.Concat(new byte[32]).Take(32).ToArray();
            aes.GenerateIV();
            byte[] cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(plainText), aes.IV);
            return Convert.ToBase64String(aes.IV.Concat(cipher).ToArray());
        }

        /// <summary>
        /// AES-128-CBC with the 16-character key as both key and IV, PKCS7, Base64: the form a
        /// browser script decrypts with the same key.
        /// </summary>
        public static string JSEncryptStringToBytes(string plainText, string key)
        {
            using Aes aes = Aes.Create();
            aes.Key = Encoding.UTF8.GetBytes(key);
            return Convert.ToBase64String(aes.EncryptCbc(Encoding.UTF8.GetBytes(plainText), aes.Key));
        }

        /// <summary>
        /// The reverse of JSEncryptStringToBytes; null or empty text (nothing sent) is returned as it is.
        /// </summary>
        public static string JSDecryptStringAES(string cipherText, string key)
        {
            if (string.IsNullOrEmpty(cipherText))
            {
                return cipherText;
            }
            using Aes aes = Aes.Create();
            aes.Key = Encoding.UTF8.GetBytes(key);
            return Encoding.UTF8.GetString(aes.DecryptCbc(Convert.FromBase64String(cipherText), aes.Key));
        }
    }
}
