/*
 * Static helpers that work through the host application held by Connect. AdaptEnableCancelKey
 * changes the cancel-key setting only when the host is Excel, and returns the previous value or
 * null. GetScaleFactor gets a handle from GetActiveWindowHwnd and turns that window's horizontal
 * DPI into a factor relative to 96.
 */
using System.Drawing;
using Microsoft.Office.Interop.Excel;

namespace SymeLia.Common.ApiDiff
{
    public class KApiDiff
    {
        /// <summary>
        /// 允许取消
        /// </summary>
        /// <param name="xlEnableCancelKey"></param>
        /// <returns>原来的设置（宿主不是 Excel 时为 null）</returns>
        public static object AdaptEnableCancelKey(XlEnableCancelKey xlEnableCancelKey)
        {
            if (Connect.IsExcel())
            {
                // The old value is read before the write so the caller can restore it afterwards.
                object old = Connect.ExcelApp.EnableCancelKey;
                Connect.ExcelApp.EnableCancelKey = xlEnableCancelKey;
                return old;
            }
            return null;
        }

        /// <summary>
        /// 获取当前活动窗口的句柄，用于获取dpi值
        /// </summary>
        /// <returns></returns>
        public static int GetActiveWindowHwnd()
        {
            if (Connect.ExcelApp == null)
            {
                return 0;
            }
            if (Connect.ExcelApp.ActiveWindow == null)
            {
                //未使用SymeLia插件启动
                return Connect.ExcelApp.Application.Hwnd;
            }
            // From 2013 on, the active window's own handle is used. Older versions and the
            // no-window case both fall back to the application window handle.
            if (Connect.ExcelVersion_GreaterThanOrEqualTo2013())
            {
                return Connect.ExcelApp.ActiveWindow.Hwnd;
            }
            return Connect.ExcelApp.Application.Hwnd;
        }

        /// <summary>
        /// 自适应设置dpi
        /// </summary>
        /// <returns></returns>
        public static float GetScaleFactor()
        {
            // The unscaled default is returned when there is no host application.
            float dpi = 1f;
            if (Connect.ExcelApp == null)
            {
                return dpi;
            }
            using (Graphics graphics = Graphics.FromHwnd((System.IntPtr)GetActiveWindowHwnd()))
            {
                // For example, 144 DPI gives 144 / 96 = 1.5, and 96 DPI gives 1.
                dpi = graphics.DpiX / 96;
            }
            return dpi;
        }
    }
}
