/*
 * Deletes a fixed number of characters from the text of every cell in a selected Excel range, at
 * the start, at the end or from a chosen position. The position comes from a combo box index and
 * the count from another combo's text with a localized suffix removed. Each area of the selection
 * is handled on its own. A single cell is rewritten directly, while a larger block is read as one
 * value array, edited in memory and written back in one assignment.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using SymeLia.Common.Units;
using SymeLia.Common.KExtensions;
using LANLAVAN.Melretro.KLocalhost;
using Units = SymeLia.Common.Units;

namespace LANLAVAN.Dlg.CellAndRange
{
    public partial class FrmTextManager : FrmBase
    {
        /// <summary>
        /// Reads both combo boxes and the ignore-non-text checkbox, then edits every area of
        /// rngSource in place. Errors are only logged, and the Excel state set at the start is
        /// restored in the finally block.
        /// </summary>
        public void DelTextCharacters(Range rngSource)
        {
            // This is paired with RunExcelApiActionsEnd in the finally block, so every exit,
            // including the early returns below, passes through the closing call.
            KApplication.RunExcelApiActionsStart(XlEnableCancelKey.xlErrorHandler, false, false, false);

            try
            {
                //parameters
                int iDeletePosition = 0, iDeleteCount = 0;
                // Index 0 means delete from the start, 1 means delete from the end, and any higher
                // index is used directly as the 1-based character position where deletion begins.
                iDeletePosition = cmbDeletePosition.SelectedIndex;
                if (iDeletePosition == -1)
                {
                    MessageBoxExt.Show("please_intsert_pos", this);
                    // Returning here still runs the finally block, so the start call above is
                    // balanced.
                    return;
                }
                else if (cmbCharCount.SelectedIndex == -1)
                {
                    MessageBoxExt.Show("please_select_chart_count", this);
                    return;
                }
                WorksheetFunction xlApp_w = g_xlApp.WorksheetFunction;
                // The count text has the localized "cells_count" word stripped before conversion.
                // If what remains is not an integer, Convert.ToInt32 throws and the catch only
                // logs it, so no cell is changed.
                iDeleteCount = Convert.ToInt32(Units.VBString.Replace(cmbCharCount.Text, Language.LanguageHelper.GetValue("cells_count"), ""));

                // Areas splits a non-contiguous selection, so each block's value array has its own
                // bounds.
                foreach (Range range0 in rngSource.Areas)
                {
                    // For a one-cell area, Value is a scalar rather than an array, so it is edited
                    // directly.
                    if (range0.Cells.Count == 1)    //单区域单格
                    {
                        string strValue = KCommFunc.ExcelValueToString(range0.Value);
                        if (chkDeleteIngoreNoText.Checked)
                        {
                            // With the checkbox on, empty cells are skipped, and numeric values
                            // are skipped too unless the cell is formatted as text. Skipped cells
                            // keep their value.
                            if ((Strings.Len(strValue) > 0) && (!Information.IsNumeric(strValue) || xlApp_w.IsText(range0)))
                            {
                                if (iDeletePosition == 0)
                                {
                                    // Keeps everything after the first iDeleteCount characters.
                                    // For example, "abcdef" with a count of 2 becomes "cdef".
                                    range0.Value = Units.VBString.Mid(strValue, iDeleteCount + 1);
                                }
                                else if (iDeletePosition == 1)
                                {
                                    // When the count reaches or passes the length, the cell is
                                    // cleared rather than asking Left for a negative length.
                                    if (iDeleteCount < strValue.Length)
                                        range0.Value = Units.VBString.Left(strValue, strValue.Length - iDeleteCount);
                                    else
                                        range0.Value = "";
                                }
                                else
                                {
                                    // Keeps the characters before the position plus those after
                                    // the deleted run. For example, index 3 with a count of 2 on
                                    // "abcdefg" gives "ab" + "efg", which is "abefg".
                                    range0.Value = Units.VBString.Left(strValue, iDeletePosition - 1) + Units.VBString.Mid(strValue, iDeletePosition + iDeleteCount);
                                }
                            }
                        }
                        else
                        {
                            if (iDeletePosition == 0)
                            {
                                range0.Value = Units.VBString.Mid(strValue, iDeleteCount + 1);
                            }
                            else if (iDeletePosition == 1)
                            {
                                if (iDeleteCount < strValue.Length)
                                    range0.Value = Units.VBString.Left(strValue, strValue.Length - iDeleteCount);
                                else
                                    range0.Value = "";
                            }
                            else
                            {
                                range0.Value = Units.VBString.Left(strValue, iDeletePosition - 1) + Units.VBString.Mid(strValue, iDeletePosition + iDeleteCount);
                            }
                        }
                    }
                    else
                    {
                        // A multi-cell Value is a two-dimensional array with 1-based bounds in
                        // both dimensions, which the row and column loops below follow.
                        dynamic objValue = range0.Value;

                        int iCntRow = 1;
                        while (iCntRow <= Information.UBound(objValue, 1))
                        {
                            int iCntCol = 1;
                            while (iCntCol <= Information.UBound(objValue, 2))
                            {
                                string outValueColRow = Convert.ToString(objValue[iCntRow, iCntCol]);
                                if (chkDeleteIngoreNoText.Checked)
                                {
                                    if (outValueColRow.Length > 0 &&
                                        (!Information.IsNumeric(outValueColRow) || xlApp_w.IsText(range0[iCntRow, iCntCol])))
                                    {
                                        if (iDeletePosition == 0)//First
                                        {
                                            objValue[iCntRow, iCntCol] = Units.VBString.Mid(outValueColRow, iDeleteCount + 1);
                                        }
                                        else if (iDeletePosition == 1) //Last
                                        {
                                            if (iDeleteCount < outValueColRow.Length)
                                            {
                                                objValue[iCntRow, iCntCol] = Units.VBString.Left(outValueColRow, outValueColRow.Length - iDeleteCount);
                                            }
                                            else
                                            {
                                                objValue[iCntRow, iCntCol] = "";
                                            }
                                        }
                                        else//Custom
                                        {
                                            objValue[iCntRow, iCntCol] = Units.VBString.Left(outValueColRow, iDeletePosition - 1) +
                                                  Units.VBString.Mid(outValueColRow, iDeletePosition + iDeleteCount);
                                        }
                                    }
                                }
                                else
                                {
                                    if (iDeletePosition == 0)//First
                                    {
                                        objValue[iCntRow, iCntCol] = Units.VBString.Mid(outValueColRow, iDeleteCount + 1);
                                    }
                                    else if (iDeletePosition == 1) //Last
                                    {
                                        if (iDeleteCount < outValueColRow.Length)
                                        {
                                            objValue[iCntRow, iCntCol] = Units.VBString.Left(outValueColRow, outValueColRow.Length - iDeleteCount);
                                        }
                                        else
                                        {
                                            objValue[iCntRow, iCntCol] = "";
                                        }
                                    }
                                    else//Custom
                                    {
                                        objValue[iCntRow, iCntCol] = Units.VBString.Left(outValueColRow, iDeletePosition - 1) +
                                              Units.VBString.Mid(outValueColRow, iDeletePosition + iDeleteCount);
                                    }
                                }
                                iCntCol++;
                            }
                            iCntRow++;
                        }
                        // One write returns the whole edited array to the sheet. Cells that were
                        // skipped are written back with the values that were read.
                        range0.Value = objValue;
                    }
                }
            }
            catch (Exception ex)
            {
                // No message is shown here, and areas already written before the error keep their
                // changes.
                s_log.Error(ex);
            }
            finally
            {
                KApplication.RunExcelApiActionsEnd(true, true, true);
            }
        }
    }
}
