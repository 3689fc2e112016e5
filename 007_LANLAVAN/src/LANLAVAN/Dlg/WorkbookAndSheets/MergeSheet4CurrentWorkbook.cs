/*
 * Holds the input for merging worksheets of the current workbook: the chosen sheets plus one
 * shared set of merge options, both created empty here so callers can fill them.
 */
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;
using Workbook = Microsoft.Office.Interop.Excel.Workbook;

namespace LANLAVAN.Dlg.WorkbookAndSheets
{
    public class MergeSheet4CurrentWorkbook
    {
        public MergeSheet4CurrentWorkbook()
        {
            // Both members start non-null, so callers can add sheets without a null check.
            MergeWorksheetInfos = new List<MergeWorksheetInfo>();
            MergeWorksheetOption = new MergeWorksheetOption();
        }

        public List<MergeWorksheetInfo> MergeWorksheetInfos { get; set; }

        public MergeWorksheetOption MergeWorksheetOption { get; set; }
    }
}
