/*
 * Wraps one Excel worksheet chosen for a merge and shows it by its sheet name.
 */
using Microsoft.Office.Interop.Excel;

namespace LANLAVAN.Dlg.WorkbookAndSheets
{
    public class MergeWorksheetInfo
    {
        public Worksheet Worksheet { get; set; }

        public override string ToString()
        {
            // Throws a NullReferenceException if Worksheet was never set.
            return Worksheet.Name;
        }
    }
}
