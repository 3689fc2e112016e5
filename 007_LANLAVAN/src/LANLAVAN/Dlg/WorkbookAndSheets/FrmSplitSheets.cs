/*
 * Splits the rows of the active sheet's used range into separate outputs, one per split item the
 * user has moved into the chosen list, with an optional block of heading rows placed at the top of
 * each. On load the form captures the range, its values and its column count. The OK button wraps
 * DoSplit in paired Excel start and end calls and reports any exception. DoSplit packs the form
 * state into a SplitSheetDataModel, switches calculation to manual and dispatches by the chosen
 * option; after a normal run, DoEndAction restores automatic calculation and shows the summary.
 * Row lists come from m_splitDict, keyed by split item. Each writer either pastes a value array,
 * when formulas become values and formats are ignored, or copies source rows one at a time through
 * CopyRange.
 */
#region

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LANLAVAN.Dlg;
using LANLAVAN.Language;
using LANLAVAN.Melretro.KLocalhost;
using SymeLia.Common;
using SymeLia.Common.KExtensions;
using SymeLia.Common.Units;
using SymeLia.MainTab.Dlg.WorkbookAndSheets.Model;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic.ApplicationServices;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic.Logging;
using CompareMethod = Microsoft.VisualBasic.CompareMethod;
using VBStrings = Microsoft.VisualBasic.Strings;

#endregion

namespace LANLAVAN.Dlg.WorkbookAndSheets
{
    /// <summary>
    /// 工作簿拆分
    /// </summary>
    public partial class FrmSplitSheets : FrmBase
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public FrmSplitSheets()
        {
            this.InitializeComponent();

            // This static switch turns off cross-thread access checks for every control in the
            // process, not just for this form.
            Control.CheckForIllegalCrossThreadCalls = false;

            // The title text for the folder picker comes from the language table under the key
            // please_dir.
            this.txtDirectory.Title = LanguageHelper.GetValue("please_dir");
        }


        private void FrmMergeSheets_Load(object sender, EventArgs e)
        {
            this.fraProgress.Value = 0;

            //获取数据范围
            if (Connect.ExcelApp.GetActiveSheet().UsedRange.Cells.Count > 1)
            {
                // Only a used range of more than one cell is taken; a single-cell or empty sheet
                // leaves m_sourceRange, m_arrayData and m_lastColumn unset.
                m_sourceRange = Connect.ExcelApp.GetActiveSheet().UsedRange;
                txtSelectedRange.SelectRange = m_sourceRange;
                m_sourceRange.DeleteBlank();
                // Values are read after DeleteBlank, so the array matches the range as it stands
                // after that call; for a multi-cell range Excel returns a 1-based two-dimensional
                // array.
                m_arrayData = m_sourceRange.Value;
                // The column count fixes the width of every row written later, in both the array
                // path and CopyRange.
                m_lastColumn = m_sourceRange.Columns.Count;
            }

            //标题行上设置下拉框
            for(int i=1;i<=20;i++)
            {
                // Heading row choices run from 1 to 20; the combo text is parsed by GetNumber, so
                // typed non-numeric text throws when the model is built.
                this.cmbHeadingRows.Items.Add(i);
            }

            //设置当前信息
            this.chkTitle_CheckedChanged(null, null);
            this.optCurrenWorkbook_CheckedChanged(null, null);
        }

        private void chkSubFolder_CheckedChanged(object sender, EventArgs e)
        {
            // Re-runs GetList whenever the subfolder option is toggled.
            this.GetList();
        }

        private void chkSpecificCharacter_CheckedChanged(object sender, EventArgs e)
        {
            // The text box is usable only while the option is checked; focus moves into it so the
            // user can type at once.
            if (this.chkSpecificCharacter.Checked)
            {
                txtSpecificCharacter.Enabled = true;
                txtSpecificCharacter.Focus();
            }
            else
            {
                this.txtSpecificCharacter.Enabled = false;
            }
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            try
            {
                // The start and end calls are paired through finally, so the end call runs even
                // when DoSplit throws.
                KApplication.RunExcelApiActionsStart(XlEnableCancelKey.xlErrorHandler, false, false, false);
                this.DoSplit();
            }

            catch(Exception ex)
            {
                // A split that fails midway may leave part of its output, so the user is told.
                s_log.Error(ex);
                // The exception message goes to the user, and the full exception goes to the log.
                MessageBoxExt.Show(ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error, this);
            }
            finally
            {
                KApplication.RunExcelApiActionsEnd(true, true, true);
            }
        }

        /// <summary>
        /// Empty text means 0; any other text must be an integer, because Convert.ToInt32 throws
        /// FormatException or OverflowException otherwise.
        /// </summary>
        private int GetNumber(System.Windows.Forms.TextBox textBox)
        {
            if (!String.IsNullOrEmpty(textBox.Text))
            {
                return Convert.ToInt32(textBox.Text);
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Same rule as the TextBox overload, applied to a plain string such as the heading-rows
        /// combo text.
        /// </summary>
        private int GetNumber(string content)
        {
            if (!String.IsNullOrEmpty(content))
            {
                return Convert.ToInt32(content);
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// 获得当前设置的数据结构体
        /// </summary>
        /// <returns></returns>
        private SplitSheetDataModel GetCurrentDataModel()
        {
            // The writers test only HeaderLineCount, not IsContainsHeaderLine, when deciding
            // whether to copy headings.
            var model = new SplitSheetDataModel()
            {
                TargetDataSource = this.txtSelectedRange.SelectRange,
                IsContainsHeaderLine = this.chkTitle.Checked,
                HeaderLineCount = this.GetNumber(cmbHeadingRows.Text),
                WaitSplitItems = new List<string>()
            };

            // Items are taken in list order; SplitAllItemSaveasNewWorkbook writes its files in
            // this order.
            foreach (var item in this.lstExpectantSplitItems.Items)
            {
                model.WaitSplitItems.Add(item.ToString());
            }

            // If none of the three options is checked, SplitOption keeps the value the model was
            // created with.
            if (this.optCurrenWorkbook.Checked)
            {
                model.SplitOption = SplitOption.AllSplitItemSaveasCurrentWorkbook;
            }
            else if (this.optNewWorkbook.Checked)
            {
                model.SplitOption = SplitOption.AllSplitItemSaveasNewWorkbook;
            }
            else if(this.optMainSplitFieldsNewWorkbook.Checked)
            {
                model.SplitOption = SplitOption.ParimaryField2NewWorkbook_MinorField2Worksheet;
            }

            // Both flags must be set for the writers to take the faster value-array path.
            model.FormulaConvertValue = this.chkFormulaTransformationValue.Checked;
            model.IgnoreFormat = this.chkIgnoreFormat.Checked;
            // The folder path comes straight from the text box; an empty path makes the
            // new-workbook writers stop with a prompt.
            model.SelectDirPath = txtDirectory.TextBox.Text;
            return model;

        }

        /// <summary>
        /// 实现拆分
        /// </summary>
        private void DoSplit()
        {
            // ShowProcgress sets this through ref when the item count is large enough; DoEndAction
            // uses it to hide the progress controls.
            var bProgress = false;
            var model = this.GetCurrentDataModel();

            // With nothing chosen, the method shows a message and returns before the calculation
            // mode is touched, so nothing needs restoring.
            if (model.WaitSplitItems.Count <= 0)
            {
                MessageBoxExt.Show("wait_split_frame_is_not_data", this);
                return;
            }

            // Manual calculation keeps Excel from recalculating after each pasted row; DoEndAction
            // switches it back.
            this.g_xlApp.Calculation = XlCalculation.xlCalculationManual;
            // CheckArgs4Warning receives the model before any output is written.
            this.CheckArgs4Warning(model);

            this.lblSummary.Visible = false;
            this.lblSummary.Text = "";

            if (model.SplitOption == SplitOption.AllSplitItemSaveasCurrentWorkbook)
            {
                SplitAllItemSaveAsCurrentWorkbook(ref bProgress, model);
            }

            else if (model.SplitOption == SplitOption.AllSplitItemSaveasNewWorkbook)
            {
                SplitAllItemSaveasNewWorkbook(ref bProgress, model);
            }
            else if (model.SplitOption == SplitOption.ParimaryField2NewWorkbook_MinorField2Worksheet)
            {
                SplitParimaryField2NewWorkbook_MinorField2Worksheet(ref bProgress, model);
            }

            // This runs only when no branch threw, because it is not in a finally block.
            DoEndAction(bProgress);

        }

        /// <summary>
        /// (主拆分字段-工作簿，次拆分字段-工作表)
        /// </summary>
        /// <param name="bProgress"></param>
        /// <param name="model"></param>
        private void SplitParimaryField2NewWorkbook_MinorField2Worksheet(ref bool bProgress, SplitSheetDataModel model)
        {
            // Holds the main part of the previous key; starting empty makes the first key open a
            // workbook, provided its main part is not empty.
            string last = string.Empty; // 上一个工作簿标签
            if (!string.IsNullOrEmpty(model.SelectDirPath))
            {
                this.ShowProcgress(ref bProgress, model);

                //按结构体排序，确保相同结构体在一起，否则建新工作簿的办法会有问题。
                var keyList = m_expectantSplitItemsDict.Keys.ToList();
                // Keys come from the chosen-items dictionary, not from model.WaitSplitItems, and
                // are sorted as whole strings.
                this.ExpectantSplitItemsSortEx(keyList);

                // Only one output workbook is open at a time; csheet is the sheet being filled
                // inside it.
                Workbook workbook = null;
                Worksheet csheet = null;

                //填充值数组会更快，但是原来的公式会丢失
                if (model.FormulaConvertValue && model.IgnoreFormat)
                {
                    int i = 0;
                    foreach (var key in keyList)
                    {
                        // Pumps pending window messages so the form can repaint and respond
                        // between items.
                        new WindowsFormsApplicationBase().DoEvents();
                        Clipboard.Clear();
                        // The key's row numbers are joined, for example as "3,7,12"; the same
                        // string feeds aSplit here and CopyRange in the slower path.
                        var rangeIndex = String.Join(",", this.m_splitDict[key]);
                        object[,] tempArray = this.aSplit(rangeIndex);

                        // Keys take the form main-sub; only the text before the first '-' picks
                        // the workbook.
                        string[] arrKeyMain = VBStrings.Split(key, "-", -1, CompareMethod.Binary); // 拆分
                        string currentFieldNameMain = arrKeyMain[0];//当前主字段


                        // Example with sorted keys East-A, East-B, West-A: East-A opens East.xlsx
                        // and uses its first sheet, East-B adds a second sheet there, and West-A
                        // closes East.xlsx with saving and opens West.xlsx.
                        if (currentFieldNameMain != last)
                        {
                            //之前的关闭
                            if (workbook != null)
                            {
                                // Close(true) saves the finished workbook before the next one is
                                // created.
                                workbook.Close(true);
                            }

                            // The single-sheet template means the first key of a group fills the
                            // one sheet the new workbook contains.
                            workbook = g_xlApp.Workbooks.Add(XlWBATemplate.xlWBATWorksheet);//创建新工作簿

                            csheet = workbook.ActiveSheet as Worksheet;
                            // The main part, passed through ValidFilename, becomes the file name;
                            // the workbook is saved as .xlsx at once, and later writes go through
                            // Save or Close(true).
                            var outputFilePath = Path.Combine(model.SelectDirPath, currentFieldNameMain.ValidFilename());
                            workbook.SaveAs(outputFilePath + ".xlsx", XlFileFormat.xlOpenXMLWorkbook,
                                                           System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, false, XlSaveAsAccessMode.xlNoChange, System.Reflection.Missing.Value,
                                                           System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
                            last = currentFieldNameMain;
                        }
                        else//已经有分区数据
                        {
                            // Sheets.Add inserts before the active sheet, so Move puts the new
                            // sheet last and keeps the sheets in key order.
                            csheet = workbook.Sheets.Add() as Worksheet;
                            csheet.Move(After: workbook.Sheets[workbook.Sheets.Count]);//接着上一个的区域复用
                        }

                        string[] arrKey = VBStrings.Split(key, "-", -1, CompareMethod.Binary); // 拆分
                        // A key with exactly one '-' names the sheet after its second part; any
                        // other key leaves Excel's default sheet name.
                        if (arrKey.Count() == 2)
                        {
                            csheet.Name = arrKey[1];//子字段
                        }

                        //目标表格，标题行的超链接处理，复制时地址会变化
                        if (model.HeaderLineCount > 0)
                        {
                            // The headings are copied to A1, then formats are cleared on the
                            // sheet, which at this point holds only the headings.
                            m_headingRowsRange.Copy(csheet.Cells[1, 1]);
                            csheet.UsedRange.ClearFormats();
                        }

                        ((Range)csheet.Cells[model.HeaderLineCount + 1, 1]).Resize[tempArray.GetLength(0), m_lastColumn].Value2 = tempArray;

                        // Saving after each key keeps the file on disk current in this path.
                        workbook.Save();
                        // Progress is taken before the item is counted: with 4 keys the bar shows
                        // 0, 25, 50 and 75, and this path never reaches 100.
                        var dValue2 = i * 1.0 / keyList.Count;
                        if (bProgress)
                        {
                            this.UpdateProgress(dValue2);
                        }
                        i += 1;
                    }

                    // The last group is never closed inside the loop, so it is closed and saved
                    // here.
                    if (workbook != null)
                    {
                        workbook.Close(true);//最后关闭工作簿
                    }
                }
                else
                {
                    // This slower path copies rows with their formulas and formats, and CopyRange
                    // then applies whichever of the two options is set.
                    int i = 0;
                    foreach (var key in keyList)
                    {
                        new WindowsFormsApplicationBase().DoEvents();
                        Clipboard.Clear();
                        var rangeIndex = String.Join(",", this.m_splitDict[key]);
                        object[,] tempArray = this.aSplit(rangeIndex);

                        string[] arrKeyMain = VBStrings.Split(key, "-", -1, CompareMethod.Binary); // 拆分
                        string currentFieldNameMain = arrKeyMain[0];//主字段

                        if (currentFieldNameMain != last)
                        {
                            //之前的关闭
                            if (workbook != null)
                            {
                                workbook.Close(true);
                            }

                            workbook = g_xlApp.Workbooks.Add(XlWBATemplate.xlWBATWorksheet);//创建新工作簿
                            csheet = workbook.ActiveSheet as Worksheet;
                            var outputFilePath = Path.Combine(model.SelectDirPath, currentFieldNameMain.ValidFilename());
                            workbook.SaveAs(outputFilePath + ".xlsx", XlFileFormat.xlOpenXMLWorkbook,
                                                           System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, false, XlSaveAsAccessMode.xlNoChange, System.Reflection.Missing.Value,
                                                           System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
                            last = currentFieldNameMain;
                        }
                        else//已经有分区数据
                        {
                            csheet = workbook.Sheets.Add() as Worksheet;
                            csheet.Move(After: workbook.Sheets[workbook.Sheets.Count]);//接着上一个的区域复用
                        }

                        //工作簿名修改为主字段，次级字段为Sheet
                        string currentFieldNameSub = VBStrings.Split(key, "-", -1, CompareMethod.Binary)[1]; //子字段
                        csheet.Name = currentFieldNameSub;

                        //目标表格，标题行的超链接处理，复制时地址会变化,表格直接指定A1
                        if (model.HeaderLineCount > 0)
                        {
                            // Headings go to A1 with their formats kept; CopyRange then appends
                            // rows below them and may clear formats for the whole sheet.
                            m_headingRowsRange.Copy(csheet.Cells[1, 1]);
                        }

                        // There is no Save per key in this path; Close(true) writes each workbook
                        // when its group ends.
                        this.CopyRange(rangeIndex, csheet);
                        var dValue2 = i * 1.0 / keyList.Count;
                        if (bProgress)
                        {
                            this.UpdateProgress(dValue2);
                        }
                        i += 1;
                    }


                    if (workbook != null)
                    {
                        workbook.Close(true);//最后关闭工作簿
                    }
                }
            }
            else
            {
                // With no output folder the user only gets a prompt, and bProgress stays false.
                MessageBoxExt.Show("please_select_target_dir", this);
            }
        }

        private void ShowProcgress(ref bool bProgress, SplitSheetDataModel model)
        {
            // The count must be strictly greater than s_showProgress, so with the value 10 it
            // takes 11 or more items.
            if (model.WaitSplitItems.Count > s_showProgress)
            {
                this.fraProgress.Visible = true;
                bProgress = true;
                lblSummary.Visible = true;
            }
        }

        /// <summary>
        /// 新建工作簿，每个结构体保存为一个单独的工作簿
        /// </summary>
        /// <param name="bProgress"></param>
        /// <param name="model"></param>
        private void SplitAllItemSaveasNewWorkbook(ref bool bProgress, SplitSheetDataModel model)
        {
            // An empty folder path stops the method with a prompt before any workbook is created.
            if (!String.IsNullOrEmpty(model.SelectDirPath))
            {
                this.ShowProcgress(ref bProgress, model);

                double dValue;
                if (model.FormulaConvertValue && model.IgnoreFormat) //填充值数组会更快，但是原来的公式会丢失
                {
                    int i = 0;
                    foreach (var item in model.WaitSplitItems)
                    {
                        new WindowsFormsApplicationBase().DoEvents();
                        Clipboard.Clear();
                        var rangeIndex = String.Join(",", this.m_splitDict[item]);
                        object[,] tempArray = this.aSplit(rangeIndex);
                        // Each item gets a new single-sheet workbook, which is closed again before
                        // the next item.
                        Workbook newWorkbook = g_xlApp.Workbooks.Add(XlWBATemplate.xlWBATWorksheet);
                        Worksheet sheet = newWorkbook.ActiveSheet as Worksheet;

                        if (model.HeaderLineCount > 0)
                        {
                            this.m_headingRowsRange.Copy(sheet.Cells[1, 1]);
                            sheet.UsedRange.ClearFormats();
                        }

                        ((Range)sheet.Cells[model.HeaderLineCount + 1, 1]).Resize[Microsoft.VisualBasic.Information.UBound(tempArray, 1) + 1, m_lastColumn].Value2 = tempArray;
  
                        // The file path is the folder, a backslash, the item passed through
                        // ValidFilename, and .xlsx.
                        newWorkbook.SaveAs(model.SelectDirPath + @"\" + item.ValidFilename() + ".xlsx", XlFileFormat.xlOpenXMLWorkbook, Missing.Value, Missing.Value,
                                                   Missing.Value, false, XlSaveAsAccessMode.xlNoChange, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);
                        // Closing right after SaveAs leaves at most one output workbook open at a
                        // time.
                        newWorkbook.Close(Missing.Value, Missing.Value, Missing.Value);

                        // Progress is counted after the item is done: with 4 items it goes 25, 50,
                        // 75, 100.
                        dValue = (i + 1.0) / model.WaitSplitItems.Count;
                        if (bProgress)
                        {
                            this.UpdateProgress(dValue);
                        }
                        i += 1;

                    }
                }
                else
                {
                    int i = 0;
                    foreach (var item in model.WaitSplitItems)
                    {
                        new WindowsFormsApplicationBase().DoEvents();
                        Clipboard.Clear();
                        var strRange = String.Join(",", this.m_splitDict[item]);
                        object[,] tempArray = this.aSplit(strRange);
                        Workbook newWorkbook = g_xlApp.Workbooks.Add(XlWBATemplate.xlWBATWorksheet);
                        Worksheet sheet = newWorkbook.ActiveSheet as Worksheet;

                        //目标表格，标题行的超链接处理，复制时地址会变化
                        if (model.HeaderLineCount > 0)
                        {
                            this.m_headingRowsRange.Copy(sheet.Cells[1, 1]);
                        }

                        // CopyRange starts below the copied headings because it looks for the last
                        // filled row.
                        this.CopyRange(strRange, sheet);
                        newWorkbook.SaveAs(model.SelectDirPath + @"\" + item.ValidFilename() + ".xlsx", XlFileFormat.xlOpenXMLWorkbook, Missing.Value, Missing.Value,
                                               Missing.Value, false, XlSaveAsAccessMode.xlNoChange, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);

                        newWorkbook.Close(Missing.Value, Missing.Value, Missing.Value);

                        dValue = (i + 1.0) / model.WaitSplitItems.Count;
                        if (bProgress)
                        {
                            this.UpdateProgress(dValue);
                        }
                        i += 1;

                    }
                }

            }
            else
            {
                MessageBoxExt.Show("please_select_target_dir", this);
            }
        }

        private void DoEndAction(bool bProgress)
        {
            // Calculation goes back to automatic whichever branch ran.
            this.g_xlApp.Calculation = XlCalculation.xlCalculationAutomatic;
            if (bProgress)
            {
                this.fraProgress.Visible = false;
                this.lblSummary.Visible = false;
            }

            // The summary label is shown with the done text whether or not the progress controls
            // were used.
            this.lblSummary.Visible = true;
            this.lblSummary.Text = LanguageHelper.GetValue("split_done_readme");

        }

        #region 字段和辅助方法

        /// <summary>
        /// A logger shared by all instances of the form; cmdOk_Click writes failed splits to it.
        /// </summary>
        private static log4net.ILog s_log = log4net.LogManager.GetLogger(typeof(FrmSplitSheets));

        /// <summary>
        /// 拆分项多于此数时显示进度条
        /// </summary>
        private static int s_showProgress = 10;

        /// <summary>
        /// 保留公式或格式时，数据行数、新工作表数超过这两个数就建议公式转值并忽略格式
        /// </summary>
        private static int s_max_line = 2000;
        private static int s_max_sheet_count = 20;

        /// <summary>
        /// 日期型拆分值显示（作为拆分项）的格式
        /// </summary>
        private static string m_dateFormat = "yyyy-MM-dd";

        /// <summary>
        /// 数据区域及其值（下标从 1 起的二维数组）、列数、表头行区域
        /// </summary>
        private Range m_sourceRange;
        private object[,] m_arrayData;
        private int m_lastColumn;
        /// <summary>
        /// The source of the heading block copied to A1 of each output sheet.
        /// </summary>
        private Range m_headingRowsRange;

        /// <summary>
        /// 拆分项 → 它在数据数组中的各行号；已选（待拆分）拆分项（值不用）
        /// </summary>
        private Dictionary<string, List<int>> m_splitDict = new Dictionary<string, List<int>>();
        /// <summary>
        /// Only the keys matter: they mark which items are chosen and drive the order of the
        /// main/sub split.
        /// </summary>
        private Dictionary<string, string> m_expectantSplitItemsDict = new Dictionary<string, string>();

        /// <summary>
        /// 进度条显示进度（0～1）
        /// </summary>
        private void UpdateProgress(double progress)
        {
            // The value is truncated, so 0.337 becomes 33.
            this.fraProgress.Value = (int)(progress * 100);
        }

        /// <summary>
        /// 待选拆分项重新列出：全部拆分项中尚未选入待拆分的
        /// </summary>
        private void ReFillList()
        {
            // The list is rebuilt from scratch in m_splitDict's enumeration order, skipping keys
            // that are already chosen.
            this.lstChoiceSplitItems.Items.Clear();
            foreach (string key in this.m_splitDict.Keys)
            {
                if (!this.m_expectantSplitItemsDict.ContainsKey(key))
                {
                    this.lstChoiceSplitItems.Items.Add(key);
                }
            }
        }

        /// <summary>
        /// 保存到当前工作簿时不用选结果文件夹
        /// </summary>
        private void optCurrenWorkbook_CheckedChanged(object sender, EventArgs e)
        {
            this.txtDirectory.Enabled = !this.optCurrenWorkbook.Checked;
        }

        /// <summary>
        /// 拆分项排序，主字段值相同的排在一起
        /// </summary>
        private void ExpectantSplitItemsSortEx(List<string> items)
        {
            // String.CompareTo uses the current culture's comparison, not ordinal order.
            items.Sort((t1, t2) => t1.CompareTo(t2));
        }

        /// <summary>
        /// 把数据区域中 rows 所列的各行（逗号分隔的行号）依次复制到工作表已有内容之下（空表从第 1 行起）；
        /// 勾选“公式转为值”时只留值，勾选“忽略格式”时清除格式
        /// </summary>
        private void CopyRange(string rows, _Worksheet sheet)
        {
            // To find the next free row, a sheet with any content is searched backward by rows for
            // "*" in formulas, which finds the last filled row, and the row after it is used; an
            // empty sheet starts at row 1. Example: two filled heading rows give 3, while headings
            // that are entirely blank count as no content.
            int next = this.g_xlApp.WorksheetFunction.CountA(sheet.UsedRange) > 0
                ? sheet.UsedRange.Find("*", Missing.Value, XlFindLookIn.xlFormulas, Missing.Value, XlSearchOrder.xlByRows, XlSearchDirection.xlPrevious).Row + 1 : 1;
            foreach (string row in rows.Split(','))
            {
                // next++ gives each copied row its own target row, in the order the numbers appear
                // in rows.
                Range target = ((Range)sheet.Cells[next++, 1]).Resize[1, this.m_lastColumn];
                // Range["a" + row] is relative to m_sourceRange's top-left cell, so the numbers
                // are row offsets within the data range (1 is its first row), matching the array
                // indexes; Resize keeps one row and widens it to m_lastColumn columns.
                this.m_sourceRange.Range["a" + row].Resize[Missing.Value, this.m_lastColumn].Copy(target);
                // This reads the checkboxes directly rather than the model; both hold the same
                // form state during a run.
                if (this.chkFormulaTransformationValue.Checked)
                {
                    // Writing Value2 back onto itself replaces the row's formulas with their
                    // current results.
                    target.Value2 = target.Value2;
                }
            }
            if (this.chkIgnoreFormat.Checked)
            {
                // Formats are cleared once at the end, over the whole used range, headings
                // included.
                sheet.UsedRange.ClearFormats();
            }
        }

        #endregion
    }
}
