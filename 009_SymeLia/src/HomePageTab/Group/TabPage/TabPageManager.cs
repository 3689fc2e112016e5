/*
 * Keeps the workbook tab strip's on/off state and inspects Excel's native window tree through
 * Win32 calls. Construction registers the instance with ApplicationEvents; DoDisplayWorkbookTabs
 * turns the flag on and goes through UpdateExcelTabs and UpdateTabPages to
 * FrmMultiTabManager.RefreshTabs. Other methods look for the XLDESK, EXCEL6 and EXCEL7 child
 * windows under Excel's main handle to decide whether a workbook area exists, to bring it forward,
 * or to test and set bit 128 of a window's extended style. Most public methods log exceptions
 * through log4net and swallow them, returning false or doing nothing.
 */
using SymeLia.Common.ExcelMainWindow;
using SymeLia.ProfessionalTab.Group.TabPage;
using SymeLia.ProfessionalTab.Group.TabPage.MountExcelEvents;
using log4net;
using System;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using static SymeLia.Common.Connect;
using static SymeLia.ProfessionalTab.Group.TabPage.WinApiDefine;

namespace SymeLia.HomePageTab.Group.TabPage
{
    public class TabPageManager
    {
        public static bool s_onlyShowOneExcel = true;
        public bool s_needUpdate = false;
        private static readonly ILog s_log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Set only by DoDisplayWorkbookTabs, and only to true; GetDisplayWorkbookTabs reads it
        /// back.
        /// </summary>
        private bool m_displayWorkbookTabs;
        private ApplicationEvents m_applicationEvents;
        private bool m_isDrawing = false;
        public bool DoDisplayWorkbookTabs()
        {
            m_displayWorkbookTabs = true;
            ShowMultiTabs();
            return true;
        }

        public bool GetDisplayWorkbookTabs()
        {
            return m_displayWorkbookTabs;
        }

        public TabPageManager()
        {
            // The event hookup receives this instance, so it is wired up as soon as the manager is
            // constructed.
            m_applicationEvents = new ApplicationEvents();
            m_applicationEvents.InitAppEvents(this);
        }

        private void ShowMultiTabs()
        {
            UpdateExcelTabs();
        }

        private object GetParent(Microsoft.Office.Interop.Excel.Window window)
        {
            return window.Parent;
        }

        /// <summary>
        /// 更新excel 文标签
        /// </summary>
        /// <param name="parentHwnd">excel窗口的句柄</param>
        public void UpdateExcelTabs(int parentHwnd = 0)
        {
            // Without an Excel application nothing happens; with zero workbooks the drawing flag
            // is cleared before returning.
            if (ExcelApp == null) return;
            if (ExcelApp.Workbooks.Count == 0)
            {
                m_isDrawing = false;
                return;
            }

            try
            {
                // Tabs are refreshed only while the flag is clear; the flag is then cleared
                // whichever branch ran.
                if (!m_isDrawing)
                {
                    int excelHwnd = ExcelApp.Hwnd;
                    UpdateTabPages();
                    int windowHwnd = (int)FrmMultiTabManager.CurrentShowTabWindow.Handle;
                }
                m_isDrawing = false;
            }
            catch (Exception ex)
            {
                // Errors, including a failed handle read from FrmMultiTabManager, are logged and
                // not rethrown.
                s_log.Error(ex);
            }
        }

        private void CreateOrGetCurrentTab(int excelHwnd)
        {
        }

        private void SetMonitor(int hwnd)
        {
        }

        public void UpdateTabPages()
        {
            // A tab per open workbook, the active one selected.
            FrmMultiTabManager.RefreshTabs();
        }

        private int GetActiveWindowHwnd()
        {
            return SymeLia.Common.ApiDiff.KApiDiff.GetActiveWindowHwnd();
        }

        public bool NoExcelMainWindow(Microsoft.Office.Interop.Excel.Window window = null)
        {
            // With no window given, or Excel older than 2013, the answer comes only from the
            // child-window search.
            if (window == null || !ExcelVersion_GreaterThanOrEqualTo2013())
            {
                return FindXlDeskOrExcel7();
            }
            else if (!FindWindowClassName(new IntPtr(window.Hwnd)).Equals(KExcelMainWindow.XLMAIN))
            {
                return true;
            }
            else if (GetWindow(new IntPtr(window.Hwnd), GetWindowType.GW_OWNER) == IntPtr.Zero)
            {
                return FindXlDeskOrExcel7();
            }
            return true;
        }

        /// <summary>
        /// Returns true when any step of Excel main handle, XLDESK, EXCEL7 yields zero, so false
        /// means all three were found.
        /// </summary>
        private bool FindXlDeskOrExcel7()
        {
            bool result = false;
            int excelHwnd = ExcelApp.Hwnd;
            if (excelHwnd == 0)
            {
                result = true;
            }
            else
            {
                IntPtr xldeskHandle = KExcelMainWindow.GetXldeskHandle(new IntPtr(excelHwnd), null);
                if (xldeskHandle == IntPtr.Zero)
                {
                    result = true;
                }
                else if (KExcelMainWindow.GetExcel7Handle(xldeskHandle, null) == IntPtr.Zero)
                {
                    result = true;
                }
            }
            return result;
        }

        private string FindWindowClassName(IntPtr hwnd)
        {
            StringBuilder sb = new StringBuilder(256);
            // GetClassName returns 0 on failure, and the method then returns null.
            if (GetClassName(hwnd, sb, sb.Capacity) != 0)
            {
                return sb.ToString();
            }
            return null;
        }

        public void ActiveXlDesk()
        {
            try
            {
                int excelHwnd = ExcelApp.Hwnd;
                // The foreground switch and key sending happen only when ExistsXlDesk finds a
                // matching EXCEL6 window.
                if (ExistsXlDesk())
                {
                    SymeLia.Common.Units.NativeMethods.SetForegroundWindow(excelHwnd);
                    ExcelApp.ActiveWindow.Activate();
                    // Pending SendKeys input is processed before Escape is sent, and SendWait
                    // blocks until it is handled.
                    SendKeys.Flush();
                    SendKeys.SendWait("{ESC}");
                }
            }
            catch (Exception ex)
            {
                s_log.Error(ex);
            }
        }

        public bool ExistsXlDesk(int hwnd = 0)
        {
            bool result = false;
            try
            {
                if (ExcelApp.Workbooks.Count > 0)
                {
                    if (SymeLia.Common.KExtensions.KRange.IsRange(ExcelApp.Selection))
                    {
                        int excelHwnd = ExcelApp.Hwnd;
                        // A zero hwnd means Excel's own main window is searched.
                        if (hwnd != 0)
                        {
                            excelHwnd = hwnd;
                        }
                        IntPtr hWndChildAfter = FindWindowEx(new IntPtr(excelHwnd), IntPtr.Zero, "XLDESK", null);
                        IntPtr hWnd = FindWindowEx(hWndChildAfter, IntPtr.Zero, "EXCEL6", null);
                        // Index -16 reads the window style, which must equal this exact value; any
                        // extra or missing style bit gives false.
                        if (GetWindowLong(hWnd, -16) == new IntPtr(1442840576))
                        {
                            result = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                s_log.Error(ex);
            }
            return result;
        }

        public bool IsFloatWindowStyle(int hwnd)
        {
            bool result = false;
            try
            {
                if (IsWindow(new IntPtr(hwnd)))
                {
                    // Index -20 reads the extended style. The test is true only when bit 128 is
                    // already set: 0x100 becomes 0x180 and fails, 0x180 stays 0x180 and passes.
                    int style = (int)GetWindowLong(new IntPtr(hwnd), -20);
                    int floatStyle = style | 128;
                    result = (style == floatStyle);
                }
            }
            catch (Exception ex)
            {
                s_log.Error(ex);
            }
            return result;
        }

        public void RemoveWindow(int hwnd, bool force = false)
        {
            try
            {
                // A window already carrying bit 128 is left alone unless force is true.
                if (IsWindow(new IntPtr(hwnd)) && (force || !IsFloatWindowStyle(hwnd)))
                {
                    // The window is hidden, bit 128 is set in its extended style, then it is shown
                    // again, without moving, resizing, activating or changing Z order.
                    SetWindowPos(new IntPtr(hwnd), IntPtr.Zero, 0, 0, 0, 0, SetWindowPosFlags.SWP_NOSIZE | SetWindowPosFlags.SWP_NOMOVE | SetWindowPosFlags.SWP_NOACTIVATE | SetWindowPosFlags.SWP_NOZORDER | SetWindowPosFlags.SWP_HIDEWINDOW);
                    SetWindowLong(new IntPtr(hwnd), -20, (uint)((int)GetWindowLong(new IntPtr(hwnd), -20) | 128));
                    SetWindowPos(new IntPtr(hwnd), IntPtr.Zero, 0, 0, 0, 0, SetWindowPosFlags.SWP_NOSIZE | SetWindowPosFlags.SWP_NOMOVE | SetWindowPosFlags.SWP_NOACTIVATE | SetWindowPosFlags.SWP_NOZORDER | SetWindowPosFlags.SWP_SHOWWINDOW);
                }
            }
            catch (Exception ex)
            {
                s_log.Error(ex);
            }
        }

        private string GetWindowText(System.IntPtr hWnd)
        {
            // One extra character is reserved for the terminating null.
            StringBuilder text = new StringBuilder(SymeLia.Common.Units.NativeMethods.GetWindowTextLength(hWnd) + 1);
            WinApiDefine.GetWindowText(hWnd, text, text.Capacity);
            return text.ToString();
        }
    }
}
