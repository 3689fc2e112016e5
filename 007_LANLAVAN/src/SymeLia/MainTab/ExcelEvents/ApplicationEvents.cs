using LANLAVAN.Model;
using Microsoft.Office.Interop.Excel;

namespace SymeLia.MainTab.ExcelEvents
{
    /// <summary>
    /// Every handled Excel event just refreshes the spotlight overlay so it follows the active
    /// sheet and selection.
    /// </summary>
    public static class ApplicationEvents
    {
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
            Do();
            // A new workbook also restores the spotlight after the refresh.
            SpotLightSetLogic.RestoreSpotLight();
        }

        private static void ExcelApp_WorkbookOpen(Workbook Wb)
        {
            Do();
        }
    }
}
