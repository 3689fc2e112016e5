/*
 * Holds the input for merging worksheets from files under a directory, with filters for child
 * folders, hidden files, file suffix and sheets containing given text.
 */
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;
using Workbook = Microsoft.Office.Interop.Excel.Workbook;

namespace LANLAVAN.Dlg.WorkbookAndSheets
{
    public class MergeSheet4Dir
    {
        public MergeSheet4Dir()
        {
            MergeWorksheetOption = new MergeWorksheetOption();
        }


        public string Path { get; set; }

        public bool IsContainChildDir { get; set; }

        public bool IgnoreHideFile { get; set; }

        public string FileSuffix { get; set; }

        /// <summary>
        /// Unlike the options, this list is not created in the constructor and stays null until a
        /// caller assigns it.
        /// </summary>
        public List<MergeWorksheetInfo> MergeWorksheetInfos { get; set; }

        public bool IsOnlyMergeContanCharWorksheet { get; set; }

        public string CharContent { get; set; }

        public MergeWorksheetOption MergeWorksheetOption { get; set; }
    }
}
