/*
 * Hooks the host's sheet-activate, selection-change, new-workbook and workbook-open events so that
 * each one refreshes the spotlight display. InitAppEvents and UnInitAppEvents must be given the
 * same handler methods, or the removal leaves the handlers attached.
 */
using LANLAVAN.Model;
using Microsoft.Office.Interop.Excel;
using SymeLia.Common;

namespace SymeLia.MainTab.ExcelEvents
{
    public static class ApplicationEvents
    {
        /// <summary>
        /// 挂接宿主的工作表激活、选区改变、新建和打开工作簿事件
        /// </summary>
        public static void InitAppEvents()
        {
            // The Excel Application object is cast to its event interface because that interface
            // is where these events are exposed.
            AppEvents_Event appEvents = Connect.ExcelApp;
            appEvents.SheetActivate += ExcelApp_SheetActivate;
            appEvents.SheetSelectionChange += ExcelApp_SheetSelectionChange;
            appEvents.NewWorkbook += Connect_NewWorkbook;
            appEvents.WorkbookOpen += ExcelApp_WorkbookOpen;
        }

        /// <summary>
        /// 解除 InitAppEvents 挂接的事件
        /// </summary>
        public static void UnInitAppEvents()
        {
            AppEvents_Event appEvents = Connect.ExcelApp;
            appEvents.SheetActivate -= ExcelApp_SheetActivate;
            appEvents.SheetSelectionChange -= ExcelApp_SheetSelectionChange;
            appEvents.NewWorkbook -= Connect_NewWorkbook;
            appEvents.WorkbookOpen -= ExcelApp_WorkbookOpen;
        }

        /// <summary>
        /// 刷新聚光灯界面
        /// </summary>
        public static void Do()
        {
            SpotLightSetLogic.InterfaceRefresh();
        }

        private static void ExcelApp_SheetActivate(object Sh)
        {
            Do();
        }

        public static void ExcelApp_SheetSelectionChange(object Sh, Range Target)
        {
            Do();
        }

        private static void Connect_NewWorkbook(Workbook Wb)
        {
            // A new workbook also has its spotlight restored, after the refresh.
            Do();
            SpotLightSetLogic.RestoreSpotLight();
        }

        private static void ExcelApp_WorkbookOpen(Workbook Wb)
        {
            Do();
        }
    }
}
