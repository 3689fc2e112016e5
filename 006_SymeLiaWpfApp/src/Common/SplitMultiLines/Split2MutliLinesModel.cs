/*
 * Holds the inputs for the row split: the cells to split, and whether to cut them at SplitString
 * or every Length characters.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;



namespace SymeLia.WpfApp.Common.SplitMultiLines
{
    public class Split2MutliLinesModel
    {
        public Excel.Range SourceRange { set; get; }

        public SplitType SplitType { set; get; }
        public string SplitString { set; get; }
        public int Length { set; get; }

    }
}
