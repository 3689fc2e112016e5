/*
 * Helpers that turn a string into Base64 DES ciphertext and back. They use the first eight
 * characters of the given key, with the fixed Keys array as the IV. Both directions use UTF-8, so
 * any text round-trips when the same key is given.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace LANLAVAN.Melretro.EncryptionDecryption
{
    /// <summary>
    /// DES 加密/解密：密钥取前 8 个字符，结果为 Base64 字符串。
    /// </summary>
    public static class DESHeper
    {
        /// <summary>
        /// Passed as the IV to both the encryptor and the decryptor; the two must match for
        /// decryption to succeed.
        /// </summary>
        private static readonly byte[] Keys = { 0x7C, 0x2F, 0x16, 0x1B, 0x99, 0x82, 0xF1, 0xF2 };

        public static string EncryptDES(string encryptString, string encryptKey)
        {
            // Substring throws ArgumentOutOfRangeException for a key shorter than 8 characters.
            // Longer keys are cut, so keys that share their first 8 characters act alike. DES
            // takes 8 key bytes, so those characters must be single-byte in UTF-8.
            byte[] rgbKey = Encoding.UTF8.GetBytes(encryptKey.Substring(0, 8));
            byte[] inputByteArray = Encoding.UTF8.GetBytes(encryptString);
            using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
            using (MemoryStream ms = new MemoryStream())
            {
                using (CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(rgbKey, Keys), CryptoStreamMode.Write))
                {
                    cs.Write(inputByteArray, 0, inputByteArray.Length);
                    // FlushFinalBlock writes the padded last block, which would otherwise be
                    // missing from the output.
                    cs.FlushFinalBlock();
                }
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        public static string DecryptDES(string decryptString, string decryptKey)
        {
            byte[] rgbKey = Encoding.UTF8.GetBytes(decryptKey.Substring(0, 8));
            // Throws FormatException for text that is not Base64, and CryptographicException when
            // the key or the padding does not match.
            byte[] inputByteArray = Convert.FromBase64String(decryptString);
            using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
            using (MemoryStream ms = new MemoryStream())
            {
                using (CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(rgbKey, Keys), CryptoStreamMode.Write))
                {
                    cs.Write(inputByteArray, 0, inputByteArray.Length);
                    cs.FlushFinalBlock();
                }
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }
    }
}
