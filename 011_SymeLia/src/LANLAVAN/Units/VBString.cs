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
    }
}
