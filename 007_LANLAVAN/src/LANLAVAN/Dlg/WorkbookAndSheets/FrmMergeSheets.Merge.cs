/*
 * Merges worksheets into the first sheet of a new workbook, stacking each sheet's rows below the
 * previous one, then adds a sheet reporting per-workbook and per-sheet results. DoMerge picks the
 * source by tab: files in vMergeWorkBooks, or named sheets of the active workbook. It reads
 * options via GetMergeOption and calls MergeSheet for each sheet. row is passed by reference, so
 * it always holds the number of result rows written so far. A row of 0 also marks the first sheet,
 * whose header is kept.
 */
using System;
using System.Collections.Generic;
using System.IO;
using LANLAVAN.Language;
using LANLAVAN.Melretro.KLocalhost;
using SymeLia.Common.KExtensions;
using SymeLia.Common.Units;
using Excel = Microsoft.Office.Interop.Excel;

namespace LANLAVAN.Dlg.WorkbookAndSheets
{
    /// <summary>
    /// 合并工作表：所选各表的数据依次（按行）接到新工作簿第一张表的下方，其后一张合并信息表
    /// </summary>
    public partial class FrmMergeSheets
    {
        /// <summary>
        /// chKTerms 勾选时 txtContainsOperator/txtContainsKeyWords 为略去的表头/表尾行数；chkOption1..4 依次为
        /// 公式转数值、忽略格式、忽略隐藏行、增加数据来源列；chkVisible 只合并可见工作表
        /// </summary>
        private MergeWorksheetOption GetMergeOption()
        {
            // TryParse leaves 0 on failure, so blank or non-numeric text skips no lines.
            int head, foot;
            int.TryParse(txtContainsOperator.Text, out head);
            int.TryParse(txtContainsKeyWords.Text, out foot);
            return new MergeWorksheetOption
            {
                IgnoreHeadeLine = chKTerms.Checked ? head : 0,
                IgnoreFooterLine = chKTerms.Checked ? foot : 0,
                FormulaConvertValue = chkOption1.Checked,
                IgnoreFormat = chkOption2.Checked,
                IgnoreHandworkHideLine = chkOption3.Checked,
                AddDataSourceColumn = chkOption4.Checked,
                IgnoreHideWorksheet = chkVisible.Checked,
            };
        }

        /// <summary>
        /// “其他工作簿”页合并 vMergeWorkBooks 各文件的工作表，“当前工作簿”页合并所选的工作表
        /// </summary>
        private bool DoMerge()
        {
            bool fromDir = tabControl1.SelectedTab == otherWorkbooks;
            if (fromDir && (vMergeWorkBooks == null || vMergeWorkBooks.Length == 0))
            {
                MessageBoxExt.Show(LanguageSupply.NoBookWasSelected, this);
                return false;
            }
            // An empty selection returns false without a message.
            if (!fromDir && lstCurWBSelectedSheets.Items.Count == 0)
            {
                return false;
            }
            MergeWorksheetOption option = GetMergeOption();
            List<WorkbookResultInfo> results = new List<WorkbookResultInfo>();
            Excel.Workbook activeBook = g_xlApp.ActiveWorkbook;
            // A new workbook with a single worksheet receives the data.
            Excel.Workbook resultBook = g_xlApp.Workbooks.Add(Excel.XlWBATemplate.xlWBATWorksheet);
            Excel.Worksheet target = (Excel.Worksheet)resultBook.Worksheets[1];
            int row = 0;
            toolStripProgressBar1.Visible = true;
            if (fromDir)
            {
                for (int i = 0; i < vMergeWorkBooks.Length; i++)
                {
                    WorkbookResultInfo info = new WorkbookResultInfo { WorkbookName = Path.GetFileName(vMergeWorkBooks[i]) };
                    results.Add(info);
                    // A file that fails to open yields null: its result is not set to true, and it
                    // still counts toward progress.
                    Excel.Workbook book = KOfficeFallibleApi.OpenNotThrowException(vMergeWorkBooks[i], KOfficeFallibleApi.CreateDefaultWorkbooksOpenArgs(), g_xlApp);
                    if (book != null)
                    {
                        info.WorkbookResult = true;
                        foreach (Excel.Worksheet sheet in book.Worksheets)
                        {
                            if (!option.IgnoreHideWorksheet || sheet.IsVisibleSheet())
                            {
                                MergeSheet(sheet, target, ref row, option, info);
                            }
                        }
                        // Closed without saving; its data has already been copied into the target.
                        book.Close(false);
                    }
                    // With 4 files, the bar reaches 0.5 after the second.
                    setProgressbarValue((i + 1.0) / vMergeWorkBooks.Length);
                }
            }
            else
            {
                WorkbookResultInfo info = new WorkbookResultInfo { WorkbookName = activeBook.Name, WorkbookResult = true };
                results.Add(info);
                foreach (object name in lstCurWBSelectedSheets.Items)
                {
                    // List items are sheet names, looked up in the active workbook.
                    MergeSheet((Excel.Worksheet)activeBook.Worksheets[name.ToString()], target, ref row, option, info);
                }
            }
            // The report sheet is added after the target, which is then reactivated.
            PutMergingInfo((Excel.Worksheet)resultBook.Worksheets.Add(After: target), results);
            target.Activate();
            MessageBoxExt.Show(LanguageSupply.MergeSuccess, this);
            return true;
        }

        /// <summary>
        /// 一张表的数据接在结果表第 row 行之下（row 随之增加）：第一张表保留表头，以后各表略去表头行，各表都略去表尾行
        /// </summary>
        private void MergeSheet(Excel.Worksheet sheet, Excel.Worksheet target, ref int row, MergeWorksheetOption option, WorkbookResultInfo info)
        {
            WorksheetResultInfo result = new WorksheetResultInfo { WorksheetName = sheet.Name };
            info.Worksheets.Add(result);
            try
            {
                Excel.Range used = sheet.UsedRange;
                // Example: a used range starting at row 3 with 2 header lines gives first = 5 for
                // later sheets, while the first sheet starts at 3. If the first sheet is empty,
                // row stays 0 and the next sheet keeps its header too.
                int first = used.Row + (row == 0 ? 0 : option.IgnoreHeadeLine);
                // Rows 3 to 20 (18 rows) with 1 footer line give last = 3 + 18 - 1 - 1 = 19.
                int last = used.Row + used.Rows.Count - 1 - option.IgnoreFooterLine;
                // lastCol is an absolute sheet column and copying starts at column 1, so any empty
                // leading columns are copied too; with lastCol 5 and a source column, the
                // destination spans columns 2 to 6.
                int lastCol = used.Column + used.Columns.Count - 1;
                int col = option.AddDataSourceColumn ? 2 : 1;
                // Empty sheets, and sheets whose header and footer cover all rows, add nothing but
                // still count as merged.
                if (g_xlApp.WorksheetFunction.CountA(used) > 0 && last >= first)
                {
                    Excel.Range dest = target.Range[target.Cells[row + 1, col], target.Cells[row + last - first + 1, col + lastCol - 1]];
                    sheet.Range[sheet.Cells[first, 1], sheet.Cells[last, lastCol]].Copy(dest);
                    if (option.FormulaConvertValue)
                    {
                        // Writing Value2 onto itself replaces formulas with their current values.
                        dest.Value2 = dest.Value2;
                    }
                    if (option.IgnoreFormat)
                    {
                        dest.ClearFormats();
                    }
                    if (option.AddDataSourceColumn)
                    {
                        // Column 1 gets "workbook-sheet" on every row of this block.
                        target.Range[target.Cells[row + 1, 1], target.Cells[row + last - first + 1, 1]].Value2 = info.WorkbookName + "-" + sheet.Name;
                    }
                    // Walks upward so deleting a target row does not shift rows not yet checked;
                    // source row r sits at target row row + r - first + 1, and each deletion
                    // lowers last so that row advances only by the kept rows.
                    for (int r = last; r >= first && option.IgnoreHandworkHideLine; r--)
                    {
                        if ((bool)((Excel.Range)sheet.Rows[r]).Hidden)
                        {
                            ((Excel.Range)target.Rows[row + r - first + 1]).Delete();
                            last--;
                        }
                    }
                    row += last - first + 1;
                }
                // Reached also for empty sheets; an exception is logged, leaves the result unset,
                // and merging goes on with the next sheet.
                result.WorksheetResult = true;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }
    }
}
