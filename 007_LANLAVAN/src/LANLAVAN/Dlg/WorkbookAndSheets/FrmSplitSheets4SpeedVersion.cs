/*
 * Splits data from a worksheet into new worksheets or workbooks, with one piece for each split
 * item and optional heading rows copied on top. Load takes the active sheet's used range as the
 * default source and fills the heading-row choices. OK pauses Excel events, builds a
 * SplitSheetDataModel from the controls and hands it to DoSplit, which switches Excel to manual
 * calculation and runs the method for the chosen SplitOption. Each split method looks up an item's
 * area in m_splitDict. It either writes the value array from aSplit straight into the sheet, when
 * formulas become values and formats are ignored, or calls CopyRange. Progress is shown only above
 * s_showProgress items, and DoEndAction restores automatic calculation and shows the finish text.
 */
using LANLAVAN.Language;
using SymeLia.Common;
using SymeLia.Common.KExtensions;
using SymeLia.Common.Units;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.ApplicationServices;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Application = Microsoft.Office.Interop.Excel.Application;
using Font = System.Drawing.Font;
using Microsoft.VisualBasic.CompilerServices;
using System.Runtime.CompilerServices;

namespace LANLAVAN.Dlg.WorkbookAndSheets
{
    public class FrmSplitSheets4SpeedVersion : SymeLia.MainTab.Dlg.WorkbookAndSheets.FrmSplitSheets_Base
    {
        public FrmSplitSheets4SpeedVersion()
            : base()
        {
            InitializeComponent();

            //跨线程可以高速处理界面数据
            CheckForIllegalCrossThreadCalls = false;
            this.txtDirectory.Title = LanguageHelper.GetValue("please_dir");
        }

        /// <summary>
        /// Resets the progress bar, takes the active sheet's used range as the default source,
        /// offers the heading-row counts and applies the option handlers once.
        /// </summary>
        private void FrmMergeSheets_Load(object sender, EventArgs e)
        {
            fraProgress.Value = 0;

            var ws = Connect.ExcelApp.GetActiveSheet();
            // The used range becomes the source only when it has more than one cell and stays
            // under both size limits. A sheet holding one value in A1 has a single cell, so the
            // source fields stay unset.
            if (((int)ws.UsedRange.Cells.Count) > 1 && ((int)ws.UsedRange.Rows.Count) < MAX_ROW_COUNT && ((int)ws.UsedRange.Columns.Count) < MAX_COLUMN_COUNT)
            {
                m_sourceRange = ws.UsedRange;
                m_sourceRange.DeleteBlank();
                this.txtSelectedRange.SelectRange = m_sourceRange;
                // The range's values are cached in m_arrayData, and m_lastColumn is the column
                // count the fast split paths use to size the block they write.
                m_arrayData = m_sourceRange.Value;
                m_lastColumn = m_sourceRange.Columns.Count;
            }

            // Offers 1 to 20 heading rows; GetCurrentDataModel converts the chosen text back into
            // an int.
            for (int row = 1; row <= 20; row++)
            {
                this.cmbHeadingRows.Items.Add(row);
            }

            // Calling both handlers with null arguments applies their logic once at load, before
            // the user touches either control.
            this.chkTitle_CheckedChanged(null, null);
            this.optCurrenWorkbook_CheckedChanged(null, null);

            // These ListBoxes are not added to the form in this method; they serve as item stores,
            // and GetCurrentDataModel reads lstExpectantSplitItems.Items.
            lstExpectantSplitItems = new ListBox();
            lstChoiceSplitItems = new ListBox();
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            try
            {
                // Excel events and updates are paused for the whole split. The finally block
                // resumes them even when DoSplit throws, and the user is told of the exception.
                KApplication.RunExcelApiActionsStart();

                DoSplit();
            }
            catch (Exception ex)
            {
                // Any exception from DoSplit, including one rethrown after calculation was
                // restored, is logged and shown in a message box owned by this form.
                s_log.Error(ex);
                LANLAVAN.Melretro.KLocalhost.MessageBoxExt.Show(ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error, this);
            }
            finally
            {
                //Excel事件重新启动
                KApplication.RunExcelApiActionsEnd();
            }
        }

        /// <summary>
        /// Reads the dialog's controls into a new SplitSheetDataModel, copying each
        /// lstExpectantSplitItems entry as a string. If neither workbook option is checked,
        /// SplitOption keeps its default value.
        /// </summary>
        private SymeLia.MainTab.Dlg.WorkbookAndSheets.Model.SplitSheetDataModel GetCurrentDataModel()
        {
            // Convert.ToInt32 throws FormatException on an empty or non-numeric heading-rows text,
            // which ends the run in cmdOk_Click's catch.
            SymeLia.MainTab.Dlg.WorkbookAndSheets.Model.SplitSheetDataModel model = new SymeLia.MainTab.Dlg.WorkbookAndSheets.Model.SplitSheetDataModel()
            {
                TargetDataSource = this.txtSelectedRange.SelectRange,
                IsContainsHeaderLine = chkTitle.Checked,
                HeaderLineCount = Convert.ToInt32(this.cmbHeadingRows.Text),
                WaitSplitItems = new List<string>(),
            };
            foreach (var item in lstExpectantSplitItems.Items)
            {
                model.WaitSplitItems.Add(item.ToString());
            }
            if (optCurrenWorkbook.Checked)
            {
                model.SplitOption = SymeLia.MainTab.Dlg.WorkbookAndSheets.Model.SplitOption.AllSplitItemSaveasCurrentWorkbook;
            }
            else if (optNewWorkbook.Checked)
            {
                model.SplitOption = SymeLia.MainTab.Dlg.WorkbookAndSheets.Model.SplitOption.AllSplitItemSaveasNewWorkbook;
            }
            model.FormulaConvertValue = chkFormulaTransformationValue.Checked;
            model.IgnoreFormat = this.chkIgnoreFormat.Checked;
            // SelectDirPath is the raw directory text; the new-workbook methods prompt and return
            // when it is empty.
            model.SelectDirPath = this.txtDirectory.TextBox.Text;

            return model;
        }

        /// <summary>
        /// Validates the model, then runs the split method for its SplitOption inside the
        /// manual-calculation guard. bProgress starts false and is set through ref by
        /// ShowProcgress, so DoEndAction knows whether a progress bar was shown.
        /// </summary>
        private void DoSplit()
        {
            var bProgress = false;
            // cmdAddAll_Click runs before the model is built, so WaitSplitItems reflects whatever
            // it changes in the wait list.
            cmdAddAll_Click(null, null);
            var model = GetCurrentDataModel();

            // An empty wait list ends the run here, before calculation mode or the summary label
            // is touched.
            if (model.WaitSplitItems.Count <= 0)
            {
                ("wait_split_frame_is_not_data" as string).Show(this);
                return;
            }

            if (!CheckLimitData(model))
            {
                return;
            }

            lblSummary.Visible = false;
            lblSummary.Text = "";
            // Manual calculation stops each write from setting off a recalculation. DoEndAction
            // turns automatic calculation back on; if the split throws, the catch block does.
            g_xlApp.Calculation = XlCalculation.xlCalculationManual;
            try
            {

            if (model.SplitOption == SymeLia.MainTab.Dlg.WorkbookAndSheets.Model.SplitOption.AllSplitItemSaveasCurrentWorkbook)
            {
                SplitAllItemSaveAsCurrentWorkbook(ref bProgress, model);
            }
            else if (model.SplitOption == SymeLia.MainTab.Dlg.WorkbookAndSheets.Model.SplitOption.AllSplitItemSaveasNewWorkbook)
            {
                SplitAllItemSaveasNewWorkbook(ref bProgress, model);
            }
            else if (model.SplitOption == SymeLia.MainTab.Dlg.WorkbookAndSheets.Model.SplitOption.ParimaryField2NewWorkbook_MinorField2Worksheet)
            {
                SplitParimaryField2NewWorkbook_MinorField2Worksheet(ref bProgress, model);
            }
            // DoEndAction also runs when a split method returned early on an empty directory path,
            // so the finish text appears in that case too.
            DoEndAction(bProgress);
            }
            catch
            {
                g_xlApp.Calculation = XlCalculation.xlCalculationAutomatic;
                throw;
            }
        }

        /// <summary>
        /// Treats each key as primary-minor. Each distinct primary part becomes its own workbook,
        /// saved as primary.xlsx in the chosen folder, and each key adds one worksheet to it. For
        /// keys North-A, North-B, South-A the loop builds North.xlsx with two sheets, closes it on
        /// reaching South, then builds South.xlsx. A new workbook starts only when the primary part
        /// differs from the previous key's, so keys sharing a prefix must be adjacent after
        /// ExpectantSplitItemsSortEx.
        /// </summary>
        private void SplitParimaryField2NewWorkbook_MinorField2Worksheet(ref bool bProgress, SymeLia.MainTab.Dlg.WorkbookAndSheets.Model.SplitSheetDataModel model)
        {
            var last_wookbook_name = string.Empty;
            // Without a folder the method prompts and returns before any progress display or
            // workbook is set up.
            if (string.IsNullOrEmpty(model.SelectDirPath))
            {
                ("please_select_target_dir" as string).Show(this);
                return;
            }
            ShowProcgress(ref bProgress, model);
            var wookbook = default(Workbook);

            object[,] arr2D;

            // Keys come from m_expectantSplitItemsDict rather than the model's wait list, and the
            // progress maximum is reset to their count after ShowProcgress set it.
            List<string> wait_split_keys = m_expectantSplitItemsDict.Keys.ToList();
            fraProgress.Maximum = wait_split_keys.Count;
            ExpectantSplitItemsSortEx(wait_split_keys);
            if (model.FormulaConvertValue && model.IgnoreFormat)
            {
                var j = 0;
                foreach (var item in wait_split_keys)
                {
                    // DoEvents lets the form repaint and handle input between items, so the
                    // progress bar visibly moves during the loop.
                    new WindowsFormsApplicationBase().DoEvents();
                    Clipboard.Clear();
                    var split_area = string.Join(",", m_splitDict[item]);
                    // Splitting on '-' gives the workbook name in part 0 and the sheet name in
                    // part 1; a key like A-B-C yields three parts.
                    string main_split_key = Strings.Split(item, "-", -1, CompareMethod.Binary)[0];
                    var arr = Strings.Split(item, "-", -1, CompareMethod.Binary);
                    arr2D = aSplit(split_area);
                    Worksheet worksheet;
                    if (main_split_key != last_wookbook_name)
                    {
                        // 关闭上一个Workbook
                        if (wookbook != null)
                        {
                            // Close(true) saves the finished workbook before the next one is
                            // created.
                            wookbook.Close(true);
                        }

                        // 新建Workbook
                        wookbook = g_xlApp.Workbooks.Add(XlWBATemplate.xlWBATWorksheet);

                        worksheet = wookbook.ActiveSheet as Worksheet;

                        // If SaveAs fails it is only logged, and the loop goes on filling the
                        // unsaved workbook.
                        var path = Path.Combine(model.SelectDirPath, main_split_key.ValidFilename());
                        try
                        {
                            wookbook.SaveAs(path + ".xlsx"
                                        , XlFileFormat.xlOpenXMLWorkbook);
                        }
                        catch (Exception ex)
                        {
                            s_log.Error(ex);
                        }

                        last_wookbook_name = main_split_key;
                    }
                    else
                    {
                        // 分页
                        worksheet = wookbook.Sheets.Add() as Worksheet;
                        // Sheets.Add inserts before the active sheet, so the new sheet is moved to
                        // the end to keep sheets in key order.
                        worksheet.Move(After: wookbook.Sheets[wookbook.Sheets.Count]);
                    }

                    // Only a key with exactly two parts renames the sheet here; any other key
                    // leaves Excel's default name.
                    if (arr.Count() == 2)
                    {
                        SetSheetName(worksheet, arr[1], model, j);
                    }

                    // 添加标题行
                    if (model.HeaderLineCount > 0)
                    {
                        m_headingRowsRange.Copy(worksheet.Cells[1, 1]);
                        // Right after the header copy the used range is just the header block, so
                        // ClearFormats strips its formatting and keeps its values.
                        worksheet.UsedRange.ClearFormats();

                    }

                    // 填充数据
                    ((Range)worksheet.Cells[model.HeaderLineCount + 1, 1]).Resize(arr2D.GetLength(0), m_lastColumn).Value2 = arr2D;

                    // The block written above starts at row HeaderLineCount + 1, so with 2 header
                    // rows and a 5-row array it covers rows 3 to 7. The workbook is saved after
                    // every sheet.
                    wookbook.Save();
                    if (bProgress)
                    {
                        // The first item reports 1, matching the Minimum of 1 set in
                        // ShowProcgress.
                        UpdateProgress(j + 1);
                    }
                    j += 1;
                }
                // The last workbook has no following primary key to trigger its close, so it is
                // saved and closed here.
                if (wookbook != null)
                {
                    wookbook.Close(true);
                }
            }
            else
            {
                // With any other option combination, each area is copied with CopyRange instead of
                // being written from a value array.
                var j = 0;
                foreach (var item in wait_split_keys)
                {
                    new WindowsFormsApplicationBase().DoEvents();
                    Clipboard.Clear();
                    var split_area = string.Join(",", m_splitDict[item]);
                    string main_split_key = Strings.Split(item, "-", -1, CompareMethod.Binary)[0];

                    arr2D = aSplit(split_area);

                    Worksheet worksheet;
                    if (main_split_key != last_wookbook_name)
                    {
                        // 关闭上一个Workbook
                        if (wookbook != null)
                        {
                            wookbook.Close(true);
                        }

                        // 新建Workbook
                        wookbook = g_xlApp.Workbooks.Add(XlWBATemplate.xlWBATWorksheet);

                        worksheet = wookbook.ActiveSheet as Worksheet;

                        var path = Path.Combine(model.SelectDirPath, main_split_key.ValidFilename());
                        try
                        {
                            wookbook.SaveAs(path + ".xlsx"
                                        , XlFileFormat.xlOpenXMLWorkbook);
                        }
                        catch (Exception ex)
                        {
                            s_log.Error(ex);
                        }

                        last_wookbook_name = main_split_key;
                    }
                    else
                    {
                        // 分页
                        worksheet = wookbook.Sheets.Add() as Worksheet;
                        worksheet.Move(After: wookbook.Sheets[wookbook.Sheets.Count]);
                    }

                    var arr = Strings.Split(item, "-", -1, CompareMethod.Binary);
                    // Here the second part is read for every key, so a key without '-' throws
                    // IndexOutOfRangeException; DoSplit restores calculation and rethrows it.
                    SetSheetName(worksheet, arr[1], model, j);

                    // 添加标题行
                    if (model.HeaderLineCount > 0)
                    {
                        m_headingRowsRange.Copy(worksheet.Cells[1, 1]);
                    }
                    // There is no Save per sheet on this path; changes are written when
                    // Close(true) runs on the next primary key or after the loop.
                    CopyRange(split_area, worksheet);

                    if (bProgress)
                    {
                        UpdateProgress(j + 1);
                    }
                    j += 1;
                }
                if (wookbook != null)
                {
                    wookbook.Close(true);
                }

            }
        }


        /// <summary>
        /// Shows the progress bar and summary label only when the wait list has more items than
        /// s_showProgress, and reports this through the ref flag; otherwise bProgress keeps its
        /// value and progress updates are skipped.
        /// </summary>
        private void ShowProcgress(ref bool bProgress, SymeLia.MainTab.Dlg.WorkbookAndSheets.Model.SplitSheetDataModel model)
        {
            if (model.WaitSplitItems.Count > s_showProgress)
            {
                this.fraProgress.Visible = true;
                this.fraProgress.Minimum = 1;
                this.fraProgress.Maximum = model.WaitSplitItems.Count;
                bProgress = true;
                this.lblSummary.Visible = true;
            }
        }

        /// <summary>
        /// Writes each wait-list item to its own new single-sheet workbook, saved as item.xlsx in
        /// the chosen folder and then closed.
        /// </summary>
        private void SplitAllItemSaveasNewWorkbook(ref bool bProgress, SymeLia.MainTab.Dlg.WorkbookAndSheets.Model.SplitSheetDataModel model)
        {
            if (string.IsNullOrEmpty(model.SelectDirPath))
            {
                ("please_select_target_dir" as string).Show(this);
                return;
            }

            ShowProcgress(ref bProgress, model);

            var wookbook = default(Workbook);


            object[,] obj2D;
            var j = 0;
            if (model.FormulaConvertValue && model.IgnoreFormat)
            {
                foreach (string item in model.WaitSplitItems)
                {
                    new WindowsFormsApplicationBase().DoEvents();
                    Clipboard.Clear();
                    var split_area = string.Join(",", m_splitDict[item]);
                    obj2D = aSplit(split_area);
                    wookbook = g_xlApp.Workbooks.Add(XlWBATemplate.xlWBATWorksheet);
                    var defaultSheet = wookbook.ActiveSheet as Worksheet;
                    if (model.HeaderLineCount > 0)
                    {
                        m_headingRowsRange.Copy(defaultSheet.Cells[1, 1]);
                        defaultSheet.UsedRange.ClearFormats();
                    }
                    ((Range)defaultSheet.Cells[model.HeaderLineCount + 1, 1]).Resize(Information.UBound(obj2D, 1) + 1, m_lastColumn).Value2 = obj2D;
                    try
                    {
                        // The path is the folder, a backslash and the ValidFilename result, with
                        // no backup file. Close sits inside the try, so when SaveAs throws the
                        // error is logged and that workbook stays open while the loop moves on.
                        wookbook.SaveAs(Filename: model.SelectDirPath + @"\" + item.ValidFilename() + ".xlsx", FileFormat: Microsoft.Office.Interop.Excel.XlFileFormat.xlOpenXMLWorkbook, Password: Type.Missing, WriteResPassword: Type.Missing, ReadOnlyRecommended: Type.Missing, CreateBackup: false, AccessMode: Microsoft.Office.Interop.Excel.XlSaveAsAccessMode.xlNoChange, ConflictResolution: Type.Missing, AddToMru: Type.Missing, TextCodepage: Type.Missing, TextVisualLayout: Type.Missing, Local: Type.Missing);
                        wookbook.Close();
                    }
                    catch (Exception ex)
                    {
                        s_log.Error(ex);
                    }
                    if (bProgress)
                    {
                        UpdateProgress(j + 1);
                    }
                    j += 1;
                }
            }
            else
            {
                j = 0;
                foreach (string item in model.WaitSplitItems)
                {
                    new WindowsFormsApplicationBase().DoEvents();
                    Clipboard.Clear();
                    var split_area = string.Join(",", m_splitDict[item]);
                    obj2D = aSplit(split_area);
                    wookbook = g_xlApp.Workbooks.Add(XlWBATemplate.xlWBATWorksheet);
                    var defaultSheet = wookbook.ActiveSheet as Worksheet;
                    if (model.HeaderLineCount > 0)
                    {
                        m_headingRowsRange.Copy(defaultSheet.Cells[1, 1]);
                    }
                    // Here the data reaches the sheet through CopyRange instead of a value write.
                    CopyRange(split_area, defaultSheet);

                    try
                    {
                        wookbook.SaveAs(Filename: model.SelectDirPath + @"\" + item.ValidFilename() + ".xlsx", FileFormat: Microsoft.Office.Interop.Excel.XlFileFormat.xlOpenXMLWorkbook, Password: Type.Missing, WriteResPassword: Type.Missing, ReadOnlyRecommended: Type.Missing, CreateBackup: false, AccessMode: Microsoft.Office.Interop.Excel.XlSaveAsAccessMode.xlNoChange, ConflictResolution: Type.Missing, AddToMru: Type.Missing, TextCodepage: Type.Missing, TextVisualLayout: Type.Missing, Local: Type.Missing);
                        wookbook.Close();
                    }
                    catch (Exception ex)
                    {
                        s_log.Error(ex);
                    }
                    if (bProgress)
                    {
                        UpdateProgress(j + 1);
                    }
                    j += 1;
                }
            }
        }

        /// <summary>
        /// Restores the automatic calculation that DoSplit switched off and hides the progress bar
        /// if one was shown. The summary label ends up visible in both cases, showing the done text
        /// from the language resources.
        /// </summary>
        private void DoEndAction(bool bProgress)
        {
            g_xlApp.Calculation = XlCalculation.xlCalculationAutomatic;

            if (bProgress)
            {
                fraProgress.Visible = false;
                this.lblSummary.Visible = false;
            }
            this.lblSummary.Visible = true;
            this.lblSummary.Text = LanguageHelper.GetValue("split_done_readme");
        }
    }
}
