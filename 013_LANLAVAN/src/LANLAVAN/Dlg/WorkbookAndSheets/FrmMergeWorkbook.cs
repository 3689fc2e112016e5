/*
 * Copies worksheets from each workbook listed in lbSelected into targetWorkbook, opening each file
 * by the path that _dtFile maps its list text to and closing it unsaved. Repeated sheet names are
 * counted in the shared sheetNameCounts dictionary, and each repeat gets a counter suffix. Hidden
 * sheets are copied only when a hidden-sheet option is checked. The progress fraction is updated
 * after each workbook that opens.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using LANLAVAN.Get;
using LANLAVAN.Units;

using log4net;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.Excel;

namespace LANLAVAN.Dlg.WorkbookAndSheets
{
    public partial class FrmMergeWorkbook : FrmBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
		private void RenameAction(ref int visibility, ref double progress, bool reportProgress, Dictionary<string, int> sheetNameCounts, WorksheetFunction worksheetFunction, Workbook targetWorkbook, ref _Workbook sourceWorkbook)
		{
			int r = 0;
			while (r <= this.lbSelected.Items.Count - 1)
			{
				sourceWorkbook = null;
				try
				{
					sourceWorkbook = this.g_xlApp.Workbooks.Open(this._dtFile[this.lbSelected.Items[r].ToString()], 0, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);
				}
				catch (Exception ex)
				{
					this.log.Error(ex);
					sourceWorkbook = null;
				}
				// A file that fails to open is logged and skipped without a progress update, so
				// the next success jumps the fraction.
				if (sourceWorkbook == null)
				{
					this.log.Error("打开出错！");
				}
				else
				{
					// A workbook with a protected structure is closed without any sheets being
					// copied.
					if (!sourceWorkbook.ProtectStructure)
					{
						foreach (dynamic sheet in sourceWorkbook.Worksheets)
						{
							if ((int)sheet.Visible == -1)
							{
								// Excel's COUNT counts only numeric cells, so a sheet holding only
								// text counts as empty and is skipped unless
								// optRetainEmptyWorksheet is checked.
								if (worksheetFunction.Count(sheet.Cells) > 0 || this.optRetainEmptyWorksheet.Checked)
								{
									// Copies land at the end, which the rename step relies on to
									// find the new sheet as the last one.
									sheet.Copy(After: targetWorkbook.Sheets[targetWorkbook.Sheets.Count]);
									int count;
									// The first "Data" keeps its name and count 1; the second
									// becomes "Data_Abc1_Def", the third "Data_Abc2_Def".
									if (!i_TryGet(sheetNameCounts, sheet.Name, out count))
									{
										sheetNameCounts[sheet.Name] = 1;
									}
									else
									{
										Worksheet worksheet = (Worksheet)targetWorkbook.Sheets[targetWorkbook.Sheets.Count];
										worksheet.Name = sheet.Name + "_Abc" + sheetNameCounts[sheet.Name] + "_Def";
										sheetNameCounts[sheet.Name] = sheetNameCounts[sheet.Name] + 1;
									}
								}
							}
							else if (this.optDisplayHiddenSheet.Checked || this.optRetainHiddenSheet.Checked)
							{
								// The sheet is made visible before copying and its state is saved;
								// the source closes unsaved, so that change is not kept.
								visibility = (int)sheet.Visible;
								sheet.Visible = Excel.XlSheetVisibility.xlSheetVisible;
								sheet.Copy(After: targetWorkbook.Sheets[targetWorkbook.Sheets.Count]);
								int count;
								if (!i_TryGet(sheetNameCounts, sheet.Name, out count))
								{
									sheetNameCounts[sheet.Name] = 1;
								}
								else
								{
									Worksheet worksheet2 = CommFunc.GetWorkSheetFromWorkbook(targetWorkbook);
									worksheet2.Name = sheet.Name + "_Abc" + sheetNameCounts[sheet.Name] + "_Def";
									sheetNameCounts[sheet.Name] += 1;
								}
								// With only optDisplayHiddenSheet checked, the copy stays visible.
								if (this.optRetainHiddenSheet.Checked)
								{
									CommFunc.GetWorkSheetFromWorkbook(targetWorkbook).Visible = (Excel.XlSheetVisibility)visibility;
								}
							}
						}
					}
					sourceWorkbook.Close(false, Missing.Value, Missing.Value);
					progress = (r + 1d) / this.lbSelected.Items.Count;
					if (reportProgress)
					{
						this.UpdateProgress(progress);
					}
				}
				r++;
			}
		}

		private static bool i_TryGet(Dictionary<string, int> sheetNameCounts, string sheetName, out int count)
		{
			return sheetNameCounts.TryGetValue(sheetName, out count);
		}
	}
}
