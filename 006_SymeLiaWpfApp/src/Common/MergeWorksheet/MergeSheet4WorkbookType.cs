/*
 * Declares Rows (0) and Columns (1), so Rows is the default.
 */
namespace SymeLia.WpfApp.Common.MergeWorksheet
{
    public enum MergeSheet4WorkbookType
    {
        Rows, Columns
    }
}
