/*
 * Declares the Win32 entry points and constants that the spotlight overlay windows use: reading
 * and changing window styles, reparenting and moving windows, cutting a window to a polygon
 * region, converting screen to client coordinates, showing and raising windows, and setting
 * layered-window transparency.
 */
using System;
using System.Runtime.InteropServices;

namespace SymeLia.Common.Units
{
    /// <summary>
    /// 聚光灯 V2 的覆盖窗口用到的 Win32 API：窗口风格、父窗口、多边形区域、分层窗口透明度
    /// </summary>
    public static partial class NativeMethods
    {
        /// <summary>
        /// Flag for SetLayeredWindowAttributes that applies bAlpha to the whole window (0
        /// transparent, 255 opaque) instead of a colour key.
        /// </summary>
        public const int LWA_ALPHA = 2;

        [DllImport("user32.dll")]
        public static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        [DllImport("user32.dll")]
        public static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll")]
        public static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

        [DllImport("user32.dll")]
        public static extern bool MoveWindow(IntPtr hWnd, int X, int Y, int nWidth, int nHeight, bool bRepaint);

        /// <summary>
        /// lppt is the first element of a POINTAPI array passed by ref, so cPoints points are read
        /// from consecutive memory. This depends on POINTAPI being two ints, X then Y, matching the
        /// Win32 POINT layout.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern IntPtr CreatePolygonRgn(ref POINTAPI lppt, int cPoints, int fnPolyFillMode);

        [DllImport("user32.dll")]
        public static extern bool ScreenToClient(IntPtr hWnd, ref POINTAPI lpPoint);

        [DllImport("user32.dll")]
        public static extern int SetWindowRgn(IntPtr hWnd, IntPtr hRgn, ref bool bRedraw);

        [DllImport("user32.dll")]
        public static extern bool BringWindowToTop(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern bool IsWindowVisible(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        [DllImport("user32.dll")]
        public static extern bool SetLayeredWindowAttributes(IntPtr hwnd, int crKey, byte bAlpha, int dwFlags);
    }

    public static class NativeConstants
    {
        /// <summary>
        /// nCmdShow value for ShowWindow that hides the window.
        /// </summary>
        public const int SW_HIDE = 0;
    }

    /// <summary>
    /// 屏幕上的点（像素）
    /// </summary>
    public struct POINTAPI
    {
        public int X;
        public int Y;
    }
}
