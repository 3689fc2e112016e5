/*
 * Declares shell32 and user32 calls for opening files or links through the shell and for handling
 * host windows.
 */
using System;
using System.Runtime.InteropServices;

namespace SymeLia.Common.Units
{
    /// <summary>
    /// Win32 API 声明。
    /// </summary>
    public static partial class NativeMethods
    {
        /// <summary>
        /// ShellExecute 的显示方式（nShowCmd）。
        /// </summary>
        public enum ShowCommands : int
        {
            SW_SHOWNORMAL = 1,
            /// <summary>
            /// SW_NORMAL is an alias with the same value 1, so either name shows and activates the
            /// window at its normal size.
            /// </summary>
            SW_NORMAL = 1,
        }

        /// <summary>
        /// Returns a value greater than 32 on success; smaller values are error codes.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr ShellExecute(IntPtr hwnd, string lpOperation, string lpFile, string lpParameters, string lpDirectory, ShowCommands nShowCmd);

        /// <summary>
        /// 把窗口（如 Application.Hwnd）带到前台
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(int hWnd);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int GetWindowTextLength(IntPtr hWnd);
    }
}
