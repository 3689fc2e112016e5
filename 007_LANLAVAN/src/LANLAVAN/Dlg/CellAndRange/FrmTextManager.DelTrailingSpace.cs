/*
 * Strips trailing spaces from the text of every cell in an Excel range, one area at a time, and
 * writes the trimmed values back. Excel alerts are suspended first and restored in the finally
 * block; any error is only logged.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;

using SymeLia.Common.Units;
using SymeLia.Common.KExtensions;
using System.Windows;
using System.Windows.Interop;
using Microsoft.Win32;
using Microsoft.VisualBasic;

namespace LANLAVAN.Dlg.CellAndRange
{
    public partial class FrmTextManager : FrmBase
    {
        public void DelTrailingSpace(Microsoft.Office.Interop.Excel.Range rngSource)
        {
            //避免任何的Excel警报
            KApplication.RunExcelApiActionsStart(XlEnableCancelKey.xlErrorHandler, false, false, false);
            try
            {
                foreach (Microsoft.Office.Interop.Excel.Range rng in rngSource.Areas)
                {
                    // A single-cell area returns a scalar Value rather than an array, so it cannot
                    // go through the array loops below.
                    if (rng.Cells.Count == 1)
                    {
                        rng.Value = Strings.RTrim(KCommFunc.ExcelValueToString(rng.Value));
                        continue;
                    }

                    dynamic aVal = rng.Value;
                    // A multi-cell Value is a 1-based two-dimensional array, so both loops start
                    // at 1.
                    for (int r = 1; r <= Information.UBound(aVal); r++)
                    {
                        for (int c = 1; c <= Information.UBound(aVal, 2); c++)
                        {
                            // Empty cells come back as null and are skipped.
                            if (aVal[r, c] != null)
                            {
                                aVal[r, c] = Strings.RTrim(aVal[r, c].ToString());
                            }
                        }
                    }

                    // Writes the whole area back in one call.
                    rng.Value = aVal;
                }
            }
            catch (Exception ex)
            {
                s_log.Error(ex);
            }
            finally
            {
                // Runs even when trimming throws.
                KApplication.RunExcelApiActionsEnd(true, true, true);
            }
        }
    }
}
