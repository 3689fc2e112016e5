using Microsoft.Office.Interop.Excel;

namespace SymeLia.Common.KExtensions
{
    /// <summary>
    /// 工作表相关的判断
    /// </summary>
    public static class KSheet
    {
        /// <summary>
        /// 是普通工作表（不是图表工作表等，也不是 null）
        /// </summary>
        public static bool IsWorksheet(object sheet)
        {
            return sheet is _Worksheet;
        }
    }
}
