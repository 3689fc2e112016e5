/*
 * Encrypts a cell range's formula together with its earlier local number format into one DES
 * string, and later restores both from that string. Encrypt packs the range through RangeContent
 * and passes the text to EncryptString. Decrypt reads the encrypted text back from range.Formula
 * and decrypts it. RangeContent then unpacks it and writes the format and the formula back to the
 * range. Both directions first bring the password to eight characters.
 */
using LANLAVAN.Melretro.EncryptionDecryption;
using log4net;
using System;

namespace SymeLia.ProfessionalTab.Group.Security
{
    /// <summary>
    /// KEncryption Method
    /// </summary>
    public class KEncryptionDecrypt
    {
        private static readonly ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);


        /// <summary>
        /// Selects the cipher; only DES is handled, and any other value makes EncryptString and
        /// DecryptString return null.
        /// </summary>
        private static KEncryptionAlgorithm CurrentKEncryptionType = KEncryptionAlgorithm.DES;

        private static string ComplementPassword = "00000000";

        public static string Encrypt(Microsoft.Office.Interop.Excel.Range range, dynamic oldNumberFormatLocal, string password)
        {
            return EncryptString(new RangeContent(range, oldNumberFormatLocal).ToString(), password);
        }

        private static string EncryptString(string content, string password)
        {
            password = NewPassword(password);
            if (CurrentKEncryptionType == KEncryptionAlgorithm.DES)
            {
                return DESHeper.EncryptDES(content, password);
            }
            return default(string);
        }

        /// <summary>
        /// 解密公式
        /// </summary>
        public static bool Decrypt(Microsoft.Office.Interop.Excel.Range range, string password)
        {
            // An empty formula means nothing was encrypted in this cell, so it counts as success
            // and nothing is changed.
            if (String.IsNullOrEmpty(range.Formula))
            {
                return true;
            }
            string info = DecryptString(range.Formula, password);
            // A null or empty decryption result is reported as failure and leaves the range
            // untouched.
            if (String.IsNullOrEmpty(info))
            {
                return false;
            }
            try
            {
                // Errors from parsing the payload or writing to the range are logged and returned
                // as false.
                new RangeContent(info, range).RestoreValue();
                return true;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return false;
            }
        }
        /// <summary>
        /// 解密公式
        /// </summary>
        private static string DecryptString(string content, string password)
        {
            password = NewPassword(password);
            if (CurrentKEncryptionType == KEncryptionAlgorithm.DES)
            {
                return DESHeper.DecryptDES(content, password);
            }
            return default(string);
        }


        /// <summary>
        /// 8位处理
        /// </summary>
        private static string NewPassword(string password)
        {
            // The password is forced to exactly eight characters: "abcdefghij" becomes "abcdefgh",
            // and "abc" is padded with ComplementPassword to "abc00000".
            if (password.Length > 8)
            {
                return password.Substring(0, 8);
            }
            if (password.Length == 8)
            {
                return password;
            }
            return (password + ComplementPassword).Substring(0, 8);
        }

        /// <summary>
        /// Packs or unpacks the payload "&lt;format length&gt;|&lt;format&gt;&lt;formula&gt;"; the
        /// first constructor serves encryption, the second decryption.
        /// </summary>
        class RangeContent
        {
            private Microsoft.Office.Interop.Excel.Range m_range;
            private dynamic m_oldNumberFormatLocal;
            private string m_content;

            public RangeContent(Microsoft.Office.Interop.Excel.Range range, dynamic oldNumberFormatLocal)
            {
                m_range = range;
                m_oldNumberFormatLocal = oldNumberFormatLocal;
            }

            public RangeContent(string content, Microsoft.Office.Interop.Excel.Range range)
            {
                m_content = content;
                m_range = range;
            }

            public bool RestoreValue()
            {
                // Example: "4|0.00=A1" gives index 1, len 4, format "0.00" and formula "=A1"; the
                // length prefix is needed because no separator follows the format.
                var index = m_content.IndexOf('|');
                int len = Convert.ToInt32(m_content.Substring(0, index));
                string oldNumberFormatLocal = m_content.Substring(index + 1, len);
                string formula = m_content.Substring(index + 1 + len);
                m_range.NumberFormatLocal = oldNumberFormatLocal;
                m_range.Formula = formula;
                return true;
            }

            public override string ToString()
            {
                // A DBNull format is stored as length 0, so RestoreValue later sets an empty
                // NumberFormatLocal.
                if (Convert.IsDBNull(m_oldNumberFormatLocal))
                {
                    string formaula = (string)m_range.Formula;
                    return $"{0}|{""}{formaula}";
                }
                else
                {
                    string format = (string)m_oldNumberFormatLocal;
                    string len = format.Length.ToString();
                    string content = (string)m_range.Formula;
                    return $"{len}|{format}{content}";
                }

            }
        }
    }
}
