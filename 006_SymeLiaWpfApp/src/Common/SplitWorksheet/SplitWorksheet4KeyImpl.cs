/*
 * Splits Excel data into separate sheets or workbooks, one for each distinct key value. A key
 * comes from one key column, or from a pair of key columns. Each public entry stores the model,
 * progress bars and key-to-rows map in fields, then runs one private worker either once for the
 * selected range or, in workbook mode, through ForeachCurrentWorkbook. That loop rebuilds the map
 * and key list for every listed sheet before it calls the worker. For each key, every worker
 * copies the matching rows into a target sheet, adds the header, and runs WorksheetOptEndAction
 * for comments, totals, column deletion and numbering.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

using log4net;

using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;

using SymeLia.Common;
using SymeLia.Common.KExtensions;
using SymeLia.Common.Units;
using SymeLia.WpfApp.FrontEnd.SplitWorkSheet;

namespace SymeLia.WpfApp.Common.SplitWorksheet
{
    /// <summary>
    /// 实现类
    /// </summary>
    public class SplitWorksheet4KeyImpl
    {
        private static readonly ILog s_log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Shared by every step of a split; TargetDataSource, HeaderLineCount and WaitSplitItems on
        /// it are rewritten per sheet by ForeachCurrentWorkbook in workbook mode.
        /// </summary>
        private SplitSheetDataModel m_model;

        private List<ProgressBar> m_progressBars;

        /// <summary>
        /// Maps each key to the 1-based row indexes of its rows within the value array of
        /// TargetDataSource, in source order; workers read it by looking up each entry of
        /// WaitSplitItems.
        /// </summary>
        private Dictionary<SplitKeyInfo, List<int>> m_splitDict;
        /// <summary>
        /// Rows of the key being written, set by SetBodyContent and read afterwards by CopyRange
        /// and GetLastRow, so those two must run after SetBodyContent for the same key.
        /// </summary>
        private List<int> m_rows;
        private static string s_dateFormat = "yyyy-MM-dd";
        /// <summary>
        /// Header text placed in A1 when IfAddColumnIndex inserts the numbering column.
        /// </summary>
        private static string s_column_index_title_name = "序号";

        /// <summary>
        /// 拆分所有项
        /// </summary>
        public void SplitAllItemSaveAsCurrentWorkbook(SplitSheetDataModel model,
            List<ProgressBar> progressBars,
            Dictionary<SplitKeyInfo, List<int>> splitDict,
            Workbook activeWorkbook,
            Worksheet worksheet)
        {
            m_model = model;
            m_progressBars = progressBars;
            m_splitDict = splitDict;
            // New sheets are added to this workbook, which a protected workbook structure forbids,
            // so the user is told and nothing is split.
            if (activeWorkbook.ProtectStructure)
            {
                MessageBoxExt.Show("active_workbook_protect_cancel_after_try_again");
                return;
            }
            InitProgreessBar();

            if (!m_model.IsWorkbook)
            {
                SplitAllItemSaveAsCurrentWorkbook_WorkSheet(activeWorkbook, worksheet);
                return;
            }

            // Workbook mode: the per-key worker runs once for every sheet listed in
            // CurrentWorkbookInfo, with the key data rebuilt for each sheet.
            Split_WorkSheet split_WorkSheet = new Split_WorkSheet(this.SplitAllItemSaveAsCurrentWorkbook_WorkSheet);
            ForeachCurrentWorkbook(activeWorkbook, worksheet, split_WorkSheet);
        }

        /// <summary>
        /// Sets the progress scale: in workbook mode one step per listed sheet
        /// (ForeachCurrentWorkbook steps after each sheet), otherwise one step per key
        /// (WorksheetOptEndAction steps after each key).
        /// </summary>
        private void InitProgreessBar()
        {
            //初始化进度条
            if (m_model.IsWorkbook)
            {
                foreach (var progressBar in m_progressBars)
                {
                    progressBar.Maximum = m_model.CurrentWorkbookInfo.SplitWorksheetInfos.Count;
                }
            }
            else
            {
                foreach (var progressBar in m_progressBars)
                {
                    progressBar.Maximum = m_model.WaitSplitItems.Count;
                }
            }
            foreach (var progressBar in m_progressBars)
            {
                progressBar.Value = 0;
            }
        }

        /// <summary>
        /// For each listed sheet: activates it, takes its used range as the data source, trims the
        /// footer, rebuilds the key map and key list, runs the worker, then advances the progress
        /// bars once.
        /// </summary>
        private void ForeachCurrentWorkbook(Workbook activeWorkbook, Worksheet worksheet, Split_WorkSheet split_WorkSheet)
        {
            foreach (var item in m_model.CurrentWorkbookInfo.SplitWorksheetInfos)
            {
                ((Worksheet)item.Worksheet).Activate();
                // Selects the sheet's last cell before UsedRange is read.
                Connect.ExcelApp.ActiveCell.SpecialCells(XlCellType.xlCellTypeLastCell).Select();
                m_model.TargetDataSource = ((Worksheet)item.Worksheet).UsedRange;
                // Drops footer lines from the bottom of the range; for example a 20-row used range
                // with 2 footer lines becomes rows 1 to 18, so footer rows never become keys.
                if (m_model.CurrentWorkbookInfo.TableFooterLineCount > 0)
                {
                    m_model.TargetDataSource = m_model.TargetDataSource.Range[m_model.TargetDataSource.Cells[1, 1], m_model.TargetDataSource.Cells[m_model.TargetDataSource.Rows.Count - m_model.CurrentWorkbookInfo.TableFooterLineCount, m_model.TargetDataSource.Columns.Count]];
                    s_log.Info(m_model.TargetDataSource.Address[Type.Missing, Type.Missing, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing]);
                }
                m_model.HeaderLineCount = m_model.CurrentWorkbookInfo.TableHeadLineCount;

                // Fresh list and map for each sheet, so keys and rows from a previous sheet never
                // carry over.
                m_model.WaitSplitItems = new List<SplitKeyInfo>();
                m_splitDict = new Dictionary<SplitKeyInfo, List<int>>();
                InitSplitDictAndWaitSplitItems(m_model.TargetDataSource, m_model.WaitSplitItems);

                split_WorkSheet(activeWorkbook, worksheet);

                UpdateProgressBar();
            }
        }

        /// <summary>
        /// Groups the data rows of sourceRange by key, then appends each key to items in the map's
        /// enumeration order. Rows run from HeaderLineCount + 1 to the last row of the value array.
        /// Rows whose key cell is empty (Strings.Len of 0) are skipped. If FirstFieldColumnIndex is
        /// 0, neither branch runs, and items get only keys already in m_splitDict.
        /// </summary>
        private void InitSplitDictAndWaitSplitItems(Microsoft.Office.Interop.Excel.Range sourceRange, List<SplitKeyInfo> items)
        {
            // Value of a multi-cell range is a 1-based two-dimensional array, so the indexes here
            // match worksheet-relative row and column numbers of the range.
            var tempData = sourceRange.Value;
            int iCols;
            int typeFieldIndex = m_model.CurrentWorkbookInfo.FirstFieldColumnIndex;
            if (m_model.CurrentWorkbookInfo.FirstFieldColumnIndex > 0 &&
               m_model.CurrentWorkbookInfo.SecondFieldColumnIndex > 0)
            {
                // Column of the second key, computed by adding both configured indexes; with 2 and
                // 3 the key pair is read from columns 2 and 5.
                iCols = typeFieldIndex + m_model.CurrentWorkbookInfo.SecondFieldColumnIndex;
                for (int rowIndex = m_model.HeaderLineCount + 1; rowIndex <= Information.UBound(tempData); rowIndex++)
                {
                    // A row joins a two-part key only if both of its cells are non-empty; the raw
                    // cell values, not formatted text, build the key.
                    if (Strings.Len(tempData[rowIndex, typeFieldIndex]) > 0 && Strings.Len(tempData[rowIndex, iCols]) > 0)
                    {
                        var splitKeyInfo = new SplitKeyInfo(tempData[rowIndex, typeFieldIndex], tempData[rowIndex, iCols]);
                        if (!m_splitDict.ContainsKey(splitKeyInfo))
                        {
                            m_splitDict.Add(splitKeyInfo, new List<int>());
                        }
                        m_splitDict[splitKeyInfo].Add(rowIndex);
                    }
                }
            }
            // Single-key mode: the key is the cell's display text from GetShowData, so dates
            // compare by day.
            if (m_model.CurrentWorkbookInfo.FirstFieldColumnIndex > 0 &&
                 m_model.CurrentWorkbookInfo.SecondFieldColumnIndex == 0)
            {
                for (int rowIndex = m_model.HeaderLineCount + 1; rowIndex <= Information.UBound(tempData); rowIndex++)
                {
                    if (Strings.Len(tempData[rowIndex, typeFieldIndex]) > 0)
                    {
                        string firstField = GetShowData(tempData, typeFieldIndex, rowIndex);
                        var splitKeyInfo = new SplitKeyInfo(firstField);
                        if (!this.m_splitDict.ContainsKey(splitKeyInfo))
                        {
                            this.m_splitDict.Add(splitKeyInfo, new List<int>());
                        }
                        this.m_splitDict[splitKeyInfo].Add(rowIndex);
                    }
                }
            }
            if (m_splitDict.Count > 0)
            {
                foreach (var item in m_splitDict.Keys)
                {
                    items.Add(item);
                }
            }
        }

        /// <summary>
        /// 获取显示数据
        /// </summary>
        public static string GetShowData(dynamic arrayData, int choiceListIndex, int i)
        {
            string result;
            if (arrayData[i, choiceListIndex] is DateTime)
            {
                result = arrayData[i, choiceListIndex].ToString(s_dateFormat);
            }
            else
            {
                result = arrayData[i, choiceListIndex].ToString();
            }
            return result;
        }

        /// <summary>
        /// Adds one sheet per key to the given workbook, placed after the existing sheets. The
        /// sheet is either a fresh sheet filled from the key's rows, or a full copy of the source
        /// sheet with the other keys' rows deleted. It is named from the NewTableName template and
        /// made unique against the workbook's names.
        /// </summary>
        private void SplitAllItemSaveAsCurrentWorkbook_WorkSheet(Workbook workbook, Worksheet worksheet)
        {
            Dictionary<string, _Worksheet> sheetDict = new Dictionary<string, _Worksheet>();
            // Names are stored upper-cased so the duplicate check ignores case, as Excel sheet
            // names do.
            foreach (_Worksheet sheet in workbook.Worksheets)
            {
                sheetDict.Add(sheet.Name.ToUpper(), sheet);
            }

            Microsoft.Office.Interop.Excel.Range sourceRange = m_model.TargetDataSource;
            var col = sourceRange.Columns.Count; //列数
            // idx counts distinct keys: it is incremented only the first time a key is met, so the
            // first key is named with 1.
            Dictionary<SplitKeyInfo, bool> keyDict = new Dictionary<SplitKeyInfo, bool>();
            var idx = 0;
            string validName = null;
            foreach (var keyType in m_model.WaitSplitItems)
            {
                // Lets the UI repaint between keys and empties the clipboard that earlier copies
                // filled.
                Pause();
                if (!keyDict.ContainsKey(keyType))
                {
                    keyDict.Add(keyType, true);
                    idx++;
                }
                var rows = m_splitDict[keyType];
                object[,] tempArray = SplitArray(sourceRange, rows, col);
                // KCommFunc.GetValidWorksheetName is applied twice: once to the raw key text, and
                // again to the name built from the template.
                KCommFunc.GetValidWorksheetName(keyType.ToString(), ref validName);
                string sheetName = GetTableName(sourceRange.Parent.Name, validName, idx);
                KCommFunc.GetValidWorksheetName(sheetName, ref sheetName);

                //工作表重名时增加后缀
                int suffix = 0;
                int tryCount = 0;
                int maxTryCount = 100;
                for (; sheetDict.ContainsKey(sheetName.ToUpper()) && tryCount < maxTryCount; tryCount++)
                {
                    suffix++;
                    sheetName = GetTableName(sourceRange.Parent.Name, validName, idx) + "_" + suffix.ToString();
                    KCommFunc.GetValidWorksheetName(sheetName, ref sheetName);
                }
                // After 100 suffixed attempts, 31 characters of a dash-free GUID become the name,
                // which fits Excel's 31-character limit on sheet names.
                if (tryCount == maxTryCount)
                {
                    sheetName = Guid.NewGuid().ToString("N").Substring(0, 31);
                }

                Worksheet newSheet;
                if (!m_model.IsBasedOnCurrentWorksheet)
                {
                    newSheet = workbook.Sheets.Add();
                }
                else
                {
                    newSheet = BaseOrNewSheet(workbook, sourceRange);
                }
                // Moves the new sheet behind all others before naming it.
                newSheet.Move(After: workbook.Sheets[workbook.Sheets.Count]);
                newSheet.Name = sheetName;
                // Added to the lookup right away, so later keys in this loop avoid this name too.
                sheetDict.Add(sheetName.ToUpper(), newSheet);

                IfAddTableHeader(newSheet, sourceRange);
                // Body content comes after the header, and the end actions come after the body,
                // because totals, numbering and the last-row count read what those steps wrote.
                SetBodyContent(tempArray, sourceRange, col, rows, newSheet);
                WorksheetOptEndAction(newSheet);
            }
        }

        /// <summary>
        /// 拆分所有项，并另存为到新Workbook中
        /// </summary>
        public void SplitAllItemSaveasNewWorkbook(SplitSheetDataModel model,
            List<ProgressBar> progressBars,
            Dictionary<SplitKeyInfo, List<int>> splitDict,
            Workbook sourceWorkbook,
            Worksheet sourceWorksheet)
        {
            m_model = model;
            m_progressBars = progressBars;
            m_splitDict = splitDict;
            // The output folder must be chosen and exist before anything is created, since each
            // key's workbook is saved into it.
            if (String.IsNullOrEmpty(m_model.SelectDirPath))
            {
                MessageBoxExt.Show("please_select_target_dir");
                return;
            }
            if (!Directory.Exists(m_model.SelectDirPath))
            {
                MessageBoxExt.Show($"{m_model.SelectDirPath}文件夹不存在！");
                return;
            }
            InitProgreessBar();

            if (!m_model.IsWorkbook)
            {
                SplitAllItemSaveasNewWorkbook_worksheet(sourceWorkbook, sourceWorksheet);
                return;
            }

            Split_WorkSheet split_WorkSheet = new Split_WorkSheet(this.SplitAllItemSaveasNewWorkbook_worksheet);
            ForeachCurrentWorkbook(sourceWorkbook, sourceWorksheet, split_WorkSheet);
        }

        /// <summary>
        /// Creates one new workbook per key, fills its sheet, optionally copies the other source
        /// sheets, and saves it in the chosen folder under a name built from the template.
        /// </summary>
        private void SplitAllItemSaveasNewWorkbook_worksheet(Workbook sourceWorkbook, Worksheet sourceWorksheet)
        {
            Microsoft.Office.Interop.Excel.Range sourceRange = m_model.TargetDataSource;
            var col = sourceRange.Columns.Count; //列数
            var idx = 0;
            string validName = null;
            foreach (var keyType in m_model.WaitSplitItems)
            {
                Pause();
                var rows = m_splitDict[keyType];
                object[,] tempArray = SplitArray(sourceRange, rows, col);
                // A workbook created with xlWorksheet starts with a single sheet.
                var new_wb = Connect.ExcelApp.Workbooks.Add(XlSheetType.xlWorksheet);
                Worksheet new_sheet;
                if (!m_model.IsBasedOnCurrentWorksheet)
                {
                    new_sheet = new_wb.ActiveSheet as Worksheet;
                }
                else
                {
                    // The copied source sheet goes last, so the initial blank sheet is still
                    // Sheets[1] and can be deleted.
                    new_sheet = BaseOrNewSheet(new_wb, sourceRange);
                    new_wb.Sheets[1].Delete();
                }

                IfAddTableHeader(new_sheet, sourceRange);
                SetBodyContent(tempArray, sourceRange, col, rows, new_sheet);
                WorksheetOptEndAction(new_sheet);
                IfCopyOtherSheets(new_wb, new_sheet, sourceWorkbook, sourceWorksheet);

                try
                {
                    // A ".xlsx" suffix saves as Open XML; any other suffix saves in the Excel 12
                    // binary format.
                    var flag = m_model.SuffixName.Equals(".xlsx") ? (int)(XlFileFormat.xlOpenXMLWorkbook) : (int)(XlFileFormat.xlExcel12);
                    KCommFunc.GetValidWorksheetName(keyType.ToString(), ref validName);
                    // Invalid file-name characters are replaced: splitting on them and joining
                    // with "_" turns "a/b" into "a_b".
                    string value = string.Join("_", GetTableName(sourceRange.Parent.Name, validName, idx).Split(Path.GetInvalidFileNameChars())) + m_model.SuffixName;
                    new_wb.SaveAs(m_model.SelectDirPath + "\\" + value, flag, Type.Missing, Type.Missing, Type.Missing, false, XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing); //Workbook.SaveAs(文件名，格式，备份密码，文件共享密码，以只读方式打开，创建新文件，保存选项，语言，程序运行过程中是否显示警告
                    new_wb.Close(Type.Missing, Type.Missing, Type.Missing);

                }
                catch (Exception ex)
                {
                    s_log.Error(ex);
                }
                // Unlike the current-workbook worker, idx here starts at 0 and advances for every
                // key.
                idx++;
            }
        }

        /// <summary>
        /// 根据主关键字，次关键字拆分并保存到新工作簿
        /// </summary>
        public void SplitParimaryField2NewWorkbook_MinorField2Worksheet(SplitSheetDataModel model,
            List<ProgressBar> progressBars,
            Dictionary<SplitKeyInfo, List<int>> splitDict,
            Workbook sourceWorkbook,
            Worksheet sourceWorksheet)
        {
            m_model = model;
            m_progressBars = progressBars;
            m_splitDict = splitDict;
            if (String.IsNullOrEmpty(m_model.SelectDirPath))
            {
                MessageBoxExt.Show("please_select_target_dir");
                return;
            }
            if (!Directory.Exists(m_model.SelectDirPath))
            {
                MessageBoxExt.Show($"{m_model.SelectDirPath}文件夹不存在！");
                return;
            }
            InitProgreessBar();

            if (!m_model.IsWorkbook)
            {
                SplitParimaryField2NewWorkbook_MinorField2Worksheet(sourceWorkbook, sourceWorksheet);
                return;
            }

            Split_WorkSheet split_WorkSheet = new Split_WorkSheet(this.SplitParimaryField2NewWorkbook_MinorField2Worksheet);
            ForeachCurrentWorkbook(sourceWorkbook, sourceWorksheet, split_WorkSheet);
        }

        /// <summary>
        /// Makes one workbook per value of the first key field and one sheet in it per key. A new
        /// primary value closes the previous workbook with saving, opens a new one and saves it
        /// under a template name in the folder. A primary value already in primaryFieldDict adds a
        /// sheet to the workbook that is open at that moment. Each sheet is named from the second
        /// field, and the workbook is saved after every key.
        /// </summary>
        private void SplitParimaryField2NewWorkbook_MinorField2Worksheet(Workbook sourceWorkbook, Worksheet sourceWorksheet)
        {
            string primaryField = string.Empty;
            string minorField;
            Workbook workbook = null;
            Worksheet newWorksheet;

            Microsoft.Office.Interop.Excel.Range sourceRange = m_model.TargetDataSource;
            var col = sourceRange.Columns.Count; //列数
            Dictionary<string, bool> primaryFieldDict = new Dictionary<string, bool>();
            var idx = 0;
            foreach (var keyType in m_model.WaitSplitItems)
            {
                Pause();
                var keyInfo = keyType;
                var rows = m_splitDict[keyInfo];
                object[,] tempArray = SplitArray(sourceRange, rows, col);
                primaryField = keyInfo.FirstField;
                // primaryFieldDict records which primary values already got a workbook; only the
                // first sighting opens a new one.
                if (!primaryFieldDict.ContainsKey(primaryField))
                {
                    primaryFieldDict.Add(primaryField, true);
                    if (null != workbook)
                    {
                        workbook.Close(true, Type.Missing, Type.Missing);
                    }
                    workbook = Connect.ExcelApp.Workbooks.Add(XlSheetType.xlWorksheet);
                    if (!m_model.IsBasedOnCurrentWorksheet)
                    {
                        newWorksheet = workbook.ActiveSheet;
                    }
                    else
                    {
                        newWorksheet = BaseOrNewSheet(workbook, sourceRange);
                        workbook.Sheets[1].Delete();
                    }

                    // The file name fills the template with the first sheet's name, the primary
                    // value and idx; invalid file-name characters become "_".
                    string path = Path.Combine(m_model.SelectDirPath, string.Join("_", GetTableName(newWorksheet.Name, primaryField, idx).Split(Path.GetInvalidFileNameChars())));
                    try
                    {
                        var flag = m_model.SuffixName.Equals(".xlsx") ? (int)(XlFileFormat.xlOpenXMLWorkbook) : (int)(XlFileFormat.xlExcel12);
                        workbook.SaveAs(path + m_model.SuffixName, flag, Type.Missing, Type.Missing, Type.Missing, false, XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing); //Workbook.SaveAs(文件名，格式，备份密码，文件共享密码，以只读方式打开，创建新文件，保存选项，语言，程序运行过程中是否显示警告
                    }
                    catch (Exception ex)
                    {
                        s_log.Error(ex);
                    }
                }
                else
                {
                    // Same primary value: the sheet is added to the open workbook and moved behind
                    // its other sheets.
                    if (!m_model.IsBasedOnCurrentWorksheet)
                    {
                        newWorksheet = workbook.Sheets.Add();
                    }
                    else
                    {
                        newWorksheet = BaseOrNewSheet(workbook, sourceRange);
                    }
                    newWorksheet.Move(After: workbook.Sheets[workbook.Sheets.Count]);
                }
                minorField = keyInfo.SecondField;
                // An empty second field keeps the sheet's current name.
                if (!string.IsNullOrEmpty(minorField))
                {
                    newWorksheet.Name = GetTableName(newWorksheet.Name, minorField, idx);
                }
                IfAddTableHeader(newWorksheet, sourceRange);
                SetBodyContent(tempArray, sourceRange, col, rows, newWorksheet);
                WorksheetOptEndAction(newWorksheet);
                IfCopyOtherSheets(workbook, newWorksheet, sourceWorkbook, sourceWorksheet);
                workbook.Save();
                idx++;
            }
            // Closes with saving the last workbook, which the loop leaves open.
            if (null != workbook)
            {
                workbook.Close(true, Type.Missing, Type.Missing);
            }
        }

        /// <summary>
        /// Copies the whole source sheet, keeping its layout and its data, from which SetBodyContent
        /// removes the rows of the other keys. The copy is placed last in the target workbook.
        /// </summary>
        private static Worksheet BaseOrNewSheet(Workbook workbook, Microsoft.Office.Interop.Excel.Range sourceRange)
        {
            sourceRange.Parent.Copy(After: workbook.Sheets[workbook.Sheets.Count]);
            Worksheet newWorksheet = workbook.Sheets[workbook.Sheets.Count];
            return newWorksheet;
        }

        /// <summary>
        /// When IsPersistWorksheet is set, copies the source workbook's other sheets behind the
        /// target sheet. Each copy goes after the previous one, keeping the source order. In
        /// workbook mode every sheet being split is left out; otherwise only the source sheet is
        /// left out.
        /// </summary>
        private void IfCopyOtherSheets(Workbook targetWorkbook, Worksheet targetWorksheet, Workbook sourceWorkbook, Worksheet sourtWorksheet)
        {
            if (!m_model.IsPersistWorksheet)
            {
                return;
            }
            foreach (Microsoft.Office.Interop.Excel.Worksheet sheet in sourceWorkbook.Worksheets)
            {
                if (m_model.IsWorkbook)
                {
                    bool isSplitSheet = IsSplitSheet(sheet);
                    if (!isSplitSheet)
                    {
                        sheet.Copy(After: targetWorksheet);
                        // Excel's Copy returns nothing, so the copy is found as the last sheet and
                        // becomes the anchor for the next copy.
                        targetWorksheet = targetWorkbook.Sheets[targetWorkbook.Sheets.Count];
                    }
                    continue;
                }


                if (sheet != sourtWorksheet)
                {
                    sheet.Copy(After: targetWorksheet);
                    targetWorksheet = targetWorkbook.Sheets[targetWorkbook.Sheets.Count];
                }
            }
        }

        /// <summary>
        /// Linear search of the configured split sheets for sht, by comparing references.
        /// </summary>
        private bool IsSplitSheet(dynamic sht)
        {
            bool result = false;
            foreach (var item in m_model.CurrentWorkbookInfo.SplitWorksheetInfos)
            {
                if (item.Worksheet == sht)
                {
                    result = true;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// The order matters: the totals row is written before columns are deleted, and the
        /// numbering column is inserted last, so the column letters in DeleteColumns refer to the
        /// data layout.
        /// </summary>
        private void WorksheetOptEndAction(Worksheet sht)
        {
            IfIgnoreDeleteComment(sht);
            IfAddStatInfoRow(sht);
            IfDeleteColumns(sht);
            IfAddColumnIndex(sht);

            if (!m_model.IsWorkbook)
            {
                UpdateProgressBar();
            }
        }

        private void IfIgnoreDeleteComment(Worksheet worksheet)
        {
            if (m_model.IsIgnoreComment)
            {
                // Clears comments on the new sheet over the same address that the data source has
                // on the source sheet.
                worksheet.Range[m_model.TargetDataSource.Address[Type.Missing, Type.Missing, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing], Type.Missing].ClearComments();
            }
        }

        private void UpdateProgressBar()
        {
            foreach (var progressBar in m_progressBars)
            {
                progressBar.Value += 1;
            }
        }

        /// <summary>
        /// Each listed letter deletes a whole column of the sheet as it stands after the previous
        /// deletions; a failure is logged and the other columns are still tried.
        /// </summary>
        private void IfDeleteColumns(Worksheet sht)
        {
            if (m_model.IsDeleteColumn)
            {
                foreach (var item in m_model.DeleteColumns)
                {
                    try
                    {
                        sht.Columns[item + ":" + item, Type.Missing].Delete();
                    }
                    catch (Exception e)
                    {
                        s_log.Error(e);
                    }
                }
            }
        }

        /// <summary>
        /// Fills the body below the header. For a fresh sheet, ignoring formats with values only
        /// writes the array at once, and other options copy the source rows. For a copied source
        /// sheet, the rows of other keys are deleted.
        /// </summary>
        private void SetBodyContent(object[,] tempArray, Microsoft.Office.Interop.Excel.Range sourceRange, int lastColumn, List<int> rows, Worksheet sheet)
        {
            m_rows = rows;
            if (!m_model.IsBasedOnCurrentWorksheet)
            {
                // 将数据内容直接
                if (m_model.FormulaConvertValue && m_model.IgnoreFormat)
                {
                    //如果忽略格式的直接将数据数组直接复制到新的工作表中
                    ((Microsoft.Office.Interop.Excel.Range)sheet.Cells[m_model.HeaderLineCount + 1, 1]).Resize[Information.UBound(tempArray, 1) + 1, lastColumn].Value2 = tempArray;
                }
                else
                {
                    //将数据拷贝到新工作表中
                    CopyRange(rows, sheet, sourceRange, lastColumn);
                }
            }
            else
            {
                DeleteRange(rows, sheet);
            }
        }

        /// <summary>
        /// Walks from the last used row up to the row below the header and deletes every row whose
        /// number is not in rows. Going bottom-up keeps the numbers of rows not yet checked
        /// unchanged by deletions. The numbers are compared with the 1-based range row indexes kept
        /// in rows.
        /// </summary>
        private void DeleteRange(List<int> rows, Worksheet sheet)
        {
            for (int i = sheet.UsedRange.Rows.Count; i > m_model.HeaderLineCount; i--)
            {
                if (!rows.Contains(i))
                {
                    sheet.Rows[i + ":" + i, Type.Missing].Delete(XlDirection.xlUp);
                }
            }
        }

        /// <summary>
        /// Copies the key's rows in batches of up to 255 joined row areas, pasting each batch below
        /// the last non-empty row, or at A1 on an empty sheet. Each paste pastes format and width
        /// first, then everything, then values again when formulas are converted. It iterates
        /// m_rows, which SetBodyContent sets to the same list as rows.
        /// </summary>
        private void CopyRange(List<int> rows, _Worksheet new_sheet, Microsoft.Office.Interop.Excel.Range sourceRange, int lastColumn)
        {
            int i;
            //5.将数据写入新的工作表中
            //下边是用低效的copy方式复制。 2021-4-11
            i = 0;
            Microsoft.Office.Interop.Excel.Range range = null;
            foreach (int row1 in m_rows)
            {
                i++;
                if (i == 1)
                {
                    // Each row area spans the source range's columns, starting at column A of the
                    // range.
                    range = sourceRange.Range["a" + row1.ToString()].Resize[Type.Missing, lastColumn];
                }
                else
                {
                    range = Connect.ExcelApp.Union(range, sourceRange.Range["a" + row1.ToString()].Resize[Type.Missing, lastColumn]);
                }

                // 当小于255行时一次性复制
                if (i == 255)
                {
                    if (Connect.ExcelApp.WorksheetFunction.CountA(new_sheet.UsedRange) > 0)
                    {
                        range.Copy();
                        // The last row holding a value is found by searching "*" backwards by
                        // rows; the batch goes one row below it.
                        Microsoft.Office.Interop.Excel.Range nextRange = (Microsoft.Office.Interop.Excel.Range)new_sheet.Cells[new_sheet.UsedRange.Find("*", Type.Missing, XlFindLookIn.xlValues, Type.Missing, XlSearchOrder.xlByRows, XlSearchDirection.xlPrevious).Row + 1, 1];
                        nextRange.PasteFormat4Width();
                        nextRange.PasteSpecial(XlPasteType.xlPasteAll, XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
                        if (m_model.FormulaConvertValue)
                        {
                            nextRange.PasteSpecial(XlPasteType.xlPasteValues, XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
                        }
                    }
                    else
                    {
                        range.Copy();
                        Microsoft.Office.Interop.Excel.Range nextRange = (Microsoft.Office.Interop.Excel.Range)new_sheet.Cells[1, 1];
                        nextRange.PasteFormat4Width();
                        nextRange.PasteSpecial(XlPasteType.xlPasteAll, XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
                        if (m_model.FormulaConvertValue)
                        {
                            nextRange.PasteSpecial(XlPasteType.xlPasteValues, XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
                        }
                    }
                    Connect.ExcelApp.CutCopyMode = XlCutCopyMode.xlCopy;
                    i = 0;
                    range = null;
                }
            }
            // Pastes the final partial batch, which holds fewer than 255 rows.
            if (i > 0)
            {
                if (Connect.ExcelApp.WorksheetFunction.CountA(new_sheet.UsedRange) > 0)
                {
                    range.Copy();
                    Microsoft.Office.Interop.Excel.Range nextRange = (Microsoft.Office.Interop.Excel.Range)new_sheet.Cells[new_sheet.UsedRange.Find("*", Type.Missing, XlFindLookIn.xlValues, Type.Missing, XlSearchOrder.xlByRows, XlSearchDirection.xlPrevious).Row + 1, 1];
                    nextRange.PasteFormat4Width();
                    nextRange.PasteSpecial(XlPasteType.xlPasteAll, XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);

                    if (m_model.FormulaConvertValue)
                    {
                        nextRange.PasteSpecial(XlPasteType.xlPasteValues, XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
                    }
                }
                else
                {
                    range.Copy();
                    Microsoft.Office.Interop.Excel.Range nextRange = (Microsoft.Office.Interop.Excel.Range)new_sheet.Cells[1, 1];
                    nextRange.PasteFormat4Width();
                    nextRange.PasteSpecial(XlPasteType.xlPasteAll, XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
                    if (m_model.FormulaConvertValue)
                    {
                        nextRange.PasteSpecial(XlPasteType.xlPasteValues, XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
                    }
                }

                Connect.ExcelApp.CutCopyMode = XlCutCopyMode.xlCut;
            }

            // With IgnoreFormat, formats pasted by the copy are cleared afterwards from the whole
            // used range.
            if (m_model.IgnoreFormat)
            {
                new_sheet.UsedRange.ClearFormats();
            }
        }

        /// <summary>
        /// Copies the first HeaderLineCount rows of the source range, full width, to A1 of the new
        /// sheet; with no header lines, nothing is copied.
        /// </summary>
        private void IfAddTableHeader(Worksheet newSheet, Microsoft.Office.Interop.Excel.Range sourceRange)
        {
            //8.复制表头
            if (m_model.HeaderLineCount > 0)
            {
                sourceRange.Parent.Range[sourceRange.Cells[1, 1], sourceRange.Cells[m_model.HeaderLineCount, sourceRange.Columns.Count]].Copy(newSheet.Cells[1, 1]);
                if (m_model.FormulaConvertValue && m_model.IgnoreFormat)
                {
                    newSheet.UsedRange.ClearFormats();
                }
            }
        }

        /// <summary>
        /// Builds a 0-based array holding only the given rows; for rows [3, 7] the new array's row
        /// 0 is source row 3 and row 1 is source row 7, with columns shifted down by one.
        /// </summary>
        private object[,] SplitArray(Microsoft.Office.Interop.Excel.Range range, List<int> rows, int lastColumn)
        {
            object[,] tempArray = new object[rows.Count, lastColumn];
            var tempData = range.Value;

            int i = 0;
            foreach (int row in rows)
            {
                for (var j = 1; j <= lastColumn; j++)
                {
                    tempArray[i, j - 1] = tempData[row, j];
                }
                i++;
            }

            return tempArray;
        }

        /// <summary>
        /// Fills the NewTableName template; for example "&lt;工作表&gt;-&lt;关键字&gt;" with "Data",
        /// "East" and 2 gives "Data-East". Tabs are then removed.
        /// </summary>
        private string GetTableName(string sht, string key, int i)
        {
            string newtable = m_model.NewTableName.Replace("<工作表>", sht).Replace("<关键字>", key).Replace("<序号>", i.ToString());
            return newtable.Replace("\t", "");
        }

        /// <summary>
        /// 如果增加一列序号， 则更新表身序号
        /// </summary>
        /// <param name="worksheet"></param>
        private void IfAddColumnIndex(Microsoft.Office.Interop.Excel.Worksheet worksheet)
        {
            if (m_model.IsAddIndexColumn)
            {
                //A1是标题名，序号为1
                Connect.ExcelApp.Columns["A:A", Type.Missing].Insert(Shift: XlDirection.xlToRight, CopyOrigin: XlInsertFormatOrigin.xlFormatFromLeftOrAbove);
                Connect.ExcelApp.Cells[1, 1].Value = s_column_index_title_name;
                // A totals row, when present, is the last used row and gets no number.
                var ilastRowNum = m_model.IsAddFormula2Buttom ? 1 : 0;
                // For example, one header row, nine data rows and a totals row give a last row of
                // 11, so rows 2 to 10 get 1 to 9.
                for (var i = 2; i <= GetLastRow(worksheet) - ilastRowNum; i++)
                {
                    Connect.ExcelApp.Cells[i, 1].Value = (int)(i - 1);
                }
            }
        }

        /// <summary>
        /// For a fresh sheet, the used row count is the last row. For a copied source sheet, it is
        /// the key's row count plus header and footer lines; for example 10 rows, 2 header and 1
        /// footer give 13.
        /// </summary>
        private int GetLastRow(Worksheet sht)
        {
            if (!m_model.IsBasedOnCurrentWorksheet)
            {
                return sht.UsedRange.Rows.Count;
            }
            else
            {
                return m_rows.Count + m_model.HeaderLineCount + m_model.CurrentWorkbookInfo.TableFooterLineCount;
            }
        }

        /// <summary>
        /// 增加统计信息
        /// </summary>
        /// <param name="sht"></param>
        private void IfAddStatInfoRow(Worksheet sht)
        {
            if (m_model.IsAddFormula2Buttom)
            {
                // The label goes below the last row, in the data source's first column; a Sum
                // formula gets the sum label, and any other formula the average label.
                var usedLastRowNum = GetLastRow(sht);
                //增加合计或平均值
                if (m_model.Formula.Equals("=Sum({0})"))
                {
                    Connect.ExcelApp.Cells[usedLastRowNum + 1, m_model.TargetDataSource.Cells[1, 1].Column].Value = "合计";
                }
                else
                {
                    Connect.ExcelApp.Cells[usedLastRowNum + 1, m_model.TargetDataSource.Cells[1, 1].Column].Value = "平均";
                }

                foreach (var item in m_model.Columns)
                {
                    // Formula holds {0} for the range; with column C, one header row and last row
                    // 13 this writes =Sum(C2:C13) into C14.
                    Connect.ExcelApp.Range[item + (usedLastRowNum + 1), Type.Missing].Formula = string.Format(m_model.Formula, item + (m_model.HeaderLineCount + 1) + ":" + item + (usedLastRowNum));
                }
            }
        }

        /// <summary>
        /// Pumps pending window messages through DoEvents so the progress bars can repaint, then
        /// clears the clipboard after the previous key's copies.
        /// </summary>
        private void Pause()
        {
            Microsoft.VisualBasic.ApplicationServices.WindowsFormsApplicationBase appBase = new Microsoft.VisualBasic.ApplicationServices.WindowsFormsApplicationBase();
            appBase.DoEvents();
            System.Windows.Clipboard.Clear();
        }
    }
}
