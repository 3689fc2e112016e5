/*
 * Builds a salary-slip sheet from the active worksheet. Invoke checks the workbook, stores the
 * settings model in a static field and works out how many data rows to use; Do then copies the
 * source sheet to a new last sheet and empties it. For each data row, Do pastes the header rows,
 * the record row, an optional wrapped tail of wide rows, an optional total row, a separator row
 * and optional page breaks. Every helper reads the static model, so Invoke must set it before Do
 * runs. Each helper finds its paste position from the target sheet's UsedRange, so the steps must
 * run in the order Do calls them.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using KCondition = SymeLia.Common.KExtensions.KCondition;
using Clipboard = System.Windows.Forms.Clipboard;
using Excel = Microsoft.Office.Interop.Excel;
using SymeLia.Common;
using SymeLia.MainTab.KActions.CellAndRange;
using KApplication = SymeLia.Common.KExtensions.KApplication;

namespace SymeLia.WpfApp.Common.KSalaryBill
{
    /// <summary>
    /// Holds no state besides the logger and the static model; Invoke is the only public member,
    /// and the other static methods serve it.
    /// </summary>
    public class KSalaryBillPrinter
    {
        #region 字段与常量
        /// <summary>
        /// Logger named after this class; every catch block in the file writes here instead of
        /// rethrowing, so a failed run leaves only a log entry.
        /// </summary>
        private static readonly ILog s_log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Settings for the current run, assigned in Invoke and read by every helper; each new
        /// Invoke replaces it.
        /// </summary>
        private static KSalaryBillPrinterModel s_salaryBillPrinterModel;
        #endregion

        #region WorksheetVPageBreakInfo 内部类
        /// <summary>表示已经分页的，工作表垂直分页信息。</summary>
        class WorksheetVPageBreakInfo
        {
            /// <summary>获取或设置一页的最大列数。</summary>
            public int PageMaxColumn { get; set; }
        }
        #endregion

        #region 接口
        /// <summary>
        /// Checks the workbook state, computes how many slips to make, prepares the progress bar
        /// and then hands the work to Do.
        /// </summary>
        public static void Invoke(KSalaryBillPrinterModel kSalaryBillPrinterModel)
        {
            try
            {
                // 检测
                if (!new KCondition()
                    .CheckCurrentWorkbook()
                    .CheckActiveSheetProtect(false)
                    .CheckActiveWorkbookProtect(false)
                    .CheckVisibleWindow()
                    .Build())
                {
                    // A failed check ends the run before the model is stored or any sheet is
                    // touched.
                    return;
                }
                s_salaryBillPrinterModel = kSalaryBillPrinterModel;

                // 获取源工作表
                Excel.Worksheet sourceSheet = Connect.ExcelApp.ActiveSheet as Excel.Worksheet;
                if (sourceSheet == null)
                {
                    MessageBoxExt.Show("当前没有活动的工作表！");
                    return;
                }

                // 获取有效行数
                int rowCount = GetSourceSheetLastRow(sourceSheet, s_salaryBillPrinterModel.HeadlineNum);

                // 工作表上末尾行为limit_row_count
                int limit_row_count = 0;
                // 判断读取最后几行
                if (s_salaryBillPrinterModel.EndLineIndex > 0)
                {
                    // With a total row set, the rows from EndLineIndex down are left out of the
                    // count. Example: 20 rows, HeadlineNum 2 and EndLineIndex 20 give a limit of
                    // 20 - 20 + 1 = 1 and a count of 20 - 2 - 1 = 17, which matches rows 3 to 19
                    // that Do loops over.
                    limit_row_count = rowCount - s_salaryBillPrinterModel.EndLineIndex + 1;
                }

                // 总条数
                int count = rowCount - s_salaryBillPrinterModel.HeadlineNum - limit_row_count;

                // 验证条数是否符合条件
                if (count < 1)
                {
                    // A count of zero or less, such as a sheet holding only header rows, stops
                    // here with a message.
                    MessageBoxExt.Show("生成的工资条小于1，不满足条件！");
                    return;
                }

                // 初始化进度条
                s_salaryBillPrinterModel.ProgressBar.Maximum = count;
                s_salaryBillPrinterModel.ProgressBar.Minimum = 1;
                s_salaryBillPrinterModel.ProgressBar.Value = 1;

                // 开始操作
                Do(rowCount, sourceSheet);
            }
            catch (Exception e)
            {
                // Errors are logged only; the user sees no message.
                s_log.Error(e);
            }
            finally
            {
                // 粘贴操作后还原成默认值
                Connect.ExcelApp.CutCopyMode = Excel.XlCutCopyMode.xlCut;
            }
        }
        #endregion

        #region 核心方法
        private static int GetSourceSheetLastRow(Excel.Worksheet sourceSheet, int startRow)
        {
            // Counts the rows of the contiguous block around A{startRow}. This equals the last row
            // number only when the block begins at row 1; for example, a block over rows 1 to 20
            // gives 20.
            return sourceSheet.Range[$"A{startRow}"].CurrentRegion.Rows.Count;
        }

        /// <summary>核心操作。</summary>
        /// <param name="rowCount"></param>
        /// <param name="sourceSheet"></param>
        private static void Do(int rowCount, Excel.Worksheet sourceSheet)
        {
            // The finally below undoes the environment set up next, even when a step throws
            // partway through.
            try
            {
                // 步骤1：设置操作环境
                KApplication.RunExcelApiActionsStart();

                // 步骤2：创建输出工作表
                Excel.Worksheet targetWorksheet = AddNewWorksheet(sourceSheet);

                // 步骤3：读取源表头信息。
                int currentCopyRow = s_salaryBillPrinterModel.HeadlineNum + 1;
                // Taken from the last header row, so only columns up to the first gap in that row
                // are weighed for folding.
                int fieldColumnCount = GetFieldColumnCount(sourceSheet);
                // Null when EndLineIndex is 0; AddTableTail checks the same condition before
                // touching it.
                Excel.Range tailRange = GetTailRange(sourceSheet);
                // Rows 1 through HeadlineNum, pasted above every slip.
                Excel.Range titleRange = sourceSheet.Rows[$@"1:{s_salaryBillPrinterModel.HeadlineNum}"];

                // 设置默认的页码变量。
                int SalaryBillCountId = 0;
                // 初始化截取列
                var lineEndColumnNumber = -1;

                // 初始化水平方向分页信息
                var worksheetVPageBreakInfo = GetWorksheetVPageBreakInfo(sourceSheet);
                // Only the first slip's header goes to A1; later ones go below the content already
                // on the sheet.
                var isFirst = true;

                // 步骤3：循环复制数据行，直接"行"开始复制。
                for (int i = currentCopyRow; i <= (s_salaryBillPrinterModel.EndLineIndex > 0 ? s_salaryBillPrinterModel.EndLineIndex - 1 : rowCount); i++)
                {
                    // 步骤3.1：进度条计数
                    s_salaryBillPrinterModel.ProgressBar.Value++;

                    // 步骤3.2：复制含有非空单元格的首批N行。
                    CopyTitle(titleRange, targetWorksheet, isFirst);

                    // 步骤3.3：复制源记录行（带格式做单元格复制）
                    CopyRecordLine(sourceSheet, targetWorksheet, i);

                    // 步骤3.4： 折行
                    lineEndColumnNumber = FoldLine(fieldColumnCount, targetWorksheet, worksheetVPageBreakInfo);

                    // 步骤3.5： 如需添加表格结尾行，添加表格结尾行
                    AddTableTail(targetWorksheet, tailRange);

                    // 步骤3.6：如果选择了【添加裁切线】，则需要添加该分隔规则
                    AddCutLine(targetWorksheet, lineEndColumnNumber);

                    // 步骤3.7：处理分页相关的事务
                    SetTypo(targetWorksheet, SalaryBillCountId += 1);

                    // 步骤3.8：首次复制表头后取消首次标记
                    if (isFirst)
                    {
                        isFirst = false;
                    }
                }

                // 步骤4: 删除折行后多余的列
                DeleteFirstLineRedundantCells(targetWorksheet, lineEndColumnNumber);
            }
            catch (Exception e)
            {
                // Errors are logged, and the partly built sheet stays in the workbook.
                s_log.Error(e);
            }
            finally
            {
                // 步骤6：清理操作环境
                KApplication.RunExcelApiActionsEnd(true, true, true);
            }
        }

        /// <summary>复制工作表的标题，如表头、列名、分隔行。</summary>
        /// <param name="targetWorksheet"></param>
        private static Excel.Range CopyTitle(Excel.Range titleRange, Excel.Worksheet targetWorksheet, bool isFirst)
        {
            // The copy goes through the system clipboard, which is cleared after each paste so the
            // next copy starts clean.
            titleRange.Copy();
            Excel.Range hOneCell;
            if (isFirst)
            {
                // The first slip starts at A1 of the emptied sheet.
                hOneCell = targetWorksheet.Cells[1, 1];
            }
            else if(s_salaryBillPrinterModel.AddCutLine)
            {
                // With cut lines, the previous slip ends with a filled separator row that counts
                // in UsedRange, so the next title goes directly below it.
                hOneCell = targetWorksheet.Cells[targetWorksheet.UsedRange.Rows.Count + 1, 1];
            }
            else
            {
                // Without cut lines, AddCutLine only set the row under the slip to zero height, so
                // one row is skipped and that hidden row stays between slips.
                hOneCell = targetWorksheet.Cells[targetWorksheet.UsedRange.Rows.Count + 2, 1];
            }
            hOneCell.PasteSpecial(Excel.XlPasteType.xlPasteAll, Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone);

            ClearClipboard();
            return hOneCell;
        }

        /// <summary>清除剪切版。</summary>
        private static void ClearClipboard()
        {
            try
            {
                // Clipboard.Clear throws ExternalException when another process holds the
                // clipboard; the error is logged and the run goes on.
                Clipboard.Clear();
            }
            catch (Exception e)
            {
                s_log.Error(e);
            }
        }

        /// <summary>复制指定的一行记录（带格式的复制）到工作表。</summary>
        /// <param name="sourceSheet">源工作表。</param>
        /// <param name="targetWorksheet">目标工作表。</param>
        /// <param name="i">源工作表指定的行号。</param>
        private static Excel.Range CopyRecordLine(Excel.Worksheet sourceSheet, Excel.Worksheet targetWorksheet, int i)
        {
            // 带格式复制
            sourceSheet.Rows[$@"{i}:{i}"].Copy();

            // 粘贴
            Excel.Range hTwoCell = targetWorksheet.Rows[targetWorksheet.UsedRange.Rows.Count + 1];

            // 4.3.1:完整粘贴，会把条件格式(颜色指定)也粘贴到新的工作表
            hTwoCell.PasteSpecial(Excel.XlPasteType.xlPasteAll, Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone);

            // 4.3.3:再粘贴值和数字格式
            hTwoCell.PasteSpecial(Excel.XlPasteType.xlPasteValuesAndNumberFormats, Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);

            // The first paste brought the source formatting, including conditional formats. The
            // second replaced any formulas with their values and number formats, so the slip row
            // no longer depends on cells of the source sheet.
            ClearClipboard();
            return hTwoCell;
        }

        /// <summary>删除折行后多余的列。</summary>
        /// <param name="targetWorksheet">当前工作表。</param>
        /// <param name="columnCount">EXCEL中的列号。</param>
        private static void DeleteFirstLineRedundantCells(Excel.Worksheet targetWorksheet, int columnCount)
        {
            // columnCount 为 -1 无需删除
            if (columnCount != -1)
            {
                // Deletes every column from columnCount to the right edge of the used range and
                // shifts cells left; these are the columns FoldLine emptied after moving their
                // contents down. Example: folding at column 8 with a used range 12 columns wide
                // removes columns 8 to 12.
                targetWorksheet.Range[targetWorksheet.Cells[1, columnCount],
                    targetWorksheet.Cells[targetWorksheet.UsedRange.Rows.Count, targetWorksheet.UsedRange.Columns.Count]
                    ].Columns.Delete(Excel.XlDirection.xlToLeft);
            }
        }

        /// <summary>获取字段列数(不包含汇总)。</summary>
        /// <param name="sourceSheet"></param>
        /// <returns></returns>
        private static int GetFieldColumnCount(Excel.Worksheet sourceSheet)
        {
            // Starts at column A of the last header row and moves right to the last cell before a
            // blank, so headers in A to L give 12.
            return sourceSheet.Rows[s_salaryBillPrinterModel.HeadlineNum].End(Excel.XlDirection.xlToRight).Column;
        }

        /// <summary>获取尾行区域。</summary>
        /// <param name="sourceSheet"></param>
        /// <returns></returns>
        private static Excel.Range GetTailRange(Excel.Worksheet sourceSheet)
        {
            Excel.Range tailRange = null;
            if (s_salaryBillPrinterModel.EndLineIndex > 0)
            {
                // The single row at EndLineIndex, pasted under each slip after its record row.
                tailRange = sourceSheet.Rows[s_salaryBillPrinterModel.EndLineIndex];
            }
            return tailRange;
        }

        /// <summary>获取工作表垂直分页信息。</summary>
        /// <param name="sourceSheet"></param>
        /// <returns></returns>
        private static WorksheetVPageBreakInfo GetWorksheetVPageBreakInfo(Excel.Worksheet sourceSheet)
        {
            var worksheetVPageBreakInfo = new WorksheetVPageBreakInfo();
            // The fold width comes straight from FromColumnFoldLine; FoldLine treats that column
            // as the first one moved down.
            worksheetVPageBreakInfo.PageMaxColumn = s_salaryBillPrinterModel.FromColumnFoldLine;
            return worksheetVPageBreakInfo;
        }

        /// <summary>按每页工资条数添加水平分页符。</summary>
        /// <param name="targetWorksheet"></param>
        /// <param name="i"></param>
        private static void SetTypo(Excel.Worksheet targetWorksheet, int i)
        {
            // A count of 0 turns page breaks off. With 5 per page, a break goes in after slips 5,
            // 10, 15 and so on, below the last used row, which includes any separator added just
            // before.
            if (s_salaryBillPrinterModel.SalaryBillCountPerPage > 0 && i % s_salaryBillPrinterModel.SalaryBillCountPerPage == 0)
            {
                Excel.Range hRange = targetWorksheet.Rows[targetWorksheet.UsedRange.Rows.Count + 1];
                targetWorksheet.HPageBreaks.Add(hRange);
            }
        }

        private static int FoldLine(int fieldColumnCount, Excel.Worksheet targetWorksheet, WorksheetVPageBreakInfo worksheetVPageBreakInfo)
        {
            // A FoldLineStartPos of zero turns folding off and returns -1, which AddCutLine and
            // the final delete read as no fold.
            if (s_salaryBillPrinterModel.FoldLineStartPos > 0)
            {
                // Folding only happens when the headers reach past the fold column.
                if (fieldColumnCount > worksheetVPageBreakInfo.PageMaxColumn)
                {
                    // 计算折行结束栏。
                    int lineEndColumnNumber = worksheetVPageBreakInfo.PageMaxColumn;

                    // 获取当前操作工作表的信息
                    int rowCount = targetWorksheet.UsedRange.Rows.Count;
                    // The slip's header and record rows are the last rows on the sheet, so this is
                    // the row of its first header row; HeadlineNum 2 with 3 used rows gives row 1.
                    // The range below spans from the fold column to the last column of the bottom
                    // header row, across those rows.
                    int columnCount = rowCount - s_salaryBillPrinterModel.HeadlineNum;


                    // 选取折行拷贝区域
                    Excel.Range fromRange = targetWorksheet.Range[targetWorksheet.Cells[columnCount, lineEndColumnNumber], targetWorksheet.Cells[rowCount, targetWorksheet.Rows[rowCount - 1].End(Excel.XlDirection.xlToRight).Column]];

                    // With ShowHideColumn set, the whole block is pasted at once below the slip at
                    // column FoldLineStartPos, first with all formatting and then as values and
                    // number formats.
                    if (s_salaryBillPrinterModel.ShowHideColumn)
                    {
                        fromRange.Copy();
                        Excel.Range pasteRange = targetWorksheet.Cells[rowCount + 1, s_salaryBillPrinterModel.FoldLineStartPos];
                        pasteRange.PasteSpecial(Excel.XlPasteType.xlPasteAll, Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone);
                        pasteRange.PasteSpecial(Excel.XlPasteType.xlPasteValuesAndNumberFormats, Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
                    }
                    else
                    {
                        // Otherwise each row is pasted separately. UsedRange is re-read for every
                        // row so that each lands below the previous one, and each pasted row then
                        // gets the source row's height.
                        foreach (Excel.Range jj in fromRange.Rows)
                        {
                            // 计算行数
                            rowCount = targetWorksheet.UsedRange.Rows.Count;

                            // 选取折行粘贴区域
                            Excel.Range pasteRange = targetWorksheet.Range[targetWorksheet.Cells[rowCount + 1, s_salaryBillPrinterModel.FoldLineStartPos], targetWorksheet.Cells[rowCount + 1, s_salaryBillPrinterModel.FoldLineStartPos + fromRange.Columns.Count - 1]];

                            // 水平粘贴。
                            Paste2FilterCellsValueAction.Copy2VisibleTrueCell(false, jj, pasteRange);
                            // 设置行高
                            SetRowHeight(jj, pasteRange);
                            // 系统繁忙，1.防止行高设置无作用
                            KApplication.DoEventsAndClearClipboard(false);
                        }
                    }
                    // The moved cells are left blank here, and DeleteFirstLineRedundantCells
                    // removes those columns after the loop.
                    fromRange.Value = "";
                    // 清除剪切区域
                    ClearClipboard();
                    // The fold column is returned so that AddCutLine and the final delete know
                    // where the kept width ends.
                    return lineEndColumnNumber;
                }
            }
            return -1;
        }

        /// <summary>设置行高。</summary>
        /// <param name="copyRange"></param>
        /// <param name="targetRange"></param>
        private static void SetRowHeight(Excel.Range copyRange, Excel.Range targetRange)
        {
            // 选取行高区域
            List<object> copyHeights = new List<object>();
            // All heights are read first and then written one row at a time, moving down from the
            // first target row, so the source and target rows match up in order.
            foreach (Excel.Range rr in copyRange.Rows)
            {
                copyHeights.Add(rr.RowHeight);
            }

            // 设置行高
            var temp = targetRange;
            foreach (var height in copyHeights)
            {
                temp.RowHeight = height;
                temp = temp.Offset[1];
            }
        }

        /// <summary>在操作的工作表上设置打印区域。</summary>
        /// <param name="targetWorksheet"></param>
        /// <param name="printer_column"></param>
        private static void SetPrintArea(Excel.Worksheet targetWorksheet, int printer_column)
        {
            if (s_salaryBillPrinterModel.FoldLineStartPos >= 1 && targetWorksheet.UsedRange.Columns.Count > printer_column && printer_column != -1)
            {
                Excel.Range pp = targetWorksheet.Range[targetWorksheet.Cells[1, 1], targetWorksheet.Cells[targetWorksheet.UsedRange.Rows.Count, printer_column]];
                targetWorksheet.PageSetup.PrintArea = pp.get_Address(Type.Missing, Type.Missing, Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing);
            }
        }

        /// <summary>添加每条工资的分隔线（最后列为第一列的字符拼接，可表示页面宽度）。</summary>
        /// <param name="targetWorksheet"></param>
        /// <param name="columnCount"></param>
        private static void AddCutLine(Excel.Worksheet targetWorksheet, int columnCount)
        {
            // 获取当前操作工作表的信息
            Excel.Range dd = targetWorksheet.UsedRange;

            Excel.Range vv;
            // After a fold, the separator stops one column short of the fold column, matching the
            // width kept after the final delete; without a fold it spans the full used width.
            if (s_salaryBillPrinterModel.FoldLineStartPos > 0 && columnCount != -1)
            {
                vv = targetWorksheet.Range[targetWorksheet.Cells[dd.Rows.Count + 1, 1], targetWorksheet.Cells[dd.Rows.Count + 1, columnCount - 1]];
            }
            else
            {
                vv = targetWorksheet.Range[targetWorksheet.Cells[dd.Rows.Count + 1, 1], targetWorksheet.Cells[dd.Rows.Count + 1, dd.Columns.Count]];
            }

            if (s_salaryBillPrinterModel.AddCutLine)
            {
                vv.VerticalAlignment = true;    // 垂直
                // The "*-" format repeats a dash across each cell's width. The value "1" gives the
                // cells content, so the row counts in UsedRange and the format shows; SpaceNum
                // then sets the height of the gap.
                vv.NumberFormat = @"*-";
                vv.Value2 = "1";
                // 设置行高来控制分隔区域的大小，行高
                vv.RowHeight = s_salaryBillPrinterModel.SpaceNum;
            }
            else
            {
                // Zero height hides this row; CopyTitle skips one extra row in this case so that
                // the next title goes below it.
                vv.RowHeight = 0;
            }
        }

        /// <summary>添加每条工资的截止行（即统计行）。</summary>
        /// <param name="targetWorksheet"></param>
        /// <param name="tailRange"></param>
        private static void AddTableTail(Excel.Worksheet targetWorksheet, Excel.Range tailRange)
        {
            // Adds the total row under every slip, after any folded rows.
            if (s_salaryBillPrinterModel.EndLineIndex > 0)
            {
                // 添加表尾(tailRange)
                tailRange.Copy();
                // PasteSpecial with no arguments pastes everything, formats included.
                targetWorksheet.Rows[targetWorksheet.UsedRange.Rows.Count + 1].PasteSpecial();
                ClearClipboard();
            }
        }

        /// <summary>添加工作表。</summary>
        /// <param name="sourceSheet"></param>
        private static Excel.Worksheet AddNewWorksheet(Excel.Worksheet sourceSheet)
        {
            // 添加一个新的工作表
            sourceSheet.Copy(After: Connect.ExcelApp.ActiveWorkbook.Worksheets[Connect.ExcelApp.ActiveWorkbook.Worksheets.Count]);

            // 从新的工作表进行操作
            Excel.Worksheet targetWorksheet = Connect.ExcelApp.ActiveWorkbook.Worksheets[Connect.ExcelApp.ActiveWorkbook.Worksheets.Count];

            // 设置新的工作表的隐藏行显示
            SetHideColumn(sourceSheet, targetWorksheet);

            // 删除新工作表上所有已使用的行，只保留格式设置
            targetWorksheet.Rows[$@"1:{targetWorksheet.UsedRange.Rows.Count}"].Delete(Excel.XlDirection.xlUp);


            // 设定工作表名称
            try
            {
                // Renaming fails if the name is taken or too long for a sheet name. The fallback
                // adds a timestamp, and if that also fails, the copy keeps its default name.
                targetWorksheet.Name = sourceSheet.Name + "工资条";
            }
            catch (Exception)
            {
                try
                {
                    targetWorksheet.Name = sourceSheet.Name + "工资条" + DateTime.Now.ToString("yyyMMdd_HHmmss");
                }
                catch (Exception e)
                {
                    s_log.Error(e);
                }
            }
            // The returned sheet is the copy placed at the end of the workbook, with its original
            // rows deleted but its column settings carried over from the source.
            return targetWorksheet;
        }

        /// <summary>设置可见列。</summary>
        /// <param name="sourceSheet"></param>
        /// <param name="targetWorksheet"></param>
        private static void SetHideColumn(Excel.Worksheet sourceSheet, Excel.Worksheet targetWorksheet)
        {
            // 设置可见列
            if (s_salaryBillPrinterModel.ShowHideColumn)
            {
                // This only unhides columns. When ShowHideColumn is false, hidden source columns
                // stay hidden on the copy, and FoldLine then takes its row-by-row visible-cell
                // path.
                targetWorksheet.UsedRange.EntireColumn.Hidden = false;
            }
        }
        #endregion
    }
}
