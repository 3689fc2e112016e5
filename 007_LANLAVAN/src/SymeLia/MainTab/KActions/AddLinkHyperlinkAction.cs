/*
 * Turns the text of each selected cell into a hyperlink on that cell when the text looks like a
 * link. Invoke checks the base gate, registers Do with LastClickEvent, then runs Do. Do walks
 * every cell of the selection and tests a trimmed, lower-cased copy of its text. It first looks
 * for an explicit scheme, then a bare host, then a bare e-mail address. Cells that match none are
 * left alone.
 */
using SymeLia.Common.IKActions;
using Microsoft.Office.Interop.Excel;
using System;
using System.Text.RegularExpressions;

namespace SymeLia.MainTab.KActions
{
    [KActionUIAttribute(Ids = "btnAddHyperlink")]
    class AddLinkHyperlinkAction : KActionBase, IKAction
    {
        /// <summary>
        /// These prefixes are compared against the lower-cased copy of the cell text, so they must
        /// stay lower-case; the UNC prefix is two backslashes.
        /// </summary>
        private const string SmbProtocol = "\\\\";
        private const string HttpProtocol = "http://";
        private const string HttpsProtocol = "https://";
        private const string FtpProtocol = "ftp://";
        private const string MailtoProtocol = "mailto:";

        public override bool Invoke(ActionContext actionContext)
        {
            if (!base.Invoke(actionContext))
            {
                return false;
            }

            // Records Do and its context on LastClickEvent before running it once directly.
            LastClickEvent.SetMethod(Do, actionContext);

            return Do();
        }


        private bool Do()
        {
            // A selection that is not a cell range, such as a shape, casts to null and the action
            // ends reporting success.
            Range selectRangeObj = SymeLia.Common.Connect.ExcelApp.Selection as Range;

            if (null == selectRangeObj)
            {
                return true;
            }

            foreach (Range range in selectRangeObj)
            {
                // Numbers, dates and empty cells do not give a string Value2, so they are skipped.
                String content = range.Value2 as String;

                if (null != content)
                {
                    content = content.Trim().ToLower();

                    if (string.IsNullOrEmpty(content))
                    {
                        continue;
                    }

                    bool isSmbProtocol = IsSmbProtocol(content);
                    bool isHttpProtocol = IsHttpProtocol(content);
                    bool isHttpsProtocol = IsHttpsProtocol(content);
                    bool isMailtoProtocol = IsMailtoProtocol(content);
                    bool isFtpProtocol = IsFtpProtocol(content);

                    if (isSmbProtocol || isHttpProtocol || isHttpsProtocol || isMailtoProtocol || isFtpProtocol)
                    {
                        // The address is the cell's original Value2, not the trimmed lower-case
                        // copy used for matching.
                        range.Hyperlinks.Add(range, range.Value2);
                    }
                    else if (NoPrefixUrl(content))
                    {
                        range.Hyperlinks.Add(range, "http://" + range.Value2);
                    }
                    else if (NoPrefixMailUrl(content))
                    {
                        range.Hyperlinks.Add(range, "mailto:" + range.Value2);
                    }
                }
            }

            return true;
        }


        private bool IsSmbProtocol(string path)
        {
            return path.StartsWith(SmbProtocol);
        }


        private bool IsHttpProtocol(string path)
        {
            return path.StartsWith(HttpProtocol);
        }


        private bool IsFtpProtocol(string path)
        {
            return path.StartsWith(FtpProtocol);
        }


        private bool IsHttpsProtocol(string path)
        {
            return path.StartsWith(HttpsProtocol);
        }


        private bool IsMailtoProtocol(string path)
        {
            // A "mailto:" prefix alone is not enough: the rest must pass IsValidEmail.
            if (path.StartsWith(MailtoProtocol) && IsValidEmail(path.Substring(MailtoProtocol.Length)))
            {
                return true;
            }

            return false;
        }


        private bool IsValidEmail(string email)
        {
            // Letters, digits, '_' or '-' before '@', then at least two dot-separated labels; a
            // dot or '+' in the local part fails.
            string pattern = @"^[a-zA-Z0-9_-]+@[a-zA-Z0-9_-]+(\.[a-zA-Z0-9_-]+)+$";

            return Regex.IsMatch(email, pattern);
        }

        private bool NoPrefixUrl(string content)
        {
            // Host of letters, digits, hyphens and dots ending in a dot and a label of two or more
            // letters, an optional 1–5 digit port, and an optional path with no whitespace; e.g.
            // "example.com:8080/x" matches.
            string pattern = @"^[a-zA-Z0-9\-\.]+\.[a-zA-Z]{2,}(:[0-9]{1,5})?(\/[\S]*)?$";

            // 使用正则表达式匹配输入字符串
            return Regex.IsMatch(content, pattern);
        }

        private bool NoPrefixMailUrl(string content)
        {
            return IsValidEmail(content);
        }
    }
}
