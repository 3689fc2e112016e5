/*
 * Checks the active Excel cell and then opens the FrmSetSubscript dialog on it, with undo support.
 * Do calls LoadData, which turns away error, logical, formula, empty and over-1024-character cells
 * with a message. For a cell that is not text, LoadData offers to convert it. Undo state is saved
 * once before the dialog opens: by LoadData if it converts the cell, otherwise by Do. Do attaches
 * the undo step after the dialog closes.
 */
using System;
using System.Windows.Forms;
using LANLAVAN.Units;
using Microsoft.Office.Interop.Excel;
using LANLAVAN.Dlg.Common;
using LANLAVAN.Language;
using LANLAVAN.Dlg.CellAndRange;

namespace LANLAVAN.Dlg
{
    public class FrmAdvancedSubOrSuperScript : FrmBase
    {
        public bool Do()
        {
            // Do returns false only when this first check fails; after it passes, true is returned
            // even if LoadData turns the cell away and no dialog appears.
            if (!CommFunc.CurrentSatisfyCondition(CommFunc.True, null, null, null, null, null, CommFunc.True, null))
            {
                return false;
            }

            bool IsChange = false;
            if (this.LoadData(ref IsChange))
            {
                using (FrmSetSubscript dlg = new FrmSetSubscript())
                {
                    //保存撤销信息
                    if (!IsChange)
                    {
                        // Skipped when LoadData already saved the cell before converting it, so
                        // the saved state holds the value from before the conversion.
                        m_UndoUtilities.SaveRangeInfo(null, null);
                    }
                    dlg.ShowDialog();
                    // Runs after the dialog closes, whether or not the user changed anything in
                    // it.
                    m_UndoUtilities.AttachUndoRangeInfo(UndoAction.Undo_btnAdanceSubscript);
                }
            }

            return true;
        }

        /// <summary>
        /// isChangeText becomes true only when the user accepts converting a non-text cell; any
        /// exception thrown by the Excel calls makes this return false.
        /// </summary>
        public bool LoadData(ref bool isChangeText)
        {
            try
            {
                if (!CommFunc.CurrentSatisfyCondition(CommFunc.True, CommFunc.True, CommFunc.True, null, CommFunc.True, null, CommFunc.True, null))
                {
                    return false;
                }

                Range cell = g_xlApp.ActiveCell;
                if (g_xlApp.WorksheetFunction.IsError(cell))
                {
                    MessageBoxExt.Show("FrmAdvancedSubOrSuperScript.NotSetForErrorvalue2016", null);
                    return false;
                }

                if (g_xlApp.WorksheetFunction.IsLogical(cell))
                {
                    MessageBoxExt.Show("FrmAdvancedSubOrSuperScript.NotSetForTrueFalse2016", null);
                    return false;
                }

                if (CommFunc.HasFormula(cell))
                {
                    MessageBoxExt.Show("FrmAdvancedSubOrSuperScript.NotSetForFormulaCell", null);
                    return false;
                }

                if (cell.get_Value() == null)
                {
                    MessageBoxExt.Show("FrmAdvancedSubOrSuperScript.NotSetForNotTextCell", null);
                    return false;
                }

                // Example: a value with 1025 characters is refused here, while one with 1024
                // passes.
                if (cell.get_Value() != null && cell.get_Value().ToString().Length > 1024)
                {
                    MessageBoxExt.Show("FrmAdvancedSubOrSuperScript.NotSetForLongText", null);
                    return false;
                }

                if (!g_xlApp.WorksheetFunction.IsText(cell))
                {
                    if (MessageBoxExt.Show("FrmAdvancedSubOrSuperScript.TheMessageBox1.Text3",
                                        MessageBoxButtons.OKCancel, MessageBoxIcon.Question, null) == DialogResult.OK)
                    {
                        isChangeText = true;
                        m_UndoUtilities.SaveRangeInfo(null, null);
                        // "@" is Excel's Text number format; it is set before the value is written
                        // back, so the rewritten value is stored as text.
                        cell.NumberFormatLocal = "@";
                        cell.set_Value(System.Reflection.Missing.Value, CommFunc.Replace(cell.get_Value()));
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            catch
            {
                return false;
            }

            return true;
        }
    }
}
