/*
 * Finds Excel child windows by class name through user32 FindWindowEx: first the XLDESK window
 * under the XLMAIN main window, then an EXCEL7 workbook window under that XLDESK. Each lookup
 * starts from the beginning of the child list and returns the first match. With several workbook
 * windows, only a caption picks out a window other than the first.
 */
using System;
using System.Runtime.InteropServices;

namespace SymeLia.Common.ExcelMainWindow
{
    /// <summary>
    /// Excel 主窗口（XLMAIN）下的窗口句柄：工作簿区（XLDESK）和工作簿窗口（EXCEL7）
    /// </summary>
    public static class KExcelMainWindow
    {
        public const string XLMAIN = "XLMAIN";
        public const string XLDESK = "XLDESK";
        public const string EXCEL7 = "EXCEL7";

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);

        /// <summary>
        /// 主窗口下的 XLDESK 窗口，找不到为 IntPtr.Zero
        /// </summary>
        public static IntPtr GetXldeskHandle(IntPtr mainHandle, string caption = null)
        {
            return FindWindowEx(mainHandle, IntPtr.Zero, XLDESK, caption);
        }

        /// <summary>
        /// XLDESK 下标题为 caption（null 为任意）的 EXCEL7 窗口，找不到为 IntPtr.Zero
        /// </summary>
        public static IntPtr GetExcel7Handle(IntPtr xldeskHandle, string caption = null)
        {
            return FindWindowEx(xldeskHandle, IntPtr.Zero, EXCEL7, caption);
        }
    }
}
