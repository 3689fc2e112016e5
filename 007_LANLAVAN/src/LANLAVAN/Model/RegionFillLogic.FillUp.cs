/*
 * Fills blank cells in an Excel selection with the value above them. It either writes one value
 * array back to the sheet or, when formulas are present, writes cell by cell so the formulas stay
 * intact. A merge mode limits filling to positions listed in dicAddress and carries the last
 * non-empty value down each column. The number of filled cells is shown in the tooltip text.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using LANLAVAN.Language;
using LANLAVAN.Melretro.KLocalhost;

namespace LANLAVAN.Model
{
	public partial class RegionFillLogic : DataModelBase, IDataModelBase
	{
		/// <summary>
		/// When bExitSub is set, shows sErrMsg and returns false without filling. Otherwise it
		/// fills, updates sErrMsg and the tooltip, and returns true, leaving the ref counter and
		/// loop indices at their final values.
		/// </summary>
		private bool DoUp(bool bExitSub, ref Range rngTemp, ref int lBlankCellsCount, ref string sErrMsg, ref string strTemp, ref object aData, bool bHasMergeArea, ref int j, ref int i, ref Dictionary<String, String> dicAddress)
		{
			bool result;
			if (bExitSub)
			{
				MessageBoxExt.Show(sErrMsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, (IWin32Window)null);
				result = false;
			}
			else
			{
				// A single cell takes only the value directly above it, and the count is set to 1
				// only when that fill happens.
				if (rngTemp.Cells.Count == 1)
				{
					if (Strings.Len((dynamic)rngTemp.get_Value(Type.Missing)) == 0)
					{
						if (Strings.Len((dynamic)rngTemp.get_Offset(-1, Type.Missing).get_Value(Type.Missing)) > 0)
						{
							rngTemp.set_Value(Type.Missing, rngTemp.get_Offset(-1, Type.Missing).get_Value(Type.Missing));
							lBlankCellsCount = 1;
						}
					}
					sErrMsg = string.Format(LanguageHelper.GetValue("region_fill_cell_cover_fill_count_cell"), lBlankCellsCount);
					ToolTip.Text = sErrMsg;
				}
				else
				{
					// Reads the selection plus the row above it as a 1-based array, so data row 1
					// is the source row and data row i maps to selection row i - 1.
					aData = rngTemp.get_Offset(-1, Type.Missing).get_Resize(rngTemp.Rows.Count + 1, Type.Missing).get_Value(Type.Missing);
					dynamic data = aData;
					// HasFormula is false only when no cell holds a formula. True or mixed goes to
					// the per-cell branches, because writing the array back would replace formulas
					// with their computed values.
					if (false.Equals(rngTemp.get_Offset(-1, Type.Missing).get_Resize(rngTemp.Rows.Count + 1, Type.Missing).HasFormula))
					{
						if (!bHasMergeArea)
						{
							j = 1;
							while (j <= data.GetLongLength(1))
							{
								i = 2;
								while (i <= data.GetLongLength(0))
								{
									// Data is updated in place, so a run of blanks cascades: a
									// column of A, empty, empty, B becomes A, A, A, B and adds 2
									// to the count.
									if (Strings.Len(data[i, j]) == 0)
									{
										if (Strings.Len(data[i - 1, j]) > 0)
										{
											data[i, j] = data[i - 1, j];
											lBlankCellsCount++;
										}
									}
									i++;
								}
								j++;
							}
						}
						else
						{
							j = 1;
							while (j <= data.GetLongLength(1))
							{
								// strTemp keeps the last non-empty value down the column, so a
								// listed blank is filled even when the cell right above it stays
								// blank. The key uses selection-relative row i - 1 and column j.
								strTemp = Convert.ToString(data[1, j]);
								i = 2;
								while (i <= data.GetLongLength(0))
								{
									if (Strings.Len(data[i - 1, j]) > 0)
									{
										strTemp = Convert.ToString(data[i - 1, j]);
									}
									if (Strings.Len(data[i, j]) == 0 && dicAddress.ContainsKey(string.Format("{0}\t{1}", i - 1, j)) && strTemp.Length != 0)
									{
										data[i, j] = strTemp;
										lBlankCellsCount++;
									}
									i++;
								}
								j++;
							}
						}
						// Skips the sheet write when nothing was filled.
						if (lBlankCellsCount != 0)
						{
							rngTemp.get_Offset(-1, Type.Missing).get_Resize(rngTemp.Rows.Count + 1, Type.Missing).set_Value(Type.Missing, aData);
						}
					}
					else if (!bHasMergeArea)
					{
						j = 1;
						while (j <= data.GetLongLength(1))
						{
							i = 2;
							while (i <= data.GetLongLength(0))
							{
								if (Strings.Len(data[i, j]) == 0)
								{
									// Cells is relative to the selection, so row i - 1 is the cell
									// matching data row i, and only blank cells are written.
									if (Strings.Len(data[i - 1, j]) > 0)
									{
										((Range)rngTemp.Cells[i - 1, j]).set_Value(Type.Missing, data[i - 1, j]);
										data[i, j] = data[i - 1, j];
										lBlankCellsCount++;
									}
								}
								i++;
							}
							j++;
						}
					}
					else
					{
						j = 1;
						while (j <= data.GetLongLength(1))
						{
							strTemp = Convert.ToString(data[1, j]);
							i = 2;
							while (i <= data.GetLongLength(0))
							{
								if (Strings.Len(data[i - 1, j]) > 0)
								{
									strTemp = Convert.ToString(data[i - 1, j]);
								}
								if (Strings.Len(data[i, j]) == 0 && dicAddress.ContainsKey(string.Format("{0}\t{1}", i - 1, j)) && Strings.Len(strTemp) > 0)
								{
									((Range)rngTemp.Cells[i - 1, j]).set_Value(Type.Missing, strTemp);
									data[i, j] = strTemp;
									lBlankCellsCount++;
								}
								i++;
							}
							j++;
						}
					}
				}
				// The reported total builds on whatever count the caller passed in.
				sErrMsg = string.Format(LanguageHelper.GetValue("region_fill_cell_cover_fill_count_cell"), lBlankCellsCount);
				ToolTip.Text = sErrMsg;
				result = true;
			}
			return result;
		}
	}
}
