/*
 * Sorts one cell's value into date, number, empty or text, then passes it to the comparison helper
 * chosen by a flag code. That helper may add the cell to a growing range and raise a match count.
 * bIsDate selects date mode or number mode, and each mode skips cells of the other kind. Empty and
 * text cells get their own handling. Shared state flows through the two ref parameters, so the
 * caller passes the same range and counter for every cell it scans.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office;
using Microsoft.Office.Interop;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;

namespace LANLAVAN.Dlg.CellAndRange
{
    public partial class FrmContentGoto : FrmBase
    {
        /// <summary>
        /// Flag codes 1 and 2 use the two bounds vTargetVal1 and vTargetVal2, codes 3 to 8 use the
        /// single vTargetVal, and 9 and 10 use no target. vTemp is the cell's value and rngCell is
        /// the cell itself. A code that matches no case falls through the switch and leaves both
        /// ref values unchanged.
        /// </summary>
        private void NewMethod(object vTargetVal, object vTargetVal1, object vTargetVal2, ref Range rngCellCollection, ref int foundCount, object vTemp, bool bIsDate, int lFlagType, Range rngCell)
        {
            // The date test runs before the numeric one, so a value that passes both is handled as
            // a date and never reaches the numeric helpers.
            if (true == Information.IsDate(vTemp))
            {
                // In number mode, date cells are skipped outright.
                if (false == bIsDate)
                    return;
                // There is no case 0 here, so a flag of 0 does nothing for a date cell.
                switch (lFlagType)
                {
                    case 1:
                        Betweenness(vTargetVal1, vTargetVal2, ref rngCellCollection, ref foundCount, vTemp, rngCell);
                        break;
                    case 2:
                        NoBetweenness(vTargetVal1, vTargetVal2, ref rngCellCollection, ref foundCount, vTemp, rngCell);
                        break;
                    case 3:
                        Equals(vTargetVal, ref rngCellCollection, ref foundCount, vTemp, rngCell);
                        break;
                    case 4:
                        NoEquals(vTargetVal, ref rngCellCollection, ref foundCount, vTemp, rngCell);
                        break;
                    case 5:
                        GreaterThan(vTargetVal, ref rngCellCollection, ref foundCount, vTemp, rngCell);
                        break;
                    case 6:
                        Lessthan(vTargetVal, ref rngCellCollection, ref foundCount, vTemp, rngCell);
                        break;
                    case 7:
                        GreaterThanAndEquals(vTargetVal, ref rngCellCollection, ref foundCount, vTemp, rngCell);
                        break;
                    case 8:
                        LessthanAndEquals(vTargetVal, ref rngCellCollection, ref foundCount, vTemp, rngCell);
                        break;
                    case 9:
                        LogicRight(ref rngCellCollection, ref foundCount, vTemp, rngCell);
                        break;
                    case 10:
                        LogicError(ref rngCellCollection, ref foundCount, vTemp, rngCell);
                        break;
                }
                return;
            }
            else if (true == Information.IsNumeric(vTemp))
            {
                // In date mode, numeric cells are skipped.
                if (bIsDate)
                    return;
                switch (lFlagType)
                {
                    // Code 0 on a numeric cell goes to NullValue, unlike the empty-cell path
                    // below, which uses BlankValue.
                    case 0:
                        NullValue(ref rngCellCollection, ref foundCount, rngCell);
                        break;
                    case 1:
                        NumBetween(vTargetVal1, vTargetVal2, ref rngCellCollection, ref foundCount, vTemp, rngCell);
                        break;
                    case 2:
                        NumNoBetween(vTargetVal1, vTargetVal2, ref rngCellCollection, ref foundCount, vTemp, rngCell);
                        break;
                    case 3:
                        NumEquals(vTargetVal, ref rngCellCollection, ref foundCount, vTemp, rngCell);
                        break;
                    case 4:
                        NumNoEquals(vTargetVal, ref rngCellCollection, ref foundCount, vTemp, rngCell);
                        break;
                    case 5:
                        NumGreaterThan(vTargetVal, ref rngCellCollection, ref foundCount, vTemp, rngCell);
                        break;
                    case 6:
                        NumLessThan(vTargetVal, ref rngCellCollection, ref foundCount, vTemp, rngCell);
                        break;
                    case 7:
                        NumGreaterThanAndEqauls(vTargetVal, ref rngCellCollection, ref foundCount, vTemp, rngCell);
                        break;
                    case 8:
                        NumLessthanAndEqauls(vTargetVal, ref rngCellCollection, ref foundCount, vTemp, rngCell);
                        break;
                    case 9:
                        NumLogicRight(ref rngCellCollection, ref foundCount, vTemp, rngCell);
                        break;
                    case 10:
                        NumLogicError(ref rngCellCollection, ref foundCount, vTemp, rngCell);
                        break;
                }
                return;
            }
            // Only values that passed neither the date test nor the numeric test reach this point.
            if (null == vTemp)
            {
                // Empty cells count only in number mode with flag 0; for example, bIsDate true
                // with flag 0 adds nothing.
                if (false == bIsDate && lFlagType == 0)
                    BlankValue(ref rngCellCollection, ref foundCount, rngCell);
                return;
            }
            // Any other value is handled as text whatever bIsDate says, and only equality (3) and
            // inequality (4) apply, so a code such as 5 leaves text cells unmatched.
            switch (lFlagType)
            {
                case 3:
                    EqualsText(vTargetVal, ref rngCellCollection, ref foundCount, vTemp, rngCell);
                    break;
                case 4:
                    EqualsNoText(vTargetVal, ref rngCellCollection, ref foundCount, vTemp, rngCell);
                    break;
            }
        }
    }
}
