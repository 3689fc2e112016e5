/*
 * Bundles one split request: the target range, the header and footer counts as unsigned integers,
 * and the split and save option objects.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;

namespace SymeLia.WpfApp.Common.SplitWorksheet
{
    public class SplitWorksheetInfo
    {
        public  Excel.Range TargetRange { set; get; }

        public uint TableHeader { set; get; }

        public uint TableFooter { set; get; }

        public SplitOption SplitOption { set; get; }

        public SaveAsOption SaveAsOption { set; get; }
    }
}
