/*
 * Triple DES string cipher: text is UTF-8 encoded, encrypted and Base64 encoded, and Decrypt
 * reverses those steps with a provider rebuilt from the same key.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace eBuzz.Common
{
    public class TDESCrypto: Crypto
    {
        public override string Encrypt(string text, string key)
        {
            byte[] plain = Encoding.UTF8.GetBytes(text);
            using (TripleDESCryptoServiceProvider tdes = CreateProvider(key))
            {
                // PKCS7 pads to whole 8-byte blocks, so a 5-byte input becomes 8 bytes, or 12
                // Base64 characters.
                return Convert.ToBase64String(tdes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length));
            }
        }
        public override string Decrypt(string text, string key)
        {
            byte[] cipher = Convert.FromBase64String(text);
            using (TripleDESCryptoServiceProvider tdes = CreateProvider(key))
            {
                return Encoding.UTF8.GetString(tdes.CreateDecryptor().TransformFinalBlock(cipher, 0, cipher.Length));
            }
        }
        private static TripleDESCryptoServiceProvider CreateProvider(string key)
        {
            using (MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider())
            {
                TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
                // The MD5 hash gives 16 bytes, which Triple DES takes as a two-key key; a null key
                // throws in GetBytes.
                tdes.Key = md5.ComputeHash(Encoding.UTF8.GetBytes(key));
                // ECB uses no IV, so the key alone lets Decrypt undo Encrypt.
                tdes.Mode = CipherMode.ECB;
                tdes.Padding = PaddingMode.PKCS7;
                return tdes;
            }
        }
    }
}
