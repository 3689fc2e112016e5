/*
 * Decides whether one cell's text matches the current find settings. SetOption must run first: it
 * stores the option and, in regular-expression mode, builds the pattern once for later reuse. The
 * checks run in a fixed order: an empty search term looks for blank cells, boolean mode compares
 * parsed values, and otherwise a regex or plain match decides. FindResultContext carries the
 * outcome, with Text set only on a regex or plain match.
 */
using System;
using System.Text.RegularExpressions;

namespace SymeLia.ProfessionalTab.Group.FindReplace
{
    public class FindReplaceBase
    {
        public FindReplaceOption CurrentFindReplaceOption { get; set; }

        public Regex FindRegex { get; set; }


        /// <summary>
        /// 设置查找参数选项，返回是否合法。
        /// </summary>
        /// <param name="findReplaceOption"></param>
        /// <returns></returns>
        public bool SetOption(FindReplaceOption findReplaceOption, bool isChedkFindReplaceEmptyString)
        {
            // With the check on, an empty search term is rejected with a warning and the stored
            // option stays unchanged.
            if (isChedkFindReplaceEmptyString)
            {
                if (string.IsNullOrEmpty(findReplaceOption.FindWhat.What))
                {
                    LANLAVAN.Melretro.KLocalhost.MessageBoxExt.Show("查找内容不能为空", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    return false;
                }
            }

            CurrentFindReplaceOption = findReplaceOption;
            if (CurrentFindReplaceOption.IsRegularExpression)
            {
                // An invalid pattern makes the Regex constructor throw, after
                // CurrentFindReplaceOption has already been replaced.
                FindRegex = new Regex(findReplaceOption.FindWhat.What);
            }

            return true;
        }

        public FindResultContext DoMatchCellContent(string cellContent, string findText)
        {
            if (string.IsNullOrEmpty(findText)) // 查找空单元格
            {
                return FindBlank(cellContent);
            }

            if (CurrentFindReplaceOption.IsFindBoolValue)
            {
                // bool.TryParse ignores case, so searching "TRUE" matches a cell holding "true".
                // Text that does not parse as a boolean is a non-match.
                if (bool.TryParse(findText, out bool b1) && bool.TryParse(cellContent, out bool b2))
                {
                    return new FindResultContext() { IsMatch= b1.Equals(b2) };
                }
                else
                {
                    return new FindResultContext() { IsMatch = false };
                }
             
            }

            FindResultContext r = new FindResultContext();
            if (CurrentFindReplaceOption.IsRegularExpression)
            {
                // This uses FindRegex from SetOption and ignores findText. A null cell never
                // matches.
                r.IsMatch = cellContent != null && FindRegex.IsMatch(cellContent);
            }
            else
            {
                r.IsMatch = IsNormalMatch(cellContent, findText);
            }
            if (r.IsMatch)
            {
                r.Text = cellContent;
                return r;
            }
            return r;
        }

        public FindResultContext DoExistsContent(string cellContent)
        {
            string FindText = CurrentFindReplaceOption.FindWhat.What;
            return DoMatchCellContent(cellContent,FindText);
        }

        private FindResultContext FindBlank(string par)
        {
            return new FindResultContext() { IsMatch = string.IsNullOrEmpty(par) };
        }

        private static bool IsNormalMatch(string source, string pattern)
        {
            if (source == null)
            {
                return false;
            }
            // Case, width and look-at settings are read from the FindReplaceOption type itself,
            // not from CurrentFindReplaceOption.
            if (!FindReplaceOption.MatchCase)
            {
                source = source.ToLower();
                pattern = pattern.ToLower(); ;
            }
            if (!FindReplaceOption.MatchByte)
            {
                // Both sides are widened to full-width, so half-width and full-width forms of a
                // character compare equal.
                source = FullHalfAngle.ToWide(source);
                pattern = FullHalfAngle.ToWide(pattern);
            }
            if (FindReplaceOption.LookAt == LookAtOption.xlPart)
            {
                // A * or ? turns a part match into a VB Like test. Otherwise it is a substring
                // search, so "ab" matches "cabd".
                if (pattern.Contains("*") || pattern.Contains("?"))
                {
                    return Common.Units.KCommFuncBase.VBLike(source, pattern);
                }
                else
                {
                    return source.Contains(pattern);
                }
             
            }
            else if (FindReplaceOption.LookAt == LookAtOption.xlWhole)
            {
                return source.Equals(pattern);
            }
            else
            {
                throw new Exception("只支持【部分匹配】/【单元格匹配】！");
            }
        }
    }

    public class FindResultContext
    {
        public FindResultContext()
        {

        }

        public FindResultContext(bool value){
            this.IsMatch = value;
        }


        public bool IsMatch { get; set; }

        public string Text { get; set; }

    }
}
