/*
 * Removes every ASCII space, no-break space and ideographic space from the text of each cell in a
 * selection, area by area, and writes the results back as strings.
 */
using System;
using SymeLia.Common.Units;
using Microsoft.VisualBasic.FileIO;
using Strings = Microsoft.VisualBasic.Strings;
using Information = Microsoft.VisualBasic.Information;
using Microsoft.Office.Interop.Excel;
using SymeLia.Common.KExtensions;

namespace LANLAVAN.Dlg.CellAndRange
{
	public partial class FrmTextManager : FrmBase
	{
		public void DelAllSpaces(Microsoft.Office.Interop.Excel.Range rngSource)
		{
			try
			{
				// Paired with RunExcelApiActionsEnd in finally, so the end step runs even if a
				// cell fails.
				KApplication.RunExcelApiActionsStart(XlEnableCancelKey.xlErrorHandler, false);
				string strValue;
				// Character class of code points 32, 160 and 12288; CreateRegEx builds m_RegEx
				// from it for both loops.
				string wReplace = "[" + Strings.Chr(32) + Strings.ChrW(160) + Strings.ChrW(12288) + "]";
				CreateRegEx(wReplace);
				string keyReplace = "";
				foreach (Microsoft.Office.Interop.Excel.Range rng in rngSource.Areas)
				{
					// A single cell's Value is a scalar, not an array, so it is handled
					// separately.
					if (rng.Cells.Count == 1)
					{
						strValue = KCommFunc.ExcelValueToString(rng.Value);
						rng.Value = m_RegEx.Replace(strValue, keyReplace);
					}
					else
					{
						// A multi-cell Value is a 1-based 2D array, read, edited and written back
						// in one assignment.
						dynamic vnT = rng.Value;
						for (int wRow = 1; wRow <= Information.UBound(vnT, 1); wRow++)
						{
							for (int wCol = 1; wCol <= Information.UBound(vnT, 2); wCol++)
							{
								strValue = KCommFunc.ExcelValueToString(vnT[wRow, wCol]);
								vnT[wRow, wCol] = m_RegEx.Replace(strValue, keyReplace);
							}
						}
						rng.Value = vnT;
					}
				}
			}
			catch (Exception ex)
			{
				// Errors are only logged, and areas already written stay changed.
				s_log.Error(ex);
			}
			finally
			{
				KApplication.RunExcelApiActionsEnd();
			}
		}
	}
}
