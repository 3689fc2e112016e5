/*
 * Finds files by extension and checks or cleans file names. GetFiles turns each extension into a
 * search pattern, runs Directory.GetFiles once per distinct pattern and merges the results. The
 * two GetFilesNoContainsTempOfficeFiles overloads filter that list, and the string overload first
 * splits a delimited list of extensions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SymeLia.Common.Units
{
    /// <summary>
    /// 文件查找和文件名校验
    /// </summary>
    public static class KIO
    {
        /// <summary>
        /// 按扩展名查找文件。扩展名可写成 "xlsx"、".xlsx" 或 "*.xlsx"
        /// </summary>
        public static IEnumerable<string> GetFiles(string path, string[] extensions, SearchOption searchOption)
        {
            // The query is lazy, so directory errors such as a missing path surface when the
            // caller enumerates; the List overloads enumerate at once. Different patterns can
            // match the same file (for example "xlsx" and "*.xls*" both find a.xlsx), so paths are
            // de-duplicated ignoring case.
            return extensions.Select(ToPattern).Distinct()
                .SelectMany(pattern => Directory.GetFiles(path, pattern, searchOption))
                .Distinct(StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 按扩展名查找文件，不含 Office 的临时文件（~$ 开头）；isContainHideFile 为 false 时也不含隐藏文件
        /// </summary>
        public static List<string> GetFilesNoContainsTempOfficeFiles(string path, string[] extensions, SearchOption searchOption, bool isContainHideFile)
        {
            return GetFiles(path, extensions, searchOption)
                .Where(file => !IsTempOfficefile(file))
                .Where(file => isContainHideFile || (File.GetAttributes(file) & FileAttributes.Hidden) == 0)
                .ToList();
        }

        /// <summary>
        /// extensions 可用 | ; , 分隔多个扩展名，如 "*.xlsx|*.xls"
        /// </summary>
        public static List<string> GetFilesNoContainsTempOfficeFiles(string path, string extensions, SearchOption searchOption = SearchOption.TopDirectoryOnly, bool isContainHideFile = true)
        {
            // "*.xlsx|*.xls" gives two patterns; empty pieces from doubled separators are dropped.
            string[] list = extensions.Split(new[] { '|', ';', ',' }, StringSplitOptions.RemoveEmptyEntries);
            return GetFilesNoContainsTempOfficeFiles(path, list, searchOption, isContainHideFile);
        }

        /// <summary>
        /// Office 打开文件时生成的临时文件（文件名以 ~$ 开头）
        /// </summary>
        public static bool IsTempOfficefile(string file)
        {
            return Path.GetFileName(file).StartsWith("~$", StringComparison.Ordinal);
        }

        /// <summary>
        /// 可用作文件名或路径：非空且不含非法字符
        /// </summary>
        public static bool IsValidFilePath(string path)
        {
            return !string.IsNullOrWhiteSpace(path)
                && path.IndexOfAny(Path.GetInvalidPathChars()) < 0
                && Path.GetFileName(path).IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }

        /// <summary>
        /// 可用作文件名的名称：文件名中不允许的字符（含 Windows 的 \ / : * ? " &lt; &gt; |）换成下划线
        /// </summary>
        public static string ValidFilename(this string name)
        {
            // The explicit list makes sure these Windows characters are replaced even where
            // GetInvalidFileNameChars omits them; "a:b?.xlsx" becomes "a_b_.xlsx".
            foreach (char c in Path.GetInvalidFileNameChars().Concat("\\/:*?\"<>|"))
            {
                name = name.Replace(c, '_');
            }
            return name;
        }

        private static string ToPattern(string extension)
        {
            // "xlsx", ".xlsx" and "*.xlsx" all map to "*.xlsx"; text containing a wildcard is kept
            // as written.
            string ext = extension.Trim();
            if (ext.Contains("*") || ext.Contains("?"))
            {
                return ext;
            }
            return "*." + ext.TrimStart('.');
        }
    }
}
