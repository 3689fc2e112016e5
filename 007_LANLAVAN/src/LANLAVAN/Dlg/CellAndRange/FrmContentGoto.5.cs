/*
 * Scans each cell of a worksheet range and gathers those that match up to three target values
 * under the chosen selection type. Error cells are skipped, and each other cell goes to one of two
 * helpers picked by the selection-type index. Both helpers share the growing range and its count
 * through ref parameters.
 */
using LANLAVAN.Dlg;
using SymeLia.Common.Units;
using log4net;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using System;
using System.Windows.Forms;

namespace LANLAVAN.Dlg.CellAndRange
{
    public partial class FrmContentGoto : FrmBase
    {
        public Microsoft.Office.Interop.Excel.Range GetCellCollection(Microsoft.Office.Interop.Excel.Range rngWorkRange, object vTargetVal, object vTargetVal1, object vTargetVal2)
        {
            Microsoft.Office.Interop.Excel.Range cellCollection = null;
            int cellCount = 0;
            object curContent;
            bool isBetweenMode = false;

            // Any date among the three targets sets between mode, which is passed only to the
            // first helper.
            if (Information.IsDate(vTargetVal) || Information.IsDate(vTargetVal1) || Information.IsDate(vTargetVal2))
            {
                isBetweenMode = true;
            }

            int selType = this.cmbSelectionType.SelectedIndex;

            // A non-empty numeric target that converts to zero, such as the text "0", is replaced
            // by its converted value before the scan.
            bool isStatus = Information.IsNumeric(vTargetVal) && Strings.Len(vTargetVal) > 0 && VBConversion.Val(vTargetVal) == 0;

            if (isStatus)
            {
                vTargetVal = VBConversion.Val(vTargetVal);
            }

            foreach (Microsoft.Office.Interop.Excel.Range item in rngWorkRange)
            {
                try
                {
                    curContent = item.get_Value();

                    if (g_xlApp.WorksheetFunction.IsError(item))
                    {
                        continue;
                    }

                    if (selType < 11)
                    {
                        NewMethod(vTargetVal, vTargetVal1, vTargetVal2, ref cellCollection, ref cellCount, curContent, isBetweenMode, selType, item);
                    }
                    else
                    {
                        NewMethod1(vTargetVal, ref cellCollection, ref cellCount, curContent, selType, item);
                    }
                }
                catch (Exception ex)
                {
                    // A failure on one cell is logged, and the scan continues with the next cell.
                    log.Error(ex);
                }
            }

            if (cellCollection != null)
            {
                return cellCollection;
            }

            return null;
        }
    }

}
