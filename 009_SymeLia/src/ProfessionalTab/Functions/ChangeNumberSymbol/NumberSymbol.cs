/*
 * Changes the signs of numeric cells in a chosen Excel range according to a CovnertType. DoOk
 * reads the whole range into a two-dimensional object array and edits each long or double entry in
 * place. It then writes the array back in one call and shows a success message. Other cell values
 * pass through unchanged. Screen updating and alerts are turned off for the edit and restored in
 * finally, even when an exception is caught and logged.
 */
using SymeLia.Common;
using SymeLia.Common.Units;
using System;
using Microsoft.Office.Interop.Excel;

namespace SymeLia.ProfessionalTab.Functions.ChangeNumberSymbol
{
    public class NumberSymbol : INumberSymbol
    {
        public void DoOk(Range range, CovnertType type)
        {
            // A null range stops here, before any Excel setting is changed.
            if (range == null)
            {
                MessageBoxExt.Show(@"请先选中要操作的区域");
                return;
            }

            Application app = Connect.ExcelApp.Application;
            Workbook workbook = app.ActiveWorkbook;
            // The do/while(false) block lets each failed check break straight to the end without
            // nesting.
            do
            {
                if (workbook == null)
                {
                    MessageBoxExt.Show(@"没有可操作的工作簿", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    break;
                }

                Worksheet sheet = app.ActiveSheet;
                if (sheet == null)
                {
                    MessageBoxExt.Show(@"没有可操作的工作表", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    break;
                }

                try
                {
                    app.ScreenUpdating = false;
                    app.DisplayAlerts = false;

                    // The range is read and written as one array, rather than touching the sheet
                    // once per cell.
                    object[,] objectArray = ExcelAutoOpt.GetRangeValueEx(range);
                    for (int i = 0; i < objectArray.GetLength(0); ++i)
                    {
                        for (int j = 0; j < objectArray.GetLength(1); ++j)
                        {
                            // Only numeric values are changed, so text, booleans and empty cells
                            // keep their values. Results are stored as double, so a long 5 comes
                            // back as 5.0.
                            if ((objectArray[i, j] is long) || (objectArray[i, j] is double))
                            {
                                if (type == CovnertType.NegativeNumber_PositiveNumber)
                                {
                                    // Example: -3.5 becomes 3.5, while 2 stays 2.
                                    objectArray[i, j] = (Convert.ToDouble(objectArray[i, j]) < 0) ? (Convert.ToDouble(objectArray[i, j]) * -1) : Convert.ToDouble(objectArray[i, j]);
                                }
                                else if (type == CovnertType.PositiveNumber_NegativeNumber)
                                {
                                    // Example: 4 becomes -4, while -1 and 0 stay as they are.
                                    objectArray[i, j] = (Convert.ToDouble(objectArray[i, j]) > 0) ? (Convert.ToDouble(objectArray[i, j]) * -1) : Convert.ToDouble(objectArray[i, j]);
                                }
                                else if (type == CovnertType.Flip_positive_negative_number)
                                {
                                    objectArray[i, j] = Convert.ToDouble(objectArray[i, j]) * -1;
                                }
                                else if (type == CovnertType.Correct_the_final_negative_number)
                                {
                                    // Negative values are set to 0 and all others are kept. For
                                    // example, -7 becomes 0 and 7 stays 7.
                                    objectArray[i, j] = (((objectArray[i, j] is long) ||
                                        (objectArray[i, j] is double)) &&
                                        (Convert.ToDouble(objectArray[i, j])) < 0) ? 0 : objectArray[i, j];
                                }
                            }
                        }
                    }
                    // With CovnertType.Unkown no branch matches, yet the array is still written
                    // back and success is reported.
                    ExcelAutoOpt.SetRangeValue(range, objectArray);
                    MessageBoxExt.Show(@"转化成功", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                }

                catch (Exception ex)
                {
                    // Errors are only logged, so the user sees neither an error message nor the
                    // success notice.
                    KAppLog.GetInstance().LogError(ex.Message, ex);
                }

                finally
                {
                    app.ScreenUpdating = true;
                    app.DisplayAlerts = true;
                }
            } while (false);
        }
    }
}
