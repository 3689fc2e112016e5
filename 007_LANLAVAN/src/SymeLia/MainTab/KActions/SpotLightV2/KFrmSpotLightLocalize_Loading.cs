/*
 * Makes this form a captionless child window of Excel's worksheet window and keeps track of which
 * Excel window handles it should attach to. The constructor captures the form's handle, changes
 * its base and extended styles through Get/SetWindowLong, then calls NewHandle. If NewHandle
 * returns true, the form is reparented under the handle stored in hXL7. NewHandle fills hMain,
 * hXLD and hXL7 in that order, each found from the one before it, and refreshes activeWindow from
 * the Excel application.
 */
using SymeLia.Common.ExcelMainWindow;
using Microsoft.Office.Interop.Excel;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Timers;
using System.Windows.Forms;
using SymeLia.Common.ApiDiff;

namespace SymeLia.MainTab.KActions.SpotLightV2
{
    public partial class KFrmSpotLightLocalize : Form
    {
        /// <summary>
        /// Index passed to Get/SetWindowLong to select the base window style; GWL_EXSTYLE below
        /// selects the extended style instead.
        /// </summary>
        private const int GWL_STYLE = -16;

        private const int GWL_EXSTYLE = -20;

        /// <summary>
        /// Removed from the base style in the constructor, so the form shows no title bar.
        /// </summary>
        private const int WS_CAPTION = 12582912;

        private const int WS_SYSMENU = 524288;

        private const int WS_MINIMIZEBOX = 131072;

        private const int WS_MAXIMIZEBOX = 65536;

        private const int WS_CHILD = 1073741824;

        private const int WS_POPUP = -2147483648;

        private dynamic activeWindow;

        private Range RO;

        private Range m_pange_visibleRange;

        private Range RV;

        private Range RH;

        private WindowHandle hPolygon;

        /// <summary>
        /// Top-level Excel window handle last seen by NewHandle; in the 2013-and-later branch, a
        /// change in it is what triggers a refresh.
        /// </summary>
        private WindowHandle hMain;

        /// <summary>
        /// Found from hMain through GetXldeskHandle, and used as the starting point for finding
        /// hXL7.
        /// </summary>
        private WindowHandle hXLD;

        /// <summary>
        /// Parent window for this form; NewHandle replaces it only when a newly found handle
        /// differs.
        /// </summary>
        private WindowHandle hXL7;

        /// <summary>
        /// Holds this form's own handle, which every style call and SetParent in the constructor
        /// act on.
        /// </summary>
        private WindowHandle hWnd_;

        private bool m_displayRightToLeft;

        private bool m_splitRow;

        private bool m_splitColumn;

        private int m_panes_Count;

        private int m_activepane_index;

        private int m_verticalScrollBarWidth;

        private int T;

        private bool bV;

        private bool bH;

        private SymeLia.Common.Units.Rect RXL7;
        private KFrmSpotLightLocalize.RECT6 PA = new KFrmSpotLightLocalize.RECT6();

        private KFrmSpotLightLocalize.RECT6 LA = new KFrmSpotLightLocalize.RECT6();        
        private bool m_selectionIsRange;

        private int opacity;

        private int FD;

        private SymeLia.Common.Units.POINTAPI[] coors = new SymeLia.Common.Units.POINTAPI[11];

        private Range r;

        private dynamic m_selection;

        private WindowHandle HCSTimeID;

        /// <summary>
        /// Win32 flag telling MonitorFromWindow to return the nearest monitor even when the window
        /// lies on none.
        /// </summary>
        private const uint MONITOR_DEFAULTTONEAREST = 2u;
        private Microsoft.Office.Interop.Excel.Workbook book;

        private string m_key;

        private IContainer components;

        public KFrmSpotLightLocalize()
        {
            InitializeComponent();

            //设置窗口的风格，以便接受鼠标消息.
            //ref from : http://dotnet.chinaitlab.com/visualc/789474.html
            //ref from : http://www.cambridgesoft.com/Support/KnowledgeBase/KnowledgeBase.aspx?KBInfoID=814

            hWnd_.Long = this.Handle;

            // Combines the current extended style with the added flags by OR, so bits that were
            // already set stay set.
            SymeLia.Common.Units.NativeMethods.SetWindowLong(
                hWnd_.Long, GWL_EXSTYLE,
                SymeLia.Common.Units.NativeMethods.GetWindowLong(hWnd_.Long, GWL_EXSTYLE) | WS_SYSMENU |
                                                                   1048576 |
                                                                   134217728 |
                                                                   32 |
                                                                   1); //设置窗口的扩展风格

            SymeLia.Common.Units.NativeMethods.SetWindowLong(
                hWnd_.Long, GWL_STYLE,
                SymeLia.Common.Units.NativeMethods.GetWindowLong(hWnd_.Long, GWL_STYLE) & ~(WS_CAPTION));

            // Runs after the OR above, so the lowest extended-style bit ends up off while the
            // other added flags stay on.
            SymeLia.Common.Units.NativeMethods.SetWindowLong(
                hWnd_.Long, GWL_EXSTYLE,
                SymeLia.Common.Units.NativeMethods.GetWindowLong(hWnd_.Long, GWL_EXSTYLE) & ~(1));

            //设置父窗口为Excel
            if (NewHandle())
            {
                SymeLia.Common.Units.NativeMethods.SetParent(
                    hWnd_.Long, hXL7.Long);
            }  
        }

        /// <summary>
        /// 测试激活窗口句柄是否改变，如果改变并且长度大于0则执行刷新
        /// </summary>        
        /// <returns>得到的新的句柄和以前老的句柄对比是否不同</returns>
        public bool NewHandle()
        {
            WindowHandle otherWindow2 = new WindowHandle();
            if (KSpotLightModule.AppGreatEqual2013)
            {
                // For Excel 2013 and later, the active window handle comes from KApiDiff, and the
                // application's own Hwnd is used when that handle is zero.
                otherWindow2.Long = new System.IntPtr(KApiDiff.GetActiveWindowHwnd());
                if (otherWindow2.Long == System.IntPtr.Zero)
                {
                    otherWindow2.Long = new System.IntPtr(SymeLia.Common.Connect.ExcelApp.Hwnd);
                }

                // Only a changed top-level handle causes activeWindow, hMain, hXLD and hXL7 to be
                // refreshed; an unchanged handle returns false without touching any field.
                if (otherWindow2.Long != hMain.Long)
                {
                    activeWindow = SymeLia.Common.Connect.ExcelApp.ActiveWindow;
                    hMain.Long = otherWindow2.Long;
                    hXLD.Long = KExcelMainWindow.GetXldeskHandle(hMain.Long);
                    hXL7.Long = KExcelMainWindow.GetExcel7Handle(hXLD.Long);
                    return true;
                }
                return false;
            }
            else
            {
                // For older versions, hMain, hXLD and activeWindow are recomputed on every call,
                // with no comparison.
                hMain.Long = new System.IntPtr(SymeLia.Common.Connect.ExcelApp.Hwnd);
                hXLD.Long = KExcelMainWindow.GetXldeskHandle(hMain.Long);
                activeWindow = SymeLia.Common.Connect.ExcelApp.ActiveWindow;
                try
                {
                    // With no active window, the Excel7 handle is looked up without a caption;
                    // otherwise the window's caption selects the match.
                    if (activeWindow == null)
                    {
                        otherWindow2.Long = KExcelMainWindow.GetExcel7Handle(hXLD.Long);
                    }
                    else
                    {
                        otherWindow2.Long = KExcelMainWindow.GetExcel7Handle(hXLD.Long, activeWindow.Caption);
                    }

                    // A zero handle means no match was found, so DoOtherWindowHandle is given the
                    // chance to supply one through the ref argument.
                    if (otherWindow2.Long == System.IntPtr.Zero)
                    {
                        DoOtherWindowHandle(ref otherWindow2);
                    }

                    if (otherWindow2.Long != hXL7.Long)
                    {
                        hXL7.Long = otherWindow2.Long;
                        return true;
                    }                    
                }
                catch (Exception ex)
                {
                    log.Error(ex);
                }
                // Reached when hXL7 already matched or after a logged exception, so this branch
                // returns true in those cases as well.
                return true;
            }
        }

        [DllImport("user32.dll", EntryPoint = "MonitorFromWindow")]
        private static extern IntPtr MonitorFromWindow(IntPtr hwnd, uint dwFlags);

        /// <summary>
        /// Reports a monitor's DPI through the out parameters; the int result is an HRESULT, which
        /// is zero on success.
        /// </summary>
        [DllImport("shcore.dll", EntryPoint = "GetDpiForMonitor")]
        private static extern int GetDpiForMonitor(IntPtr hmonitor, MONITOR_DPI_TYPE dpiType, out uint dpiX, out uint dpiY);

        /// <summary>
        /// Changes the calling thread's DPI awareness and returns the context that was in effect
        /// before the call.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SetThreadDpiAwarenessContext")]
        private static extern IntPtr SetThreadDpiAwarenessContext(IntPtr dpiContext);
    }
}
