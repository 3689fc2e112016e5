/*
 * Checks the two "between" text boxes of the Go To dialog and turns their text into a pair of
 * bounds, each a number or a date. Both values come back through ref parameters, ordered so that
 * the first is not greater than the second. When the first box holds neither a number nor a date,
 * its text is selected, a message is shown and false is returned.
 */
using SymeLia.Common;
using System;
using LANLAVAN.Melretro.KLocalhost;
using System.Windows.Forms;
using Microsoft.VisualBasic;

using LANLAVAN.Dlg;
using LANLAVAN.Dlg.CellAndRange;
using SymeLia.Common.Units;
using Microsoft.CSharp;

namespace LANLAVAN.Dlg.CellAndRange 
{
    public partial class FrmContentGoto : FrmBase
    {
         #region " Between "

        /// <summary>
        /// The ref values are left untouched when the method returns false at the first-box check.
        /// </summary>
        private bool BetweenAction(ref dynamic vTargetVal1, ref dynamic vTargetVal2)
        {
            if (Information.IsNumeric(txtTargetBetween1.Text) || Information.IsDate(txtTargetBetween1.Text))
            {
                if (Information.IsNumeric(txtTargetBetween2.Text) || Information.IsDate(txtTargetBetween2.Text))
                {
                    vTargetVal1 = txtTargetBetween1.Text;
                    vTargetVal2 = txtTargetBetween2.Text;
                    // Dates are converted before numbers, so text that reads as a date ends up as
                    // a DateTime.
                    if (Information.IsDate(vTargetVal1))
                        vTargetVal1 = Convert.ToDateTime(vTargetVal1);
                    if (Information.IsDate(vTargetVal2))
                        vTargetVal2 = Convert.ToDateTime(vTargetVal2);
                    if (Information.IsNumeric(vTargetVal1))
                        vTargetVal1 = VBConversion.Val(vTargetVal1);
                    if (Information.IsNumeric(vTargetVal2))
                        vTargetVal2 = VBConversion.Val(vTargetVal2);
                    // A date and a number do not compare, so beside a date the number is read as
                    // a date serial, as Excel stores dates.
                    if (vTargetVal1 is DateTime && vTargetVal2 is double)
                        vTargetVal2 = DateTime.FromOADate(vTargetVal2);
                    if (vTargetVal2 is DateTime && vTargetVal1 is double)
                        vTargetVal1 = DateTime.FromOADate(vTargetVal1);

                    // The comparison is between two doubles or two DateTimes. It swaps the bounds
                    // so the lower one comes first: "10" and "3" become 3 and 10.
                    if (vTargetVal1 > vTargetVal2)
                    {
                        object vTemp;

                        vTemp = vTargetVal1;
                        vTargetVal1 = vTargetVal2;
                        vTargetVal2 = vTemp;
                    }
                    return true;
                }
            }
            // This point is reached only when at least one box failed to parse, and the first box
            // is checked before the second.
            if (!Information.IsNumeric(txtTargetBetween1.Text) && !Information.IsDate(txtTargetBetween1.Text))
            {
                // Selecting the whole text lets the user type over the rejected entry at once.
                txtTargetBetween1.SelectionStart = 0;                
                txtTargetBetween1.SelectionLength = txtTargetBetween1.Text.Length;
                MessageBoxExt.Show("please_input_target_number_or_datetime", this);
                return false;
            }
            else if (!Information.IsNumeric(txtTargetBetween2.Text) || Information.IsDate(txtTargetBetween2.Text))
            {
                // The rejected text in the second box is selected the same way before the message
                // is shown.
                txtTargetBetween2.SelectionStart = 0;
                txtTargetBetween2.SelectionLength = txtTargetBetween2.Text.Length;
                MessageBoxExt.Show("please_input_target_number_or_datetime", this);
                return false;
            }
            return true;
        }

        #endregion
    }
}
