/*
 * Shows a borderless tab strip as a child of an Excel window, with one tab per open workbook; each
 * tab's Tag holds that workbook's Excel Window. When a tab is picked, the window is handed to
 * FrmMultiTabManager.UpdateTabPage, either from SelectedIndexChanged or, through ShowSelectTab,
 * from Selected. SelectPage selects a tab by window handle with the static
 * TabControlExtra.RespondSelectedIndexChanged flag cleared, and ShowSelectTab forwards nothing
 * while that flag is false. Showing the form rebuilds the tabs from Excel's open workbooks, and
 * hiding it empties the strip.
 */
using SymeLia.Common;
using SymeLia.ProfessionalTab.Group.TabPage;
using log4net;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace SymeLia.HomePageTab.Group.TabPage
{
    using TabPage = System.Windows.Forms.TabPage;

    public partial class FrmMultiTab : Form
    {
        #region 字段
        private static readonly log4net.ILog s_log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Win32 ShowWindow command values: 0 hides the window, 5 shows it at its current size and
        /// position.
        /// </summary>
        private const int SW_HIDE = 0;
        private const int SW_SHOW = 5;

        /// <summary>
        /// Refers to the same control as tabControlExtraWorkbooks, so both names reach the same
        /// TabPages collection.
        /// </summary>
        private TradeWright.UI.Forms.TabControlExtra m_TabControlExtra;

        /// <summary>
        /// Set once in the constructor from Excel's active workbook and window.
        /// </summary>
        public Microsoft.Office.Interop.Excel.Workbook m_workbook;
        public Microsoft.Office.Interop.Excel.Window m_window;
        #endregion 字段
        #region 函数

        /// <summary>
        /// Needs an active workbook and window when it runs, because the log call reads their Name
        /// and Hwnd. The Tag takes the host window, and SetParent moves this form into that
        /// window's native child list.
        /// </summary>
        public FrmMultiTab()
        {
            this.InitializeComponent();
            this.m_TabControlExtra = this.tabControlExtraWorkbooks;
            this.m_workbook = Connect.ExcelApp.ActiveWorkbook;
            this.m_window = Connect.ExcelApp.ActiveWindow;
            s_log.InfoFormat("workbook-name:{0}, window-hwnd:{1}", this.m_workbook.Name, m_window.Hwnd);
            this.Tag = this.m_window;
            this.Load += this.MultiTabForm_Load;
            this.SizeChanged += this.MultiTabForm_SizeChanged;
            // Replaces the Chrome style that the designer set.
            this.tabControlExtraWorkbooks.DisplayStyle = TradeWright.UI.Forms.TabStyle.VisualStudio;

            WinApiDefine.SetParent(this.Handle, (IntPtr)m_window.Hwnd);
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            // Drops the designer's tabPage2 placeholder, so the strip starts empty.
            this.m_TabControlExtra.TabPages.Clear();
        }

        /// <summary>
        /// Copies each given page into the strip, then appends an untitled page bound to Excel's
        /// current ActiveWindow. That page is also added to the caller's list and returned. Every
        /// input page's Tag must be an Excel Window, or the logging cast throws.
        /// </summary>
        public TabPage NewWorkbookAddOnePage(List<TabPage> tabPages)
        {
            foreach (TabPage t in tabPages)
            {
                // A fresh page carries only Tag and Text, so the caller's own TabPage objects stay
                // in whatever control holds them.
                TabPage tabPage = new TabPage()
                {
                    Tag = t.Tag,
                    Text = t.Text,
                };
                s_log.InfoFormat("Text:{0}, win-hwnd:{1}", t.Text, ((Microsoft.Office.Interop.Excel.Window)t.Tag).Hwnd);
                this.m_TabControlExtra.TabPages.Add(tabPage);
            }

            var tabPage0 = new TabPage()
            {
                Tag = Connect.ExcelApp.ActiveWindow
            };
            // Removing before adding keeps exactly one subscription however often this runs,
            // because removing a handler that is not attached does nothing.
            this.m_TabControlExtra.SelectedIndexChanged -= this.M_TabControlExtra_SelectedIndexChanged;
            this.m_TabControlExtra.SelectedIndexChanged += this.M_TabControlExtra_SelectedIndexChanged;
            this.m_TabControlExtra.TabPages.Add(tabPage0);
            tabPages.Add(tabPage0);
            return tabPage0;
        }

        /// <summary>
        /// Same copying as NewWorkbookAddOnePage, without the extra page for the active window.
        /// </summary>
        public void AddPages(List<TabPage> tabPages)
        {
            foreach (TabPage t in tabPages)
            {
                var tabPage = new TabPage()
                {
                    Tag = t.Tag,
                    Text = t.Text,
                };
                s_log.InfoFormat("Text:{0}, win-hwnd:{1}", t.Text, ((Microsoft.Office.Interop.Excel.Window)t.Tag).Hwnd);
                this.m_TabControlExtra.TabPages.Add(tabPage);
            }
            this.m_TabControlExtra.SelectedIndexChanged -= this.M_TabControlExtra_SelectedIndexChanged;
            this.m_TabControlExtra.SelectedIndexChanged += this.M_TabControlExtra_SelectedIndexChanged;
        }

        private void M_TabControlExtra_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Throws if the selected tab has no Window Tag or nothing is selected. The cast is not
            // guarded by RespondSelectedIndexChanged.
            var win = (Microsoft.Office.Interop.Excel.Window)this.m_TabControlExtra.SelectedTab.Tag;
            s_log.InfoFormat("current win-hwnd: {0}", win.Hwnd);
            FrmMultiTabManager.UpdateTabPage(win);
        }
        public void Quit()
        {
            this.Close();
        }

        /// <summary>
        /// Keeps the panel and tab strip exactly as wide as the form.
        /// </summary>
        private void MultiTabForm_SizeChanged(object sender, System.EventArgs e)
        {
            this.tabControlExtraWorkbooks.Width = this.Width;
            this.panel1.Width = this.Width;
        }

        private void MultiTabForm_Load(object sender, System.EventArgs e)
        {
            // Turns off font-based scaling once the form has loaded, so later font changes do not
            // resize the designer layout.
            this.AutoScaleMode = AutoScaleMode.None;
        }

        /// <summary>
        /// 填充tab标签
        /// </summary>
        public void FillTab()
        {
            // A hidden form is left untouched.
            if (!this.Visible)
            {
                return;
            }
            Microsoft.Office.Interop.Excel.Application xlApp = SymeLia.Common.Units.KCommFunc.gxlApp;
            // With no workbooks open, every child control is removed, panel1 and its tab strip
            // included, and the form is repainted empty.
            if (xlApp.Workbooks.Count == 0)
            {
                for (int i = this.Controls.Count - 1; i >= 0; i--)
                {
                    this.Controls.Remove(this.Controls[i]);
                }
                this.Invalidate();
                return;
            }
            this.SuspendLayout();


            //先把所有的Tab都清掉
            for (int i = this.tabControlExtraWorkbooks.TabPages.Count - 1; i >= 0; i--)
            {
                // Removes from the end, so the indices still to visit do not shift.
                this.tabControlExtraWorkbooks.TabPages.RemoveAt(i);
            }
            //把所有工作簿作为Tab页
            foreach (Microsoft.Office.Interop.Excel.Workbook wb in xlApp.Workbooks)
            {
                string bName = wb.Name;
                //新建一个tab页
                TabPage tabElem = new TabPage();
                tabElem.Text = bName;
                // Excel's Windows collection is 1-based, so this is each workbook's first window.
                tabElem.Tag = wb.Windows[1];
                this.tabControlExtraWorkbooks.TabPages.Add(tabElem);
                //显示当前工作表相应的窗口，其他部分隐藏
                foreach (Microsoft.Office.Interop.Excel.Window wnd in wb.Windows)
                {
                    //隐藏不是当前活动工作簿的窗口
                    if (wnd == xlApp.ActiveWindow)
                    {
                        // Only the application's active window stays visible. Every other window
                        // of every workbook is hidden through ShowWindow.
                        ShowExcelWindow(wnd.Hwnd);
                    }
                    else
                    {
                        HideExcelWindow(wnd.Hwnd);
                    }
                }
            }
            // Brings the strip forward after the rebuild, then lays out the suspended controls
            // once.
            Activate();
            this.ResumeLayout(true);
        }

        private void panel1_DoubleClick(object sender, EventArgs e)
        {
            FrmMultiTabManager.NewWokbookAddTab();
        }
        #endregion 函数
        #region 辅助类

        /// <summary>
        /// 根据目标EXCEL窗体调整源窗体位置和大小
        /// </summary>
        /// <param name="targetWin"></param>
        /// <param name="scrWin"></param>
        private void SetExcelWindowSize(Microsoft.Office.Interop.Excel.Window targetWin, Microsoft.Office.Interop.Excel.Window scrWin)
        {

            // Copies the target window's geometry onto the source window, setting only the
            // properties that differ.
            if (scrWin == targetWin)
            {
                return;
            }
            // Each property is compared before it is written, so unchanged values are not assigned
            // again.
            if (scrWin.Width != targetWin.Width)
            {
                scrWin.Width = targetWin.Width;
            }
            if (scrWin.Height != targetWin.Height)
            {
                scrWin.Height = targetWin.Height;
            }
            if (scrWin.Top != targetWin.Top)
            {
                scrWin.Top = targetWin.Top;
            }
            if (scrWin.Left != targetWin.Left)
            {
                scrWin.Left = targetWin.Left;
            }
        }

        /// <summary>
        /// 隐藏目标窗体
        /// </summary>
        /// <param name="hwnd"></param>
        private void HideExcelWindow(int hwnd)
        {
            WinApiDefine.ShowWindow((IntPtr)hwnd, SW_HIDE);
        }

        /// <summary>
        /// 显示窗体
        /// </summary>
        /// <param name="hwnd"></param>
        private void ShowExcelWindow(int hwnd)
        {
            WinApiDefine.ShowWindow((IntPtr)hwnd, SW_SHOW);
        }

        /// <summary>
        /// The flag is cleared while the tab is selected from code, so ShowSelectTab does not pass
        /// the window back to FrmMultiTabManager. If no Tag's Hwnd matches, the selection stays as
        /// it was.
        /// </summary>
        internal void SelectPage(int hwnd)
        {
            TradeWright.UI.Forms.TabControlExtra.RespondSelectedIndexChanged = false;

            foreach (TabPage t in this.m_TabControlExtra.TabPages)
            {
                if (((Microsoft.Office.Interop.Excel.Window)t.Tag).Hwnd == hwnd)
                {
                    this.m_TabControlExtra.SelectedTab = t;
                    break;
                }
            }
            // Turned back on after the loop, including when no tab matched.
            TradeWright.UI.Forms.TabControlExtra.RespondSelectedIndexChanged = true;
        }

        /// <summary>
        /// 以当前窗口为参考调整所有窗口，保证窗口一样多大
        /// </summary>
        /// <param name="currentWin"></param>
        private void UpdateExcelWindowsSize(Microsoft.Office.Interop.Excel.Window currentWin)
        {
            //遍历EXCELLApp的所有窗口
            foreach (Microsoft.Office.Interop.Excel.Window scrWin in Connect.ExcelApp.Windows)
            {

                // Each window has its own try, so one failing window is logged and the loop goes
                // on to the rest.
                try
                {
                    //需要修改的设置
                    if (currentWin != scrWin)
                    {
                        //调整窗口位置和大小
                        SetExcelWindowSize(currentWin, scrWin);

                    }
                }
                catch (Exception xe)
                {
                    s_log.Error(xe);
                }
            }
        }
        /// <summary>
        /// 更新TAB页标签
        /// </summary>
        public List<TabPage> UpdateTabs4Workbooks()
        {
            // Returns null, leaving the tabs unchanged, when there is no Excel application or no
            // active workbook.
            if (Connect.ExcelApp == null || Connect.ExcelApp.ActiveWorkbook == null)
            {
                return null;
            }
            List<TabPage> tabPages4TheWork = new List<TabPage>();
            //清空Tab页
            this.tabControlExtraWorkbooks.TabPages.Clear();
            TabPage activeTabPage = null;
            //把所有工作簿作为Tab页
            foreach (Microsoft.Office.Interop.Excel.Workbook wb in Connect.ExcelApp.Workbooks)
            {

                TabPage tabElem = new TabPage() { Text = wb.Name };
                if (wb == Connect.ExcelApp.ActiveWorkbook)
                {
                    activeTabPage = tabElem;
                }
                // Tags the tab with the workbook's first window (index 1), the same binding
                // FillTab uses.
                tabElem.Tag = wb.Windows[1];
                this.tabControlExtraWorkbooks.TabPages.Add(tabElem);
                tabPages4TheWork.Add(tabElem);
            }

            // If no workbook matched ActiveWorkbook, activeTabPage is still null here.
            this.tabControlExtraWorkbooks.SelectedTab = activeTabPage;

            // Attaches the handler once. For example, after two calls it is still attached only
            // once.
            this.tabControlExtraWorkbooks.SelectedIndexChanged -= this.M_TabControlExtra_SelectedIndexChanged;
            this.tabControlExtraWorkbooks.SelectedIndexChanged += this.M_TabControlExtra_SelectedIndexChanged;
            return tabPages4TheWork;
        }

        /// <summary>
        /// 激活当前窗体，其他窗口隐藏
        /// </summary>
        private void ActiveCurrentWindow(Microsoft.Office.Interop.Excel.Application oldWindowApp, Microsoft.Office.Interop.Excel.Workbook activeWorkbook)
        {
            // The handle is read before Activate, because Connect.ExcelApp.Hwnd is compared
            // against it afterwards. When the two differ, the old application window is hidden.
            int oldApplicationHwnd = oldWindowApp.Hwnd;

            activeWorkbook.Activate();
            if (oldApplicationHwnd != Connect.ExcelApp.Hwnd)
            {
                this.HideExcelWindow(oldApplicationHwnd);
            }
        }

        /// <summary>
        /// 激活选中标签的工作簿窗口；由代码选中（SelectPage）时窗口已是活动的
        /// </summary>
        private void ShowSelectTab()
        {
            // Forwards only user-driven selections; during SelectPage the flag is false. A null
            // SelectedTab, such as an empty strip, also does nothing.
            if (TradeWright.UI.Forms.TabControlExtra.RespondSelectedIndexChanged && this.m_TabControlExtra.SelectedTab != null)
            {
                FrmMultiTabManager.UpdateTabPage((Microsoft.Office.Interop.Excel.Window)this.m_TabControlExtra.SelectedTab.Tag);
            }
        }
        #endregion 辅助类

        private void FrmMultiTab_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                this.UpdateSelectTab4ActiveWork();
            }
            else
            {
                // Hiding drops every tab. The next time the form is shown, UpdateTabs4Workbooks
                // builds them again.
                this.m_TabControlExtra.TabPages.Clear();
            }
        }

        private void UpdateSelectTab4ActiveWork()
        {
            // Hiding dropped the tabs: a tab per open workbook again, the active one selected.
            this.UpdateTabs4Workbooks();
        }

        /// <summary>
        /// A null TabPage also cancels, since null is not a Window.
        /// </summary>
        private void tabControlExtraWorkbooks_Selecting(object sender, TabControlCancelEventArgs e)
        {
            // Only a page that holds a workbook window (not the designer's placeholder) can be selected.
            e.Cancel = !(e.TabPage?.Tag is Microsoft.Office.Interop.Excel.Window);
        }

        /// <summary>
        /// Runs after a selection that Selecting allowed.
        /// </summary>
        private void tabControlExtraWorkbooks_Selected(object sender, TabControlEventArgs e)
        {
            this.ShowSelectTab();
        }
    }
}
