using Microsoft.Office.Interop.Excel;

namespace SymeLia.MountExcelEvents
{
    /// <summary>
    /// Reloads the tool set's add-in components whenever Excel creates or opens a workbook, so they
    /// are available in every workbook.
    /// </summary>
    public static class ApplicationEvents
    {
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
        /// Both workbook event handlers call this, so a new and an opened workbook get the same
        /// reload.
        /// </summary>
        static void LoadAddins()
        {
            SymeLia.CConnect.ComConnectBase.InitAddins();
        }
    }
}
