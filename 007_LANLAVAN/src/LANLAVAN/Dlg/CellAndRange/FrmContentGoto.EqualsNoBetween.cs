/*
 * Tests one cell value against target values and, on a match, adds the cell to a growing Excel
 * range while counting matches through ref parameters. The first match seeds the range; later
 * matches are joined to it with the application's Union. Equals matches by date value, and
 * NoBetweenness matches values outside an inclusive pair of bounds.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using LANLAVAN.Dlg;
using SymeLia.Common;
using SymeLia.Common.KExtensions;


namespace LANLAVAN.Dlg.CellAndRange
{
    public partial class FrmContentGoto : FrmBase
    {
        private void Equals(dynamic vTargetVal, ref Range rngCellCollection, ref int foundCount, dynamic vTemp, Range rngCell)
        {
            // The cell value is converted to DateTime before the comparison, so the target must
            // compare against a date.
            if (Convert.ToDateTime(vTemp) != vTargetVal)
            {
                return;
            }
            // Boolean and empty cells are never collected.
            if ((Information.TypeName(vTemp) != "Boolean") && !(rngCell).IsEmpty())
            {
                foundCount += 1;
                // The first match becomes the range itself, because Union needs an existing range
                // to join onto.
                if (foundCount == 1)
                {
                    rngCellCollection = rngCell;
                }
                if (foundCount != 1)
                {
                    rngCellCollection = g_xlApp.Union(rngCellCollection, rngCell);
                }
            }
        }

        private void NoBetweenness(dynamic vTargetVal1, dynamic vTargetVal2, ref Range rngCellCollection, ref int foundCount, dynamic vTemp, Range rngCell)
        {
            // 不是区间
            if (vTemp >= vTargetVal1 && vTemp <= vTargetVal2)
            {
                return;
            }
            if (rngCell.IsEmpty())
            {
                return;
            }
            foundCount += 1;
            if (foundCount == 1)
            {
                rngCellCollection = rngCell;
            }
            if (foundCount != 1)
            {
                rngCellCollection = g_xlApp.Union(rngCellCollection, rngCell);
            }
        }
 
    }
}
