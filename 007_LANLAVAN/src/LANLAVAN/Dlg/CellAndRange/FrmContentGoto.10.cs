/*
 * A dialog that finds cells in the active Excel sheet that meet one chosen condition inside an
 * edit range, and then selects those cells, their rows or their columns. On load, the edit range
 * is taken from the user's selection, or from the region around a single selected cell. Changing
 * the condition type shows only the input boxes that condition needs. OK runs DoGoTo inside the
 * Excel start and screen-updating wrapper. DoGoTo checks the range and reads the target values
 * through the action helpers. It clips the range to the used range, narrows it with SpecialCells,
 * filters it with GetCellCollection, selects the result and writes a count into lblSummary.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using Microsoft.Office.Interop.Excel;
using LANLAVAN.Language;

using SymeLia.Common;
using SymeLia.Common.Units;

using LANLAVAN.DAL;
using SymeLia.Constant;
using ExcelWorkBook = Microsoft.Office.Interop.Excel.Workbook;
using Worksheet = Microsoft.Office.Interop.Excel.Worksheet;
using SymeLia.Common.KExtensions;

namespace LANLAVAN.Dlg.CellAndRange
{
    public partial class FrmContentGoto : FrmBase
    {
        public FrmContentGoto()
        {
            CurrentClassName = MethodInfo.GetCurrentMethod().DeclaringType.FullName;
            InitializeComponent();
        }

        /// <summary>
        /// Shows or hides the two bound boxes and the "and" label, which are used only by the
        /// between and not-between conditions.
        /// </summary>
        private void SetTupleValue(bool value)
        {
            this.lblAnd.Visible = value;
            txtTargetBetween1.Visible = value;
            this.txtTargetBetween2.Visible = value;
        }

        private void FrmContentGoto_Load(object sender, EventArgs e)
        {
            InitUI();
        }

        private void InitUI()
        {
            // Index 1 is the between condition in the switch of cmbOptType_SelectedIndexChanged,
            // so the dialog opens with both bound boxes in use.
            cmbSelectionType.SelectedIndex = 1;
            Range range=Connect.ExcelApp.GetSelectionRange();
            Worksheet ws=Connect.ExcelApp.GetActiveSheet();
            // The A1 addresses match only when the selection is the whole sheet; the used range is
            // then selected in Excel instead.
            if (range.get_Address(Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing) == ws.Cells.get_Address(Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing))
            {
                ws.UsedRange.Select();
            }
            // A multi-cell selection is used as it is. A single cell grows to its CurrentRegion,
            // the block of filled cells around it that ends at empty rows and columns.
            if (range.Cells.Count>1)
            {
                txtEditRange.SelectRange =range; //获取编辑区域根据框选
            }
            else
            {
                txtEditRange.SelectRange = range.CurrentRegion;  //当前区域
            }
            // The summary label stays hidden even with this box checked, until a run makes it
            // visible.
            chkDisplaySummary.Checked = true;//是否显示小结

            lblSummary.Visible = false;
            this.txtTargetValue.Title = LanguageHelper.GetValue("selectDataRegion_Single");
        }

        /// <summary>
        /// 操作类型下拉框选择改变后事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbOptType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 and indexes 9–10 hide every input. Indexes 1–2 show the two bounds. Indexes
            // 3–8 show the single target box and its label. Indexes 11–12 show the target box with
            // the match-style label.
            switch (cmbSelectionType.SelectedIndex)
            {
                case 0://options_Blank
                    SetTupleValue(false);
                    txtTargetValue.Visible = false;
                    lblInputMatchStyle.Visible = false;
                    lblInputTargetValue.Visible = false;
                    break;
                case 1: //options_Between
                case 2://options_NoBetween
                    SetTupleValue(true);
                    txtTargetValue.Visible = false;
                    lblInputMatchStyle.Visible = false;
                    lblInputTargetValue.Visible = false;
                    break;
                case 3://options_GreaterThan
                case 4://options_GreaterThanOrEqualTo
                case 5://options_LessThan
                case 6://options_LessThanOrEqualTo
                case 7://options_Equal
                case 8://options_NotEqual
                    SetTupleValue(false);
                    txtTargetValue.Visible = true;
                    lblInputMatchStyle.Visible = false;
                    lblInputTargetValue.Visible = true;
                    break;
                case 9://options_Constant
                case 10://options_Formula
                    SetTupleValue(false);
                    txtTargetValue.Visible = false;
                    lblInputMatchStyle.Visible = false;
                    lblInputTargetValue.Visible = false;
                    break;
                case 11://options_ConditionFormat
                case 12://options_DataVerification
                    SetTupleValue(false);
                    txtTargetValue.Visible = true;
                    lblInputMatchStyle.Visible = true;
                    lblInputTargetValue.Visible = false;
                    break;
                default:
                    break;
            }
            // Any earlier result no longer fits the new condition, so the old summary is cleared.
            lblSummary.Text = string.Empty;
        }

        private void btnQuit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void chkDisplaySummary_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking hides the label at once, but checking does not show it; it becomes
            // visible again only when DoGoTo runs.
            if (!this.chkDisplaySummary.Checked)
            {
                this.lblSummary.Visible = false;
            }
            ResizeForm();
        }

        /// <summary>
        /// An edited range makes the shown count stale.
        /// </summary>
        private void txtEditRange_RegionChange(object sender, EventArgs e)
        {
            lblSummary.Text = string.Empty;
        }

        private void txtTargetValue_RegionChange(object sender, EventArgs e)
        {
            lblSummary.Text = string.Empty;
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            try
            {
                // Exceptions are only logged and never shown to the user. The finally block
                // restores screen updating even when DoGoTo throws.
                KApplication.RunExcelApiActionsStart();
                DoGoTo();
            }
            catch (Exception exception)
            {
                log.Error(exception);
            }
            finally
            {
                KCommFunc.ExcelScreenUpdating();
            }
        }


        private void DoGoTo()
        {
            #region 初始化参数
            // These are dynamic so that whatever the helper actions put in them goes on to
            // GetCellCollection without a conversion.
            dynamic minValue = null;
            dynamic maxValue = null;
            dynamic maxValue1 = null;
            Range cellCollection = null;
            string summary = string.Empty;
            // When set, flag ends the run before any cells are selected or a summary is written.
            bool flag = false;
            #endregion 初始化参数

            string range3 = txtEditRange.CurrentTextBox.Text;   //数据范围
            // If the text is not a valid range, the else branch shows a message and selects the
            // whole text so the user can retype it.
            if (range3.IsRange())
            {
                // Only indexes 3–8 and 11–12 take the single target value; indexes 0, 1, 2, 9 and
                // 10 skip this call.
                if (cmbSelectionType.SelectedIndex != 9 && cmbSelectionType.SelectedIndex != 10 && cmbSelectionType.SelectedIndex >= 3)
                {
                    LogicOuterAction(ref minValue, ref summary, ref flag); //下拉框内的操作方法，只有单选文本框
                }
                //between  or noBetween
                if (cmbSelectionType.SelectedIndex == 1 || cmbSelectionType.SelectedIndex == 2)
                {
                    // Both bounds are required. If one is missing, focus goes to the first empty
                    // box, the first box being checked first, and flag stops the run.
                    if (!string.IsNullOrEmpty(this.txtTargetBetween1.Text) && !string.IsNullOrEmpty(this.txtTargetBetween2.Text))
                    {
                        BetweenAction(ref maxValue, ref maxValue1, ref flag);   //比较两个值之间
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(this.txtTargetBetween1.Text))
                        {
                            txtTargetBetween1.Focus();
                        }
                        else
                        {
                            txtTargetBetween2.Focus();
                        }
                        MessageBoxExt.Show("please_input_two_target_value", this);
                        flag = true;
                    }
                }

                if (!flag)
                {
                    #region 固定的比较方法
                    // Clipping to UsedRange keeps a whole-column or whole-sheet address from being
                    // searched cell by cell. Intersect gives null when the two ranges do not
                    // overlap.
                    Range intersect2 = g_xlApp.Intersect(Connect.ExcelApp.GetActiveSheet().Range[txtEditRange.CurrentTextBox.Text], Connect.ExcelApp.GetActiveSheet().UsedRange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);

                    // The narrowing runs only for more than one cell, because SpecialCells called
                    // on a single cell searches the sheet's used range instead of that cell.
                    if (intersect2 != null && intersect2.Cells.Count > 1)
                    {
                        #region 数值与公式同时做为筛选条件
                        int index1 = cmbSelectionType.SelectedIndex;
                        switch (index1)
                        {
                            case 0://blank
                                // The check comes first because SpecialCells raises an error when
                                // no cell matches.
                                if (intersect2.HasSpecialCells(XlCellType.xlCellTypeBlanks, null))
                                {
                                    intersect2 = intersect2.SpecialCells(XlCellType.xlCellTypeBlanks, Type.Missing);
                                }
                                break;
                            case 1://between
                            case 2://NoBetween
                            // Indexes 3 and 4 and indexes 11–12 are not listed, so they fall to
                            // default and keep the whole clipped range.
                            case 5://  "LessThan"
                            case 6://  "LessThanOrEqualTo"
                            case 7://  "=="
                            case 8://  "!="
                                // The same value-type argument, 1, is used for constants and
                                // formulas, so typed values and formula results are filtered
                                // alike.
                                bool hasConstant = intersect2.HasSpecialCells(XlCellType.xlCellTypeConstants, 1);
                                bool hasFormula = intersect2.HasSpecialCells(XlCellType.xlCellTypeFormulas, 1);
                                // If only one kind is present, that kind alone is kept. If neither
                                // is present, intersect2 stays the whole clipped range, so
                                // GetCellCollection still decides the match.
                                if (hasConstant && hasFormula)
                                {
                                    intersect2 = g_xlApp.Union(intersect2.SpecialCells(XlCellType.xlCellTypeConstants, 1),
                                                               intersect2.SpecialCells(XlCellType.xlCellTypeFormulas, 1));
                                }
                                else
                                {
                                    if (hasConstant)
                                    {
                                        intersect2 = intersect2.SpecialCells(XlCellType.xlCellTypeConstants, 1);
                                    }
                                    else
                                    {
                                        if (hasFormula)
                                        {
                                            intersect2 = intersect2.SpecialCells(XlCellType.xlCellTypeFormulas, 1);
                                        }
                                    }
                                }
                                break;

                            case 9://constant
                            case 10://formula
                                // This is the same narrowing as above, but with 4 as the
                                // value-type argument for the constant and formula conditions.
                                hasConstant = intersect2.HasSpecialCells(XlCellType.xlCellTypeConstants, 4);
                                hasFormula = intersect2.HasSpecialCells(XlCellType.xlCellTypeFormulas, 4);
                                if (hasConstant && hasFormula)
                                {
                                    intersect2 = g_xlApp.Union(intersect2.SpecialCells(XlCellType.xlCellTypeConstants, 4),
                                                               intersect2.SpecialCells(XlCellType.xlCellTypeFormulas, 4));
                                }
                                else
                                {
                                    if (hasConstant)
                                    {
                                        intersect2 = intersect2.SpecialCells(XlCellType.xlCellTypeConstants, 4);
                                    }
                                    else
                                    {
                                        if (hasFormula)
                                        {
                                            intersect2 = intersect2.SpecialCells(XlCellType.xlCellTypeFormulas, 4);
                                        }
                                    }
                                }
                                break;
                            default:
                                break;
                        }
                        #endregion 数值与公式同等对待
                    }

                    // intersect2 is null when the edit range lies fully outside the used range.
                    // cellCollection then stays null and the no-match message is shown.
                    if (intersect2 != null)
                    {
                        cellCollection = GetCellCollection(intersect2, minValue, maxValue, maxValue1);
                    }

                    // The summary text is set in every case, but the label is shown only when the
                    // box is checked.
                    if (chkDisplaySummary.Checked)
                    {
                        lblSummary.Visible = true;
                    }

                    // A null collection means no cell met the condition; the run ends after
                    // reporting that.
                    if (cellCollection == null)
                    {
                        summary = LanguageHelper.GetValue("there_is_no_cell_that_matches_the_condition"); //找不到符合条件的单元格;
                        lblSummary.Text = summary;
                        return;
                    }
                    else
                    {
                        int intCellCount = 0;
                        if (optSelectCells.Checked)
                        {
                            cellCollection.Select();
                            // The count is read back from Excel's selection after selecting, not
                            // from cellCollection.
                            intCellCount = Connect.ExcelApp.GetSelectionRange().Cells.Count;
                            summary = intCellCount.ToString() + " " + LanguageHelper.GetValue("count_cell");
                        }
                        else if (optSelectRows.Checked)
                        {
                            cellCollection.EntireRow.Select();
                            // Intersecting the selected rows with column A counts each row once.
                            // For example, matches in B2, D2 and C5 select rows 2 and 5, which
                            // gives A2 and A5, a count of 2.
                            intCellCount = g_xlApp.Intersect(g_xlApp.GetSelectionRange(), (Range)g_xlApp.GetActiveSheet().Columns[1, Type.Missing]).Cells.Count;
                            summary = intCellCount.ToString() + " " + LanguageHelper.GetValue("row");
                        }
                        else if (optSelectColumns.Checked)
                        {
                            cellCollection.EntireColumn.Select();
                            // The same method applies to columns through row 1. For example,
                            // matches in B2 and B9 select only column B, a count of 1.
                            intCellCount = g_xlApp.Intersect(g_xlApp.GetSelectionRange(), (Range)g_xlApp.GetActiveSheet().Rows[1, Type.Missing]).Cells.Count;
                            summary = intCellCount.ToString() + " " + LanguageHelper.GetValue("column");
                        }
                        // The summary reads as the localized "a total of" text, then the count
                        // with its unit, then the "match condition" text.
                        lblSummary.Text = string.Format("{0} {1} {2}",
                                            LanguageHelper.GetValue("a_total_of"),
                                            summary,
                                            LanguageHelper.GetValue("match_condition"));
                        return;
                    }
                    #endregion
                }
            }
            else
            {
                MessageBoxExt.Show("Invalid_region", this);
                // Selecting the whole text lets the user overwrite the invalid address in one
                // step.
                txtEditRange.CurrentTextBox.SelectionStart = 0;
                txtEditRange.CurrentTextBox.SelectionLength = txtEditRange.CurrentTextBox.Text.Length;
            }
        }
    }
}
