/*
 * Shows or hides the Excel main window in the taskbar by rewriting its extended window style
 * through the user32 functions GetWindowLong and SetWindowLong.
 */
using System;
using System.Runtime.InteropServices;
using SymeLia.Common;

namespace LANLAVAN
{
    /// <summary>
    /// 操作系统层面的窗口设置
    /// </summary>
    public static class LocalOS
    {
        private const int GWL_EXSTYLE = -20;
        private const int WS_EX_TOOLWINDOW = 0x00000080;
        private const int WS_EX_APPWINDOW = 0x00040000;

        [DllImport("user32.dll")]
        private static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        /// <summary>
        /// Excel 主窗口是否出现在任务栏和切换程序（Alt+Tab）中：显示时为应用程序窗口，否则为工具窗口。
        /// 没有主窗口（句柄为 0）时不做任何事。
        /// </summary>
        public static void ShowWindowsInTaskbar(bool show)
        {
            // Excel reports its window handle as an int, which is wrapped here for the native
            // calls.
            IntPtr hwnd = new IntPtr(Connect.ExcelApp.Hwnd);
            if (hwnd == IntPtr.Zero)
            {
                return;
            }
            int style = GetWindowLong(hwnd, GWL_EXSTYLE);
            // Only the two flags change and all other style bits are kept: showing sets APPWINDOW
            // and clears TOOLWINDOW, and hiding does the reverse, so exactly one of them is ever
            // set.
            style = show ? (style | WS_EX_APPWINDOW) & ~WS_EX_TOOLWINDOW : (style & ~WS_EX_APPWINDOW) | WS_EX_TOOLWINDOW;
            SetWindowLong(hwnd, GWL_EXSTYLE, style);
        }
    }
}
