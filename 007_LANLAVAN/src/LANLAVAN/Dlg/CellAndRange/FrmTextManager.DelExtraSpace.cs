/*
 * Collapses each run of two or more space-like characters in the cells of a range into one
 * ordinary space. Each area is processed separately, and the Excel API start and end calls bracket
 * the whole job.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using log4net;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using SymeLia.Common.Units;
using SymeLia.Common.KExtensions;
using SymeLia.Common;

namespace LANLAVAN.Dlg.CellAndRange
{
    public partial class FrmTextManager : FrmBase
    {
		public void DelExtraSpace(Microsoft.Office.Interop.Excel.Range rngSource)
		{
			string str2;
			KApplication.RunExcelApiActionsStart(XlEnableCancelKey.xlErrorHandler, false, false, false);
			try
			{
				// Replacement text: one ordinary space.
				string str = Strings.Chr(0x20)

					.ToString();

				// Matches runs of two or more spaces, no-break spaces or ideographic spaces in any
				// mix, so a lone no-break space is kept. For example, "a", space, U+00A0, "b"
				// becomes "a b".
				str2 = "[" + 
					Strings.Chr(0x20).ToString() 
					+ Strings.ChrW(160).ToString() 
					+ Strings.ChrW(0x3000).ToString() 
					+ "]{2,}";

				this.CreateRegEx(str2);
				foreach (Microsoft.Office.Interop.Excel.Range range2 in rngSource.Areas)
				{
					// A one-cell area returns a scalar Value, not an array, so it needs its own
					// path.
					if (range2.Cells.Count == 1)
					{
						string str3 = KCommFunc.ExcelValueToString(range2.Value[Missing.Value]);
						range2.Value[Missing.Value] = this.m_RegEx.Replace(str3, str);
					}
					else
					{
						// A multi-cell area returns a 1-based two-dimensional array, so both loops
						// start at 1.
						object objectValue = RuntimeHelpers.GetObjectValue(range2.Value[Missing.Value]);
						int num = 1;
						while (Conversions.ToBoolean(Operators.ConditionalCompareObjectLessEqual(num, Information.UBound((Array)RuntimeHelpers.GetObjectValue(objectValue), 1), false)))
						{
							int num2 = 1;
							while (Conversions.ToBoolean(Operators.ConditionalCompareObjectLessEqual(num2, Information.UBound((Array)RuntimeHelpers.GetObjectValue(objectValue), 2), false)))
							{
								str2 = KCommFunc.ExcelValueToString(RuntimeHelpers.GetObjectValue(NewLateBinding.LateIndexGet(objectValue, new object[] { num, num2 }, null)));
								NewLateBinding.LateIndexSet(objectValue, new object[] { num, num2, this.m_RegEx.Replace(str2, str) }, null);
								num2++;
							}
							num++;
						}
						// The whole area is written back in one assignment.
						range2.Value[Missing.Value] = RuntimeHelpers.GetObjectValue(objectValue);
					}
				}
			}
			catch (Exception exception1)
			{
				Exception ex = exception1;
				// Errors are logged, not rethrown, and areas already written stay changed.
				this.s_log.Error(ex);
			}
			finally
			{
				KApplication.RunExcelApiActionsEnd(true, true, true);
			}
		}
	}
}
