/*
 * Merges worksheets into one result sheet through Excel interop, either from the sheets of one
 * workbook (Invoke4Workbook) or from the sheets of every file in a list or folder (Invoke4Path).
 * Rows are either stacked by position or placed under matching header names. Each Invoke method
 * prepares a result sheet and walks the sources, skipping hidden, empty or unmeasurable sheets. It
 * hands each remaining sheet to a SetBodyContent4* delegate, which copies through the clipboard
 * and pastes with PasteSpecial. Instance fields hold the active model, result sheet and report
 * list between these calls. Afterwards the settings are stored as JSON in workbook names, so
 * LoadConfigDataAndRun can replay the same merge later.
 */
using CsvHelper;
using LANLAVAN.Language;
using SymeLia.Common;
using SymeLia.Common.KExtensions;
using SymeLia.Common.Units;
using SymeLia.WpfApp.Common;
using log4net;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using m = Microsoft.Office.Interop.Excel;

namespace SymeLia.WpfApp.Common.MergeWorksheet
{
    /// <summary>
    /// Holds per-run state in fields, so one instance serves one merge at a time. GetLastRow
    /// prefers m_dirModel when it is set, while GetFieldDict and AddFieldColumnName prefer
    /// m_workbookModel, and neither model is reset to null once assigned.
    /// </summary>
    public class MergeWorkbookImpl
    {
        #region Object Fileds

        private static readonly ILog s_log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Bound of 10^16 used by SetNumberFormatLocal: a CSV column whose first data value parses
        /// as an integer at or beyond this magnitude gets text format before the values are
        /// written.
        /// </summary>
        private static BigInteger MaxValue = new BigInteger(10000000000000000);

        /// <summary>
        /// Negative mirror of MaxValue, so the check in SetNumberFormatLocal covers both signs.
        /// </summary>
        private static BigInteger MinValue = -MaxValue;

        /// <summary>
        /// Set by Invoke4Workbook and read by the workbook-mode helpers, GetFieldDict,
        /// AddFieldColumnName, GetLastRow and SaveConfigData.
        /// </summary>
        private MergeSheet4Workbook m_workbookModel = null;

        /// <summary>
        /// Set by Invoke4Path; its options drive the folder-mode helpers, and its file list is
        /// rebuilt by InitMergeWorkbookInfos and cleared by SaveConfigData in whole-folder mode.
        /// </summary>
        private MergeSheet4Dir m_dirModel = null;

        /// <summary>
        /// May be null, as LoadConfigDataAndRun passes null, so every use is guarded.
        /// </summary>
        private ProgressBar m_progressBar;

        private m.Workbook m_workbook;

        /// <summary>
        /// Current result sheet in folder mode. SetBodyContent4PathPostion and InitRange (through
        /// ref) replace it with a new sheet when the rows left on it cannot hold the next block.
        /// </summary>
        private m.Worksheet m_mergeResultSheet;

        /// <summary>
        /// Created only when OutputResult is set; otherwise it stays null and AddWorkbookResultInfo
        /// returns null, which turns off every later report step.
        /// </summary>
        private System.Collections.Generic.List<WorkbookResultInfo> m_reportResults;

        /// <summary>
        /// Chooses the report sheet name in CreateReportSheet: the plain label when true, the label
        /// plus m_shtname_suffix otherwise.
        /// </summary>
        private bool m_first;

        /// <summary>
        /// Timestamp text set when results go into an existing workbook; reused so the report sheet
        /// name matches the result sheet name.
        /// </summary>
        private string m_shtname_suffix;

        #endregion Object Fileds

        #region Status Keys

        /// <summary>
        /// Prefix of the workbook names holding saved config chunks, followed by the chunk number.
        /// LoadConfigDataAndRun splits on '_' and reads element 1, which relies on the prefix
        /// having its only underscore at the end.
        /// </summary>
        private static string s_merge_prefix = "ehmergesheet_";
        /// <summary>
        /// Maximum length of each JSON chunk stored in one name comment by WriteNamesInfo.
        /// </summary>
        private static int max_len = 254;

        #endregion Status Keys

        #region Workbook

        /// <summary>
        /// With isFirst, results go to the active sheet of a new workbook; otherwise a timestamped
        /// sheet is added at the end of the given workbook. sheetIndex counts only sheets that pass
        /// the skip checks, so the first contributing sheet keeps its header rows and later ones
        /// drop IgnoreHeadeLine rows and land below the current last row. The delegate takes the
        /// result sheet and row count by ref, so it can move output to a fresh sheet.
        /// </summary>
        public void Invoke4Workbook(m.Workbook workbook, MergeSheet4Workbook model, ProgressBar progressbar, bool isFirst, SetBodyContent4Workbook setBodyContent, MergeSheetType mergeSheetType)
        {
            m_workbook = workbook;
            m_workbookModel = model;
            m_progressBar = progressbar;
            m.Workbook activeWorkbook;
            m.Worksheet activeSht;
            if (isFirst)
            {
                activeWorkbook = Connect.ExcelApp.Workbooks.Add(-4167);
                activeSht = activeWorkbook.ActiveSheet;
            }
            else
            {
                activeWorkbook = workbook;
                activeSht = workbook.Worksheets.Add(After: workbook.Worksheets[workbook.Worksheets.Count]);
                // Suffix of year digits, month, day, hour, minute and second, so runs into the
                // same workbook get different sheet names unless they fall within the same second.
                string suffix = System.DateTime.Now.ToString("yyyMMdd_HHmmss");
                m_shtname_suffix = suffix;
                activeSht.Name = LANLAVAN.Language.LanguageHelper.GetValue("details_sheet") + "_" + suffix;
            }
            // Switches back to the source workbook, which matters when a new result workbook was
            // just added and became active.
            workbook.Activate();
            int sheetIndex = 0;
            int lastRow = 0;
            int ignoreStartingRows = 0;
            foreach (MergeWorksheetInfo info in m_workbookModel.MergeWorksheetInfos)
            {
                // Pumps pending messages and empties the clipboard before each sheet, so no
                // earlier copy is pasted by mistake.
                ClearContext();
                if (m_progressBar != null)
                {
                    // Advanced before the skip checks, so it moves once per listed sheet,
                    // including skipped ones.
                    m_progressBar.Value++;
                }
                m.Worksheet sheet = info.GetWorksheet();
                if (m_workbookModel.MergeWorksheetOption.IgnoreHideWorksheet && KSheet.IsVisibleSheet(sheet) == false)
                {
                    continue;
                }
                // CountA over every cell is zero for a blank sheet; such sheets are skipped and do
                // not count toward sheetIndex.
                if (Connect.ExcelApp.WorksheetFunction.CountA(sheet.Cells) <= 0)
                {
                    continue;
                }
                // -1 means both lookups in GetLastRow failed, and the sheet is skipped.
                int sourceLastRow = GetLastRow(sheet);
                if (sourceLastRow == -1)
                {
                    continue;
                }
                // Footer rows are cut off the end: last row 50 with IgnoreFooterLine 2 gives 48.
                int actLastRow = sourceLastRow - m_workbookModel.MergeWorksheetOption.IgnoreFooterLine;
                // Index of the last used column, not the number of used columns: a used range
                // starting in column C with 4 columns gives 3 + 4 - 1 = 6, so copying from column
                // A reaches F.
                int columnCount = sheet.UsedRange.Column + sheet.UsedRange.Columns.Count - 1;
                sheetIndex++;
                // The first contributing sheet is copied from row 1 with headers, and lastRow
                // stays 0, so it lands at the top of the result sheet.
                if (sheetIndex == 1)
                {
                    ignoreStartingRows = 0;
                }
                else
                {
                    ignoreStartingRows = m_workbookModel.MergeWorksheetOption.IgnoreHeadeLine;
                    // Later sheets are appended below whatever the result sheet holds now, which
                    // also reflects any sheet switch made by the delegate.
                    lastRow = GetLastRow(activeSht);
                    if (lastRow == -1)
                    {
                        continue;
                    }
                }
                setBodyContent(activeWorkbook, ref activeSht, ref lastRow, ignoreStartingRows, sheet, actLastRow, columnCount, mergeSheetType);
                // Column A of the result sheet labels each pasted row with its origin when the
                // data-source column is on.
                if (m_workbookModel.MergeWorksheetOption.IsAddDataSourceColumn)
                {
                    int destRangeRowsCount = GetLastRow(activeSht);
                    if (destRangeRowsCount == -1)
                    {
                        continue;
                    }
                    // For the first sheet the header rows are not labelled: with 1 header line and
                    // output ending at row 20, A2:A20 receive the label.
                    if (ignoreStartingRows == 0)
                    {
                        lastRow = m_workbookModel.MergeWorksheetOption.IgnoreHeadeLine;
                    }
                    // Every row from lastRow + 1 to the new last row gets one text: the result
                    // workbook's name, a dash, and the info's string form.
                    activeSht["a" + (lastRow + 1) + ":a" + destRangeRowsCount].Value = activeWorkbook.Name + "-" + info.ToString();
                }
            }
            // Brings the result workbook and sheet forward with A1 selected, so the merge ends
            // showing the top of the output.
            activeSht.Parent.Activate();
            activeSht.Activate();
            activeSht["a1"].Select();
            if (m_workbookModel.MergeWorksheetOption.IsAddDataSourceColumn)
            {
                ((m.Range)activeSht.Columns["A:A"]).EntireColumn.AutoFit();
                // The title goes into column A on the last header row; with no header lines no
                // title is written.
                if (m_workbookModel.MergeWorksheetOption.IgnoreHeadeLine > 0)
                {
                    activeSht["a" + (m_workbookModel.MergeWorksheetOption.IgnoreHeadeLine)].Value = LanguageHelper.GetValue("workbook-sheet-position");
                }
            }
            // Strips formats from the whole used range at the end; InitRange does the same for any
            // sheet it fills and leaves behind.
            if (m_workbookModel.MergeWorksheetOption.IgnoreFormat)
            {
                activeSht.UsedRange.ClearFormats();
            }
            // Stores the options in the result workbook so LoadConfigDataAndRun can repeat the
            // merge.
            SaveConfigData(activeWorkbook, mergeSheetType);
        }

        /// <summary>
        /// Stacks the source block under the existing rows. InitRange picks the source block and
        /// the top-left target cell, possibly on a new sheet. One Copy feeds up to three
        /// PasteSpecial calls: content as formulas or values only, then formats and column widths
        /// unless they are ignored. Row heights are then set row by row.
        /// </summary>
        public void SetBodyContent4WorkbookPosition(m.Workbook resultWorkbook, ref m.Worksheet mergeResultSheet,
            ref int resultRowsCount, int ignoreStartingRows, m.Worksheet sourceSheet, int sourceLastRow, int sourceColumnCount, MergeSheetType mergeSheetType)
        {
            m.Range soureRange;
            m.Range mergeResult;
            InitRange(resultWorkbook, ref mergeResultSheet, ref resultRowsCount, ignoreStartingRows
                , sourceSheet, sourceLastRow, sourceColumnCount, out soureRange, out mergeResult, m_workbookModel.MergeWorksheetOption);
            // All pastes below reuse this single copy, so the copy mode is reset only after the
            // last of them.
            soureRange.Copy();
            if (m_workbookModel.MergeWorksheetOption.FormulaConvertValue == false)
            {
                mergeResult.PasteSpecial(m.XlPasteType.xlPasteAll, m.XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
            }
            else
            {
                // FormulaConvertValue pastes computed values only, so no formulas that refer to
                // the source sheet reach the result.
                mergeResult.PasteSpecial(m.XlPasteType.xlPasteValues, m.XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
            }
            if (m_workbookModel.MergeWorksheetOption.IgnoreFormat == false)
            {
                // Formats are pasted as their own step so they also arrive when only values were
                // pasted.
                mergeResult.PasteSpecial(m.XlPasteType.xlPasteFormats, m.XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
            }
            if (m_workbookModel.MergeWorksheetOption.IgnoreRowHeightColumnWidth == false)
            {
                mergeResult.PasteSpecial(m.XlPasteType.xlPasteColumnWidths, m.XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
                // Row i of the source gets its height copied to the row i below the target cell.
                int i = 0;
                foreach (m.Range row in soureRange.Rows)
                {
                    mergeResult.Offset[i++].RowHeight = row.RowHeight;
                }
            }
            Connect.ExcelApp.CutCopyMode = m.XlCutCopyMode.xlCut;
        }

        /// <summary>
        /// Places the source sheet to the right of what the result sheet holds (column A, or B with the data-source
        /// column, for the first sheet): its rows StartHeadeLine + 1 to sourceLastRow - EndFooterLine and its columns
        /// StartColumnIndex + 1 to sourceColumnCount. Hidden columns are dropped with IgnoreHideColumn, and KeepLinker
        /// pastes links to the source cells instead of their contents.
        /// </summary>
        public void SetBodyContent4WorkbookPosition4Columns(m.Workbook resultWorkbook, ref m.Worksheet mergeResultSheet,
            ref int resultRowsCount, int ignoreStartingRows, m.Worksheet sourceSheet, int sourceLastRow, int sourceColumnCount, MergeSheetType mergeSheetType)
        {
            MergeWorksheetOption option = m_workbookModel.MergeWorksheetOption;
            // Header rows are skipped from the top: StartHeadeLine 2 makes the block start at row
            // 3, and StartColumnIndex 1 makes it start at column B.
            int firstRow = option.StartHeadeLine + 1;
            int firstColumn = option.StartColumnIndex + 1;
            int lastRow = sourceLastRow - option.EndFooterLine;
            // An empty block, where footer and header trimming leave no rows or the start column
            // lies past the used columns, pastes nothing.
            if (lastRow < firstRow || sourceColumnCount < firstColumn)
            {
                return;
            }
            m.Range used = mergeResultSheet.UsedRange;
            // Next free column to the right of the used range: a used range B:D gives 2 + 3 = 5,
            // column E. A sheet with no values starts at column A, or B when column A is kept for
            // the data-source label.
            int resultColumn = Connect.ExcelApp.WorksheetFunction.CountA(used) > 0 ? used.Column + used.Columns.Count : (option.IsAddDataSourceColumn ? 2 : 1);
            m.Range soureRange = sourceSheet.Range[sourceSheet.Cells[firstRow, firstColumn], sourceSheet.Cells[lastRow, sourceColumnCount]];
            // Each source block starts at row 1 of its result columns, side by side with the
            // earlier ones.
            m.Range mergeResult = mergeResultSheet.Cells[1, resultColumn];
            soureRange.Copy();
            if (option.KeepLinker)
            {
                // A linked paste goes through Worksheet.Paste, which pastes at the selection of
                // the active sheet, hence the Activate and Select first.
                mergeResultSheet.Activate();
                mergeResult.Select();
                ((dynamic)mergeResultSheet).Paste(Link: true);
            }
            else if (option.FormulaConvertValue == false)
            {
                mergeResult.PasteSpecial(m.XlPasteType.xlPasteAll, m.XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
            }
            else
            {
                mergeResult.PasteSpecial(m.XlPasteType.xlPasteValues, m.XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
            }
            // Formats are not pasted over links.
            if (option.IgnoreFormat == false && option.KeepLinker == false)
            {
                mergeResult.PasteSpecial(m.XlPasteType.xlPasteFormats, m.XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
            }
            if (option.IgnoreRowHeightColumnWidth == false)
            {
                mergeResult.PasteSpecial(m.XlPasteType.xlPasteColumnWidths, m.XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
            }
            Connect.ExcelApp.CutCopyMode = m.XlCutCopyMode.xlCut;
            // Hidden source columns are removed from the right, so the columns still to check keep their place.
            for (int column = sourceColumnCount; column >= firstColumn && option.IgnoreHideColumn; column--)
            {
                // Result column for a source column: with resultColumn 4 and firstColumn 2, a
                // hidden source column 5 removes result column 4 + 5 - 2 = 7.
                if ((bool)((m.Range)sourceSheet.Columns[column]).Hidden)
                {
                    ((m.Range)mergeResultSheet.Columns[resultColumn + column - firstColumn]).Delete();
                }
            }
        }

        /// <summary>
        /// Builds the source block starting in column A, from row ignoreStartingRows + 1 and
        /// sourceColumnCount columns wide: ignore 1, last row 48 and 6 columns give A2:F48. Before
        /// returning it finishes the current result sheet and starts a new one at the end if the
        /// rows left cannot hold the block. Through ref the caller's sheet and row count change
        /// too. The target is the cell below the used rows in column A, or B when A holds labels.
        /// </summary>
        private void InitRange(m.Workbook resultWorkbook, ref m.Worksheet mergeResultSheet,
            ref int resultRowsCount, int ignoreStartingRows, m.Worksheet sourceSheet,
            int sourceLastRow, int sourceColumnCount, out m.Range soureRange, out m.Range mergeResult, MergeWorksheetOption mergeWorksheetOption)
        {
            soureRange = sourceSheet["a" + (ignoreStartingRows + 1)]
                              .Resize(sourceLastRow - ignoreStartingRows, sourceColumnCount);
            if (mergeWorksheetOption.IgnoreHandworkHideLine)
            {
                // Rows or columns hidden by hand are left out of the block, which may then span
                // several areas.
                soureRange = soureRange.SpecialCells(m.XlCellType.xlCellTypeVisible);
            }
            // Rows needed are the cell count divided by the width: 20 rows left, 6 columns and 150
            // cells give 25 rows, so a new sheet is started.
            if (mergeResultSheet.Rows.Count - resultRowsCount < soureRange.Cells.Count / sourceColumnCount)
            {
                // Finishes the sheet being left (A1 selected, label column fitted, formats cleared
                // when asked) just as the Invoke methods do at the end.
                mergeResultSheet["a1"].Select();
                if (mergeWorksheetOption.IsAddDataSourceColumn)
                {
                    ((m.Range)mergeResultSheet.Columns["A:A"]).EntireColumn.AutoFit();
                }
                if (mergeWorksheetOption.IgnoreFormat)
                {
                    mergeResultSheet.UsedRange.ClearFormats();
                }
                mergeResultSheet = resultWorkbook.Worksheets.Add(After: resultWorkbook.Sheets[(resultWorkbook.Sheets.Count)]);
                // The new sheet is empty, so the output restarts at row 1.
                resultRowsCount = 0;
            }
            if (mergeWorksheetOption.IsAddDataSourceColumn == false)
            {
                mergeResult = mergeResultSheet["a" + (resultRowsCount + 1)];
            }
            else
            {
                mergeResult = mergeResultSheet["b" + (resultRowsCount + 1)];
            }
        }

        /// <summary>
        /// Places each source column under the result column with the same header name.
        /// Dictionaries map header text to column number on the last header row. A null dictionary
        /// (position type, no header line or duplicate names) ends the call with nothing pasted. An
        /// empty result dictionary marks the first sheet, whose header rows are copied in whole.
        /// After AddFieldColumnName adds unseen names to the right, the data of each source column
        /// is pasted below the used rows.
        /// </summary>
        public void SetBodyContent4WorkbookField(m.Workbook resultWorkbook, ref m.Worksheet mergeResultSheet, ref int resultRowsCount,
            int ignoreStartingRows, m.Worksheet sourceSheet, int sourceLastRow, int sourceColumnCount, MergeSheetType mergeSheetType)
        {
            m.Range soureRange;
            m.Range mergeResult;
            InitRange(resultWorkbook, ref mergeResultSheet, ref resultRowsCount, ignoreStartingRows, sourceSheet,
                sourceLastRow, sourceColumnCount, out soureRange, out mergeResult, m_workbookModel.MergeWorksheetOption);
            var fieldDict = GetFieldDict(mergeResultSheet, mergeSheetType);
            var sourceFieldDict = GetFieldDict(sourceSheet, mergeSheetType);
            if (fieldDict == null || sourceFieldDict == null)
            {
                return;
            }
            bool first = false;
            if (fieldDict.Count == 0)
            {
                first = true;
            }
            // Current used column count; new header names are appended right after it.
            var colSum = mergeResultSheet.UsedRange.Columns.Count;
            AddFieldColumnName(mergeResultSheet, fieldDict, sourceFieldDict, colSum, first, sourceSheet, m_workbookModel.MergeWorksheetOption.IsAddDataSourceColumn);
            // Read after the headers are added, so the data goes to the first row below all used
            // rows.
            var rowSum = mergeResultSheet.UsedRange.Rows.Count;
            // Recomputed from the header row: going left from the sheet's last column stops at the
            // last filled header, so headers in A:E give 5.
            sourceColumnCount = sourceSheet.Cells[m_workbookModel.MergeWorksheetOption.IgnoreHeadeLine,
                sourceSheet.Columns.Count].get_End(m.XlDirection.xlToLeft).Column;
            for (int colIndex = 1; colIndex <= sourceColumnCount; colIndex++)
            {
                m.Range soureRangeCell;
                m.Range targetRangeCell;
                if (first)
                {
                    // The first sheet's block starts at row 1, so its data begins after
                    // IgnoreHeadeLine rows. The target column is moved right by one with the label
                    // column, because the dictionary still holds source positions.
                    soureRangeCell = soureRange.Range[soureRange.Cells[m_workbookModel.MergeWorksheetOption.IgnoreHeadeLine + 1, colIndex],
                        soureRange.Cells[sourceLastRow, colIndex]];
                    targetRangeCell = mergeResultSheet.Cells[rowSum + 1, GetColIndex(fieldDict, sourceFieldDict, colIndex) +
                        (m_workbookModel.MergeWorksheetOption.IsAddDataSourceColumn ? 1 : 0)];
                }
                else
                {
                    // Later blocks already start below the headers (InitRange skipped them), so
                    // the whole column is data. The dictionary was read from the result sheet
                    // itself, so no shift is needed.
                    soureRangeCell = soureRange.Columns[colIndex];
                    int targetColIndex = GetColIndex(fieldDict, sourceFieldDict, colIndex);
                    // -1 means no header name sits at this source column, such as a blank header
                    // cell; the column is skipped.
                    if (targetColIndex == -1)
                    {
                        continue;
                    }
                    targetRangeCell = mergeResultSheet.Cells[rowSum + 1, targetColIndex];
                }
                soureRangeCell.Copy();
                if (m_workbookModel.MergeWorksheetOption.FormulaConvertValue == false)
                {
                    targetRangeCell.PasteSpecial(m.XlPasteType.xlPasteAll, m.XlPasteSpecialOperation.xlPasteSpecialOperationNone,
                        false, false);
                }
                else
                {
                    targetRangeCell.PasteSpecial(m.XlPasteType.xlPasteValues, m.XlPasteSpecialOperation.xlPasteSpecialOperationNone,
                        false, false);
                }
                if (m_workbookModel.MergeWorksheetOption.IgnoreFormat == false)
                {
                    targetRangeCell.PasteSpecial(m.XlPasteType.xlPasteFormats, m.XlPasteSpecialOperation.xlPasteSpecialOperationNone,
                        false, false);
                }
                if (m_workbookModel.MergeWorksheetOption.IgnoreRowHeightColumnWidth == false)
                {
                    targetRangeCell.PasteSpecial(m.XlPasteType.xlPasteColumnWidths, m.XlPasteSpecialOperation.xlPasteSpecialOperationNone,
                        false, false);
                    int i = 0;
                    // Row heights follow the pasted column row by row.
                    foreach (m.Range row in soureRangeCell.Rows)
                    {
                        targetRangeCell.Offset[i++].RowHeight = row.RowHeight;
                    }
                }
            }
            Connect.ExcelApp.CutCopyMode = m.XlCutCopyMode.xlCut;
        }

        /// <summary>
        /// Reads IgnoreHeadeLine from the workbook model, else the folder model, and throws if
        /// neither is set. For the first sheet, it copies header rows 1 to IgnoreHeadeLine to
        /// column A or B and records every source name with its source position. For later sheets,
        /// each name not yet known gets its header cell copied to the next free column and is
        /// recorded there: colSum 5 and two new names give columns 6 and 7.
        /// </summary>
        private void AddFieldColumnName(m.Worksheet mergeResultSheet, System.Collections.Generic.Dictionary<string, int> targetfieldDict,
            System.Collections.Generic.Dictionary<string, int> sourcefieldDict, int colSum, bool isFirstSheet, m.Worksheet sourceSheet,
            bool isAddColumn)
        {
            int ignoreHeadeLine;
            if (m_workbookModel != null)
            {
                ignoreHeadeLine = m_workbookModel.MergeWorksheetOption.IgnoreHeadeLine;
            }
            else if (m_dirModel != null)
            {
                ignoreHeadeLine = m_dirModel.MergeWorksheetOption.IgnoreHeadeLine;
            }
            else
            {
                throw new Exception("目前仅支持按字段+按位置合并！");
            }
            if (isFirstSheet)
            {
                sourceSheet.Range[sourceSheet.Cells[1, 1], sourceSheet.Cells[ignoreHeadeLine, sourceSheet.UsedRange.Columns.Count]].Copy(
                    mergeResultSheet.Cells[1, isAddColumn ? 2 : 1]);
            }
            var beginIndex = 1;
            foreach (var key in sourcefieldDict.Keys)
            {
                if (isFirstSheet)
                {
                    targetfieldDict.Add(key, sourcefieldDict[key]);
                    beginIndex++;
                }
                else
                {
                    if (!targetfieldDict.ContainsKey(key))
                    {
                        sourceSheet.Cells[ignoreHeadeLine, sourcefieldDict[key]].Copy(mergeResultSheet.Cells[ignoreHeadeLine, colSum + beginIndex]);
                        targetfieldDict.Add(key, colSum + beginIndex);
                        beginIndex++;
                    }
                }
            }
        }

        /// <summary>
        /// Reverse lookup: finds the name whose source column equals colIndex and returns that
        /// name's column in the result. With source {Id:1, Qty:2} and result {Id:1, Name:2, Qty:3},
        /// column 2 maps to 3. AddFieldColumnName has added every source name first, so the lookup
        /// into the result dictionary finds it.
        /// </summary>
        private int GetColIndex(System.Collections.Generic.Dictionary<string, int> targetfieldDict, System.Collections.Generic.Dictionary<string, int> sourcefieldDict, int colIndex)
        {
            foreach (var key in sourcefieldDict.Keys)
            {
                if (sourcefieldDict[key] == colIndex)
                {
                    return targetfieldDict[key];
                }
            }
            s_log.ErrorFormat("GetColIndex error: {0}", colIndex);
            return -1;
        }

        /// <summary>
        /// Reads the row at IgnoreHeadeLine from column A across the used size and maps each
        /// non-empty header text to its 1-based column number. It returns null for position merges,
        /// for IgnoreHeadeLine 0, and for duplicate names, after showing a message with the sheet
        /// name.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, int> GetFieldDict(m.Worksheet sheet, MergeSheetType mergeSheetType)
        {
            if (mergeSheetType == MergeSheetType.Path_Position || mergeSheetType == MergeSheetType.Workbook_Position)
            {
                return null;
            }
            int ignoreHeadeLine;
            if (m_workbookModel != null)
            {
                ignoreHeadeLine = m_workbookModel.MergeWorksheetOption.IgnoreHeadeLine;
            }
            else if (m_dirModel != null)
            {
                ignoreHeadeLine = m_dirModel.MergeWorksheetOption.IgnoreHeadeLine;
            }
            else
            {
                throw new Exception("目前仅支持按字段+按位置合并！");
            }

            if (ignoreHeadeLine == 0)
            {
                return null;
            }
            var vRng = sheet.Cells[ignoreHeadeLine, 1];
            var vRng2 = sheet.Cells[sheet.UsedRange.Rows.Count, sheet.UsedRange.Columns.Count];
            // Range.Value of a multi-cell range gives a 1-based array, so array column i is sheet
            // column i because the range starts in column A.
            var oArea2 = (object[,])sheet.Range[vRng, vRng2].Value;
            System.Collections.Generic.Dictionary<string, int> fieldDict = new System.Collections.Generic.Dictionary<string, int>();
            if (oArea2 == null)
            {
                return fieldDict;
            }
            var iEndCol = oArea2.GetLength(1);
            for (int i = 1; i <= iEndCol; i++)
            {
                // Empty header cells get no entry, so their columns are later skipped by
                // GetColIndex.
                if (oArea2[1, i] != null)
                {
                    if (!fieldDict.ContainsKey(oArea2[1, i].ToString()))
                    {
                        fieldDict.Add(oArea2[1, i].ToString(), i);
                    }
                    else
                    {
                        MessageBoxExt.Show(string.Format("按 字段对齐合并 时，字段名不能重复！工作表: {0}", sheet.Name), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand, null);
                        return null;
                    }
                }
            }
            return fieldDict;
        }

        #endregion Workbook

        #region Dir

        /// <summary>
        /// Prepares the result sheet and, when reporting is on, the report list. It rebuilds the
        /// file list in whole-folder mode and then opens, merges and closes each file in turn. The
        /// counters are shared by ref across all files, so only the very first contributing sheet
        /// of the whole run keeps its header rows. Afterwards the labels are fitted, the report
        /// sheet is written and the config is saved into the result workbook.
        /// </summary>
        public void Invoke4Path(m.Workbook workbook, MergeSheet4Dir model, ProgressBar progressbar, m.Workbook targetWorkbook, bool first,
            SetBodyContent4Path setBodyContent4Path, MergeSheetType mergeSheetType)
        {
            m_workbook = workbook;
            m_dirModel = model;
            m_progressBar = progressbar;
            m_first = first;
            string specificCharacter = string.Empty;
            // The sheet-name filter applies only when the option is on and text is given; an empty
            // string disables it in ForeachWorksheet.
            if (m_dirModel.MergeWorkbookOption.HasSpecificCharacter && string.IsNullOrEmpty(m_dirModel.MergeWorkbookOption.SpecificCharacter) == false)
            {
                specificCharacter = m_dirModel.MergeWorkbookOption.SpecificCharacter;
            }
            m.Workbook mergeResultWorkbook;
            if (targetWorkbook == null)
            {
                mergeResultWorkbook = Connect.ExcelApp.Workbooks.Add(-4167);
                m_mergeResultSheet = mergeResultWorkbook.ActiveSheet;
                m_mergeResultSheet.Name = LANLAVAN.Language.LanguageHelper.GetValue("details_sheet");
            }
            else
            {
                mergeResultWorkbook = targetWorkbook;
                // Results go into a timestamped sheet placed after the target workbook's active
                // sheet.
                m_mergeResultSheet = targetWorkbook.Worksheets.Add(After: targetWorkbook.ActiveSheet);
                string suffix = System.DateTime.Now.ToString("yyyMMdd_HHmmss");
                m_shtname_suffix = suffix;
                m_mergeResultSheet.Name = LANLAVAN.Language.LanguageHelper.GetValue("details_sheet") + "_" + suffix;
            }
            if (m_dirModel.MergeWorkbookOption.OutputResult)
            {
                m_reportResults = new System.Collections.Generic.List<WorkbookResultInfo>();
            }
            InitMergeWorkbookInfos();
            if (progressbar != null)
            {
                // One step per file, matching the increment at the end of each loop pass.
                progressbar.Maximum = m_dirModel.MergeWorkbookInfos.Count;
            }
            //执行合并
            int worksheetCount = 0;//用于记录选择的工作表数量
            int ignoreStartingRows = 0;
            int resultRowsCount = 0;
            foreach (MergeWorkbookInfo file in m_dirModel.MergeWorkbookInfos)
            {
                ClearContext();
                // Created before opening, so a file that fails to open still appears in the
                // report.
                WorkbookResultInfo workbookResultInfo = AddWorkbookResultInfo(file);
                var sourceWorkbook = OpenFile(file);
                RecordResult(workbookResultInfo, sourceWorkbook);
                if (sourceWorkbook != null)
                {
                    ForeachWorksheet(ref ignoreStartingRows, ref worksheetCount, ref resultRowsCount, specificCharacter, sourceWorkbook,
                        mergeResultWorkbook, workbookResultInfo, setBodyContent4Path, mergeSheetType);
                    // Closed without saving, which also discards the temporary workbook built from
                    // a CSV or text file.
                    sourceWorkbook.Close(false);
                }
                if (progressbar != null)
                {
                    progressbar.Value++;
                }
            }
            m_mergeResultSheet["a1"].Select();
            if (m_dirModel.MergeWorksheetOption.IsAddDataSourceColumn)
            {
                ((m.Range)m_mergeResultSheet.Columns["A:A"]).EntireColumn.AutoFit();
                // A1 gets the label-column title, replacing the label the first sheet wrote there.
                m_mergeResultSheet["a1"].Value = LanguageHelper.GetValue("workbook-sheet-position");
            }
            if (m_dirModel.MergeWorksheetOption.IgnoreFormat)
            {
                m_mergeResultSheet.UsedRange.ClearFormats();
            }
            WriteResultInfo(mergeResultWorkbook);
            SaveConfigData(mergeResultWorkbook, mergeSheetType);
        }

        /// <summary>
        /// Text and CSV files, matched by extension without regard to case, are parsed into rows
        /// and written in one Value2 assignment to a new workbook sized rows × width of the first
        /// row. Other files go through KOfficeFallibleApi; a null result is marked as failed by
        /// RecordResult and the file is skipped.
        /// </summary>
        private m.Workbook OpenFile(MergeWorkbookInfo file)
        {
            m.Workbook wbTarget = null;
            string extensionName = System.IO.Path.GetExtension(file.FileName);
            if (extensionName.Equals(".txt", StringComparison.CurrentCultureIgnoreCase) || extensionName.Equals(".csv", StringComparison.CurrentCultureIgnoreCase))
            {
                var datas = OpenCsvFile(file.FileName);
                var array = ConvertListTo2DArray(datas);
                wbTarget = Connect.ExcelApp.Workbooks.Add();
                var wksSht = (m.Worksheet)wbTarget.ActiveSheet;
                // Runs before the values are written, so long integer columns receive their text
                // already formatted as text.
                SetNumberFormatLocal(datas, wksSht);
                wksSht.Range[wksSht.Cells[1, 1], wksSht.Cells[datas.Count, datas[0].Count]].Value2 = array;
            }
            else
            {
                var args = KOfficeFallibleApi.CreateDefaultWorkbooksOpenArgs();
                args[Workbook_Open_Args_Type.IgnoreReadOnlyRecommended] = 0;
                wbTarget = KOfficeFallibleApi.OpenNotThrowException(file.FileName, args, null);
            }
            return wbTarget;
        }

        /// <summary>
        /// Looks only at values[1], the first row after the header row from OpenCsvFile; fewer than
        /// two rows means nothing to check. A value like a 17-digit integer, at least 10^16, sets
        /// its whole column to text format ("@"); small or non-integer values leave the column
        /// alone.
        /// </summary>
        public static void SetNumberFormatLocal(System.Collections.Generic.List<System.Collections.Generic.List<string>> values, m.Worksheet sheet)
        {
            if (values.Count < 2)
            {
                return;
            }
            for (int i = 1; i <= values[1].Count; i++)
            {
                BigInteger bigIntNumber;
                if (BigInteger.TryParse(values[1][i - 1], out bigIntNumber))
                {
                    if (bigIntNumber >= MaxValue || bigIntNumber <= MinValue)
                    {
                        sheet.Columns[i].NumberFormatLocal = "@";
                    }
                }
            }
        }

        /// <summary>
        /// Copies into a 0-based rows × columns array, taking the width from the first row;
        /// OpenCsvFile builds every row with the header's length. Null or empty input gives a 0×0
        /// array.
        /// </summary>
        public static object[,] ConvertListTo2DArray(System.Collections.Generic.List<System.Collections.Generic.List<string>> list)
        {
            if (list == null || list.Count == 0)
            {
                return new object[0, 0];
            }
            int rows = list.Count;
            int cols = list[0].Count;
            object[,] array = new object[rows, cols];
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < cols; j++)
                {
                    array[i, j] = list[i][j];
                }
            }
            return array;
        }

        /// <summary>
        /// Reads the file with its detected encoding and returns the header record as the first
        /// row, then one row per later record. Each field is fetched by header name in header
        /// order, so all rows have the header's length.
        /// </summary>
        public static System.Collections.Generic.List<System.Collections.Generic.List<string>> OpenCsvFile(string file)
        {
            System.Text.Encoding encoding = InnerEnCoding2Encoding(TextFileEncoding.GetFileEncoding(file));
            using (StreamReader sr = new StreamReader(file, encoding))
            {
                using (CsvReader csvReader = new CsvReader(sr))
                {
                    System.Collections.Generic.List<System.Collections.Generic.List<string>> dataRows = new System.Collections.Generic.List<System.Collections.Generic.List<string>>();
                    // CsvHelper 12 reads the header from the first record read
                    csvReader.Read();
                    csvReader.ReadHeader();
                    string[] headers = csvReader.Context.HeaderRecord;
                    // The header is kept as a data row, so the merge treats it as the sheet's
                    // first row.
                    dataRows.Add(headers.ToList<string>());
                    while (csvReader.Read())
                    {
                        System.Collections.Generic.List<string> rowValues = new System.Collections.Generic.List<string>();
                        foreach (var header in headers)
                        {
                            rowValues.Add(csvReader.GetField(header));
                        }
                        dataRows.Add(rowValues);
                    }
                    return dataRows;
                }
            }
        }

        /// <summary>
        /// Maps the detector's result to a .NET encoding: BOM and no-BOM variants share one
        /// encoding, Ansi uses Encoding.Default, and any other value gives null.
        /// </summary>
        private static System.Text.Encoding InnerEnCoding2Encoding(TextEncodingDetect.Encoding encoding)
        {
            switch (encoding)
            {
                case TextEncodingDetect.Encoding.Ansi:
                    return Encoding.Default;

                case TextEncodingDetect.Encoding.Ascii:
                    return Encoding.ASCII;

                case TextEncodingDetect.Encoding.Utf8Bom:
                case TextEncodingDetect.Encoding.Utf8Nobom:
                    return Encoding.UTF8;

                case TextEncodingDetect.Encoding.Utf16LeBom:
                case TextEncodingDetect.Encoding.Utf16LeNoBom:
                    return Encoding.Unicode;

                case TextEncodingDetect.Encoding.Utf16BeBom:
                case TextEncodingDetect.Encoding.Utf16BeNoBom:
                    return Encoding.BigEndianUnicode;

                default:
                    return null;
            }
        }

        /// <summary>
        /// Adds the report sheet only when reporting is on and at least one file was listed;
        /// Worksheets.Add with no position inserts it before the active sheet.
        /// </summary>
        private void WriteResultInfo(m.Workbook mergeResultWorkbook)
        {
            if (m_dirModel.MergeWorkbookOption.OutputResult == true && m_reportResults.Count > 0)
            {
                dynamic objBefore = mergeResultWorkbook.Worksheets.Add();
                CreateReportSheet(objBefore, m_reportResults);
            }
        }

        /// <summary>
        /// Entries start as successful; RecordResult marks a file failed when it cannot be opened.
        /// Returns null when reporting is off, and callers treat null as "nothing to record".
        /// </summary>
        private WorkbookResultInfo AddWorkbookResultInfo(MergeWorkbookInfo file)
        {
            if (m_dirModel.MergeWorkbookOption.OutputResult)
            {
                WorkbookResultInfo workbookResultInfo = new WorkbookResultInfo();
                {
                    workbookResultInfo.WorkbookName = file.FileName;
                    workbookResultInfo.WorkbookResult = true;
                };
                m_reportResults.Add(workbookResultInfo);
                return workbookResultInfo;
            }
            return null;
        }

        /// <summary>
        /// Only whole-folder mode with an existing folder rebuilds the list; otherwise the list
        /// chosen by the user stays as is. Files are gathered by suffix through KIO, with
        /// subfolders when IsContainChildDir is set.
        /// </summary>
        private void InitMergeWorkbookInfos()
        {
            if (m_dirModel.IsTheEntireFolder == false)
            {
                return;
            }
            if (System.IO.Directory.Exists(m_dirModel.MergeWorkbookOption.Path) == false)
            {
                return;
            }

            string fileSuffix = m_dirModel.MergeWorkbookOption.FileSuffix;
            System.Collections.Generic.List<string> tempFiles;
            if (m_dirModel.MergeWorkbookOption.IsContainChildDir)
            {
                tempFiles = KIO.GetFilesNoContainsTempOfficeFiles(m_dirModel.MergeWorkbookOption.Path, fileSuffix, System.IO.SearchOption.AllDirectories);
            }
            else
            {
                tempFiles = KIO.GetFilesNoContainsTempOfficeFiles(m_dirModel.MergeWorkbookOption.Path, fileSuffix);
            }

            System.Collections.Generic.List<string> files = new System.Collections.Generic.List<string>();
            // With neither option set the gathered list is used directly; the sheet-name filter
            // itself is applied later in ForeachWorksheet.
            if (m_dirModel.MergeWorkbookOption.IgnoreHideFile == false && m_dirModel.MergeWorkbookOption.HasSpecificCharacter == false)
            {
                files = tempFiles;
            }
            else
            {
                foreach (string file in tempFiles)
                {
                    System.IO.FileInfo fileInfo = new System.IO.FileInfo(file);
                    // With IgnoreHideFile on, files carrying the Hidden attribute are left out;
                    // with it off, every file passes.
                    if (m_dirModel.MergeWorkbookOption.IgnoreHideFile == false || (fileInfo.Attributes & FileAttributes.Hidden) == 0)
                    {
                        files.Add(file);
                    }
                }
            }
            //添加到合并工作表 MergeWorkbookInfo 中
            m_dirModel.MergeWorkbookInfos.Clear();
            foreach (string file in files)
            {
                MergeWorkbookInfo fileCell = new MergeWorkbookInfo();
                {
                    fileCell.FileName = file;
                };
                m_dirModel.MergeWorkbookInfos.Add(fileCell);
            }
        }

        /// <summary>
        /// Builds the report as one array: a title row, then one row per recorded worksheet, with
        /// the workbook path as a HYPERLINK formula. A failed workbook holds exactly one
        /// placeholder entry from RecordResult, so summing the Worksheets counts gives the row
        /// total. For example, books with 3 and 2 sheets plus one failed book give 6 entries and 7
        /// rows.
        /// </summary>
        private void CreateReportSheet(m.Worksheet sht, System.Collections.Generic.List<WorkbookResultInfo> results)
        {
            if (m_first)
            {
                sht.Name = LANLAVAN.Language.LanguageHelper.GetValue("result_total_sheet");
            }
            else
            {
                sht.Name = LANLAVAN.Language.LanguageHelper.GetValue("result_total_sheet") + "_" + m_shtname_suffix;
            }
            int colsValue = 4;
            int worksheetSum = (from t in results select t.Worksheets.Count).Sum();
            object[,] values = new object[worksheetSum + 1, colsValue];
            //第一行写标题
            values[0, 0] = LANLAVAN.Language.LanguageHelper.GetValue("workbook_name");
            values[0, 1] = LANLAVAN.Language.LanguageHelper.GetValue("run_result");
            values[0, 2] = LANLAVAN.Language.LanguageHelper.GetValue("worksheet_name");
            values[0, 3] = LANLAVAN.Language.LanguageHelper.GetValue("run_result");

            int rowCount = 1;
            for (int workbookIndex = 0; workbookIndex < results.Count; workbookIndex++)
            {
                if (results[workbookIndex].WorkbookResult == false)
                {
                    // A failed workbook gets its result and fixed explanatory text in the last two
                    // columns instead of a sheet name.
                    values[rowCount, 0] = @"=HYPERLINK(""" + results[workbookIndex].WorkbookName + @""")";
                    values[rowCount, 1] = results[workbookIndex].WorkbookResult;
                    values[rowCount, 2] = "可能原因：";
                    values[rowCount, 3] = "文件打不开（请确认此文件是否可打开）！或已打开同名的文件（请关闭同名的文件后再试）！";
                    rowCount++;
                }
                else
                {
                    for (int worksheetIndex = 0; worksheetIndex < results[workbookIndex].Worksheets.Count; worksheetIndex++)
                    {
                        values[rowCount, 0] = @"=HYPERLINK(""" + results[workbookIndex].WorkbookName + @""")";
                        values[rowCount, 1] = results[workbookIndex].WorkbookResult;
                        values[rowCount, 2] = results[workbookIndex].Worksheets[worksheetIndex].WorksheetName;
                        values[rowCount, 3] = results[workbookIndex].Worksheets[worksheetIndex].WorksheetResult;
                        rowCount++;
                    }
                }
            }
            // All rows are written in one assignment, then the four columns are fitted.
            sht.Range[sht["a1"], sht.Cells[worksheetSum + 1, 4]].Value = values;
            sht.Range[sht["a1"], sht.Cells[worksheetSum + 1, 4]].EntireColumn.AutoFit();
        }

        /// <summary>
        /// Adds an entry for every sheet before any filter runs, marked successful, so skipped
        /// sheets are listed as successful. Returns null when reporting is off.
        /// </summary>
        private WorksheetResultInfo AddWorksheetResultInfo(WorkbookResultInfo workbookResultInfo, m.Worksheet sheet)
        {
            if (workbookResultInfo != null)
            {
                WorksheetResultInfo worksheetResultInfo = new WorksheetResultInfo();
                {
                    worksheetResultInfo.WorksheetName = sheet.Name;
                    worksheetResultInfo.WorksheetResult = true;
                };
                workbookResultInfo.Worksheets.Add(worksheetResultInfo);
                return worksheetResultInfo;
            }
            return null;
        }

        /// <summary>
        /// Filters each sheet by the name text, hidden state, emptiness and a measurable last row.
        /// The run-wide worksheetCount decides whether headers are kept, and later sheets set
        /// resultRowsCount to the result sheet's last row. Field dictionaries are built here and
        /// passed to the delegate, which returns the row count it pasted after. That count is 0
        /// after a switch to a new sheet. An exception on one sheet is logged, marks that sheet
        /// failed and does not stop the loop.
        /// </summary>
        private void ForeachWorksheet(ref int ignoreStartingRows, ref int worksheetCount, ref int resultRowsCount, string specificCharacter,
            m.Workbook sourceWorkbook, m.Workbook mergeResultWorkbook, WorkbookResultInfo workbookResultInfo,
            SetBodyContent4Path setBodyContent4Path, MergeSheetType mergeSheetType)
        {
            foreach (m.Worksheet sht in sourceWorkbook.Worksheets)
            {
                WorksheetResultInfo worksheetResultInfo = AddWorksheetResultInfo(workbookResultInfo, sht);
                ClearContext();
                try
                {
                    //筛选隐藏工作表及sheet名称的特定字符
                    if (string.IsNullOrEmpty(specificCharacter) == false && sht.Name.Contains(specificCharacter) == false)
                    {
                        continue;
                    }
                    if (m_dirModel.MergeWorksheetOption.IgnoreHideWorksheet && KSheet.IsVisibleSheet(sht) == false)
                    {
                        continue;
                    }
                    if (Connect.ExcelApp.WorksheetFunction.CountA(sht.Cells) <= 0)
                    {
                        continue;
                    }
                    int sourceLastRow = GetLastRow(sht);
                    if (sourceLastRow == -1)
                    {
                        continue;
                    }
                    int actLastRow = sourceLastRow - m_dirModel.MergeWorksheetOption.IgnoreFooterLine;
                    int columnCount = sht.UsedRange.Column + sht.UsedRange.Columns.Count - 1;
                    worksheetCount = worksheetCount + 1;
                    if (worksheetCount == 1)
                    {
                        ignoreStartingRows = 0;
                    }
                    else
                    {
                        ignoreStartingRows = m_dirModel.MergeWorksheetOption.IgnoreHeadeLine;
                        int lastRow = GetLastRow(m_mergeResultSheet);
                        if (lastRow == -1)
                        {
                            continue;
                        }
                        resultRowsCount = lastRow;
                    }
                    var srcFieldDict = GetFieldDict(sht, mergeSheetType);
                    var targetFieldDict = GetFieldDict(m_mergeResultSheet, mergeSheetType);
                    // The returned count is the row the block was pasted after, so the labels
                    // below cover exactly the new rows.
                    resultRowsCount = setBodyContent4Path(ignoreStartingRows, resultRowsCount, mergeResultWorkbook, sht, actLastRow,
                        columnCount, srcFieldDict, targetFieldDict, mergeSheetType);
                    if (m_dirModel.MergeWorksheetOption.IsAddDataSourceColumn)
                    {
                        int destRangeRowsCount = GetLastRow(m_mergeResultSheet);
                        if (destRangeRowsCount == -1)
                        {
                            continue;
                        }
                        // Labels run from the row after the previous output to the new last row;
                        // for the first sheet that starts at row 1.
                        m_mergeResultSheet["a" + (resultRowsCount + 1) + ":a" + destRangeRowsCount].Value = sourceWorkbook.Name + "-" + sht.Name;
                    }
                }
                catch (Exception ex)
                {
                    s_log.Error(ex);
                    if (workbookResultInfo != null)
                    {
                        // worksheetResultInfo is non-null exactly when workbookResultInfo is,
                        // since AddWorksheetResultInfo returns null only for a null workbook
                        // entry.
                        worksheetResultInfo.WorksheetResult = false;
                    }
                    continue;
                }
            }
        }

        /// <summary>
        /// Folder-mode counterpart of InitRange plus SetBodyContent4WorkbookPosition, working on
        /// m_mergeResultSheet with the folder options. The parameter named resultSheet receives the
        /// source sheet from ForeachWorksheet. Returns 0 when output moved to a new sheet,
        /// otherwise the row count it was given.
        /// </summary>
        public int SetBodyContent4PathPostion(int ignoreStartingRows,
            int resultRowsCount, m.Workbook resultWorkbook, m.Worksheet resultSheet, int actLastRow, int columnCount,
            System.Collections.Generic.Dictionary<string, int> _sourceDict, System.Collections.Generic.Dictionary<string, int> _megerDict, MergeSheetType mergeSheetType)
        {
            m.Range soureRange = resultSheet["a" + (ignoreStartingRows + 1)]
                             .Resize(actLastRow - ignoreStartingRows, columnCount);
            if (m_dirModel.MergeWorksheetOption.IgnoreHandworkHideLine)
            {
                soureRange = soureRange.SpecialCells(m.XlCellType.xlCellTypeVisible);
            }
            // Same capacity check as InitRange: rows still free versus cell count divided by
            // column count.
            if (m_mergeResultSheet.Rows.Count - resultRowsCount < soureRange.Cells.Count / columnCount)
            {
                m_mergeResultSheet["a1"].Select();
                if (m_dirModel.MergeWorksheetOption.IsAddDataSourceColumn)
                {
                    ((m.Range)m_mergeResultSheet.Columns["A:A"]).EntireColumn.AutoFit();
                }
                if (m_dirModel.MergeWorksheetOption.IgnoreFormat)
                {
                    m_mergeResultSheet.UsedRange.ClearFormats();
                }
                // Assigning the field moves all later output, including labels and the final steps
                // of Invoke4Path, to the new sheet.
                m_mergeResultSheet = resultWorkbook.Worksheets.Add(After: resultWorkbook.Sheets[(resultWorkbook.Sheets.Count)]);
                resultRowsCount = 0;
            }
            m.Range mergeResult;
            if (m_dirModel.MergeWorksheetOption.IsAddDataSourceColumn == false)
            {
                mergeResult = m_mergeResultSheet["a" + (resultRowsCount + 1)];
            }
            else
            {
                mergeResult = m_mergeResultSheet["b" + (resultRowsCount + 1)];
            }
            m.Range sourceRange = soureRange;
            sourceRange.Copy();
            if (m_dirModel.MergeWorksheetOption.FormulaConvertValue == false)
            {
                mergeResult.PasteSpecial(m.XlPasteType.xlPasteAll, m.XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
            }
            else
            {
                mergeResult.PasteSpecial(m.XlPasteType.xlPasteValues, m.XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
            }
            if (m_dirModel.MergeWorksheetOption.IgnoreFormat == false)
            {
                mergeResult.PasteSpecial(m.XlPasteType.xlPasteFormats, m.XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
            }
            if (m_dirModel.MergeWorksheetOption.IgnoreRowHeightColumnWidth == false)
            {
                mergeResult.PasteSpecial(m.XlPasteType.xlPasteColumnWidths, m.XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
                int i = 0;
                foreach (m.Range row in soureRange.Rows)
                {
                    mergeResult.Offset[i++].RowHeight = row.RowHeight;
                }
            }
            Connect.ExcelApp.CutCopyMode = m.XlCutCopyMode.xlCut;
            return resultRowsCount;
        }

        /// <summary>
        /// Folder-mode field merge that uses the dictionaries built by ForeachWorksheet before the
        /// call. A null dictionary (position type, no header line or duplicate names) makes the
        /// Count access throw. ForeachWorksheet then logs the error and records the sheet as
        /// failed. InitRange receives the field by ref, so a sheet switch updates
        /// m_mergeResultSheet directly.
        /// </summary>
        public int SetBodyContent4PathField(int ignoreStartingRows, int resultRowsCount, m.Workbook resultWorkbook, m.Worksheet sourceSheet,
            int sourceLastRow, int sourceColumnCount, System.Collections.Generic.Dictionary<string, int> sourcefieldDict,
            System.Collections.Generic.Dictionary<string, int> targetfieldDict, MergeSheetType mergeSheetType)
        {
            m.Range soureRange;
            m.Range mergeResult;
            InitRange(resultWorkbook, ref m_mergeResultSheet, ref resultRowsCount, ignoreStartingRows, sourceSheet,
                sourceLastRow, sourceColumnCount, out soureRange, out mergeResult, m_dirModel.MergeWorksheetOption);
            bool first = false;
            if (targetfieldDict.Count == 0)
            {
                first = true;
            }
            var colSum = m_mergeResultSheet.UsedRange.Columns.Count;
            AddFieldColumnName(m_mergeResultSheet, targetfieldDict, sourcefieldDict, colSum, first, sourceSheet,
                m_dirModel.MergeWorksheetOption.IsAddDataSourceColumn);
            var rowSum = m_mergeResultSheet.UsedRange.Rows.Count;
            sourceColumnCount = sourceSheet.Cells[m_dirModel.MergeWorksheetOption.IgnoreHeadeLine,
                sourceSheet.Columns.Count].get_End(m.XlDirection.xlToLeft).Column;
            for (int colIndex = 1; colIndex <= sourceColumnCount; colIndex++)
            {
                m.Range soureRangeCell;
                m.Range targetRangeCell;
                if (first)
                {
                    soureRangeCell = soureRange.Range[soureRange.Cells[m_dirModel.MergeWorksheetOption.IgnoreHeadeLine + 1, colIndex],
                        soureRange.Cells[sourceLastRow, colIndex]];
                    // First sheet: source positions are still in the result dictionary, so the
                    // label column shift is added here.
                    targetRangeCell = m_mergeResultSheet.Cells[rowSum + 1, GetColIndex(targetfieldDict, sourcefieldDict, colIndex) +
                        (m_dirModel.MergeWorksheetOption.IsAddDataSourceColumn ? 1 : 0)];
                }
                else
                {
                    soureRangeCell = soureRange.Columns[colIndex];
                    // Later sheets: the result dictionary was read from the result sheet, so its
                    // columns are already absolute.
                    int targetColIndex = GetColIndex(targetfieldDict, sourcefieldDict, colIndex);
                    if (targetColIndex == -1)
                    {
                        continue;
                    }
                    targetRangeCell = m_mergeResultSheet.Cells[rowSum + 1, targetColIndex];
                }
                soureRangeCell.Copy();
                if (m_dirModel.MergeWorksheetOption.FormulaConvertValue == false)
                {
                    targetRangeCell.PasteSpecial(m.XlPasteType.xlPasteAll, m.XlPasteSpecialOperation.xlPasteSpecialOperationNone,
                        false, false);
                }
                else
                {
                    targetRangeCell.PasteSpecial(m.XlPasteType.xlPasteValues, m.XlPasteSpecialOperation.xlPasteSpecialOperationNone,
                        false, false);
                }
                if (m_dirModel.MergeWorksheetOption.IgnoreFormat == false)
                {
                    targetRangeCell.PasteSpecial(m.XlPasteType.xlPasteFormats, m.XlPasteSpecialOperation.xlPasteSpecialOperationNone,
                        false, false);
                }
                if (m_dirModel.MergeWorksheetOption.IgnoreRowHeightColumnWidth == false)
                {
                    targetRangeCell.PasteSpecial(m.XlPasteType.xlPasteColumnWidths, m.XlPasteSpecialOperation.xlPasteSpecialOperationNone,
                        false, false);
                    int i = 0;
                    // Heights are taken from the rows of the whole source block, counted from the
                    // target cell downward.
                    foreach (m.Range row in soureRange.Rows)
                    {
                        targetRangeCell.Offset[i++].RowHeight = row.RowHeight;
                    }
                }
            }
            Connect.ExcelApp.CutCopyMode = m.XlCutCopyMode.xlCut;
            return resultRowsCount;
        }

        /// <summary>
        /// Only when reporting: a workbook that could not be opened is marked failed and gets a
        /// single placeholder sheet entry. CreateReportSheet relies on that entry to size its rows.
        /// </summary>
        private void RecordResult(WorkbookResultInfo workbookResultInfo, m.Workbook workbook)
        {
            if (m_dirModel.MergeWorkbookOption.OutputResult == false)
            {
                return;
            }
            if (workbook == null)
            {
                workbookResultInfo.WorkbookResult = false;
                //记录异常workbook信息！！！
                WorksheetResultInfo worksheetResultInfo = new WorksheetResultInfo();
                {
                    worksheetResultInfo.WorksheetName = @"error!";
                    worksheetResultInfo.WorksheetResult = false;
                };
                workbookResultInfo.Worksheets.Add(worksheetResultInfo);
                return;
            }
        }

        #endregion Dir

        #region Config

        /// <summary>
        /// In whole-folder mode the file list is emptied before saving, so a replay rescans the
        /// folder through InitMergeWorkbookInfos; this also empties the list in the live model. If
        /// both models are set, both are written.
        /// </summary>
        public void SaveConfigData(m.Workbook workbook, MergeSheetType mergeSheetType)
        {
            if (m_dirModel != null)
            {
                if (m_dirModel.IsTheEntireFolder)
                {
                    m_dirModel.MergeWorkbookInfos.Clear();
                }
                MergeSheetModel mergeSheetModel = new MergeSheetModel
                {
                    MergeSheetType = mergeSheetType,
                    MergeSheet4Dir = m_dirModel
                };
                WriteNamesInfo(workbook, mergeSheetModel);
            }
            if (m_workbookModel != null)
            {
                MergeSheetModel mergeSheetModel = new MergeSheetModel
                {
                    MergeSheetType = mergeSheetType,
                    MergeSheet4Workbook = m_workbookModel
                };
                WriteNamesInfo(workbook, mergeSheetModel);
            }
        }

        /// <summary>
        /// Serializes the model to JSON and stores it in numbered workbook names, one chunk per
        /// name Comment. Numbering starts at 0: 600 characters give _0 (0–253), _1 (254–507) and _2
        /// (508–599). Only the comments are read back, not what the names refer to.
        /// </summary>
        private void WriteNamesInfo(m.Workbook workbook, MergeSheetModel mergeSheetModel)
        {
            string res = JsonConvert.SerializeObject(mergeSheetModel);
            var arr = SplitString(res, max_len).ToList();
            int index = 0;
            arr.ForEach(chunk =>
            {
                workbook.Names.Add(s_merge_prefix + index++, "=a1").Comment = chunk;
            });
        }

        /// <summary>
        /// Lazily yields pieces of chunkSize characters; the last may be shorter, and an empty
        /// string yields none.
        /// </summary>
        private System.Collections.Generic.IEnumerable<string> SplitString(string str, int chunkSize)
        {
            for (int i = 0; i < str.Length; i += chunkSize)
            {
                yield return str.Substring(i, Math.Min(chunkSize, str.Length - i));
            }
        }

        /// <summary>
        /// Gathers the comments of names with the merge prefix, keyed by their numeric suffix. The
        /// sorted dictionary joins the chunks in number order, so _10 follows _9. The joined JSON
        /// is deserialized, and the stored merge type reruns into the active workbook with no
        /// progress bar and isFirst/first false. Errors from the merge are logged, and
        /// RunExcelApiActionsEnd runs in every case.
        /// </summary>
        public void LoadConfigDataAndRun(m.Workbook workbook)
        {
            System.Collections.Generic.SortedDictionary<int, string> sortedDictionary = new System.Collections.Generic.SortedDictionary<int, string>();
            foreach (var n in workbook.Names)
            {
                m.Name item = n as m.Name;
                if (item.Comment != null
                && item.Name.StartsWith(s_merge_prefix))
                {
                    int index;
                    // "ehmergesheet_3" splits into "ehmergesheet" and "3"; a non-numeric suffix is
                    // ignored.
                    var isNumber = int.TryParse(item.Name.Split('_')[1], out index);
                    if (isNumber)
                    {
                        sortedDictionary.Add(index, item.Comment);
                    }
                }
            }
            if (sortedDictionary.Count == 0)
            {
                return;
            }
            StringBuilder json = new StringBuilder();
            foreach (var content in sortedDictionary.Values)
            {
                json.Append(content);
            }

            var mergeSheetModel = JsonConvert.DeserializeObject<MergeSheetModel>(json.ToString());
            if (mergeSheetModel == null)
            {
                return;
            }
            try
            {
                KApplication.RunExcelApiActionsStart(m.XlEnableCancelKey.xlErrorHandler, false, false, false, null);
                if (mergeSheetModel.MergeSheetType == MergeSheetType.Path_Position)
                {
                    Invoke4Path(null, mergeSheetModel.MergeSheet4Dir, null, Connect.ActiveWorkBook, false, SetBodyContent4PathPostion,
                    MergeSheetType.Path_Position);
                }
                if (mergeSheetModel.MergeSheetType == MergeSheetType.Workbook_Position)
                {
                    Invoke4Workbook(Connect.ActiveWorkBook, mergeSheetModel.MergeSheet4Workbook, null,
                            false, SetBodyContent4WorkbookPosition, MergeSheetType.Workbook_Position);
                }
                if (mergeSheetModel.MergeSheetType == MergeSheetType.Path_Field)
                {
                    Invoke4Path(null, mergeSheetModel.MergeSheet4Dir, null, Connect.ActiveWorkBook, false,
                    SetBodyContent4PathField, MergeSheetType.Path_Field);
                }
                if (mergeSheetModel.MergeSheetType == MergeSheetType.Workbook_Field)
                {
                    Invoke4Workbook(Connect.ActiveWorkBook, mergeSheetModel.MergeSheet4Workbook, null,
                            false, SetBodyContent4WorkbookField, MergeSheetType.Workbook_Field);
                }
            }
            catch (Exception ex)
            {
                s_log.Error(ex);
            }
            finally
            {
                KApplication.RunExcelApiActionsEnd(true, true, true, null);
            }
        }

        #endregion Config

        #region Common

        /// <summary>
        /// Uses the folder options when that model is set, else the workbook options. Without blank
        /// cells in column A, it takes the end of the contiguous region around the first data row:
        /// IgnoreHeadeLine 1 uses the region around A2. Otherwise it searches the used range
        /// backwards by rows for the last cell with any value. If the first way throws it falls
        /// back to the search, and if that throws too (for example no value found), it returns -1.
        /// </summary>
        private int GetLastRow(m.Worksheet wksSh)
        {
            try
            {
                MergeWorksheetOption option;
                if (m_dirModel != null)
                {
                    option = m_dirModel.MergeWorksheetOption;
                }
                else
                {
                    option = m_workbookModel.MergeWorksheetOption;
                }
                if (option.FirstColumnHasBlankCell == false)
                {
                    var ignoreHeadeLine = option.IgnoreHeadeLine;
                    ignoreHeadeLine++;
                    var rangeInfo = KRange.GetRangeInfo(wksSh["A" + ignoreHeadeLine].CurrentRegion);
                    return rangeInfo.EndCell.RowIndex;
                }
                return wksSh.UsedRange.Find("*", LookIn: m.XlFindLookIn.xlValues, SearchOrder: m.XlSearchOrder.xlByRows,
                       SearchDirection: m.XlSearchDirection.xlPrevious).Row;
            }
            catch (Exception e)
            {
                s_log.Error(e);
                try
                {
                    return wksSh.UsedRange.Find("*", LookIn: m.XlFindLookIn.xlValues, SearchOrder: m.XlSearchOrder.xlByRows,
                            SearchDirection: m.XlSearchDirection.xlPrevious).Row;
                }
                catch (Exception e1)
                {
                    s_log.Error(e1);
                    return -1;
                }
            }
        }

        /// <summary>
        /// Lets pending Windows messages run, then clears the clipboard, retrying without limit
        /// until Clipboard.Clear stops throwing.
        /// </summary>
        private void ClearContext()
        {
            //允许互操作
            new Microsoft.VisualBasic.ApplicationServices.WindowsFormsApplicationBase().DoEvents();
            //清空剪切板
            bool f = true;
            while (f)
            {
                try
                {
                    System.Windows.Clipboard.Clear();
                    f = false;
                }
                catch
                {
                    // ignored
                }
            }
        }

        #endregion Common
    }
}
