/*
 * Reimplements two VB conversions with .NET parsing: Val scans a numeric prefix and parses it with
 * the invariant culture, and CInt rounds half to even under the current culture.
 */
using System.Globalization;

namespace SymeLia.Common.Units
{
    /// <summary>
    /// VB 的转换函数
    /// </summary>
    public static class VBConversion
    {
        /// <summary>
        /// VB Val：取字符串开头（跳过空白）能读成数字的部分，如 "16.0" → 16、"12abc" → 12；没有数字时为 0
        /// </summary>
        public static double Val(object value)
        {
            // All spaces and tabs are removed, not only leading ones, so "1 2" reads as 12.
            string text = value == null ? string.Empty : value.ToString().Replace(" ", string.Empty).Replace("\t", string.Empty);
            int end = 0;
            bool dot = false;
            if (end < text.Length && (text[end] == '-' || text[end] == '+'))
            {
                end++;
            }
            // Accepts an optional sign, then digits and at most one dot, and stops at anything
            // else. "-3.5e2" yields -3.5, while "+" or "." fails to parse and gives 0.
            while (end < text.Length && (char.IsDigit(text[end]) || (text[end] == '.' && !dot)))
            {
                dot |= text[end] == '.';
                end++;
            }
            double result;
            return double.TryParse(text.Substring(0, end), NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : 0;
        }

        /// <summary>
        /// VB CInt：转为整数（银行家舍入，同 VB）；不能转为数字时抛出异常
        /// </summary>
        public static int CInt(object value)
        {
            // 2.5 becomes 2 and 3.5 becomes 4; null converts to 0, and values outside the Int32
            // range throw OverflowException.
            return System.Convert.ToInt32(System.Math.Round(System.Convert.ToDouble(value, CultureInfo.CurrentCulture), System.MidpointRounding.ToEven));
        }
    }
}
