
/*
 * Four per-cell tests each decide whether one cell matches a condition and, if it does, add it to
 * a range and a count that the caller passes by ref. Reusing the same range and count across calls
 * builds one growing selection. The first match becomes the range itself, and each later match is
 * merged into it with the application's Union.
 */
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using System;
using System.Linq;
using System.Windows.Forms;

using SymeLia.Common.KExtensions;

namespace LANLAVAN.Dlg.CellAndRange
{
    public partial class FrmContentGoto : FrmBase
    {
        /// <summary>本方法用来根据选择框的单元格类型选择机制 确定找到指定范围的单元格值类型</summary>
        /// <param name="vTargetVal1">用于条件比较的目标</param>
        /// <param name="vTargetVal2">用于条件比较的目标</param>
        /// <param name="rngCellCollection">返回寻找到的单元格</param>
        /// <param name="foundCount">找到的总量</param>
        /// <param name="vTemp">传递的值</param>
        /// <param name="rngCell">传递的单元格</param>
        private void NumNoBetween(object vTargetVal1, object vTargetVal2, ref Microsoft.Office.Interop.Excel.Range rngCellCollection, ref int foundCount, object vTemp, Microsoft.Office.Interop.Excel.Range rngCell)
        {
            // The bounds are inclusive. With bounds 1 and 10, a value of 10 is inside and skipped,
            // while 11 is collected. The comparison is resolved at run time from the actual value
            // types.
            bool noBetween = ((dynamic)vTemp >= (dynamic)vTargetVal1 && (dynamic)vTemp <= (dynamic)vTargetVal2);
            if (noBetween) return;

            if (!rngCell.IsEmpty())
            {
                foundCount++;

                // Union needs two ranges to merge, so the first match is stored directly.
                if (foundCount == 1) rngCellCollection = rngCell;
                if (foundCount != 1) rngCellCollection = g_xlApp.Union(rngCellCollection, rngCell);
            }
        }

        /// <summary>
        /// Keeps non-empty cells whose value lies within the inclusive bounds. With bounds 1 and
        /// 10, both 1 and 10 are kept and 0 is skipped.
        /// </summary>
        private void NumBetween(object vTargetVal1, object vTargetVal2, ref Microsoft.Office.Interop.Excel.Range rngCellCollection, ref int foundCount, object vTemp, Microsoft.Office.Interop.Excel.Range rngCell)
        {
            if ((dynamic)vTemp < (dynamic)vTargetVal1 || (dynamic)vTemp > (dynamic)vTargetVal2) return;

            if (!rngCell.IsEmpty())
            {
                foundCount++;

                if (foundCount == 1) rngCellCollection = rngCell;
                if (foundCount != 1) rngCellCollection = g_xlApp.Union(rngCellCollection, rngCell);

            }
        }

        /// <summary>
        /// Collects only cells that IsEmpty reports as empty, the reverse of the empty check in the
        /// two range tests.
        /// </summary>
        private void NullValue(ref Microsoft.Office.Interop.Excel.Range rngCellCollection, ref int foundCount, Microsoft.Office.Interop.Excel.Range rngCell)
        {
            if (!rngCell.IsEmpty()) return;

            foundCount++;

            if (foundCount == 1) rngCellCollection = rngCell;
            if (foundCount != 1) rngCellCollection = g_xlApp.Union(rngCellCollection, rngCell);
        }

        private void LogicError(ref Microsoft.Office.Interop.Excel.Range rngCellCollection, ref int foundCount, object vTemp, Microsoft.Office.Interop.Excel.Range rngCell)
        {
            bool hasval = vTemp is bool;
            // Only a boolean false value passes. Non-boolean values and true are both skipped.
            if (!hasval || (dynamic)vTemp != false) return;

            foundCount++;

            if (foundCount == 1) rngCellCollection = rngCell;
            if (foundCount != 1) rngCellCollection = g_xlApp.Union(rngCellCollection, rngCell);
        }
    }

}
