/*
 * Exposes a fixed string key named for the workbook merge's last directory.
 */
namespace LANLAVAN.Dlg.WorkbookAndSheets
{
    internal class MergeWorkbookConfig
    {
        public static string MergeWorkbookLastDir = "MergeWorkbook_LastDir";
    }
}
