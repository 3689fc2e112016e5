using Microsoft.Office.Interop.Excel;

namespace SymeLia.Common.KExtensions
{
    /// <summary>
    /// Excel 窗口的辅助方法
    /// </summary>
    public static class KWindow
    {
        /// <summary>
        /// 窗口所属的工作簿
        /// </summary>
        public static Workbook GetWorkbookFromWindow(Window window)
        {
            return window.Parent as Workbook;
        }
    }
}
