/*
 * Static controller for the workbook tab bar. It holds the single tab window, a tab page manager
 * and the on/off flag, and each refresh path checks the flag and the window before doing anything.
 * Turning display on creates and shows the window if needed, creates the manager once and rebuilds
 * the tabs. Turning it off quits the window and drops the reference. The Excel_* and Update entry
 * points turn window activation, move, size and destruction notices into reselecting, relaying
 * out, rebuilding, or switching the bar off.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using SymeLia.Common;
using SymeLia.HomePageTab.Group.TabPage;

namespace SymeLia.ProfessionalTab.Group.TabPage
{
    /// <summary>
    /// 工作簿标签栏（workbook_tab_window）：按下时在活动 Excel 窗口上显示每个打开工作簿一个标签，
    /// 点标签切换工作簿；弹起时关闭标签栏。
    /// </summary>
    public static class FrmMultiTabManager
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private static TabPageManager s_tabPageManager;
        private static FrmMultiTab s_frmMultiTab;
        /// <summary>
        /// Set before any other step, so it stays true when no workbook is open and no window gets
        /// created. A later RefreshTabs then still returns early, because the window is null.
        /// </summary>
        private static bool s_displayWorkbookTabs;

        /// <summary>
        /// 当前显示的标签栏窗口（未显示时为 null）
        /// </summary>
        public static Form CurrentShowTabWindow
        {
            get { return s_frmMultiTab; }
        }

        public static bool GetDisplayWorkbookTabs()
        {
            return s_displayWorkbookTabs;
        }

        public static void DoDisplayWorkbookTabs(bool isPress)
        {
            s_displayWorkbookTabs = isPress;
            Connect.SetInvalidate("workbook_tab_window", isPress);
            if (!isPress)
            {
                if (s_frmMultiTab != null)
                {
                    s_frmMultiTab.Quit();
                    s_frmMultiTab = null;
                }
                return;
            }
            // 没有打开的工作簿时不显示（FrmMultiTab 构造时需要活动工作簿和窗口）
            if (Connect.ExcelApp.ActiveWorkbook == null)
            {
                return;
            }
            // IsDisposed catches a window that was closed some other way while the reference was
            // kept; a fresh window replaces it.
            if (s_frmMultiTab == null || s_frmMultiTab.IsDisposed)
            {
                s_frmMultiTab = new FrmMultiTab();
                s_frmMultiTab.Show();
            }
            if (s_tabPageManager == null)
            {
                // Created once and kept across off/on toggles, unlike the window, which is
                // recreated.
                s_tabPageManager = new TabPageManager();
            }
            s_tabPageManager.DoDisplayWorkbookTabs();
            RefreshTabs();
        }

        /// <summary>
        /// 按打开的工作簿重建标签（closing 为正在关闭的工作簿，不再列出），选中活动窗口的标签
        /// </summary>
        public static void RefreshTabs(Microsoft.Office.Interop.Excel.Workbook closing = null)
        {
            if (!s_displayWorkbookTabs || s_frmMultiTab == null || s_frmMultiTab.IsDisposed)
            {
                return;
            }
            // Tabs are rebuilt from the open workbooks first. Because a workbook being closed is
            // still open at that point, its pages are removed afterwards by comparing the parent
            // workbook of the Window stored in each page's Tag.
            var pages = s_frmMultiTab.UpdateTabs4Workbooks();
            if (pages != null && closing != null)
            {
                foreach (var page in pages)
                {
                    if (((Window)page.Tag).Parent == closing)
                    {
                        page.Parent.Controls.Remove(page);
                    }
                }
            }
        }

        /// <summary>
        /// 点选的标签：激活它的工作簿窗口
        /// </summary>
        public static void UpdateTabPage(Window win)
        {
            try
            {
                win.Activate();
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// 双击标签栏空白处：新建工作簿，并为它加标签
        /// </summary>
        public static void NewWokbookAddTab()
        {
            Connect.ExcelApp.Workbooks.Add();
            RefreshTabs();
        }

        public static void Excel_WindowActivate()
        {
            if (s_frmMultiTab != null && Connect.ExcelApp.ActiveWindow != null)
            {
                // Selects by the native handle, so the tab for the window that just became active
                // gets highlighted.
                s_frmMultiTab.SelectPage(Connect.ExcelApp.ActiveWindow.Hwnd);
            }
        }

        public static void Excel_Parentnotify()
        {
            RefreshTabs();
        }

        public static void Excel_WindowMove()
        {
            Excel_Size();
        }

        /// <summary>
        /// Excel 窗口移动/改变大小：标签栏跟着重新布局
        /// </summary>
        public static void Excel_Size()
        {
            if (s_frmMultiTab != null)
            {
                s_frmMultiTab.PerformLayout();
            }
        }

        /// <summary>
        /// 窗口销毁后更新：excelHwnd 为主窗口，childDestroyed 为子窗口（工作簿窗口）销毁，
        /// 否则是主窗口本身销毁（关闭标签栏）
        /// </summary>
        public static void Update(IntPtr excelHwnd, bool childDestroyed, bool redraw)
        {
            // False means Excel's main window itself is gone, so display is switched off entirely,
            // which also quits the tab window.
            if (!childDestroyed)
            {
                DoDisplayWorkbookTabs(false);
                return;
            }
            // With redraw false, the destruction of a child window leaves the tabs as they are.
            if (redraw)
            {
                RefreshTabs();
            }
        }
    }
}
