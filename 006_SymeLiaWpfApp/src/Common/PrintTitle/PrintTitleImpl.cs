/*
 * Makes a print-ready copy of the active Excel worksheet in which a block of bottom rows is
 * repeated on every page. Invoke wraps the work between KApplication's start and end calls and
 * turns any exception into a logged null result. DoInvoke copies the sheet to the end of the
 * workbook, turns the footer formulas into text, sets the top rows as print titles and clears
 * manual breaks. It then inserts a copy of the footer and a page break at each page boundary.
 */
using Microsoft.Office.Interop.Excel;
using System;
using DataRange = Microsoft.Office.Interop.Excel.Range;
using SymeLia.Common;
using static SymeLia.Common.Connect;
using SymeLia.Common.KExtensions;
using System.Reflection;
using log4net;

namespace SymeLia.WpfApp.Common.PrintTitle
{
    public class PrintTitleImpl
    {
        /// <summary>
        /// Logger named after this class; Invoke reports every caught exception through it.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Returns the new sheet. It returns null when there is no active sheet, when the row-limit
        /// check fails or when any Excel call throws.
        /// </summary>
        public Worksheet Invoke(PrintTitleModel printTitleModel)
        {
            Worksheet activeSheet = ActiveWorkBook.ActiveSheet;

            if (activeSheet == null)
            {
                return null;
            }

            try
            {
                KApplication.RunExcelApiActionsStart();

                return DoInvoke(printTitleModel, activeSheet);
            }
            catch (Exception ex)
            {
                log.Error(ex);

                return null;
            }
            finally
            {
                // Runs on success, on failure and on an early return, so each start call is
                // matched by an end call.
                KApplication.RunExcelApiActionsEnd();
            }
        }

        private static Worksheet DoInvoke(PrintTitleModel printTitleModel, Worksheet activeSheet)
        {
            // The copy goes after the last sheet, which is why the next statement can fetch it by
            // the sheet count.
            activeSheet.Copy(After: ActiveWorkBook.Sheets[ActiveWorkBook.Sheets.Count]);

            //取得复制出的新sheet。
            Worksheet newSheet = ActiveWorkBook.Sheets[ActiveWorkBook.Sheets.Count];
            //取得原sheet底部区域的范围，用于后面复制到新sheet并设置底部区域的值。
            DataRange footerRange = activeSheet.Range[activeSheet.Cells[printTitleModel.BottomStartLineNumber, 1], activeSheet.Cells[printTitleModel.BottomEndLineNumber, activeSheet.Columns.Count]];
            // Only the footer rows of the new sheet are converted; the original sheet keeps its
            // formulas.
            SetNewSheetFooterRange(printTitleModel, newSheet);

            if (printTitleModel.TopStartLineNumber > 0 && printTitleModel.TopEndLineNumber > 0)
            {
                // Example: top rows 1 to 3 give "$1:$3", so Excel repeats those rows on every
                // printed page. If either number is zero or below, no title rows are set.
                newSheet.PageSetup.PrintTitleRows = $"${printTitleModel.TopStartLineNumber}:${printTitleModel.TopEndLineNumber}";
            }

            //删除手动分页符
            DeletePageBreakManual(newSheet);

            //计算每页的行数。
            int pageRowCount = printTitleModel.FirstPageEndLineNumber - printTitleModel.TopEndLineNumber;
            //取得第一页顶部区域的范围。
            DataRange firstPagePrintRange = newSheet.Range[newSheet.Cells[Math.Max(printTitleModel.TopStartLineNumber, 1), 1], newSheet.Cells[Math.Max(printTitleModel.TopEndLineNumber, 1), newSheet.Columns.Count]];
            //计算当前第一页填写好的底部内容部分的行数。
            int currentFooterRowCount = printTitleModel.BottomEndLineNumber - printTitleModel.BottomStartLineNumber + 1;

            //计算顶部区域的行数。
            int dataRowCount = printTitleModel.TopEndLineNumber - printTitleModel.TopStartLineNumber + 1;
            //计算总页数。每页（顶部由打印标题行重复）放 pageRowCount - 底部行数 行数据。
            int pageCount = (int)Math.Ceiling(((newSheet.UsedRange.Rows.Count - currentFooterRowCount - dataRowCount) / (double)(pageRowCount - currentFooterRowCount)));
            // This column limit comes from the original sheet and bounds the cell walk when each
            // inserted footer is rewritten.
            int columnCount = activeSheet.Columns.Count;
            //计算每次需要填写的底部区域的行数。
            int footerRowCount = printTitleModel.BottomEndLineNumber - printTitleModel.BottomStartLineNumber + 1;

            //如果增加新页后的行数超出了原sheet的总行数，则返回提示。
            if ((pageCount * (firstPagePrintRange.Row + footerRange.Row + pageRowCount)) > newSheet.Rows.Count)
            {
                // On this path the copied sheet stays in the workbook and null is returned.
                MessageBoxExt.Show("计算出增加顶+底会超过当前表格的最大行数！\n\n请减少数据行数。");
                return null;
            }

            //如果有多个页，则开始插入现有的底部区域到新页。
            if (pageCount > 1)
            {
                // Example: TopEndLineNumber 3 and FirstPageEndLineNumber 40 give 37 rows per page,
                // so the first insertion row is 40. Take 100 used rows, 2 footer rows and 3 top
                // rows: the page count is ceil(95 / 35) = 3, so there are two insertions.
                for (int Cnt = 1; Cnt < pageCount; Cnt++)
                {
                    //取得每次需要插入页面的起始行。
                    DataRange currentRow = newSheet.Rows[printTitleModel.TopEndLineNumber + pageRowCount * Cnt];

                    // With the footer on the clipboard, the following Insert adds copies of those
                    // rows rather than blank rows and pushes currentRow down by the footer height.
                    footerRange.Copy();

                    //在指定位置插入剪切或复制的单元格。将下移动现有的行。
                    currentRow.Insert(XlInsertShiftDirection.xlShiftDown);

                    // The inserted footer now sits directly above currentRow, which is where the
                    // helper looks for it.
                    SetNewSheetModelFooterValues(footerRange, currentRow, columnCount, footerRowCount);

                    //始终将插入的页面设为分页符。
                    newSheet.HPageBreaks.Add(currentRow);
                }

                if (printTitleModel.IsJudgePagingHeight)
                {
                    // The same amount is added to both margins, and only when more than one page
                    // is produced.
                    newSheet.PageSetup.TopMargin += printTitleModel.JudgePagingHeight;
                    newSheet.PageSetup.BottomMargin += printTitleModel.JudgePagingHeight;
                }
            }

            return newSheet;
        }

        /// <summary>
        /// Walks every cell of the footer rows across the full sheet width. Each non-empty formula
        /// is replaced by its displayed text, stored as text through the "@" format.
        /// </summary>
        private static void SetNewSheetFooterRange(PrintTitleModel printTitleModel, Worksheet newSheet)
        {
            DataRange printRangeModel = newSheet.Range[newSheet.Cells[printTitleModel.BottomStartLineNumber, 1], newSheet.Cells[printTitleModel.BottomEndLineNumber, newSheet.Columns.Count]] as DataRange;

            foreach (Range ranges in printRangeModel)
            {
                if (ranges.Value != null)
                {
                    //如果单元格是公式，则将公式替换为其显示的文本。
                    if (ranges.HasFormula)
                    {
                        // The text is read before the format changes, so the value written back
                        // matches what was shown.
                        var value = ranges.Text;

                        //将公式替换为文本，避免覆盖问题。
                        ranges.NumberFormat = "@";
                        ranges.Value = value;
                    }
                }
            }
        }

        /// <summary>
        /// Rewrites formulas in the footer block inserted just above range. Each replacement text
        /// comes from the same row and column offset in the original footer range.
        /// </summary>
        private static void SetNewSheetModelFooterValues(Microsoft.Office.Interop.Excel.Range footerRange, Microsoft.Office.Interop.Excel.Range range, int columnCount, int footerRowCount)
        {
            // Example: with a two-row footer and range at row 42, the offset and resize select
            // rows 40 and 41.
            range = range.Offset[-footerRowCount].Resize[footerRowCount];

            int row = 1;

            foreach (Range ranges in range.Rows)
            {
                int column = 1;

                foreach (Range cell in ranges.Cells)
                {
                    if (cell.Columns.Count > columnCount)
                    {
                        break;
                    }

                    if (cell.Value != null && cell.HasFormula)
                    {
                        // The text comes from the original sheet's footer, so the stored value is
                        // what the formula showed there, not what it would compute in its new
                        // position.
                        dynamic cellValue = footerRange.Cells[row, column].Text;

                        //将公式替换为文本，避免覆盖问题。
                        cell.NumberFormat = "@";
                        cell.Value = cellValue;
                    }

                    column++;
                }

                row++;
            }
        }

        /// <summary>
        /// Removes only manual horizontal breaks, so the breaks DoInvoke adds afterwards are the
        /// only manual ones.
        /// </summary>
        private static void DeletePageBreakManual(Worksheet newSheet)
        {
            foreach (HPageBreak hp in newSheet.HPageBreaks)
            {
                if (hp.Type == XlPageBreak.xlPageBreakManual)
                {
                    hp.Delete();
                }
            }
        }
    }
}
