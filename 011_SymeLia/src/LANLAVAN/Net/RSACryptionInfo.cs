/*
 * Wraps RSA decryption and encryption of strings in two static helpers. Each helper creates a new
 * RSACryption for its call. Decryption defaults to the built-in private key and encryption to the
 * built-in public key when no key is passed. Failures are logged, not thrown.
 */
using Microsoft.VisualBasic.Logging;
using System;

namespace LANLAVAN.Net
{
    public class RSACryptionInfo
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// 私钥
        /// </summary>
        public static string symelia_private_key = @"YOUR_RSA_PRIVATE_KEY_XML";

        /// <summary>
        /// 公钥
        /// </summary>
        public static string eztoos_public_key = @"<RSAKeyValue><Modulus>xJ2uqjB01tajdLAmsTSUJpQgCs4JXxi9Fg2Ep4lrBuLuiPxUKJNnZURkwqh/MiQvWY8Z/wD3gs7faA2LS/uta4id3fUBTiqT2MytrK6yd3qvgtZb4ZM+MDgXxSTca3vI2zTXw2VWkk7i8/JY6Mff9Gl4+Gg591Tz0fPsIbaW7NU=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";

        /// <summary>
        /// 解密
        /// </summary>
        /// <returns>The r sa decrypt message.</returns>
        /// <param name="code">Code.</param>
        public static string GetRSADecryptMessage(string code, string key = null)
        {
            var deMessage = string.Empty;
            try
            {
                // Only null selects the built-in key; an empty string is passed on to RSADecrypt
                // as the key itself.
                if (key == null)
                {
                    deMessage = new Melretro.EncryptionDecryption.RSACryption().RSADecrypt(symelia_private_key, code);
                }
                else
                {
                    deMessage = new Melretro.EncryptionDecryption.RSACryption().RSADecrypt(key, code);
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
            return deMessage;
        }

        /// <summary>
        /// 加密
        /// </summary>
        /// <returns>The r sa encrypt message.</returns>
        /// <param name="code">Code.</param>
        public static string GetRSAEncryptMessage(string code, string key = null)
        {
            var deMessage = string.Empty;
            try
            {
                // Only null selects the built-in public key; any other value, even empty, is used
                // as given.
                if (key == null)
                {
                    deMessage = new Melretro.EncryptionDecryption.RSACryption().RSAEncrypt(eztoos_public_key, code);
                }
                else
                {
                    deMessage = new Melretro.EncryptionDecryption.RSACryption().RSAEncrypt(key, code);
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
            return deMessage;
        }
    }
}
