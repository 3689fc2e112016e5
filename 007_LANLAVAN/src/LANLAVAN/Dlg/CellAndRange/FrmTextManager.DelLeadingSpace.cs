using Microsoft.VisualBasic;
using log4net;
using System;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using SymeLia.Common.KExtensions;
using SymeLia.Common;//用EH的扩展方法

namespace LANLAVAN.Dlg.CellAndRange
{
    public partial class FrmTextManager : FrmBase
    {
        #region 清除文本前后的空格的字符
        /// <summary>
        /// 清除文本前导空格
        /// </summary>
        /// <returns></returns>
        public void DelLeadingSpace(Excel.Range rngSource)
        {
            KApplication.RunExcelApiActionsStart(Excel.XlEnableCancelKey.xlErrorHandler, false, false, false);
            try
            {
                foreach (Excel.Range oneRow in rngSource.Areas)
                {
                    if (oneRow.Cells.Count == 1)
                    {
                        // A single-cell Area returns a scalar, not a 2-D array, so it must be
                        // handled apart. An empty cell has a null Value, so it is left as it is
                        // and the remaining areas are still processed.
                        if (oneRow.Value != null)
                            oneRow.Value = Strings.LTrim(oneRow.Value.ToString());
                        continue;
                    }
                    dynamic oRowValue2 = oneRow.Value;
                    // A multi-cell Value is a 1-based [row, column] array, so both loops start at
                    // 1 and run to UBound inclusive.
                    for (int i = 1; i <= Information.UBound(oRowValue2); i++)
                    {
                        for (int j = 1; j <= Information.UBound(oRowValue2, 2); j++)
                        {
                            // Only strings are trimmed; numbers, dates and empty cells are written
                            // back unchanged.
                            if (oRowValue2[i, j] is string)
                                oRowValue2[i, j] = Strings.LTrim(oRowValue2[i, j]);
                        }
                    }
                    oneRow.Value = oRowValue2;
                }
            }
            catch (Exception ex)
            {
                s_log.Error(ex);
            }
            finally
            {
                // Runs even after an error so the application state set at the start is always
                // restored.
                KApplication.RunExcelApiActionsEnd(true, true, true);
            }
        }
        #endregion
    }
}
