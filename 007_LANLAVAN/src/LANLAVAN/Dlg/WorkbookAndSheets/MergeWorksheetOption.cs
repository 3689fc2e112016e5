/*
 * Groups the settings that shape a merge; line counts default to zero and every flag defaults to
 * false until set.
 */
namespace LANLAVAN.Dlg.WorkbookAndSheets
{
    public class MergeWorksheetOption
    {
        /// <summary>
        /// Counts of leading and trailing rows to skip.
        /// </summary>
        public int IgnoreHeadeLine { get; set; }
        public int IgnoreFooterLine { get; set; }
        public bool FormulaConvertValue { get; set; }
        public bool IgnoreFormat { get; set; }
        public bool IgnoreHandworkHideLine { get; set; }
        public bool AddDataSourceColumn { get; set; }
        public bool IgnoreHideWorksheet { get; set; }
        public bool FirstColumnHasBlankCell { get; set; }
    }
}
