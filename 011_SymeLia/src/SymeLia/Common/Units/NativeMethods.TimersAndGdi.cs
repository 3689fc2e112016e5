/*
 * Declares the user32 and gdi32 entry points used to draw a highlight over the host window. A
 * thread timer drives repeated calls, FindWindowEx and GetWindowRect locate a window and its
 * screen rectangle, and the device-context functions draw on it. The gdi32 calls must be
 * bracketed: SaveDC returns a number that RestoreDC takes back, and every DC from GetDC or
 * GetWindowDC must be returned through ReleaseDC.
 */
using System;
using System.Runtime.InteropServices;

namespace SymeLia.Common.Units
{
    /// <summary>
    /// 聚光灯用到的 Win32 API：线程定时器、窗口查找、在宿主窗口上绘制。
    /// 设备上下文、画刷按调用方的写法以 int 传递。
    /// </summary>
    public static partial class NativeMethods
    {
        /// <summary>
        /// The native timer does not keep this delegate alive, so the caller must hold a reference
        /// to it until KillTimer; otherwise the garbage collector may free the callback while the
        /// timer still fires.
        /// </summary>
        public delegate void TimerProc(IntPtr hWnd, uint nMsg, int nIDEvent, int dwTime);

        /// <summary>
        /// Returns the timer identifier, or zero on failure; with a non-zero hWnd the identifier is
        /// nIDEvent, and KillTimer needs the same hWnd and identifier.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int SetTimer(IntPtr hWnd, int nIDEvent, int uElapse, TimerProc lpTimerFunc);

        [DllImport("user32.dll")]
        public static extern bool KillTimer(IntPtr hWnd, int uIDEvent);

        /// <summary>
        /// A null class or window name matches any child; passing the previous result as
        /// hwndChildAfter walks the siblings in turn, and IntPtr.Zero comes back when none are
        /// left.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);

        [DllImport("user32.dll")]
        public static extern bool GetWindowRect(IntPtr hWnd, ref Rect lpRect);

        /// <summary>
        /// IntPtr.Zero for lpRect invalidates the whole client area, so the window repaints over
        /// anything drawn on it.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool InvalidateRect(IntPtr hWnd, IntPtr lpRect, bool bErase);

        [DllImport("user32.dll")]
        public static extern IntPtr GetDC(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern int GetWindowDC(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern int ReleaseDC(IntPtr hWnd, int hDC);

        [DllImport("gdi32.dll")]
        public static extern int GetDeviceCaps(IntPtr hdc, int nIndex);

        [DllImport("gdi32.dll")]
        public static extern int CreateSolidBrush(int crColor);

        [DllImport("gdi32.dll")]
        public static extern int SelectObject(int hdc, int hgdiobj);

        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);

        [DllImport("gdi32.dll")]
        public static extern int SetROP2(int hdc, int fnDrawMode);

        /// <summary>
        /// Returns a positive index for the saved state, or zero on failure; RestoreDC with that
        /// index pops it and every later save.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern int SaveDC(int hdc);

        [DllImport("gdi32.dll")]
        public static extern bool RestoreDC(int hdc, int nSavedDC);

        /// <summary>
        /// Outlines with the current pen and fills with the selected brush; the right and bottom
        /// coordinates fall outside the drawn area.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern bool Rectangle(int hdc, int nLeftRect, int nTopRect, int nRightRect, int nBottomRect);
    }

    /// <summary>
    /// Win32 RECT（像素）
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct Rect
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;
    }
}
