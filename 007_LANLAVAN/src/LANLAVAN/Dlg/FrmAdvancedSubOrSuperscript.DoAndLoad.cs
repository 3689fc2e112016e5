/*
 * Checks that a workbook, visible window, active sheet and selection exist and that the sheet is
 * unprotected, then vets the active cell before opening FrmSetSubscript modally. Do calls
 * LoadData, which wraps doLoadData. The cell is rejected with a message if it holds an error, a
 * logical value, a formula, nothing, or more than 1024 characters. A non-text cell can be turned
 * into text if the user confirms. Undo state is saved once, either during that conversion or just
 * before the dialog, and is attached after the dialog closes.
 */
using SymeLia.Common;
using SymeLia.Common.KExtensions;
using Microsoft.Office.Interop.Excel;
using System;
using System.Windows.Forms;
using LANLAVAN.Dlg.CellAndRange;
using System.Drawing.Printing;
using SymeLia.Common.Units;
using LANLAVAN.Melretro.KLocalhost;
using SymeLia.Common.IKActions;
using LANLAVAN.Language;

namespace LANLAVAN.Dlg
{
    public partial class FrmAdvancedSubOrSuperScript : FrmBase
    {
        /// <summary>
        /// Returns false only when the first workbook or window check fails. A rejected cell still
        /// yields true, but the dialog is not shown.
        /// </summary>
        public bool Do()
        {
            if (
            !new KCondition()
                .CheckCurrentWorkbook(true)
                .CheckVisibleWindow(true)
                .Build()
            )
            {
                return false;
            }
            bool isChangeText = false;
            if (LoadData(ref isChangeText))
            {
                using (var frm = new LANLAVAN.Dlg.CellAndRange.FrmSetSubscript())
                {
                    // Skipped when doLoadData already saved the range before rewriting the cell,
                    // so the snapshot keeps the cell's original value.
                    if (!isChangeText)
                    {
                        m_UndoUtilities.SaveRangeInfo(null, null);
                    }
                    frm.ShowDialog();
                    m_UndoUtilities.AttachUndoRangeInfo(UndoAction.Undo_btnAdanceSubscript);
                }
            }
            return true;
        }

        public bool LoadData(ref bool isChangeText)
        {
            try
            {
                // Any exception from the Excel calls becomes false, so the dialog is not shown.
                return doLoadData(ref isChangeText);
            } catch
            {
                return false;
            }
        }

        private bool doLoadData(ref bool isChangeText)
        {
            if (
                !new KCondition()
                    .CheckCurrentWorkbook(true)
                    .CheckActiveSheet(true)
                    .CheckSelectRange(true) 
                    .CheckActiveSheetProtect(false)
                    .CheckVisibleWindow(true)
                    .Build()
            )
            {
                return false;
            }
            
            Range cell = g_xlApp.ActiveCell;
            if (g_xlApp.WorksheetFunction.IsError(cell))
            {
                MessageBoxExt.Show("warning_cells_contans_errorValue");
                return false;
            }
            if (g_xlApp.WorksheetFunction.IsLogical(cell))
            {
                MessageBoxExt.Show("warning_cells_contans_logicValue");
                return false;
            }
            if(cell.HasFormula2())
            {
                MessageBoxExt.Show("warning_cells_contans_forumla");
                return false;
            }
            if (cell.Value == null)
            {
                MessageBoxExt.Show("warning_cells_is_null");
                return false;
            }

            // A value whose string form has 1025 or more characters is rejected.
            if (cell.Value != null && cell.Value.ToString().Length > 1024)
            {
                MessageBoxExt.Show("cells_chars_greater_than_1024");
                return false;
            }

            if(!g_xlApp.WorksheetFunction.IsText(cell))
            {
                if(MessageBoxExt.Show("waring_cells_is_number_isconvert_to_text", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                {
                    isChangeText = true;
                    m_UndoUtilities.SaveRangeInfo(null, null);
                    // The text format "@" is set before the value is written, so the string is
                    // stored as text rather than read back as a number.
                    cell.NumberFormatLocal = "@";
                    cell.Value = KCommFunc.ExcelValueToString(cell.Value);
                    return true;
                }
                return false;
            }
            return true;
        }
    }
}
