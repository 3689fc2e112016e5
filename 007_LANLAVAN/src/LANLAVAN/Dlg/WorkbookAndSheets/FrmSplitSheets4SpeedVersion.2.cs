/*
 * Splits worksheet rows into per-item worksheets of the active Excel workbook.
 * SplitAllItemSaveAsCurrentWorkbook reads the row indexes for each chosen item from m_splitDict,
 * finds or creates the target sheet, and writes the rows below the copied heading rows. It writes
 * either raw value arrays or copied ranges, depending on the model. CheckLimitData gates the work
 * by data size and item count. The remaining handlers keep the two item lists and the heading-row
 * controls in step.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SymeLia.Common;
using SymeLia.MainTab.Dlg.WorkbookAndSheets;
using SymeLia.MainTab.Dlg.WorkbookAndSheets.Model;
using SymeLia.Common.IO;
using Microsoft.Office.Interop.Excel;
using Newtonsoft.Json;
using SymeLia.Common.Units;
using Microsoft.VisualBasic;
using SymeLia.COMM.EGPerformance;
using System.Data.OleDb;
using log4net;
using log4net.Core;
using LANLAVAN.Language;

namespace LANLAVAN.Dlg.WorkbookAndSheets
{
    public class FrmSplitSheets4SpeedVersion : FrmSplitSheets_Base
    {
        /// <summary>
        /// Sheet names are matched case-insensitively through an upper-cased dictionary. New sheets
        /// are added to that dictionary, so a later item whose cleaned name matches is treated as
        /// an existing sheet. bProgress is set by ShowProcgress and only then is progress reported.
        /// </summary>
        private void SplitAllItemSaveAsCurrentWorkbook(ref bool bProgress, SplitSheetDataModel model)
        {
            Dictionary<string, _Worksheet> activeWorkbookSheetsDict = new Dictionary<string, _Worksheet>();

            Workbook srcWorkbook = g_xlApp.ActiveWorkbook;

            // A workbook with protected structure cannot take new or moved sheets, so nothing is
            // split.
            if (srcWorkbook.ProtectStructure == true)
            {
                MessageBoxExt.Show("active_workbook_protect_cancel_after_try_again", this);
                return;
            }

            ShowProcgress(ref bProgress, model);

            foreach (_Worksheet currentWorksheetItem in srcWorkbook.Worksheets)
            {
                activeWorkbookSheetsDict.Add(currentWorksheetItem.Name.ToUpper(), currentWorksheetItem);
            }

            _Worksheet newWorksheet = null;

            int index = 0;
            string lineIndexs = "";
            string ItemValue = "";
            Object[,] convertArray = null;

            // When formulas become values and formats are ignored, data is written as a value
            // array through Value2. Otherwise CopyRange copies the source rows.
            if (model.FormulaConvertValue== true && model.IgnoreFormat == true)
            {
                foreach (string splitItemKey in model.WaitSplitItems)
                {
                    // Pending window messages are processed on each item so the form stays
                    // responsive during the loop.
                    System.Windows.Forms.Application.DoEvents();
                    Clipboard.Clear();

                    // The item's source row indexes are joined as a comma list such as "4,9,12",
                    // and aSplit turns them into the two-dimensional array that is written.
                    lineIndexs = string.Join(",", m_splitDict[splitItemKey]);
                    convertArray = aSplit(lineIndexs);

                    // GetValidWorksheetName puts the usable sheet name for the item into
                    // ItemValue, which is then used for lookup and naming.
                    KCommFunc.GetValidWorksheetName(splitItemKey, ref ItemValue);
                    if (activeWorkbookSheetsDict.ContainsKey(ItemValue.ToUpper()))
                    {
                        //如果已含有同名的Worksheet
                        if (activeWorkbookSheetsDict[ItemValue.ToUpper()].ProtectContents == false)
                        {
                            //工作表没有被保护
                            //询问是否附加数据
                            DialogResult iRes = MessageBoxExt.Show(splitItemKey + LanguageHelper.GetValue("sheet_isexists_append_data_ync"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, this);

                            // On Cancel neither branch runs, so the sheet is left as it is, but
                            // the loop goes on and progress still advances.
                            _Worksheet appworksheet = activeWorkbookSheetsDict[ItemValue.ToUpper()];
                            if (iRes == DialogResult.Yes)
                            {
                                //直接在后面追加数据
                                Range lastValueCell = appworksheet.UsedRange.Find("*", Type.Missing, Microsoft.Office.Interop.Excel.XlFindLookIn.xlValues, Type.Missing, 1, XlSearchDirection.xlPrevious);
                                Range appendRange = appworksheet.Cells[(lastValueCell == null ? 0 : lastValueCell.Row) + 1, 1] as Range;
                                // The target is resized to the array's row count and m_lastColumn
                                // columns so Value2 can take the whole array in one assignment.
                                Range appendResizeRange = appendRange.get_Resize(convertArray.GetLength(0), m_lastColumn);
                                appendResizeRange.Value2 = convertArray;

                            }
                            else if (iRes == DialogResult.No)
                            {
                                //覆盖原来的sheet的内容，没有内容的时候要添加表题
                                appworksheet.Cells.Clear();
                                // Heading rows are copied only when a count is set, then their
                                // formats are cleared so only values remain in this mode.
                                if (model.HeaderLineCount > 0)
                                {
                                    m_headingRowsRange.Copy(appworksheet.Cells[1, 1]);
                                    appworksheet.UsedRange.ClearFormats();
                                }

                                // Data starts right below the headings. With a HeaderLineCount of
                                // 2, the first data row is 3. With 0, it is row 1.
                                Range removeRange = appworksheet.Cells[model.HeaderLineCount + 1, 1];

                                // The row count is the upper bound of the array's first dimension
                                // plus one.
                                Range reslutRange = removeRange.get_Resize(Information.UBound(convertArray, 1) + 1, m_lastColumn);
                                reslutRange.Value2 = convertArray;
                            }
                        }
                        else
                        {
                            //工作表保护
                            MessageBoxExt.Show(activeWorkbookSheetsDict[ItemValue.ToUpper()].Name + LanguageHelper.GetValue("sheet_protect_yes_next"), this);
                        }
                    }
                    else
                    {
                        //该WorkBook中不存在同名WorkSheet
                        newWorksheet = srcWorkbook.Sheets.Add(Type.Missing, Type.Missing, Type.Missing, Type.Missing) as Worksheet;
                        // Moving after the current last sheet puts each new sheet at the end, in
                        // the order the items are processed.
                        newWorksheet.Move(Type.Missing, srcWorkbook.Sheets[srcWorkbook.Sheets.Count]);
                        newWorksheet.Name = ItemValue;
                        // Registering the new sheet makes later duplicates of the cleaned name go
                        // to the existing-sheet branch.
                        activeWorkbookSheetsDict[ItemValue.ToUpper()] = newWorksheet;
                        if (model.HeaderLineCount > 0)
                        {
                            m_headingRowsRange.Copy(newWorksheet.Cells[1, 1]);

                            newWorksheet.UsedRange.ClearFormats();
                        }

                        Range newRange = newWorksheet.Cells[model.HeaderLineCount + 1, 1];

                        Range resultRange = newRange.get_Resize(Information.UBound(convertArray, 1) + 1, m_lastColumn);
                        resultRange.Value2 = convertArray;


                    }
                    // The progress value is the count of items handled so far, so after the third
                    // item it shows 3.
                    if (bProgress == true)
                    {
                        UpdateProgress(index + 1);

                    }
                    index = index + 1;
                }
            }
            else
            {
                foreach (string splitItemKey in model.WaitSplitItems)
                {
                    System.Windows.Forms.Application.DoEvents();
                    Clipboard.Clear();

                    lineIndexs = string.Join(",", m_splitDict[splitItemKey]);
                    convertArray = aSplit(lineIndexs);
                    KCommFunc.GetValidWorksheetName(splitItemKey, ref ItemValue);
                    if (activeWorkbookSheetsDict.ContainsKey(ItemValue.ToUpper()))
                    {
                        //如果已含有同名的Worksheet
                        _Worksheet runsheet = activeWorkbookSheetsDict[ItemValue.ToUpper()];
                        if (runsheet.ProtectContents == false)
                        {
                            //工作表没有被保护
                            //询问是否附加数据
                            if (MessageBoxExt.Show(splitItemKey + LanguageHelper.GetValue("sheet_isexists_append_data"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, this) == DialogResult.Yes)
                            {
                                //直接在后面追加数据
                                CopyRange(lineIndexs, runsheet);
                            }
                            else
                            {
                                //覆盖原来的sheet的内容，没有内容的时候要添加表题
                                runsheet.Cells.Clear();

                                if (model.HeaderLineCount > 0)
                                {
                                    // In this mode the heading rows keep their formatting, unlike
                                    // the value-array branch.
                                    m_headingRowsRange.Copy(runsheet.Cells[1, 1]);
                                }

                                CopyRange(lineIndexs, runsheet);
                            }
                        }
                        else
                        {
                            //工作表保护
                            MessageBoxExt.Show(runsheet.Name + LanguageHelper.GetValue("sheet_protect_yes_next"), this);
                        }
                    }
                    else
                    {
                        //该WorkBook中不存在同名WorkSheet
                        newWorksheet = srcWorkbook.Sheets.Add(Type.Missing, Type.Missing, Type.Missing, Type.Missing) as Worksheet;
                        newWorksheet.Name = ItemValue;
                        // The renamed sheet is looked up again by its new name, and that reference
                        // is the one stored and used.
                        _Worksheet runsheet = srcWorkbook.Sheets[ItemValue] as Worksheet;
                        activeWorkbookSheetsDict[ItemValue.ToUpper()] = runsheet;
                        runsheet.Move(Type.Missing, srcWorkbook.Sheets[srcWorkbook.Sheets.Count]);
                        if (model.HeaderLineCount > 0)
                        {
                            m_headingRowsRange.Copy(runsheet.Cells[1, 1]);
                        }

                        CopyRange(lineIndexs, runsheet);
                    }
                    if (bProgress == true)
                    {
                        UpdateProgress(index + 1);

                    }
                    index = index + 1;
                }
            }
        }
        /// <summary>
        /// Both limits are strict. Splitting is allowed only when the upper bound of m_arrayData is
        /// below the line limit and the number of chosen items is below the item limit. Otherwise
        /// an error is shown and false is returned.
        /// </summary>
        private bool CheckLimitData(SplitSheetDataModel model)
        {

            if (Information.UBound(m_arrayData) < s_speedversion_data_line_count && lstExpectantSplitItems.Items.Count < s_speedversion_split_item_count)
            {
                return true;
            }

            MessageBoxExt.Show(LanguageHelper.GetValue("limit_splitsheet_data_info"), MessageBoxButtons.OK, MessageBoxIcon.Error, this);
            return false;
        }


        private void cmkCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// All candidate items move to the chosen list and are recorded as keys in
        /// m_expectantSplitItemsDict. The indexer overwrites an existing key instead of throwing,
        /// and the source list is emptied afterwards.
        /// </summary>
        private void cmdAddAll_Click(object sender, EventArgs e)
        {
            if (lstChoiceSplitItems.Items.Count > 0)
            {
                for (int i = 0; i <= lstChoiceSplitItems.Items.Count - 1; i++)
                {
                    lstExpectantSplitItems.Items.Add(lstChoiceSplitItems.Items[i]);
                    m_expectantSplitItemsDict[lstChoiceSplitItems.Items[i].ToString()] = "";
                }

                lstChoiceSplitItems.Items.Clear();
            }
        }

        private void chkTitle_CheckedChanged(object sender, EventArgs e)
        {
            // Turning the title option off forces zero heading rows and locks the selector.
            // Turning it on re-enables it at the first entry.
            if (chkTitle.Checked == false)
            {
                cmbHeadingRows.Text = "0";
                cmbHeadingRows.SelectedIndex = 0;
                cmbHeadingRows.Enabled = false;
                return;
            }
            cmbHeadingRows.Enabled = true;
            cmbHeadingRows.SelectedIndex = 0;
        }

        private void cmbHeadingRows_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An empty heading-row text resets the title option. The handler is also called
            // directly, because setting Checked to a value it already has raises no event. GetList
            // is then called.
            if (cmbHeadingRows.Text == "")
            {
                chkTitle.Checked = false;
                chkTitle_CheckedChanged(null, null);
                GetList();
            }
        }

        private void cmbHeadingRows_Click(object sender, EventArgs e)
        {
            // GetList is called each time the heading-row selector is clicked.
            GetList();
        }
    }
}
