/*
 * Writes the contents of the dialog's result list boxes into a worksheet and resets the fill
 * colour of the two compared ranges. Each export starts by asking the user for a destination range
 * through KCommFunc.GetRangeFromInputBox and reduces it to its top-left cell. It then stops on a
 * protected sheet or too little room, and asks before overwriting non-empty cells, which it finds
 * with CountA. Every write is bracketed by m_UndoUtilities.SaveRangeInfo before and
 * AttachUndoRangeInfo after. The Excel work runs between KApplication.RunExcelApiActionsStart and
 * a RunExcelApiActionsEnd in a finally block, and exceptions are logged rather than rethrown.
 */
using System;
using System.Data;
using System.Windows.Forms;

using Message = LANLAVAN.Melretro.KLocalhost.MessageBoxExt;
using Microsoft.Office.Interop.Excel;


using LANLAVAN.Language;
using SymeLia.Common.Units;
using SymeLia.Common.KExtensions;
namespace LANLAVAN.Dlg.CellAndRange
{
    public partial class FrmRepeatItemAndNoRepeatItem : FrmBase
    {
        /// <summary>
        /// Sets ColorIndex back to s_Color on whichever of rangeOne and rangeTwo is set, then
        /// disables this button.
        /// </summary>
        private void btnClearIds_Click(object sender, EventArgs e)
        {
            if (this.rangeOne != null)
            {
                this.rangeOne.Interior.ColorIndex = s_Color;
            }
            if (this.rangeTwo != null)
            {
                this.rangeTwo.Interior.ColorIndex = s_Color;
            }

            btnClearIds.Enabled = false;
        }
        private void cmdExportSameItem_Click(object sender, EventArgs e)
        {
            KApplication.RunExcelApiActionsStart(
                XlEnableCancelKey.xlErrorHandler,
                ScreenUpdating: false,
                DisplayAlerts: false);
            try
            {
                // With nothing to export it returns at once; the finally block still calls
                // RunExcelApiActionsEnd.
                if (this.lstSameItem.Items.Count <= 0)
                {
                    return;
                }
                Range rng = KCommFunc.GetRangeFromInputBox(this, string.Empty);

                if (rng == null)
                {
                    return;
                }


                if (rng == null)
                {
                    return;
                }
                // The worksheet is taken from the chosen range, so output can go to any sheet the
                // user picks, not only the active one.
                _Worksheet oDestWS = rng.GetWorksheetFromRange();
                if (oDestWS.ProtectContents)
                {
                    Message.Show("region_fill_cell_cover_selectRegion_please_cancel_protect_sheet", this);
                    return;
                }
                // Only the first cell of the selection is kept as the anchor, so a multi-cell
                // selection does not limit or shape the output.
                rng = rng.Cells[1] as Range;
                int ColCount = 1;
                // Rows.Count - rng.Row counts the rows below the anchor, and the anchor itself
                // takes the first item. For example, an anchor 5 rows above the last row gives 5,
                // so 6 items fit and 7 are refused.
                if (oDestWS.Rows.Count - rng.Row < lstSameItem.Items.Count - 1)
                {
                    Message.Show("no_much_cells_output_data_please_try_again", this);
                    return;
                }

                else if (base.g_xlApp.WorksheetFunction.CountA(rng.Resize[lstSameItem.Items.Count]) > 0)
                {
                    // CountA over the anchor resized to one row per item finds any non-empty
                    // target cell; answering No leaves the sheet untouched.
                    if (Message.Show("output_data_overwrite_data_contiue", MessageBoxButtons.YesNo, MessageBoxIcon.Question, this).Equals(DialogResult.No))
                    {
                        return;
                    }
                }


                // Undo state is saved before any cell changes and attached after the write, so one
                // undo step covers the whole column.
                m_UndoUtilities.SaveRangeInfo();
                int rowCount = lstSameItem.Items.Count;
                // A single item is assigned as the list object itself. Several items go in one
                // call as an n-by-1 array of their ToString text, which fills a vertical block.
                if (rowCount == 1)
                {
                    rng.Value = lstSameItem.Items[0];
                }
                else
                {
                    object[,] values = new object[lstSameItem.Items.Count, ColCount];
                    for (int i = 0; i <= lstSameItem.Items.Count - 1; i++)
                    {
                        values[i, 0] = lstSameItem.Items[i].ToString();
                    }
                    rng.Resize[rowCount, ColCount].Value = values;
                }

                rng.EntireColumn.AutoFit();

                m_UndoUtilities.AttachUndoRangeInfo(UndoAction.Undo_btnSameAndDifferentItems);
                return;
            }
            catch (Exception ex)
            {
                // Errors are only logged, so the user sees no message when a write fails.
                log.Error(ex);
            }
            finally
            {
                KApplication.RunExcelApiActionsEnd();
            }
        }

        private void cmdExportDifferentItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Unlike the same-items handler, the start call sits inside try, so
                // RunExcelApiActionsEnd also runs if the start call throws.
                KApplication.RunExcelApiActionsStart(
                    XlEnableCancelKey.xlErrorHandler,
                    ScreenUpdating: false,
                    DisplayAlerts: false);

                this.ExportDiffItems();
                return;
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
            finally
            {
                KApplication.RunExcelApiActionsEnd();
            }
        }

        /// <summary>
        /// Puts the "region 1 only" header at the anchor with its items below. The "region 2 only"
        /// header and items go in the next column, or in the anchor column when the first list is
        /// empty or its write was declined.
        /// </summary>
        private void ExportDiffItems()
        {
            // Returns only when both lists are empty; one empty list still exports the other.
            if (this.lstRangeOneUnique.Items.Count <= 0 && this.lstlstRangeTowUnique.Items.Count <= 0)
            {
                return;
            }
            Range rng = KCommFunc.GetRangeFromInputBox(this, string.Empty);
            if (rng == null)
            {
                return;
            }
            if (rng == null)
            {
                return;
            }
            _Worksheet oDestWS = rng.GetWorksheetFromRange();
            if (oDestWS.ProtectContents)
            {
                Message.Show("please_undo_sheet_protect", this);
                return;
            }
            rng = rng.Cells[1] as Range;
            int RowCount;
            int pos = 0, ColCount;
            bool flag = false, flag1 = false;
            // RowCount is the longer list's length, because both columns share the same rows.
            RowCount = this.lstRangeOneUnique.Items.Count;
            if (this.lstlstRangeTowUnique.Items.Count > RowCount)
            {
                RowCount = this.lstlstRangeTowUnique.Items.Count;
            }
            ColCount = 1;
            // RowCount rows must lie below the header cell and more than one column to its right.
            // An anchor in the next-to-last column gives Columns.Count - Column = 1 and is refused
            // even if only one list has items.
            if (oDestWS.Rows.Count - rng.Row < RowCount || oDestWS.Columns.Count - rng.Column <= 1)
            {
                Message.Show("no_much_cells_output_data_please_try_again", this);
                return;
            }
            else
            {
                if (this.lstRangeOneUnique.Items.Count > 0)
                {
                    // The check covers Count + 1 rows to include the header cell.
                    if (base.g_xlApp.WorksheetFunction.CountA(rng.Resize[this.lstRangeOneUnique.Items.Count + 1]) > 0)
                    {
                        if (Message.Show("output_data_overwrite_data_contiue", MessageBoxButtons.YesNo, MessageBoxIcon.Question, this).Equals(DialogResult.No))
                        {
                            // Answering No sets flag, which also skips the second list below.
                            flag = true;
                        }
                        // flag1 is set whenever the first prompt was shown, whatever the answer,
                        // so the second column is never asked about separately.
                        flag1 = true;
                    }
                    if (!flag)
                    {
                        m_UndoUtilities.SaveRangeInfo();
                        rng.Value = LanguageHelper.GetValue("region_1_only");
                        // pos = 1 moves the second list one column right; if the first list was
                        // not written, pos stays 0.
                        pos = 1;
                        if (this.lstRangeOneUnique.Items.Count == 1)
                        {
                            rng.Offset[1].Value = this.lstRangeOneUnique.Items[0];
                        }
                        else
                        {
                            var values = new object[this.lstRangeOneUnique.Items.Count, ColCount];
                            int i;
                            for (i = 0; i <= this.lstRangeOneUnique.Items.Count - 1; i++)
                            {
                                values[i, 0] = this.lstRangeOneUnique.Items[i].ToString();
                            }

                            // After the loop i equals the item count, so Resize[i] spans exactly
                            // one row per item below the header.
                            rng.Offset[1].Resize[i].Value = values;
                        }
                        rng.EntireColumn.AutoFit();
                        m_UndoUtilities.AttachUndoRangeInfo(UndoAction.Undo_btnSameAndDifferentItems);

                    }
                }
                if (this.lstlstRangeTowUnique.Items.Count > 0)
                {
                    // This check runs only when no prompt was shown for the first list, and it
                    // looks at column pos over the second list's Count + 1 rows.
                    if (!flag1 && base.g_xlApp.WorksheetFunction.CountA(rng.Offset[0, pos].Resize[this.lstlstRangeTowUnique.Items.Count + 1]) > 0)
                    {
                        if (Message.Show("output_data_overwrite_data_contiue", MessageBoxButtons.YesNo, MessageBoxIcon.Question, this).Equals(DialogResult.No))
                        {
                            flag = true;
                        }
                    }
                    if (!flag)
                    {
                        rng.Offset[0, pos].Value = LanguageHelper.GetValue("region_2_only");
                        m_UndoUtilities.SaveRangeInfo();
                        if (this.lstlstRangeTowUnique.Items.Count == 1)
                        {
                            rng.Offset[1, pos].Value = this.lstlstRangeTowUnique.Items[0];
                        }
                        else
                        {
                            var values = new object[this.lstlstRangeTowUnique.Items.Count, ColCount];
                            int i;
                            for (i = 0; i <= this.lstlstRangeTowUnique.Items.Count - 1; i++)
                            {
                                values[i, 0] = this.lstlstRangeTowUnique.Items[i].ToString();
                            }

                            rng.Offset[1, pos].Resize[i].Value = values;
                        }
                        // Offset[1, pos] is in the same column as the second list, so that column
                        // is the one autofitted.
                        rng.Offset[1, pos].EntireColumn.AutoFit();
                        // Each list gets its own AttachUndoRangeInfo call with the same UndoAction
                        // value.
                        m_UndoUtilities.AttachUndoRangeInfo(UndoAction.Undo_btnSameAndDifferentItems);
                    }
                }
            }
        }

        private void cmdIdentificateDifferentItem_Click(object sender, EventArgs e)
        {
            try
            {
                KApplication.RunExcelApiActionsStart(
                    XlEnableCancelKey.xlErrorHandler,
                    ScreenUpdating: false,
                    DisplayAlerts: false);

                // SignDifferentColor runs inside the same start/end bracket and logging as the
                // export handlers.
                this.SignDifferentColor();
                return;
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
            finally
            {
                KApplication.RunExcelApiActionsEnd();
            }
        }

    }
}
