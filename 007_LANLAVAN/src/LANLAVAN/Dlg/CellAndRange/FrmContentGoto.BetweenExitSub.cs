/*
 * Checks the two "between" text boxes and turns their text into an ordered pair of comparable
 * bounds. If either box is not a number or date, that box's text is selected, a message is shown
 * and bExitSub is set for the caller. Otherwise each value is parsed as a date or a number, with a
 * number beside a date read as a date serial. The bounds are then swapped so the first is not
 * larger.
 */
using System;
using LANLAVAN.Melretro.KLocalhost;
using System.Windows.Forms;
using SymeLia.Common;
using SymeLia.Common.Units;

using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic;


namespace LANLAVAN.Dlg.CellAndRange
{
	public partial class FrmContentGoto : LANLAVAN.Dlg.FrmBase
	{
		object BetweenAction(ref object vTargetVal1, ref object vTargetVal2, ref bool bExitSub)
		{
			object savevTargetVal1 = null;
			// Only the first failing box is reported, and the ref values are then left unchanged.
			if (!(Information.IsNumeric(txtTargetBetween1.Text) || Information.IsDate(txtTargetBetween1.Text)))
			{

				txtTargetBetween1.SelectionStart = 0;
				txtTargetBetween1.SelectionLength = txtTargetBetween1.Text.Length;
				bExitSub = true;

				MessageBoxExt.Show("please_input_target_number_or_datetime", this);
		   }
			else if (! (Information.IsNumeric (txtTargetBetween2.Text) || Information.IsDate (txtTargetBetween2.Text)))
		   {

				txtTargetBetween2.SelectionStart = 0;
				txtTargetBetween2.SelectionLength = txtTargetBetween2.Text.Length;
				bExitSub = true;

				MessageBoxExt.Show("please_input_target_number_or_datetime", this);

			}
			else
		   {
				vTargetVal1 = txtTargetBetween1.Text;
				vTargetVal2 = txtTargetBetween2.Text;


				if (Information.IsDate ((dynamic)vTargetVal1))
				{
					vTargetVal1 = Convert.ToDateTime ((dynamic)vTargetVal1);
				}
				if (Information.IsDate ((dynamic)vTargetVal2))
				{
					vTargetVal2 = Convert.ToDateTime ((dynamic)vTargetVal2);
				}

				if (Information.IsNumeric((dynamic)vTargetVal1)) { //'如果是数字
					vTargetVal1 = VBConversion.Val((dynamic)vTargetVal1);
				}
				if (Information.IsNumeric((dynamic)vTargetVal2)) { //'如果是数字
					vTargetVal2 = VBConversion.Val((dynamic)vTargetVal2);
				}
				// A date and a number do not compare, so beside a date the number is read as a
				// date serial, as Excel stores dates.
				if (vTargetVal1 is DateTime && vTargetVal2 is double)
				{
					vTargetVal2 = DateTime.FromOADate((double)vTargetVal2);
				}
				if (vTargetVal2 is DateTime && vTargetVal1 is double)
				{
					vTargetVal1 = DateTime.FromOADate((double)vTargetVal1);
				}

				// For example, 10 and 3 come out as 3 and 10.
				if ((dynamic)vTargetVal1 > (dynamic)vTargetVal2)
				{

					savevTargetVal1 = vTargetVal1;
					vTargetVal1 = vTargetVal2;
					vTargetVal2 = savevTargetVal1;
				}

			}

			// This is non-null only after a swap, when it holds the original first bound.
			return savevTargetVal1;
		}

	}
}
