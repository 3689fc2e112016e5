/*
 * Runs a dialog that finds the cells in a worksheet region that meet a chosen condition and
 * selects those cells, or their whole rows or columns, in Excel. On load the region box is filled
 * from the current selection, and each change of condition type shows only the inputs that type
 * needs. Pressing OK checks the region and the condition's inputs, intersects the region with the
 * sheet's used range, narrows it by cell kind for some condition types and passes it to
 * GetCellCollection. The matches are then selected, and a count goes to the summary label, which
 * is cleared by later edits to the region, target or condition.
 */
using System;
using LANLAVAN.Melretro.KLocalhost;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LANLAVAN.Language;
using Microsoft.Office.Interop.Excel;

using SymeLia.Common;
using SymeLia.Common.KExtensions;
using SymeLia.Common.Units;

namespace LANLAVAN.Dlg.CellAndRange
{
    public partial class FrmContentGoto : FrmBase
    {
        public FrmContentGoto()
        {
            // Stores the form's full type name on the FrmBase property before the designer
            // controls are built.
            this.CurrentClassName = MethodBase.GetCurrentMethod().DeclaringType.FullName;
            InitializeComponent();
        }

        /// <summary>
        /// 设置选项界面 介于 参数显示
        /// </summary>
        /// <param name="value"></param>
        private void SetTupleValue(bool value)
        {
            // Shows or hides the label and the two bound boxes as one group, so the pair is never
            // half visible.
            lblAnd.Visible = value;
            txtTargetBetween1.Visible = value;
            txtTargetBetween2.Visible = value;
        }

        private void FrmContentGoto_Load(object sender, EventArgs e)
        {
            InitUI();
        }

        /// <summary>
        /// 初始化操作界面
        /// </summary>
        void InitUI()
        {
            // Condition index 1 is the default, one of the two types that use the pair of bound
            // boxes.
            cmbSelectionType.SelectedIndex = 1;
            Range range = Connect.ExcelApp.GetSelectionRange();
            _Worksheet worksheet = Connect.ExcelApp.GetActiveSheet();
            // When the whole sheet is selected, the used range is selected instead, and range is
            // switched to it so the region box is fed from the used range.
            if (range.Address[Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing] == worksheet.Cells.Address[Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing])
            {
                worksheet.UsedRange.Select();
                range = worksheet.UsedRange;
            }
            // A selection of several cells is used as it is; a single selected cell is expanded to
            // its CurrentRegion, the block of filled cells around it.
            if (range.Cells.Count > 1)
            {
                txtEditRange.SelectRange = range;
            }
            else
            {
                txtEditRange.SelectRange = range.CurrentRegion;
            }
            // The checkbox starts checked but the label stays hidden, because no result exists
            // until OK is pressed.
            chkDisplaySummary.Checked = true;
            lblSummary.Visible = false;
            txtTargetValue.Title = LanguageHelper.GetValue("selectDataRegion_Single");
        }


        /// <summary>
        /// 选择条件主界面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbOptType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The indices fall into four groups: 0, 9 and 10 hide every input; 1 and 2 show only
            // the pair of bound boxes; 3 to 8 show the target box with its target-value label; 11
            // and 12 show the target box with its match-style label instead.
            switch (this.cmbSelectionType.SelectedIndex)
            {
                case 0://空值
                    SetTupleValue(false);
                    txtTargetValue.Visible = false;
                    lblInputMatchStyle.Visible = false;
                    lblInputTargetValue.Visible = false;
                    break;
                case 1:
                    SetTupleValue(true);
                    txtTargetValue.Visible = false;
                    lblInputMatchStyle.Visible = false;
                    lblInputTargetValue.Visible = false;
                    break;
                case 2:
                    SetTupleValue(true);
                    txtTargetValue.Visible = false;
                    lblInputMatchStyle.Visible = false;
                    lblInputTargetValue.Visible = false;
                    break;
                case 3:
                    SetTupleValue(false);
                    txtTargetValue.Visible = true;
                    lblInputMatchStyle.Visible = false;
                    lblInputTargetValue.Visible = true;
                    break;
                case 4:
                    SetTupleValue(false);
                    txtTargetValue.Visible = true;
                    lblInputMatchStyle.Visible = false;
                    lblInputTargetValue.Visible = true;
                    break;
                case 5:
                    SetTupleValue(false);
                    txtTargetValue.Visible = true;
                    lblInputMatchStyle.Visible = false;
                    lblInputTargetValue.Visible = true;
                    break;
                case 6:
                    SetTupleValue(false);
                    txtTargetValue.Visible = true;
                    lblInputMatchStyle.Visible = false;
                    lblInputTargetValue.Visible = true;
                    break;
                case 7:
                    SetTupleValue(false);
                    txtTargetValue.Visible = true;
                    lblInputMatchStyle.Visible = false;
                    lblInputTargetValue.Visible = true;
                    break;
                case 8:
                    SetTupleValue(false);
                    txtTargetValue.Visible = true;
                    lblInputMatchStyle.Visible = false;
                    lblInputTargetValue.Visible = true;
                    break;
                case 9:
                    SetTupleValue(false);
                    txtTargetValue.Visible = false;
                    lblInputMatchStyle.Visible = false;
                    lblInputTargetValue.Visible = false;
                    break;
                case 10:
                    SetTupleValue(false);
                    txtTargetValue.Visible = false;
                    lblInputMatchStyle.Visible = false;
                    lblInputTargetValue.Visible = false;
                    break;
                case 11:
                    SetTupleValue(false);
                    txtTargetValue.Visible = true;
                    lblInputMatchStyle.Visible = true;
                    lblInputTargetValue.Visible = false;
                    break;
                case 12:
                    SetTupleValue(false);
                    txtTargetValue.Visible = true;
                    lblInputMatchStyle.Visible = true;
                    lblInputTargetValue.Visible = false;
                    break;
            }
            // Any change of condition clears the summary, so a count from the previous condition
            // is not left on show.
            lblSummary.Text = string.Empty;
        }

        private void btnQuit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void chkDisplaySummary_CheckedChanged(object sender, EventArgs e)
        {
            // Only hiding happens here; checking the box again does not show the label, which
            // DoGoTo makes visible on its next run.
            if (chkDisplaySummary.Checked == false)
            {
                lblSummary.Visible = false;
            }
            ResizeForm();
        }

        private void txtEditRange_RegionChange(object sender, EventArgs e)
        {
            // A new region clears the summary, because the count it holds belongs to the old
            // region.
            lblSummary.Text = string.Empty;
        }

        private void txtTargetValue_RegionChange(object sender, EventArgs e)
        {
            lblSummary.Text = string.Empty;
        }

        /// <summary>
        /// 结果
        /// </summary>
        private void cmdOk_Click(object sender, EventArgs e)
        {
            try
            {
                // Errors thrown while searching are logged and not shown; the finally block turns
                // Excel screen updating back on, whether DoGoTo ends normally, returns early or
                // throws.
                KApplication.RunExcelApiActionsStart();
                DoGoTo();
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
            finally
            {
                KCommFunc.ExcelScreenUpdating(true);
            }
        }

        /// <summary>
        /// Validates the inputs, narrows the region, gets the matching cells from
        /// GetCellCollection, selects them by cell, row or column and writes the count to the
        /// summary label. A return during validation leaves the selection and the summary as they
        /// were.
        /// </summary>
        private void DoGoTo()
        {
            #region 输入验证
            object targetValue1 = null;
            object targetValue2 = null;
            object matchStyle = null;

            Range rng = null;
            string summaryInformation = string.Empty;
            // The region text must parse as a range; otherwise a message is shown and the whole
            // text is selected so it can be typed over.
            if (!(txtEditRange.CurrentTextBox.Text.IsRange()))
            {
                MessageBoxExt.Show("Invalid_region", this);
                txtEditRange.CurrentTextBox.SelectionStart = 0;
                txtEditRange.CurrentTextBox.SelectionLength = txtEditRange.CurrentTextBox.Text.Length;
                return;
            }
            // Indices 3 to 8, 11 and 12 need a single target; LogicOuterAction fills targetValue1
            // and the summary text, and returning false ends the run.
            if (((cmbSelectionType.SelectedIndex != 9) && (cmbSelectionType.SelectedIndex != 10)) && (cmbSelectionType.SelectedIndex >= 3))
            {
                if (LogicOuterAction(ref targetValue1, ref summaryInformation) == false)
                {
                    return;
                }
            }
            // Indices 1 and 2 need both bound boxes filled before BetweenAction fills targetValue2
            // and matchStyle; if one is empty the first empty box gets focus (box 1 when both are
            // empty) and the run stops.
            if ((cmbSelectionType.SelectedIndex == 1) || (cmbSelectionType.SelectedIndex == 2))
            {
                if ((string.IsNullOrEmpty(this.txtTargetBetween1.Text) == false) && (string.IsNullOrEmpty(txtTargetBetween2.Text) == false))
                {
                    if (BetweenAction(ref targetValue2, ref matchStyle) == false)
                    {
                        return;
                    }
                }
                else
                {
                    if (string.IsNullOrEmpty(txtTargetBetween1.Text))
                    {
                        txtTargetBetween1.Focus();
                    }
                    else
                    {
                        txtTargetBetween2.Focus();
                    }
                    MessageBoxExt.Show("please_input_two_target_value", this);
                    return;
                }
            }

            #endregion
            // Limiting the typed region to the used range keeps a whole-column or whole-sheet
            // address from being scanned cell by cell; when the two do not overlap, range is null,
            // rng stays null and the no-match message is shown.
            Range range = g_xlApp.Intersect(Connect.ExcelApp.GetActiveSheet().Range[txtEditRange.CurrentTextBox.Text, Type.Missing], Connect.ExcelApp.GetActiveSheet().UsedRange);
            // Narrowing runs only on more than one cell, since Excel's SpecialCells on a single
            // cell searches the sheet's used range instead of that cell.
            if ((range != null) && (range.Cells.Count > 1))
            {
                switch (cmbSelectionType.SelectedIndex)
                {
                    case 0:
                        // SpecialCells raises an error when nothing matches, so every call here
                        // sits behind a HasSpecialCells check; with no blank cells the whole range
                        // goes on to GetCellCollection.
                        if (range.HasSpecialCells(XlCellType.xlCellTypeBlanks))
                        {
                            range = range.SpecialCells(XlCellType.xlCellTypeBlanks, Type.Missing);
                        }
                        break;
                    case 1:
                    case 2:
                    case 5:
                    case 6:
                    case 7:
                    case 8:
                        {
                            // The candidates are constants and formula results, both filtered with
                            // value argument 1; Union joins them when both exist, a single kind is
                            // used alone, and with neither the range is left unchanged.
                            bool flag1 = range.HasSpecialCells(XlCellType.xlCellTypeConstants, 1);
                            bool flag2 = range.HasSpecialCells(XlCellType.xlCellTypeFormulas, 1);
                            if (flag1 & flag2)
                            {
                                range = g_xlApp.Union(range.SpecialCells(XlCellType.xlCellTypeConstants, 1), range.SpecialCells(XlCellType.xlCellTypeFormulas, 1),
                                    Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                    Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                    Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                    Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                                break;
                            }
                            if (flag1)
                            {
                                range = range.SpecialCells(XlCellType.xlCellTypeConstants, 1);
                                break;
                            }
                            if (flag2)
                            {
                                range = range.SpecialCells(XlCellType.xlCellTypeFormulas, 1);
                            }
                            break;
                        }
                    case 9:
                    case 10:
                        {
                            // The same narrowing as above, but with value argument 4 for both
                            // constants and formulas.
                            bool flag1 = range.HasSpecialCells(XlCellType.xlCellTypeConstants, 4);
                            bool flag2 = range.HasSpecialCells(XlCellType.xlCellTypeFormulas, 4);
                            if (flag1 & flag2)
                            {
                                range = g_xlApp.Union(range.SpecialCells(XlCellType.xlCellTypeConstants, 4), range.SpecialCells(XlCellType.xlCellTypeFormulas, 4),
                                    Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                    Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                    Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                    Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                            }
                            else if (flag1)
                            {
                                range = range.SpecialCells(XlCellType.xlCellTypeConstants, 4);
                            }
                            else if (flag2)
                            {
                                range = range.SpecialCells(XlCellType.xlCellTypeFormulas, 4);
                            }
                            break;
                        }
                    // Indices 3, 4, 11 and 12 go to GetCellCollection without being narrowed by
                    // cell kind.
                    default:
                        break;
                }
            }
            if (range != null)
            {
                // A null result means no cell met the condition.
                rng = GetCellCollection(range, targetValue1, targetValue2, matchStyle);
            }
            if (chkDisplaySummary.Checked == true)
            {
                lblSummary.Visible = true;
            }
            if (rng == null)
            {
                summaryInformation = LanguageHelper.GetValue("there_is_no_cell_that_matches_the_condition");
                lblSummary.Text = summaryInformation;
            }
            else
            {
                int num5;
                if (optSelectCells.Checked)
                {
                    rng.Select();
                    // The count is read back from Excel's selection after Select.
                    num5 = Connect.ExcelApp.GetSelectionRange().Cells.Count;
                    summaryInformation = num5.ToString() + " " + LanguageHelper.GetValue("count_cell");
                }
                else if (optSelectRows.Checked)
                {
                    rng.EntireRow.Select();
                    // Whole rows are selected, then intersected with column A so each row counts
                    // once; matches in B2, D2 and C5 give rows 2 and 5, that is A2 and A5, a count
                    // of 2.
                    num5 = g_xlApp.Intersect(g_xlApp.GetSelectionRange(), ((Range)g_xlApp.GetActiveSheet().Columns[1, Type.Missing])).Cells.Count;
                    summaryInformation = num5.ToString() + " " + LanguageHelper.GetValue("row");
                }
                else if (optSelectColumns.Checked)
                {
                    rng.EntireColumn.Select();
                    // Likewise each selected column is counted once through its cell in row 1;
                    // matches in B2, B7 and D3 give B1 and D1, a count of 2.
                    num5 = g_xlApp.Intersect(g_xlApp.GetSelectionRange(), ((Range)g_xlApp.GetActiveSheet().Rows[1, Type.Missing])).Cells.Count;
                    summaryInformation = num5.ToString() + " " + LanguageHelper.GetValue("column");
                }
                // The label reads the "total" prefix, then the count with its unit, then the
                // "match condition" suffix.
                lblSummary.Text = string.Format("{0} {1} {2}", LanguageHelper.GetValue("a_total_of"), summaryInformation, LanguageHelper.GetValue("match_condition"));
            }
        }
    }
}
