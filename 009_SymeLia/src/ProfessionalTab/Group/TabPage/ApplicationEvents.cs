/*
 * Keeps the workbook tab bar in step with Excel's workbook events. InitAppEvents stores the tab
 * manager and attaches handlers for new, opened and activated workbooks and for workbook close.
 * UnInitAppEvents detaches the same four, so the two calls must come in pairs. Each handler does
 * nothing while tab display is off.
 */
using Microsoft.Office.Interop.Excel;
using SymeLia.Common;
using SymeLia.HomePageTab.Group.TabPage;

namespace SymeLia.ProfessionalTab.Group.TabPage.MountExcelEvents
{
    /// <summary>
    /// 工作簿标签栏挂接的宿主事件：新建、打开、激活、关闭工作簿时重画标签
    /// </summary>
    public class ApplicationEvents
    {
        /// <summary>
        /// Set by InitAppEvents and dereferenced by both handlers, so it must be set before any
        /// event fires.
        /// </summary>
        private TabPageManager m_tabPageManager;

        public void InitAppEvents(TabPageManager tabPageManager)
        {
            m_tabPageManager = tabPageManager;
            AppEvents_Event appEvents = Connect.ExcelApp;
            appEvents.NewWorkbook += Workbook_Changed;
            appEvents.WorkbookOpen += Workbook_Changed;
            appEvents.WorkbookActivate += Workbook_Changed;
            appEvents.WorkbookBeforeClose += Workbook_BeforeClose;
        }

        public void UnInitAppEvents()
        {
            AppEvents_Event appEvents = Connect.ExcelApp;
            appEvents.NewWorkbook -= Workbook_Changed;
            appEvents.WorkbookOpen -= Workbook_Changed;
            appEvents.WorkbookActivate -= Workbook_Changed;
            appEvents.WorkbookBeforeClose -= Workbook_BeforeClose;
        }

        private void Workbook_Changed(Microsoft.Office.Interop.Excel.Workbook wb)
        {
            if (m_tabPageManager.GetDisplayWorkbookTabs())
            {
                m_tabPageManager.UpdateExcelTabs();
                FrmMultiTabManager.RefreshTabs();
            }
        }

        private void Workbook_BeforeClose(Microsoft.Office.Interop.Excel.Workbook wb, ref bool cancel)
        {
            // A close that is already cancelled leaves the tabs alone. Otherwise the closing
            // workbook is passed along so that its tab is removed, because during BeforeClose it
            // still counts as open.
            if (!cancel && m_tabPageManager.GetDisplayWorkbookTabs())
            {
                FrmMultiTabManager.RefreshTabs(wb);
            }
        }
    }
}
