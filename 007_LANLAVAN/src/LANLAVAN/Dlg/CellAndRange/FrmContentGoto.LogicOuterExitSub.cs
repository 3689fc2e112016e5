/*
 * Reads the target-value box and turns its text into a number or date where that fits. Empty input
 * instead sets a localized error, focuses the box and raises bExitSub, so callers must check that
 * flag before using vTargetVal.
 */
using System;
using System.Data;
using System.Windows.Forms;
using LANLAVAN.Language;
using LANLAVAN.Dlg;
using Microsoft.VisualBasic;

namespace LANLAVAN.Dlg.CellAndRange
{
    public partial class FrmContentGoto : FrmBase
    {
        private void LogicOuterAction(ref dynamic vTargetVal, ref string sErrMsg, ref bool bExitSub)
        {
            if (! string.IsNullOrEmpty(txtTargetValue.CurrentTextBox.Text))
            {
                vTargetVal = txtTargetValue.CurrentTextBox.Text;
                if (Information.IsNumeric(vTargetVal))
                {
                    // Values below 1 become numbers only with a leading "0." or "-0.", so "0.5"
                    // becomes 0.5 while ".5" stays text.
                    if (Math.Abs(SymeLia.Common.Units.VBConversion.Val(vTargetVal)) < 1)
                    {
                        if (Strings.Left(vTargetVal, 2) == "0." || Strings.Left(vTargetVal, 3) == "-0.")
                        {
                            vTargetVal = SymeLia.Common.Units.VBConversion.Val(vTargetVal);
                        }
                    }
                    else if (!(Strings.Left(vTargetVal, 1) == "0" || Strings.Left(vTargetVal, 2) == "-0"))
                    {
                        // Leading zeros keep text as written, so "007" stays a string while "42"
                        // becomes 42.
                        vTargetVal = SymeLia.Common.Units.VBConversion.Val(vTargetVal);
                    }
                }
                // Text that still parses as a date is converted to a DateTime.
                if (Information.IsDate(vTargetVal))
                {
                    vTargetVal = Convert.ToDateTime(vTargetVal);
                }

            }
            else
            {
                sErrMsg = LanguageHelper.GetValue("please_input_target_value");
                txtTargetValue.Focus();
                bExitSub = true;
            }
        }
    }
}
