/*
 * P/Invoke declarations of user32 functions for finding, inspecting, reparenting, showing and
 * positioning native windows. Only SetParent sets SetLastError, so Marshal.GetLastWin32Error is
 * meaningful after that call alone. The text functions use CharSet.Auto, which maps to the Unicode
 * entry points on Windows.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace SymeLia.ProfessionalTab.Group.TabPage
{
    /// <summary>
    /// 工作簿标签栏用到的 user32 函数
    /// </summary>
    public static class WinApiDefine
    {
        [DllImport("user32.dll")]
        public static extern IntPtr GetFocus();

        [DllImport("user32.dll", SetLastError = true)]
        public static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

        [DllImport("user32.dll")]
        public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        /// <summary>
        /// nMaxCount is the buffer capacity in characters, including the terminator. Longer text is
        /// truncated, and the return value is the number of characters copied.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int GetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int GetClassName(IntPtr hWnd, StringBuilder lpClassName, int nMaxCount);

        [DllImport("user32.dll")]
        public static extern IntPtr GetWindow(IntPtr hWnd, GetWindowType uCmd);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);

        [DllImport("user32.dll")]
        public static extern IntPtr GetWindowLong(IntPtr hWnd, int nIndex);

        /// <summary>
        /// dwNewLong is declared as uint, so style values with the high bit set can be passed
        /// without a signed cast.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int SetWindowLong(IntPtr hWnd, int nIndex, uint dwNewLong);

        [DllImport("user32.dll")]
        public static extern bool IsWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, SetWindowPosFlags uFlags);
    }
}
