/*
 * Exposes a fixed string key named for the worksheet merge's last directory.
 */
namespace LANLAVAN.Dlg.WorkbookAndSheets
{
    public class MergeWorkSheetConfig
    {
        public static string MergeWorkSheet_LastDir = "MergeWorkSheet_LastDir";
    }
}
