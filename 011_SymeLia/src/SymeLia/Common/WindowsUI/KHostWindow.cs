/*
 * Finds workbook view windows by walking the child windows of the Excel main window.
 */
using System;
using SymeLia.Common.Units;

namespace SymeLia.Common.WindowsUI
{
    /// <summary>
    /// 宿主主窗口中的窗口句柄：主窗口 → XLDESK → 各工作簿窗口（EXCEL7，显示单元格的视图）。
    /// </summary>
    public class KHostWindow
    {
        /// <summary>
        /// 第 index 个工作簿视图窗口（0 为最前面的，即活动窗口）；没有时为 IntPtr.Zero
        /// </summary>
        public IntPtr GetViewHwnd(int index)
        {
            IntPtr desk = NativeMethods.FindWindowEx(new IntPtr(Connect.ExcelApp.Hwnd), IntPtr.Zero, "XLDESK", null);
            IntPtr view = IntPtr.Zero;
            // Each FindWindowEx call continues after the previous view, so index 1 returns the
            // second EXCEL7. A negative index, a missing XLDESK or too few views all give
            // IntPtr.Zero.
            for (int i = 0; i <= index && desk != IntPtr.Zero; i++)
            {
                view = NativeMethods.FindWindowEx(desk, view, "EXCEL7", null);
                if (view == IntPtr.Zero)
                {
                    break;
                }
            }
            return view;
        }
    }
}
