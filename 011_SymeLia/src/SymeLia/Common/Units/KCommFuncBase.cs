/*
 * Converts between 1-based column numbers and Excel column letters, and adds small helpers for a
 * form's topmost state and VB-style Like matching.
 */
namespace SymeLia.Common.Units
{
    /// <summary>
    /// 列号与列名（A、B、…、AA）的换算
    /// </summary>
    public static class KCommFuncBase
    {
        /// <summary>
        /// 列名转列号：A → 1，Z → 26，AA → 27；不区分大小写，含非字母时返回 0
        /// </summary>
        public static int ColumnNameToNumber(string columnName)
        {
            int number = 0;
            foreach (char c in columnName.Trim().ToUpperInvariant())
            {
                if (c < 'A' || c > 'Z')
                {
                    return 0;
                }
                // Base-26 accumulation: for AB, 1 × 26 + 2 = 28. An empty or all-space name never
                // enters the loop and returns 0.
                number = number * 26 + (c - 'A' + 1);
            }
            return number;
        }

        /// <summary>
        /// 列号转列名：1 → A，27 → AA；小于 1 时返回空串
        /// </summary>
        public static string NumberToColumnName(long number)
        {
            string name = string.Empty;
            while (number > 0)
            {
                // Column letters have no zero digit, so 1 is subtracted before each step. For 28,
                // rest is 1 (B); then 27 / 26 = 1 gives rest 0 (A), and the name is built right to
                // left as AB.
                long rest = (number - 1) % 26;
                name = (char)('A' + rest) + name;
                number = (number - 1) / 26;
            }
            return name;
        }

        /// <summary>
        /// 窗体（句柄 handle）是否总在最前
        /// </summary>
        public static void SetFormOnTop(int handle, bool onTop)
        {
            // FromHandle finds only WinForms controls created in this process; any other handle
            // gives null and the call does nothing.
            System.Windows.Forms.Form form = System.Windows.Forms.Control.FromHandle(new System.IntPtr(handle)) as System.Windows.Forms.Form;
            if (form != null)
            {
                form.TopMost = onTop;
            }
        }

        /// <summary>
        /// VB 的 Like 运算（* 任意串，? 任一字符，# 任一数字，[...] 字符组），区分大小写
        /// </summary>
        public static bool VBLike(this string source, string pattern)
        {
            return Microsoft.VisualBasic.CompilerServices.LikeOperator.LikeString(source, pattern, Microsoft.VisualBasic.CompareMethod.Binary);
        }
    }
}
