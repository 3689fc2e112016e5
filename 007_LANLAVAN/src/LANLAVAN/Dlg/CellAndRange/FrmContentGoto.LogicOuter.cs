/*
 * Checks the dialog's target-value box and turns its text into the value to look for: empty input
 * fails with a localized message, numeric text becomes a number unless leading zeros should be
 * kept, and date-like text becomes a DateTime.
 */
using LANLAVAN.Language;
using LANLAVAN.Units;
using SymeLia.Common.Units;
using Microsoft.VisualBasic;
using System;
using System.Windows.Forms;

namespace LANLAVAN.Dlg.CellAndRange
{
    /// <summary>
    /// 内容定位对话框
    /// </summary>
    public partial class FrmContentGoto : FrmBase
    {
        /// <summary>
        /// 内部的一个函数，用于包装， 逻辑外的 内部 的一个事务 逻辑
        /// 这个函数是关注的 对话匡，所构成的 逻辑里 的 所要关注的 内容
        /// 
        /// 输入，  输出参数 为 base类 构造成默认的了，不用写
        /// </summary>
        /// <param name="vTargetVal"></param>
        /// <param name="sErrMsg"></param>
        /// <returns></returns>
        bool LogicOuterAction(ref dynamic vTargetVal, ref string sErrMsg)
        {
            if (string.IsNullOrEmpty(txtTargetValue.CurrentTextBox.Text))
            {
                // On empty input only the message is set and focus moved back to the box;
                // vTargetVal is left unchanged.
                sErrMsg = LanguageHelper.GetValue("please_input_target_value");

                txtTargetValue.Focus();
                return false;
            }

            // The raw text is the default result; the steps below replace it only when it parses.
            vTargetVal = txtTargetValue.CurrentTextBox.Text;
            if (Information.IsNumeric(vTargetVal))
            {
                //1. -0.000000017465941755 \-0.
                //2. 0.000012445325667

                if (Math.Abs(VBConversion.Val(vTargetVal)) < 1)
                {
                    // Example: "0.5" and "-0.000017" become numbers, while ".5" stays text.
                    if (((Strings.Left(vTargetVal, 2)) == "0.") || ((Strings.Left(vTargetVal, 3)) == "-0."))
                    {
                        vTargetVal = VBConversion.Val(vTargetVal);
                    }
                }
                else if (!((Strings.Left(vTargetVal, 1) == "0") || (Strings.Left(vTargetVal, 2) == "-0")))
                {
                    // "123" becomes 123, but "007" stays a string so its leading zeros survive.
                    vTargetVal = VBConversion.Val(vTargetVal);
                }
            }

            // This runs on the possibly converted value, so a number can still be tested as a
            // date.
            if (Information.IsDate(vTargetVal))
            {
                vTargetVal = Convert.ToDateTime(vTargetVal);
            }

            return true;
        }
    }
}
