/*
 * Splits a rectangular range of the active Excel sheet into pages with a fixed number of rows or
 * columns each. Each page goes to its own new workbook, or to a new sheet added at the end of the
 * active workbook. Invoke captures the source workbook and sheet, switches calculation to manual
 * and hands off to DoInvoke. DoInvoke cuts header and footer strips from the range, counts the
 * pages, and slides a body range through the sheet one page at a time. For each page, SplitPage
 * pastes the header at A1, puts the body after it, then adds the footer, the statistics row,
 * column deletions, an index column and the save. Instance fields carry the options, the current
 * body range and the body's absolute end cell between these steps, so the calls must keep the
 * order DoInvoke uses.
 */
using System;
using System.Linq;
using log4net;
using System.Reflection;

// 剪贴板
using Clipboard = System.Windows.Forms.Clipboard;

using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

// 大工具库
using SymeLia.Common;
using SymeLia.Common.KExtensions;
using SymeLia.WpfApp.Common.SplitWorksheet;
using SymeLia.WpfApp.Common.kProgressBar;

namespace SymeLia.WpfApp.Common.SplitWorksheet
{
    /// <summary>
    /// 工作表拆分范围
    /// </summary>
    public class SplitWorksheetImpl
    {
        /// <summary>
        /// Logger for this type; every caught exception in the split is written here instead of
        /// being rethrown.
        /// </summary>
        private static readonly ILog s_log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region << 工作表拆分范围 >>

        /// <summary>
        /// 拆分范围
        /// </summary>
        private Excel.Range m_targetRange;

        /// <summary>
        /// 页眉单元格列表
        /// </summary>
        private Excel.Range m_headerRange;

        /// <summary>
        /// 页脚单元格列表
        /// </summary>
        private Excel.Range m_footerRange;

        #endregion

        #region << 运行参数 >>

        /// <summary>
        /// Split direction, page size and per-page output switches, copied from the
        /// SplitWorksheetInfo in DoInvoke.
        /// </summary>
        private SplitOption m_splitOption;
        /// <summary>
        /// Output naming and saving options; Prefix + page number + Suffix gives the sheet name or
        /// file name of each page.
        /// </summary>
        private SaveAsOption m_saveAsOption;
        /// <summary>
        /// Title written to A1 when an index column is inserted.
        /// </summary>
        private static string s_column_index_title_name = "序号";

        /// <summary>
        /// Optional callbacks; either may be null, and each call site checks before invoking.
        /// </summary>
        private InvokeSetProgressBarMaxValue m_InvokeSetProgressBarMaxValue;
        private InvokeUpdateProgressBar m_InvokeUpdateProgressBar;
        private SplitWorksheetInfo m_SplitWorksheetInfo;

        /// <summary>
        /// Workbook and sheet that were active when Invoke started; the finally block reactivates
        /// them, and IfSaveWorkbook copies the other sheets of this workbook.
        /// </summary>
        private Excel.Workbook m_sourceWorkbook;
        private Excel.Worksheet m_sourceWorksheet;
        /// <summary>
        /// Body range of the page being built; each page's range is derived from the previous one,
        /// so the pages must be visited in order.
        /// </summary>
        private Excel.Range m_currentMainBodyRange;
        /// <summary>
        /// Absolute sheet row and column of the bottom-right body cell, set by GetPageCount and
        /// read by GetLastRange to close the final page.
        /// </summary>
        private int m_content_row_line_index;
        private int m_content_col_line_index;

        #endregion

        #region << 处理过程帮助类 >>

        /// <summary>
        /// 拆分工作表
        /// </summary>
        /// <param name="splitWorksheetInfo">拆分工作表参数</param>
        /// <param name="invokeSetProgressBarMaxValue">设置进度条最大值</param>
        /// <param name="invokeUpdateProgressBar">递增进度条的值</param>
        public void Invoke(SplitWorksheetInfo splitWorksheetInfo,
            InvokeSetProgressBarMaxValue invokeSetProgressBarMaxValue, InvokeUpdateProgressBar invokeUpdateProgressBar)
        {
            // Callbacks and info are stored in fields because DoInvoke and its helpers read them
            // instead of taking parameters.
            m_InvokeSetProgressBarMaxValue = invokeSetProgressBarMaxValue;
            m_InvokeUpdateProgressBar = invokeUpdateProgressBar;
            m_SplitWorksheetInfo = splitWorksheetInfo;

            // Calculation mode is saved before the try so the finally block can restore it even
            // when the split fails.
            Excel.XlCalculation calc = Connect.ExcelApp.Calculation;

            try
            {
                // 开启加速
                KApplication.RunExcelApiActionsStart();

                // Read from the active workbook and sheet before any page creates a new sheet or
                // workbook and changes what is active.
                m_sourceWorkbook = Connect.ActiveWorkBook;
                this.m_sourceWorksheet = (Excel.Worksheet)Connect.ExcelApp.ActiveSheet;

                // Manual calculation stops every paste and formula write from triggering a
                // recalculation of the open workbooks.
                Connect.ExcelApp.Calculation = Excel.XlCalculation.xlCalculationManual;

                DoInvoke();
            }
            catch (Exception ex)
            {
                // Errors are only logged, so the caller gets no signal that the split stopped
                // partway.
                s_log.Error(ex);
            }
            finally
            {
                // New workbooks and sheets become active while pages are built, so the source is
                // reactivated to return the user to where they started.
                if (m_sourceWorkbook != null) { m_sourceWorkbook.Activate(); }
                if (m_sourceWorksheet != null) { m_sourceWorksheet.Activate(); }

                Connect.ExcelApp.Calculation = calc;

                // 关闭加速
                KApplication.RunExcelApiActionsEnd();
            }
        }

        /// <summary>
        /// 拆分工作表处理过程
        /// </summary>
        private void DoInvoke()
        {
            // 工作表范围
            m_targetRange = m_SplitWorksheetInfo.TargetRange;

            // 分割策略
            m_splitOption = m_SplitWorksheetInfo.SplitOption;

            // 结果保存策略
            m_saveAsOption = m_SplitWorksheetInfo.SaveAsOption;

            // 初始化页眉和页脚
            InitHeaderAndFooter();

            // 拆分的总页数
            uint totalPageCount = GetPageCount();

            // 设置进度条最大值
            if (m_InvokeSetProgressBarMaxValue != null)
            {
                // The maximum is the page count, so the progress bar reaches it after one update
                // call per page.
                m_InvokeSetProgressBarMaxValue(totalPageCount);
            }

            // 生成每一页
            for (int i = 0; i < totalPageCount; i++)
            {
                // The first page is computed fresh, the last one fills up to the body's end cell,
                // and the pages in between are shifted copies of the previous range. With a single
                // page only the i == 0 branch runs, and Math.Min in GetFirstCopySourceRange clips
                // that page to the body end. With two pages, page 1 comes from GetLastRange. With
                // zero pages the loop never runs.
                if (i == 0)
                {
                    GetFirstCopySourceRange();
                }
                else if (i == totalPageCount - 1)
                {
                    GetLastRange();
                }
                else if (i > 0)
                {
                    GetNextRange();
                }

                // A failed page is logged inside SplitPage, and the loop carries on with the next
                // page.
                SplitPage(i, m_currentMainBodyRange);

                // 递增进度条的值
                if (m_InvokeUpdateProgressBar != null)
                {
                    m_InvokeUpdateProgressBar();
                }
            }
        }

        /// <summary>
        /// Builds page 0 through Connect.ExcelApp.Cells, which resolves against the active sheet,
        /// so it must run before SplitPage creates any output sheet. In row mode with target rows
        /// 1..100, a header of 2, a footer of 1 and 30 per page, the body runs over rows 3..99, and
        /// the first page covers rows 3..32 across all target columns.
        /// </summary>
        private void GetFirstCopySourceRange()
        {
            RangeInfo rgInfo = m_targetRange.GetRangeInfo();

            if (m_splitOption.SplitOrientation == EM_SplitDirection.按行拆分)
            {
                // The header is skipped from the start and the footer from the end. The first page
                // then takes up to LineOrColumnPerPage rows, starting at the first body row.
                rgInfo.StartCell.RowIndex += (int)m_SplitWorksheetInfo.TableHeader;
                rgInfo.EndCell.RowIndex -= (int)m_SplitWorksheetInfo.TableFooter;

                m_currentMainBodyRange = Connect.ExcelApp.Range[
                    Connect.ExcelApp.Cells[rgInfo.StartCell.RowIndex, rgInfo.StartCell.ColIndex],
                    Connect.ExcelApp.Cells[Math.Min(rgInfo.StartCell.RowIndex + m_splitOption.LineOrColumnPerPage - 1, rgInfo.EndCell.RowIndex), rgInfo.EndCell.ColIndex]];
            }
            else
            {
                // Column mode mirrors the row case: the header columns are skipped from the left,
                // the footer columns from the right, and the page spans all target rows.
                rgInfo.StartCell.ColIndex += (int)m_SplitWorksheetInfo.TableHeader;
                rgInfo.EndCell.ColIndex -= (int)m_SplitWorksheetInfo.TableFooter;

                m_currentMainBodyRange = Connect.ExcelApp.Range[
                    Connect.ExcelApp.Cells[rgInfo.StartCell.RowIndex, rgInfo.StartCell.ColIndex],
                    Connect.ExcelApp.Cells[rgInfo.EndCell.RowIndex, Math.Min(rgInfo.StartCell.ColIndex + m_splitOption.LineOrColumnPerPage - 1, rgInfo.EndCell.ColIndex)]];
            }
        }

        /// <summary>
        /// 初始化页眉和页脚
        /// </summary>
        private void InitHeaderAndFooter()
        {
            // Header and footer are located with Cells of the target range, so indexes are
            // relative to its top-left cell and not to the sheet.
            int totalRows = m_targetRange.Rows.Count;
            int totalColumns = m_targetRange.Columns.Count;

            #region << 页眉 >>

            // With a count of zero the range stays null, and IfAddTableHeader then pastes nothing.
            if (m_SplitWorksheetInfo.TableHeader > 0)
            {
                if (m_splitOption.SplitOrientation == SymeLia.WpfApp.Common.SplitWorksheet.EM_SplitDirection.按行拆分)
                {
                    // Row mode: the header is the first TableHeader rows of the target, across all
                    // its columns.
                    m_headerRange = Connect.ExcelApp.Range[
                        m_targetRange.Cells[1, 1],
                        m_targetRange.Cells[m_SplitWorksheetInfo.TableHeader, totalColumns]];
                }
                else
                {
                    // Column mode: the header is the first TableHeader columns, down all rows.
                    m_headerRange = Connect.ExcelApp.Range[
                        m_targetRange.Cells[1, 1],
                        m_targetRange.Cells[totalRows, m_SplitWorksheetInfo.TableHeader]];
                }
            }

            #endregion

            #region << 页脚 >>

            if (m_SplitWorksheetInfo.TableFooter > 0)
            {
                if (m_splitOption.SplitOrientation == SymeLia.WpfApp.Common.SplitWorksheet.EM_SplitDirection.按行拆分)
                {
                    // Row mode: the footer is the last TableFooter rows. With 100 rows and a
                    // footer of 1, that is relative row 100 only.
                    m_footerRange = Connect.ExcelApp.Range[
                        m_targetRange.Cells[totalRows - m_SplitWorksheetInfo.TableFooter + 1, 1],
                        m_targetRange.Cells[totalRows, totalColumns]];
                }
                else
                {
                    // Column mode: the footer is the last TableFooter columns of the target.
                    m_footerRange = Connect.ExcelApp.Range[
                        m_targetRange.Cells[1, totalColumns - m_SplitWorksheetInfo.TableFooter + 1],
                        m_targetRange.Cells[totalRows, totalColumns]];
                }
            }

            #endregion
        }

        /// <summary>
        /// 获取拆分的总页数
        /// </summary>
        /// <returns>拆分的总页数</returns>
        private uint GetPageCount()
        {
            int totalRows = m_targetRange.Rows.Count;
            int totalColumns = m_targetRange.Columns.Count;

            RangeInfo rgInfo = m_targetRange.GetRangeInfo();

            double totalCount;

            if (m_splitOption.SplitOrientation == SymeLia.WpfApp.Common.SplitWorksheet.EM_SplitDirection.按行拆分)
            {
                // Body lines divided by page size, rounded up by Math.Ceiling below. For example,
                // 100 rows minus a header of 2 and a footer of 1 leaves 97 rows; 97 / 30 gives
                // 3.23, which rounds up to 4 pages.
                totalCount = (uint)(totalRows - m_SplitWorksheetInfo.TableHeader - m_SplitWorksheetInfo.TableFooter) * 1.0 / m_splitOption.LineOrColumnPerPage;

                // Row mode: the last body row is the target's end row minus the footer, and the
                // last column is the target's absolute last column. For a target starting at
                // column C (3) with 5 columns, that is 5 + 3 - 1 = 7.
                m_content_row_line_index = rgInfo.EndCell.RowIndex - (int)m_SplitWorksheetInfo.TableFooter;
                m_content_col_line_index = totalColumns + m_targetRange.Column - 1;
            }
            else
            {
                totalCount = (uint)(totalColumns - m_SplitWorksheetInfo.TableHeader - m_SplitWorksheetInfo.TableFooter) * 1.0 / m_splitOption.LineOrColumnPerPage;

                // Column mode: the last body column is the end column minus the footer, and the
                // last row is the target's absolute last row.
                m_content_col_line_index = rgInfo.EndCell.ColIndex - (int)m_SplitWorksheetInfo.TableFooter;
                m_content_row_line_index = totalRows + m_targetRange.Row - 1;
            }

            return (uint)Math.Ceiling(totalCount);
        }

        /// <summary>
        /// 滑动区域，根据参数获取之间数据
        /// </summary>
        private void GetNextRange()
        {
            if (m_splitOption.SplitOrientation == EM_SplitDirection.按行拆分)
            {
                // Offset keeps the size of the range, so each middle page has exactly
                // LineOrColumnPerPage rows, placed directly after the previous page.
                m_currentMainBodyRange = m_currentMainBodyRange.Offset[m_splitOption.LineOrColumnPerPage, 0];
            }
            else
            {
                m_currentMainBodyRange = m_currentMainBodyRange.Offset[0, m_splitOption.LineOrColumnPerPage];
            }
        }

        /// <summary>
        /// Builds the final page, from the line after the previous page through to the absolute
        /// body end cell set in GetPageCount. Continuing the 97-row example, pages 0 to 2 cover
        /// rows 3..92, so the last page takes rows 93..99. It relies on m_currentMainBodyRange
        /// still holding the previous page.
        /// </summary>
        private void GetLastRange()
        {
            Excel.Range start, end;

            if (m_splitOption.SplitOrientation == EM_SplitDirection.按行拆分)
            {
                int realEndRow = m_currentMainBodyRange.Row + m_currentMainBodyRange.Rows.Count - 1;
                // Parent is the range's worksheet, so these Cells indexes are absolute sheet
                // positions, matching the absolute values in the content index fields.
                start = m_currentMainBodyRange.Parent.Cells[realEndRow + 1, m_currentMainBodyRange.Column];
                end = m_currentMainBodyRange.Parent.Cells[m_content_row_line_index, m_content_col_line_index];
            }
            else
            {
                int realEndColumn = m_currentMainBodyRange.Column + m_currentMainBodyRange.Columns.Count - 1;
                start = m_currentMainBodyRange.Parent.Cells[m_currentMainBodyRange.Row, realEndColumn + 1];
                end = m_currentMainBodyRange.Parent.Cells[m_content_row_line_index, m_content_col_line_index];
            }

            m_currentMainBodyRange = m_currentMainBodyRange.Parent.Range[start, end];
        }

        /// <summary>
        /// 分割某一页
        /// </summary>
        /// <param name="i">页下标</param>
        /// <param name="contentRange">主体内容范围</param>
        private void SplitPage(int i, Excel.Range contentRange)
        {
            if (contentRange == null)
            {
                s_log.Error("contentRange = null");
                return;
            }

            // Page index i is zero-based, so page 0 gets number 1. With the prefix "P" and an
            // empty suffix, it is named "P1".
            string saveas_name = m_saveAsOption.Prefix + (i + 1).ToString() + m_saveAsOption.Suffix;

            Excel.Workbook currentWorkbook;
            Excel.Worksheet currentWorksheet;
            // The order below matters: the header must be on the sheet before the body, because
            // the body is placed relative to UsedRange. The footer and the statistics row are
            // placed after whatever is already used. Columns are deleted before the index column
            // shifts all letters one column to the right.
            try
            {
                #region << 拆分开始 >>

                // 是否结果保存到新建的Workbook
                IfNewWorkbook(saveas_name, out currentWorkbook, out currentWorksheet);

                // 是否合并单元格到一行
                IfMergeOneLine();

                // 增加页眉
                IfAddTableHeader(currentWorksheet);

                // 复制主体数据
                SetMainBodyValues(contentRange, currentWorksheet);

                // 是否忽略批注
                IfIgnoreDeleteComment(currentWorksheet);

                // 增加页脚
                IfAddTableFooter(currentWorksheet);

                // 增加统计行
                IfAddStatInfoRow(currentWorksheet);

                // 是否删除无用列
                IfDeleteColumns(currentWorksheet);

                // 是否增加序号列
                IfAddColumnIndex(currentWorksheet);

                // 是否保存被拆分过的Workbook
                IfSaveWorkbook(currentWorkbook, saveas_name);

                #endregion
            }
            catch (Exception ex)
            {
                // The failing page's source address is logged in A1 style before the exception, so
                // the page can be traced to its rows or columns.
                s_log.ErrorFormat("contentRange Address: {0}", contentRange.Address[Type.Missing, Type.Missing, Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing]);
                s_log.Error(ex);
            }
        }

        /// <summary>
        /// 设置主体数据
        /// </summary>
        /// <param name="targetRange">主体范围</param>
        /// <param name="currentWorksheet">写主体的工作表</param>
        private void SetMainBodyValues(Excel.Range targetRange, Excel.Worksheet currentWorksheet)
        {
            // This path writes values or formulas directly without using the clipboard, so no
            // formatting, column widths or comments are carried over.
            if (m_splitOption.IsIgnoreFormat)
            {
                // 忽略格式（最快）
                Excel.Range sr;
                if (m_splitOption.SplitOrientation == EM_SplitDirection.按行拆分)
                {
                    // This assumes UsedRange begins at A1, where the header was pasted. Offsetting
                    // by the header count then lands on the first row after it; with no header, an
                    // empty sheet's UsedRange is A1, so the offset is zero. Resize makes the
                    // destination the same size as the source page.
                    sr = currentWorksheet.UsedRange.Offset[m_SplitWorksheetInfo.TableHeader, 0].Resize[targetRange.Rows.Count, targetRange.Columns.Count];
                }
                else
                {
                    sr = currentWorksheet.UsedRange.Offset[0, m_SplitWorksheetInfo.TableHeader].Resize[targetRange.Rows.Count, targetRange.Columns.Count];
                }
                if (m_splitOption.IsFormulaConvertValue)
                {
                    // Value writes the computed results. Formula writes the same formula text, so
                    // relative references keep their original A1 text and are not shifted to the
                    // new position.
                    sr.Value = targetRange.Value;
                }
                else
                {
                    sr.Formula = targetRange.Formula;
                }
            }
            else
            {
                // 复制格式，复制样式到确切的行或列次序
                targetRange.Copy();

                Excel.Range topLeft;
                if (m_splitOption.SplitOrientation == EM_SplitDirection.按行拆分)
                {
                    topLeft = currentWorksheet.UsedRange.Offset[m_SplitWorksheetInfo.TableHeader, 0].Resize[targetRange.Rows.Count, targetRange.Columns.Count];
                }
                else
                {
                    topLeft = currentWorksheet.UsedRange.Offset[0, m_SplitWorksheetInfo.TableHeader].Resize[targetRange.Rows.Count, targetRange.Columns.Count];
                }

                topLeft.PasteFormat4Width();

                // 复制所有属性（公式、批注、格式）
                topLeft.PasteSpecial(Excel.XlPasteType.xlPasteAll, Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);

                // 是否公式转值
                if (m_splitOption.IsFormulaConvertValue)
                {
                    // A second paste of values only, from the same clipboard, overwrites the
                    // formulas just pasted with their results.
                    topLeft.PasteSpecial(Excel.XlPasteType.xlPasteValues, Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
                }

                Connect.ExcelApp.CutCopyMode = Excel.XlCutCopyMode.xlCut;

                // The clipboard is cleared after each paste so the next Copy starts from an empty
                // clipboard.
                InitCopyEndEnv();
            }
        }

        private void IfNewWorkbook(string saveas_name, out Excel.Workbook currentWorkbook, out Excel.Worksheet currentWorksheet)
        {
            if (m_saveAsOption.IsResult2NewWorkbook)
            {
                // 新建工作簿
                currentWorkbook = Connect.ExcelApp.Workbooks.Add();
                // A new workbook's first worksheet receives the page; its name is left as it is,
                // because the file name carries the page name.
                currentWorksheet = (Excel.Worksheet)currentWorkbook.Worksheets[1];
            }
            else
            {
                // 把当前工作簿作为拆分后的目标工作簿，并在其最末尾添加新工作表作为拆分后的目标工作表
                currentWorkbook = Connect.ActiveWorkBook;

                // The new sheet is added after the last sheet, which also makes it the active
                // sheet that later Connect.ExcelApp calls write to.
                currentWorksheet = (Excel.Worksheet)currentWorkbook.Worksheets.Add(Type.Missing, currentWorkbook.Worksheets[currentWorkbook.Worksheets.Count]);

                // 和xls.worksheet[saveas_name]名字相同的全部删除
                DeleteExistsWorksheet(saveas_name, currentWorkbook);

                currentWorksheet.Name = saveas_name;
            }
        }

        private void IfAddTableHeader(Excel.Worksheet currentWorksheet)
        {
            if (m_headerRange != null)
            {
                // The header is always pasted at A1, in both directions, which is the anchor
                // SetMainBodyValues offsets from.
                m_headerRange.Copy();

                // 复制行列宽
                Excel.Range topLeft = (Excel.Range)currentWorksheet.Cells[1, 1];
                topLeft.PasteFormat4Width();

                // 复制所有属性（公式、批注、格式）
                topLeft.PasteSpecial(Excel.XlPasteType.xlPasteAll, Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);

                Connect.ExcelApp.CutCopyMode = Excel.XlCutCopyMode.xlCut;

                InitCopyEndEnv();
            }
        }

        private void IfAddTableFooter(Excel.Worksheet currentWorksheet)
        {
            if (m_footerRange != null)
            {
                m_footerRange.Copy();

                Excel.Range topLeft;

                if (m_splitOption.SplitOrientation == SymeLia.WpfApp.Common.SplitWorksheet.EM_SplitDirection.按行拆分)
                {
                    // Row mode: the footer goes in the row after the last used row. This assumes
                    // UsedRange starts at row 1, so its row count equals the last used row.
                    topLeft = (Excel.Range)currentWorksheet.Cells[currentWorksheet.UsedRange.Rows.Count + 1, 1];
                }
                else
                {
                    // Column mode: the footer goes in the column after the last used one, on the
                    // same assumption for columns.
                    topLeft = (Excel.Range)currentWorksheet.Cells[1, currentWorksheet.UsedRange.Columns.Count + 1];
                }


                // 复制行列宽
                topLeft.PasteFormat4Width();

                // 复制所有属性（公式、批注、格式）
                topLeft.PasteSpecial(Excel.XlPasteType.xlPasteAll, Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);

                Connect.ExcelApp.CutCopyMode = Excel.XlCutCopyMode.xlCut;

                InitCopyEndEnv();
            }
        }

        /// <summary>
        /// 初始化复制时环境
        /// </summary>
        private void InitCopyEndEnv()
        {
            (new Microsoft.VisualBasic.ApplicationServices.WindowsFormsApplicationBase()).DoEvents();
            Clipboard.Clear();
        }

        private void IfAddStatInfoRow(Excel.Worksheet currentWorksheet)
        {
            // Connect.ExcelApp.Range resolves against the active sheet, so these formulas land on
            // the page sheet only while it is still active. Formula is used as a string.Format
            // pattern, with {0} replaced by a column range such as C3:C32.
            if (m_splitOption.IsAddFormula2Buttom)
            {
                if (m_splitOption.SplitOrientation == SymeLia.WpfApp.Common.SplitWorksheet.EM_SplitDirection.按行拆分)
                {
                    // 在表格的最底部增加“统计行”
                    int endRow = currentWorksheet.UsedRange.Rows.Count;
                    foreach (string column in m_splitOption.FormulaColumnNames)
                    {
                        // Row mode: the target row is endRow + 1, and the range runs from the
                        // first body row to the last row before the footer. With a header of 2, 30
                        // body rows and a footer of 1, endRow is 33, the formula goes in row 34,
                        // and it covers C3:C32.
                        Connect.ExcelApp.Range[column + (endRow + 1).ToString(), Type.Missing].Formula = string.Format(m_splitOption.Formula, column + (m_SplitWorksheetInfo.TableHeader + 1).ToString() + ":" + column + (endRow - m_SplitWorksheetInfo.TableFooter));
                    }
                }
                else
                {
                    // 在表格的最底部增加“统计行”
                    int endRow = currentWorksheet.UsedRange.Rows.Count;
                    foreach (string column in m_splitOption.FormulaColumnNames)
                    {
                        // Column mode: the range always runs from row 2 to endRow, whatever the
                        // header and footer counts.
                        Connect.ExcelApp.Range[column + (endRow + 1).ToString(), Type.Missing].Formula = string.Format(m_splitOption.Formula, column + 2.ToString() + ":" + column + endRow);
                    }
                }
            }
        }

        /// <summary>
        /// 和xls.worksheet[saveas_name]名字相同的全部删除
        /// </summary>
        /// <param name="saveas_name">要另存的表名</param>
        /// <param name="currentWorkbook">目标工作簿</param>
        private void DeleteExistsWorksheet(string saveas_name, Excel.Workbook currentWorkbook)
        {
            try
            {
                // Any error while listing or deleting sheets is logged and swallowed, and the
                // caller then attempts the rename anyway.
                foreach (Excel.Worksheet ws in currentWorkbook.Worksheets)
                {
                    if (ws.Name == saveas_name)
                    {
                        ws.Delete();
                    }
                }
            }
            catch (Exception ex)
            {
                s_log.Error(ex);
            }
        }

        /// <summary>
        /// 是否忽略删除批注
        /// </summary>
        /// <param name="currentWorksheet">现在的工作表</param>
        private void IfIgnoreDeleteComment(Excel.Worksheet currentWorksheet)
        {
            if (m_splitOption.IsIgnoreComment)
            {
                // Comments is 1-based, and deleting one shifts the indexes of those after it, so
                // the loop walks from the last comment down to 1.
                for (int i = currentWorksheet.Comments.Count; i >= 1; i--)
                {
                    currentWorksheet.Comments[i].Delete();
                }
            }
        }

        /// <summary>
        /// 是否增加序号列
        /// </summary>
        /// <param name="currentWorksheet">现在的工作表</param>
        private void IfAddColumnIndex(Excel.Worksheet currentWorksheet)
        {
            if (m_splitOption.IsAddIndexColumn)
            {
                // The insert works on column A of the active sheet and shifts existing columns one
                // place to the right. It runs after IfDeleteColumns, so the configured column
                // letters refer to the layout before this shift.
                Connect.ExcelApp.Columns["A:A"].Insert(Shift: Excel.XlDirection.xlToRight, CopyOrigin: Excel.XlInsertFormatOrigin.xlFormatFromLeftOrAbove);

                Connect.ExcelApp.Cells[1, 1].Value = s_column_index_title_name;

                // Rows from 2 to the last used row get the numbers 1, 2, 3 and so on. When a
                // statistics row was added, the last used row is skipped because it holds those
                // formulas. For example, with 34 used rows, rows 2..33 get 1..32.
                for (int i = 2; i <= currentWorksheet.UsedRange.Rows.Count; i++)
                {
                    if (m_splitOption.IsAddFormula2Buttom)
                    {
                        if (i < currentWorksheet.UsedRange.Rows.Count) { Connect.ExcelApp.Cells[i, 1].Value = i - 1; }
                    }
                    else
                    {
                        Connect.ExcelApp.Cells[i, 1].Value = i - 1;
                    }
                }
            }
        }

        /// <summary>
        /// 是否删除无用列
        /// </summary>
        /// <param name="currentWorksheet">写主体的工作表</param>
        private void IfDeleteColumns(Excel.Worksheet currentWorksheet)
        {
            if (m_splitOption.IsDeleteColumn)
            {
                // Longer letter codes sort first, then the codes in descending order, so "AB" is
                // deleted before "Z" and "Z" before "C". Deleting right to left keeps the letters
                // of columns still to be deleted from shifting. A column that fails to delete is
                // logged, and the rest are still processed.
                foreach (string deleteColumn in m_splitOption.DeleteColumns.OrderByDescending(c => c.Length).ThenByDescending(c => c.ToUpperInvariant(), StringComparer.Ordinal))
                {
                    try
                    {
                        currentWorksheet.Columns[deleteColumn + ":" + deleteColumn].Delete();
                    }
                    catch (Exception ex)
                    {
                        s_log.Error(ex);
                    }
                }
            }
        }

        /// <summary>
        /// 是否合并单元格到一行
        /// </summary>
        private void IfMergeOneLine()
        {
            if (m_splitOption.IsMergeOneLine)
            {
            }
        }

        /// <summary>
        /// 是否保存被拆分过的Workbook
        /// </summary>
        /// <param name="currentWorkbook">现在的工作簿</param>
        /// <param name="saveas_name">另存时的文件名</param>
        private void IfSaveWorkbook(Excel.Workbook currentWorkbook, string saveas_name)
        {
            // Only pages written to new workbooks are saved and closed; pages added as sheets stay
            // in the active workbook unsaved.
            if (m_saveAsOption.IsResult2NewWorkbook)
            {
                // WorkbookFormat is appended directly to the name, so it must include the dot, as
                // the ".xls" comparison below expects.
                string path = System.IO.Path.Combine(m_saveAsOption.Dir, saveas_name + m_saveAsOption.WorkbookFormat);

                if (System.IO.File.Exists(path))
                {
                    // If the user answers No, the existing file is left in place and this page is
                    // neither saved nor closed, as when the delete fails.
                    if (MessageBoxExt.Show(string.Format("文件：{0}已存在，是否删除？", path), MessageBoxButtons.YesNo, MessageBoxIcon.Question, null) == DialogResult.Yes)
                    {
                        try
                        {
                            System.IO.File.Delete(path);
                        }
                        catch (Exception ex)
                        {
                            s_log.Error(ex);
                            return;
                        }
                    }
                    else
                    {
                        return;
                    }
                }

                // 是否持久化工作表
                if (m_saveAsOption.IsPersistWorksheet)
                {
                    // Each other sheet of the source workbook is copied after the current last
                    // sheet, and the anchor moves to the sheet just copied, so the sheets keep
                    // their source order. Only the split source sheet is left out, matched by
                    // name.
                    dynamic after_worksheet = currentWorkbook.Sheets[currentWorkbook.Sheets.Count];
                    foreach (dynamic ws in m_sourceWorkbook.Worksheets)
                    {
                        if (ws.Name != m_sourceWorksheet.Name)
                        {
                            ws.Copy(After: after_worksheet);
                            after_worksheet = currentWorkbook.Sheets[currentWorkbook.Sheets.Count];
                        }
                    }
                }

                // The comparison is ordinal and case-sensitive; any other value, including ".XLS",
                // is saved in the OpenXML workbook format.
                if (m_saveAsOption.WorkbookFormat.Equals(".xls"))
                {
                    // 防止超过最大限制，直接对话框提示
                    try
                    {
                        // An .xls save is limited to the old grid size, so a failure here is shown
                        // to the user and logged, and the workbook is still closed below.
                        currentWorkbook.SaveAs(path, Excel.XlFileFormat.xlExcel8, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Excel.XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    }
                    catch (Exception ex)
                    {
                        MessageBoxExt.Show("保存为.xls出错！可能是行列超过了限制：IV * 65536，或其他兼容性错误！", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        s_log.Error(ex);
                    }
                }
                else
                {
                    currentWorkbook.SaveAs(path, Excel.XlFileFormat.xlOpenXMLWorkbook, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Excel.XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                }

                // Closing releases each page's workbook before the next page creates another.
                currentWorkbook.Close(Type.Missing, Type.Missing, Type.Missing);
            }
        }

        #endregion
    }
}
