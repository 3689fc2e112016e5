/*
 * Makes Excel rerun add-in initialization whenever a workbook is created or opened, by subscribing
 * two handlers that both call ComConnectBase.InitAddins. UnInitAppEvents removes the same handler
 * methods that InitAppEvents added, so the two stay paired.
 */
using Microsoft.Office.Interop.Excel;
using SymeLia.Common;

namespace SymeLia.MountExcelEvents
{
    public static class ApplicationEvents
    {
        /// <summary>
        /// 挂接宿主的 NewWorkbook、WorkbookOpen 事件（启动时由 ComConnectBase 调用）
        /// </summary>
        public static void InitAppEvents()
        {
            // Holding the application as AppEvents_Event makes NewWorkbook and WorkbookOpen
            // resolve to the events.
            AppEvents_Event appEvents = Connect.ExcelApp;
            appEvents.NewWorkbook += ExcelEventApp_NewWorkbook;
            appEvents.WorkbookOpen += ExcelEventApp_WorkbookOpen;
        }

        /// <summary>
        /// 解除 InitAppEvents 挂接的事件（插件卸载时）
        /// </summary>
        public static void UnInitAppEvents()
        {
            AppEvents_Event appEvents = Connect.ExcelApp;
            appEvents.NewWorkbook -= ExcelEventApp_NewWorkbook;
            appEvents.WorkbookOpen -= ExcelEventApp_WorkbookOpen;
        }

        /// <summary>
        /// Hooked to Excel.Application.NewWorkbook
        /// </summary>
        static void ExcelEventApp_NewWorkbook(Workbook Wb)
        {
            LoadAddins();
        }

        /// <summary>
        /// Hooked to Excel.Application.WorkbookOpen
        /// </summary>
        static void ExcelEventApp_WorkbookOpen(Workbook Wb)
        {
            LoadAddins();
        }

        /// <summary>
        /// Both handlers funnel through here, so new and opened workbooks get identical add-in
        /// setup.
        /// </summary>
        static void LoadAddins()
        {
            SymeLia.CConnect.ComConnectBase.InitAddins();
        }
    }
}
