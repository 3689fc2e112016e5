/*
 * Records the outcome of an operation per workbook, with a success flag and a per-worksheet list
 * of names and flags.
 */
using System.Collections.Generic;

namespace LANLAVAN.Dlg.WorkbookAndSheets
{
    public class WorkbookResultInfo
    {
        public WorkbookResultInfo()
        {
            // The list starts empty and non-null, so worksheet results can be added at once.
            Worksheets = new List<WorksheetResultInfo>();
        }

        public string WorkbookName { get; set; }
        public bool WorkbookResult { get; set; }
        public List<WorksheetResultInfo> Worksheets { get; set; }
    }

    public class WorksheetResultInfo
    {
        public string WorksheetName { get; set; }
        public bool WorksheetResult { get; set; }
    }
}
