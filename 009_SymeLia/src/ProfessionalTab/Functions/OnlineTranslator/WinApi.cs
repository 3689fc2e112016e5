/*
 * P/Invoke declarations from user32 for finding a window and reading its bounds. RECT copies the
 * Win32 layout field for field, and GetWindowRect fills it in screen coordinates, so width is
 * Right − Left.
 */
using System;
using System.Runtime.InteropServices;

namespace SymeLia.ProfessionalTab.Functions.OnlineTranslator
{
    /// <summary>
    /// 任务窗格跟随窗口大小时用到的 Win32 函数
    /// </summary>
    public static class WinApi
    {
        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        /// <summary>
        /// CharSet.Unicode marshals the class and title strings as UTF-16; a null lpszWindow
        /// matches any title.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool GetWindowRect(IntPtr hWnd, out RECT lpRect);
    }
}
