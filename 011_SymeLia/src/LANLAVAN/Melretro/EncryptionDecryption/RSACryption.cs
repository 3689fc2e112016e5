/*
 * Encrypts a UTF-8 string with an RSA public key and decrypts it with the matching private key,
 * both given as RSAKeyValue XML. The false argument selects PKCS#1 v1.5 padding rather than OAEP,
 * so both sides must use it. One call takes at most the key size minus 11 bytes of plain text.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace LANLAVAN.Melretro.EncryptionDecryption
{
    /// <summary>
    /// RSA 加密/解密，密钥为 .NET 的 RSAKeyValue XML，密文为 Base64。
    /// </summary>
    public class RSACryption
    {
        public string RSAEncrypt(string xmlPublicKey, string encryptString)
        {
            using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
            {
                rsa.FromXmlString(xmlPublicKey);
                byte[] cypher = rsa.Encrypt(Encoding.UTF8.GetBytes(encryptString), false);
                return Convert.ToBase64String(cypher);
            }
        }

        public string RSADecrypt(string xmlPrivateKey, string decryptString)
        {
            using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
            {
                rsa.FromXmlString(xmlPrivateKey);
                // Decrypt needs the private parameters in the XML and throws
                // CryptographicException when given a public-only key.
                byte[] plain = rsa.Decrypt(Convert.FromBase64String(decryptString), false);
                return Encoding.UTF8.GetString(plain);
            }
        }
    }
}
