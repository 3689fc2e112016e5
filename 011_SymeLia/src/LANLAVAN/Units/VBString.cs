using Microsoft.VisualBasic;

namespace LANLAVAN.Units
{
    /// <summary>
    /// VB 风格的字符串函数（位置从 1 开始）。
    /// </summary>
    public static class VBString
    {
        /// <summary>
        /// 从 start 起取 length 个字符；超出末尾的部分为空。
        /// </summary>
        public static string Mid(string str, int start, int length)
        {
            return Strings.Mid(str, start, length);
        }

        /// <summary>
        /// 从 start 起到末尾的部分
        /// </summary>
        public static string Mid(string str, int start)
        {
            return Strings.Mid(str, start);
        }

        /// <summary>
        /// 左边 length 个字符
        /// </summary>
        public static string Left(string str, int length)
        {
            return Strings.Left(str, length);
        }

        /// <summary>
        /// 右边 length 个字符
        /// </summary>
        public static string Right(string str, int length)
        {
            return Strings.Right(str, length);
        }

        /// <summary>
        /// find 在 str 中最后一次出现的位置（从 1 起）；没有时为 0
        /// </summary>
        public static int InStrRev(string str, string find)
        {
            return Strings.InStrRev(str, find);
        }

        /// <summary>
        /// find 在 str 中第一次出现的位置（从 1 起）；没有时为 0
        /// </summary>
        public static int InStr(string str, string find)
        {
            return Strings.InStr(str, find, CompareMethod.Binary);
        }

        /// <summary>
        /// 用 delimiter 连接各项（null 项为空）
        /// </summary>
        public static string Join(string[] items, string delimiter)
        {
            return Strings.Join(items, delimiter);
        }

        /// <summary>
        /// 把 find 全部替换为 replacement
        /// </summary>
        public static string Replace(string expression, string find, string replacement)
        {
            return Strings.Replace(expression, find, replacement);
        }
    }
}
