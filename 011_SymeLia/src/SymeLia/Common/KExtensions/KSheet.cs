/*
 * Sheet checks for the add-in. IsKSheet accepts exactly what IsWorksheet accepts, a _Worksheet COM
 * object, so chart sheets and null give false. IsVisibleSheet compares with xlSheetVisible, so
 * hidden and very hidden both read as not visible, and GetSheetVisible returns that same value for
 * assigning.
 */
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

        /// <summary>
        /// 插件可以处理的表：普通工作表（图表工作表等不处理）
        /// </summary>
        public static bool IsKSheet(object sheet)
        {
            return IsWorksheet(sheet);
        }

        /// <summary>
        /// 工作表可见（不是隐藏或深度隐藏）
        /// </summary>
        public static bool IsVisibleSheet(this _Worksheet sheet)
        {
            return sheet.Visible == XlSheetVisibility.xlSheetVisible;
        }

        /// <summary>
        /// 设为可见时赋给 Visible 的值
        /// </summary>
        public static XlSheetVisibility GetSheetVisible
        {
            get { return XlSheetVisibility.xlSheetVisible; }
        }
    }
}
