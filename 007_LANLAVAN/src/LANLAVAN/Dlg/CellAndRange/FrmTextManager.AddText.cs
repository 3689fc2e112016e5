using System;
using System.Windows.Forms;
using SymeLia.Common.Units;
using SymeLia.Common;
using log4net;
using Microsoft.VisualBasic;
using Microsoft.Office.Interop.Excel;
using SymeLia.Common.KExtensions;
using LANLAVAN.Melretro.KLocalhost;
using LANLAVAN.Units;

namespace LANLAVAN.Dlg.CellAndRange
{
    public partial class FrmTextManager : FrmBase
    {
        /// <summary>
        /// Inserts txtInputText into every non-empty cell of each area of rngSource. cbxPosizition
        /// index 0 prepends and 1 appends. A higher index p inserts before character p-1, which is
        /// 1-based. Example: value "abcdef", index 3 gives Left(2)="ab" + insert + Mid(3)="cdef".
        /// </summary>
        public void AddTextString(Range rngSource)
        {
            // Paired with RunExcelApiActionsEnd in the finally block, so it is reached on every
            // exit, including the early returns for missing input.
            KApplication.RunExcelApiActionsStart(XlEnableCancelKey.xlErrorHandler);

            try
            {
                string sInsert = txtInputText.Text;
                int iPostion = cbxPosizition.SelectedIndex;


                if (string.IsNullOrEmpty(sInsert))
                {
                    MessageBoxExt.Show("please_input_add_char", this);
                    return;
                }
                else if (iPostion == -1)
                {
                    MessageBoxExt.Show("please_intsert_pos", this);
                    return;
                }

                string sValue;
                int iPos;
                WorksheetFunction wkf = g_xlApp.WorksheetFunction;

                // Areas splits a multi-area selection into contiguous blocks, so each block can be
                // read and written as one 2-D array.
                foreach (Range iC in rngSource.Areas)
                {
                    // A single cell's Value is a scalar, not an array, so it cannot use the UBound
                    // loops below.
                    if (iC.Cells.Count == 1)
                    {
                        sValue = KCommFunc.ExcelValueToString(iC.Value);
                        if (chkIgnoreNoText.Checked)
                        {
                            // An index past the text length clamps to length+1. Example: "ab" with
                            // index 5 gives iPos 3, so Left(2) + insert + Mid(3) appends the text.
                            if (iPostion > sValue.Length)
                            {
                                iPos = sValue.Length + 1;
                            }
                            else
                            {
                                iPos = iPostion;
                            }

                            if (sValue.Length > 0)
                            {
                                // Skips real numbers but still edits numeric-looking text such as
                                // '123, which IsText reports as text.
                                if (Information.IsNumeric(sValue) && !wkf.IsText(iC))
                                {
                                    continue;
                                }
                                // Index 0 and 1 are the fixed start and end choices, not character
                                // positions, so they bypass the Left/Mid split.
                                if (iPos == 0)
                                {
                                    iC.Value = sInsert + sValue;
                                }
                                else if (iPos == 1)
                                {
                                    iC.Value = sValue + sInsert;
                                }
                                else
                                {
                                    // Left and Mid are 1-based, so iPos-1 characters stay in front
                                    // of the inserted text.
                                    iC.Value = VBString.Left(sValue, iPos - 1) + sInsert + VBString.Mid(sValue, iPos);
                                    
                                }
                            }
                        }
                        else
                        {
                            //对所有的都添加
                            if (sValue.Length > 0)
                            {
                                // This branch runs when chkIgnoreNoText is off, so numeric cells
                                // are edited too, and numbers become text.
                                if (iPostion > sValue.Length)
                                {
                                    iPos = sValue.Length + 1;
                                }
                                else
                                {
                                    iPos = iPostion;
                                }

                                if (iPos == 0)
                                {
                                    iC.Value = sInsert + sValue;
                                }
                                else if (iPos == 1)
                                {
                                    iC.Value = sValue + sInsert;
                                }
                                else
                                {
                                    iC.Value = VBString.Left(sValue, iPos - 1) + sInsert + VBString.Mid(sValue, iPos);

                                }
                            }
                        }
                    }
                    else
                    {
                        //多个单元格
                        dynamic oValue = iC.Value;
                        dynamic oOriginal = iC.Value;
                        if (chkIgnoreNoText.Checked)
                        {
                            // The array Value of a multi-cell range is 1-based in both dimensions,
                            // so the loops start at 1 and run through UBound.
                            for (int i = 1; i <= Information.UBound(oValue, 1); i++)
                            {
                                for (int j = 1; j <= Information.UBound(oValue, 2); j++)
                                {
                                    sValue = KCommFunc.ExcelValueToString(oValue[i, j]);

                                    // Here the numeric test runs before the empty check, unlike
                                    // the single-cell path. iC[i, j] addresses the cell relative
                                    // to the area, matching the array index.
                                    if (Information.IsNumeric(sValue) && !wkf.IsText(iC[i, j]))
                                    {
                                        continue;
                                    }
                                    if (sValue.Length > 0)
                                    {
                                        if (iPostion > sValue.Length)
                                        {
                                            iPos = sValue.Length + 1;
                                        }
                                        else
                                        {
                                            iPos = iPostion;
                                        }


                                        if (iPos == 0)
                                        {
                                            // Edits go into the in-memory array and are written
                                            // back at the end of the area, which avoids one
                                            // interop call per cell when the area has no formulas.
                                            oValue[i, j] = sInsert + sValue;
                                        }
                                        else if (iPos == 1)
                                        {
                                            oValue[i, j] = sValue + sInsert;
                                        }
                                        else
                                        {
                                            oValue[i, j] = VBString.Left(sValue, iPos - 1) + sInsert + VBString.Mid(sValue, iPos);
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            for (int i = 1; i <= Information.UBound(oValue, 1); i++)
                            {
                                for (int j = 1; j <= Information.UBound(oValue, 2); j++)
                                {
                                    sValue = KCommFunc.ExcelValueToString(oValue[i, j]);

                                    if (sValue.Length > 0)
                                    {
                                        if (iPostion > sValue.Length)
                                        {
                                            iPos = sValue.Length + 1;
                                        }
                                        else
                                        {
                                            iPos = iPostion;
                                        }
                                        if (iPos == 0)
                                        {
                                            oValue[i, j] = sInsert + sValue;
                                        }
                                        else if (iPos == 1)
                                        {
                                            oValue[i, j] = sValue + sInsert;
                                        }
                                        else
                                        {
                                            oValue[i, j] = VBString.Left(sValue, iPos - 1) + sInsert + VBString.Mid(sValue, iPos);
                                        }
                                    }
                                }
                            }
                        }
                        // Writes the whole block back at once when it holds no formulas; otherwise
                        // only changed cells are written, so formulas in other cells are kept.
                        object oHasFormula = iC.HasFormula;
                        if (false.Equals(oHasFormula))
                        {
                            iC.Value = oValue;
                        }
                        else
                        {
                            for (int i = 1; i <= Information.UBound(oValue, 1); i++)
                            {
                                for (int j = 1; j <= Information.UBound(oValue, 2); j++)
                                {
                                    if (!object.Equals((object)oValue[i, j], (object)oOriginal[i, j]))
                                    {
                                        iC[i, j].Value = oValue[i, j];
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged, so cells already written in earlier areas stay changed.
                s_log.Error(ex);
            }
            finally
            {
                KApplication.RunExcelApiActionsEnd();
            }
        }
    }
}
