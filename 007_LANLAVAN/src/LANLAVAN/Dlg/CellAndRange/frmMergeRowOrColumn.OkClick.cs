/*
 * Handles the OK button for merging selected rows or columns in Excel. It checks that the
 * selection is one area spanning at least two rows or columns, then gathers formula and error
 * cells from its first column or row. It asks the user to confirm before those cells are
 * overwritten or deleted. On agreement, error cells are blanked, undo information is recorded
 * around MergeData, and the dialog closes.
 */
using LANLAVAN.Dlg;
using LANLAVAN.Language;
using LANLAVAN.Melretro.KLocalhost;
using SymeLia.Common;
using SymeLia.Common.ApiDiff;
using SymeLia.Common.KExtensions;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using System;
using System.Linq;
using System.Windows.Forms;

namespace LANLAVAN.Dlg.CellAndRange
{
    public partial class FrmMergeRowOrColumn : FrmBase
    {
        private void btnOK_Click(System.Object sender, System.EventArgs e)
        {
            bool blnStop = false;
            // Despite its name, this becomes true only when the selection passes the size check,
            // and it gates everything that follows.
            bool tag_TroubleCellsExist = false;
            Range errRanges = null;
            Range formulaRanges = null;

            dynamic oSaveEnableCancelKey;
            oSaveEnableCancelKey = KApiDiff.AdaptEnableCancelKey(XlEnableCancelKey.xlErrorHandler);

            m_UserRange = this.txtSelectArea.SelectRange;
            if (KRangeExtensions.IsStop(m_UserRange))
                return;

            // Multi-area selections are rejected here; this and the other early returns leave the
            // dialog open, unlike the normal path, which closes it.
            if (m_UserRange.Areas.Count != 1)
            {
                MessageBoxExt.Show("please_select_single_region", this);
                return;
            }

            // Holds the localized word for column or row, which is inserted into the later
            // confirmation prompts.
            string strDirectionName;
            if (this.optColumn.Checked)
            {
                strDirectionName = LanguageHelper.GetValue("column");
                if (m_UserRange.Columns.Count == 1)
                {
                    MessageBoxExt.Show("please_at_least_select_2_column_region", this);
                }
                else
                {
                    tag_TroubleCellsExist = true;
                }
            }
            else
            {
                strDirectionName = LanguageHelper.GetValue("row");
                if (m_UserRange.Rows.Count == 1)
                {
                    MessageBoxExt.Show("please_at_least_select_2_row_region", this);
                }
                else
                {
                    tag_TroubleCellsExist = true;
                }
            }

            if (tag_TroubleCellsExist == false)
                return;

            // In column mode this is the first column of the selection, in row mode the first row;
            // for A1:C5 that gives A1:A5 or A1:C1.
            Range dimension;
            if (this.optColumn.Checked)
                dimension = (Microsoft.Office.Interop.Excel.Range)(g_xlApp.Intersect(m_UserRange, (Range)m_UserRange.Columns[1]));
            else
                dimension = (Microsoft.Office.Interop.Excel.Range)(g_xlApp.Intersect(m_UserRange, (Range)m_UserRange.Rows[1]));

            // A one-cell first line, such as A1 from A1:A5 in row mode, is tested directly,
            // because SpecialCells on a single cell searches the whole used range instead.
            if (KRangeExtensions.SingleRange(dimension))
            {
                if (KRangeExtensions.HasFormula2(dimension))
                {
                    formulaRanges = dimension;
                }
                if (g_xlApp.WorksheetFunction.IsError(dimension))
                {
                    errRanges = dimension;
                }
            }
            else
            {
                // Each HasCells check guards the matching SpecialCells call, which raises an error
                // when no cells match.
                if (KRange.HasCells(dimension, XlCellType.xlCellTypeFormulas, XlSpecialCellsValue.xlNumbers | XlSpecialCellsValue.xlTextValues | XlSpecialCellsValue.xlLogical | XlSpecialCellsValue.xlErrors))
                {
                    formulaRanges = dimension.SpecialCells(XlCellType.xlCellTypeFormulas, XlSpecialCellsValue.xlNumbers | XlSpecialCellsValue.xlTextValues | XlSpecialCellsValue.xlLogical | XlSpecialCellsValue.xlErrors);
                }
                if (KRange.HasCells(dimension, XlCellType.xlCellTypeConstants, XlSpecialCellsValue.xlErrors))
                {
                    errRanges = dimension.SpecialCells(XlCellType.xlCellTypeConstants, XlSpecialCellsValue.xlErrors);
                }
                // Constant errors and formula errors are joined with Union, so one range covers
                // both kinds.
                if (KRange.HasCells(dimension, XlCellType.xlCellTypeFormulas, XlSpecialCellsValue.xlErrors))
                {
                    if (errRanges == null)
                        errRanges = dimension.SpecialCells(XlCellType.xlCellTypeFormulas, XlSpecialCellsValue.xlErrors);
                    else
                        errRanges = g_xlApp.Union(errRanges, dimension.SpecialCells(XlCellType.xlCellTypeFormulas, XlSpecialCellsValue.xlErrors));
                }
            }

            // With the delete or merge option, formulas anywhere in the selection trigger the
            // prompt; otherwise only formulas in the first line do.
            if (optDelete.Checked || optMerge.Checked)
            {
                if (KRange.HasCells(m_UserRange, XlCellType.xlCellTypeFormulas, XlSpecialCellsValue.xlNumbers | XlSpecialCellsValue.xlTextValues | XlSpecialCellsValue.xlLogical | XlSpecialCellsValue.xlErrors))
                {
                    if (MessageBoxExt.Show("select_cells_has_fomula_will_delete_yes_no", MessageBoxButtons.YesNo, MessageBoxIcon.Question, this) == DialogResult.No)
                    {
                        blnStop = true;
                    }
                }
            }
            else if (formulaRanges != null)
            {
                if (MessageBoxExt.Show(LanguageHelper.GetValue("select_first_cell_formula_will_override_yes_no", strDirectionName), MessageBoxButtons.YesNo, MessageBoxIcon.Question, this) == DialogResult.No)
                {
                    blnStop = true;
                }
            }

            // The error prompt is skipped once the user has declined. Confirming it replaces the
            // error cells with empty strings before the merge runs.
            if (errRanges != null && blnStop == false)
            {
                if (MessageBoxExt.Show(LanguageHelper.GetValue("select_first_cell_errorvalue_will_override_yes_no", strDirectionName), MessageBoxButtons.YesNo, MessageBoxIcon.Question, this) == DialogResult.No)
                {
                    blnStop = true;
                }
                else
                {
                    errRanges.Value = "";
                }
            }

            // SaveRangeInfo comes before MergeData and AttachUndoRangeInfo after it, so the undo
            // entry brackets the merge.
            if (blnStop == false)
            {
                m_UndoUtilities.SaveRangeInfo(null, null);
                MergeData();
                m_UndoUtilities.AttachUndoRangeInfo(UndoAction.Undo_MergeRowAndColumn);
            }

            // Once validation has passed, the dialog closes whether or not the merge ran.
            this.Close();
        }
    }
}
