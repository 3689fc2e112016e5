/*
 * Four helpers that each test one cell value (vTemp) against a target and collect matching cells.
 * On a match, a non-empty cell increments foundCount and is added to rngCellCollection. The first
 * match becomes the range itself and later matches are merged in with the Excel application's
 * Union. The caller must pass the same ref range and counter for every cell, with the counter
 * starting at zero.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using SymeLia.Common.KExtensions;

using SymeLia.Common;
using SymeLia.Common.Units;
using LANLAVAN.Units;

namespace LANLAVAN.Dlg.CellAndRange
{
    public partial class FrmContentGoto : global::LANLAVAN.Dlg.FrmBase
    {
        #region
        private void NumLessThan(object vTargetVal, ref Microsoft.Office.Interop.Excel.Range rngCellCollection, ref int foundCount, object vTemp, Microsoft.Office.Interop.Excel.Range rngCell)
        {
            // Text cells are skipped before the ordering test, so only non-text values are
            // compared against the target.
            if (this.g_xlApp.WorksheetFunction.IsText(rngCell)) return;
            // The comparison is strict: with a target of 5, a cell holding 5 is rejected.
            if ((dynamic)vTemp >= (dynamic)vTargetVal) return;

            if (!rngCell.IsEmpty())
            {
                foundCount++;
                // Union needs an existing range to merge into, so the first match seeds the
                // collection directly.
                if (foundCount == 1) rngCellCollection = rngCell;
                if (foundCount != 1)
                {
                    rngCellCollection = this.g_xlApp.Union(rngCellCollection, rngCell);
                }
            }
        }

        private void NumGreaterThan(object vTargetVal, ref Microsoft.Office.Interop.Excel.Range rngCellCollection, ref int foundCount, object vTemp, Microsoft.Office.Interop.Excel.Range rngCell)
        {
            if (this.g_xlApp.WorksheetFunction.IsText(rngCell)) return;
            // Equal values are rejected here too, so a target of 5 keeps only values above 5.
            if ((dynamic)vTemp <= (dynamic)vTargetVal) return;

            if (!rngCell.IsEmpty())
            {
                foundCount++;
                if (foundCount == 1) rngCellCollection = rngCell;
                if (foundCount != 1)
                {
                    rngCellCollection = this.g_xlApp.Union(rngCellCollection, rngCell);
                }
            }
        }

        private void NumNoEquals(object vTargetVal, ref Microsoft.Office.Interop.Excel.Range rngCellCollection, ref int foundCount, object vTemp, Microsoft.Office.Interop.Excel.Range rngCell)
        {
            // There is no text check here, so a text cell that differs from the target also counts
            // as a match.
            if ((dynamic)vTemp == (dynamic)vTargetVal) return;

            if (!rngCell.IsEmpty())
            {
                foundCount++;
                if (foundCount == 1) rngCellCollection = rngCell;
                if (foundCount != 1)
                {
                    rngCellCollection = this.g_xlApp.Union(rngCellCollection, rngCell);
                }
            }
        }
        private void NumEquals(object vTargetVal, ref Microsoft.Office.Interop.Excel.Range rngCellCollection, ref int foundCount, object vTemp, Microsoft.Office.Interop.Excel.Range rngCell)
        {
            // Only this helper passes the cell value through VBConversion.Val before comparing;
            // the others compare vTemp as it is.
            if (VBConversion.Val((dynamic)vTemp) != (dynamic)vTargetVal) return;

            // Boolean values and empty cells are never counted, even when they pass the numeric
            // test.
            if (!(VBInformation.TypeName((dynamic)vTemp) == "Boolean" || rngCell.IsEmpty()))
            {
                foundCount++;
                if (foundCount == 1) rngCellCollection = rngCell;
                if (foundCount != 1)
                {
                    rngCellCollection = this.g_xlApp.Union(rngCellCollection, rngCell);
                }
            }
        }
        #endregion
    }
}
