/*
 * Scans every cell of a given range and collects those that match a comparison chosen by the
 * selection-type combo box. The matches are returned as one Range built with Union, or null when
 * nothing matches. Indices below 11 compare by the kind of cell value: date cells against date
 * targets, numeric cells against non-date targets, empty cells for the empty test, and any other
 * value by equality only. Indices 11 and 12 test whether the cell's text contains the first
 * target. Error cells are skipped, and an exception on one cell is logged so the scan goes on.
 */
using System;
using SymeLia.Common.KExtensions;
using SymeLia.Common.Units;
using LANLAVAN.Units;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;

namespace LANLAVAN.Dlg.CellAndRange
{
	public partial class FrmContentGoto : FrmBase
	{
		/// <summary>
		/// vTargetVal is the single comparison value, while vTargetVal1 and vTargetVal2 are the
		/// lower and upper bounds read by cases 1 and 2.
		/// </summary>
		public Range GetCellCollection(Range rngWorkRange, dynamic vTargetVal, dynamic vTargetVal1, dynamic vTargetVal2)
		{
			Range result = null;
			int count = 0;
			// If any of the three targets reads as a date, the whole scan becomes a date search,
			// so numeric cells can then never match and date cells can match only in this mode.
			bool isDateSearch = Information.IsDate(vTargetVal) || Information.IsDate(vTargetVal1) || Information.IsDate(vTargetVal2);
			int selectedIndex = cmbSelectionType.SelectedIndex;
			// A numeric target whose Val is zero, such as "0" or "0.00", is replaced by the number
			// 0 so that later tests compare it numerically.
			if (Information.IsNumeric(vTargetVal) && Strings.Len(vTargetVal) > 0 && VBConversion.Val((dynamic)vTargetVal) == 0)
			{
				vTargetVal = VBConversion.Val((dynamic)vTargetVal);
			}
			foreach (Range cell in rngWorkRange)
			{
				try
				{
					dynamic value = cell.get_Value(Type.Missing);
					if (base.g_xlApp.WorksheetFunction.IsError(cell))
					{
						continue;
					}
					bool matched = false;
					// The date branch has no case 0, so a date cell is never reported by the empty
					// test.
					if (selectedIndex < 11)
					{
						if (Information.IsDate(value))
						{
							if (isDateSearch)
							{
								switch (selectedIndex)
								{
								case 1:
									matched = value >= vTargetVal1 && value <= vTargetVal2 && !cell.IsEmpty();
									break;
								case 2:
									matched = (value < vTargetVal1 || value > vTargetVal2) && !cell.IsEmpty();
									break;
								case 3:
									matched = Convert.ToDateTime(value) == vTargetVal && Information.TypeName(value) != "Boolean" && !cell.IsEmpty();
									break;
								case 4:
									matched = value != vTargetVal && !cell.IsEmpty();
									break;
								case 5:
									matched = value > vTargetVal && !cell.IsEmpty();
									break;
								case 6:
									matched = value < vTargetVal && !cell.IsEmpty();
									break;
								case 7:
									matched = value >= vTargetVal && !cell.IsEmpty();
									break;
								case 8:
									matched = value <= vTargetVal && !cell.IsEmpty();
									break;
								case 9:
									matched = value is bool && value == true;
									break;
								case 10:
									matched = value is bool && value == false;
									break;
								}
							}
						}
						else if (Information.IsNumeric(value))
						{
							if (!isDateSearch)
							{
								switch (selectedIndex)
								{
								case 0:
									matched = cell.IsEmpty();
									break;
								case 1:
									matched = value >= vTargetVal1 && value <= vTargetVal2 && !cell.IsEmpty();
									break;
								case 2:
									matched = (value < vTargetVal1 || value > vTargetVal2) && !cell.IsEmpty();
									break;
								case 3:
									matched = VBConversion.Val(value) == vTargetVal && VBInformation.TypeName(value) != "Boolean" && !cell.IsEmpty();
									break;
								case 4:
									matched = value != vTargetVal && !cell.IsEmpty();
									break;
								case 5:
									matched = !base.g_xlApp.WorksheetFunction.IsText(cell) && value > vTargetVal && !cell.IsEmpty();
									break;
								case 6:
									matched = !base.g_xlApp.WorksheetFunction.IsText(cell) && value < vTargetVal && !cell.IsEmpty();
									break;
								case 7:
									matched = !base.g_xlApp.WorksheetFunction.IsText(cell) && value >= vTargetVal && !cell.IsEmpty();
									break;
								case 8:
									matched = value <= vTargetVal && !cell.IsEmpty();
									break;
								case 9:
									matched = value is bool && value == true;
									break;
								case 10:
									matched = value is bool && value == false;
									break;
								}
							}
						}
						else if (value == null)
						{
							// Only a null value reaches this empty test, and a date search never
							// matches it.
							matched = !isDateSearch && selectedIndex == 0 && cell.IsEmpty();
						}
						else
						{
							switch (selectedIndex)
							{
							case 3:
								matched = value == vTargetVal && !cell.IsEmpty();
								break;
							case 4:
								matched = value != vTargetVal && !cell.IsEmpty();
								break;
							}
						}
					}
					else if (selectedIndex == 11)
					{
						// String.Contains is case-sensitive, so a cell holding "Abc" does not
						// match the target "abc".
						matched = value.ToString().Contains(vTargetVal.ToString());
					}
					else if (selectedIndex == 12)
					{
						matched = !value.ToString().Contains(vTargetVal.ToString()) && !cell.IsEmpty();
					}
					if (matched)
					{
						count++;
						// The first match seeds the result because Union needs two existing
						// ranges; each later match is merged into it, so the caller receives a
						// single range.
						if (count == 1)
						{
							result = cell;
						}
						else
						{
							result = base.g_xlApp.Union(result, cell);
						}
					}
				}
				catch (Exception ex)
				{
					log.Error(ex);
				}
			}
			return result;
		}
	}
}
