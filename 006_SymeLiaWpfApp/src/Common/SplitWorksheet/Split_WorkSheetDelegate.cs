/*
 * Defines a row-or-column split direction and a callback type that takes an Excel workbook and
 * worksheet.
 */
using Microsoft.Office.Interop.Excel;

namespace SymeLia.WpfApp.Common.SplitWorksheet
{
	public enum SplitOrientation
	{
		Line,
		Column
	}


	public delegate void Split_WorkSheet(Workbook workbook,
												Worksheet worksheet);
}
