/*
 * Pulls an invoice number and issue date out of the text in m_content. It tries several regular
 * expressions in order and keeps the first capture that fits. ReadPdfContent must run before the
 * getters, since Regex.Match rejects a null m_content.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace SymeLia.ProfessionalTab.Group.Invoice
{
    public partial class WordParsePdfDoc : InvoiceInfoInterface
    {
        private string m_content;

        public void StartWordProcess(){}

        public void ReadPdfContent()
        {
          m_content="";
        }

        public decimal GetInvoiceId()
        {
            List<string> regex = new List<string>();
            regex.Add(@"发票号码:\s*(\w+)");
            regex.Add(@"发票号码：\s*(\w+)");
            // This last fallback accepts any standalone run of exactly 20 uppercase letters or
            // digits. It is tried only after the two label forms with ASCII and full-width colons.
            regex.Add(@"\b([A-Z0-9]{20})\b");
            foreach (var item in regex)
            {
                // The number must be all digits (20 of them fit in a decimal), so letters make a
                // pattern fail and the next one is tried.
                if (decimal.TryParse(ExtractInfo(this.m_content, item), out decimal number))
                {
                    return number;
                }
            }
            // -1 means no pattern yielded a number.
            return -1;
        }

        public string GetInvoiceDate()
        {
            List<string> regex = new List<string>();
            regex.Add(@"开票日期:\s*(\d{4}年\d{2}月\d{2}日)");
            regex.Add(@"开票日期：\s*(\d{4}年\d{2}月\d{2}日)");
            regex.Add(@"\b(\d{4}年\d{2}月\d{2}日)\b");
            foreach (var item in regex)
            {
                var temp= ExtractInfo(this.m_content, item);
                if (!string.IsNullOrEmpty(temp))
                {
                    return temp;
                }
            }
            return "";
        }

        private string ExtractInfo(string text, string pattern)
        {
            // Only the first match counts, and its group 1 is returned. No match gives an empty
            // string, which the callers treat as a miss.
            Match match = Regex.Match(text, pattern);
            if (match.Success)
            {
                return match.Groups[1].Value;
            }
            return string.Empty;
        }
    }
}
