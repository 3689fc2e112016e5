/*
 * Colors the cells in two Excel ranges whose text values are keys in each range's own dictionary.
 * For each range on an unprotected sheet, it walks every area, turns each cell value into a
 * string, gathers the matching cells into one union range, resets the whole range's fill to
 * s_Color, then paints the union with the picked color and enables btnClearIds. The dictionaries
 * must already hold the keys to mark before this runs. A protected sheet gets a message instead of
 * any coloring.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Excel = Microsoft.Office.Interop.Excel;
using SymeLia;
using SymeLia.Common;
using SymeLia.Common.KExtensions;
using SymeLia.Common.Units;
using LANLAVAN.Melretro.KLocalhost;

namespace LANLAVAN.Dlg.CellAndRange
{
    public partial class FrmRepeatItemAndNoRepeatItem : FrmBase
    {
        #region ClearIds

        /// <summary>
        /// It is to sign different  
        /// </summary>
        private void SignDifferentColor()
        {
            // Number of matches found so far. It starts the second pass at zero in every path: it
            // is reset after painting and stays zero when nothing matched or the sheet was
            // protected.
            int count = 0;
            dynamic val;
            Excel.Range union = null;

            // The first range's sheet is kept so the protection message for the second range can
            // be compared against it.
            Excel._Worksheet sheet = rangeOne.GetWorksheetFromRange();
            if (!sheet.ProtectContents)
            {

                foreach (Excel.Range area in rangeOne.Areas)
                {
                    // A single-cell area returns a scalar Value rather than an array, so it cannot
                    // go through the UBound loops below.
                    if (area.Cells.Count == 1)
                    {
                        if (rangeOneUniqueDict.ContainsKey(KCommFunc.ExcelValueToString(area.Value)))
                        {
                            count++;
                            // Application.Union needs two ranges, so the first match seeds union
                            // alone. For matches at A1 then A3, union becomes A1, then Union(A1,
                            // A3).
                            if (count == 1)
                            {
                                union = area;
                            }
                            else
                            {
                                union = g_xlApp.Union(union, area);
                            }
                        }
                    }
                    else
                    {
                        // A multi-cell area's Value is a 1-based two-dimensional array. UBound on
                        // dimensions 1 and 2 gives its row and column counts, and Cells[row, col]
                        // is indexed relative to the area.
                        val = area.Value;
                        for (int row = 1; row <= Information.UBound(val, 1); row++)
                        {
                            for (int col = 1; col <= Information.UBound(val, 2); col++)
                            {
                                if (rangeOneUniqueDict.ContainsKey(KCommFunc.ExcelValueToString(val[row, col])))
                                {
                                    count++;
                                    if (count == 1)
                                    {
                                        union = area.Cells[row, col] as Excel.Range;
                                    }
                                    else
                                    {
                                        union = g_xlApp.Union(union, area.Cells[row, col] as Excel.Range);
                                    }
                                }
                            }
                        }
                    }
                }

                // The whole range is reset to s_Color first, so only the current matches keep the
                // chosen color.
                rangeOne.Interior.ColorIndex = s_Color;
                if (count > 0)
                {
                    // ToOle converts the .NET color into the OLE color integer that Excel's
                    // Interior.Color expects.
                    union.Interior.Color = ColorTranslator.ToOle(colorSelect.SelectedColor);
                    count = 0;
                    union = null;

                    // There are now marked cells, so the clear button becomes usable.
                    btnClearIds.Enabled = true;
                }
            }
            else
            {
                MessageBoxExt.Show("region_fill_cell_cover_selectRegion_please_cancel_protect_sheet", this);
            }

            #region For 最后一个选中的Range

            // Same procedure for the second range, checked against its own dictionary.
            if (!rangeTwo.GetWorksheetFromRange().ProtectContents)
            {
                foreach (Excel.Range area in rangeTwo.Areas)
                {
                    if (area.Cells.Count == 1)
                    {
                        if (rangeTwoUniqueDict.ContainsKey(KCommFunc.ExcelValueToString(area.Value)))
                        {
                            count++;
                            if (count == 1)
                            {
                                union = area;
                            }
                            else
                            {
                                union = g_xlApp.Union(union, area);
                            }
                        }
                    }
                    else
                    {
                        val = area.Value;
                        for (int row = 1; row <= Information.UBound(val, 1); row++)
                        {
                            for (int col = 1; col <= Information.UBound(val, 2); col++)
                            {
                                if (rangeTwoUniqueDict.ContainsKey(KCommFunc.ExcelValueToString(val[row, col])))
                                {
                                    count++;
                                    if (count == 1)
                                    {
                                        union = (Excel.Range)area.Cells[row, col];
                                    }
                                    else
                                    {
                                        union = g_xlApp.Union(union, (Excel.Range)area.Cells[row, col]);
                                    }
                                }
                            }
                        }
                    }
                }

                rangeTwo.Interior.ColorIndex = s_Color;
                if (count > 0)
                {
                    union.Interior.Color = ColorTranslator.ToOle(colorSelect.SelectedColor);

                    btnClearIds.Enabled = true;
                }
            }
            else
            {
                // The message is skipped when this sheet matches the one checked for the first
                // range, so the same protected sheet is not reported twice.
                if (sheet != rangeTwo.GetWorksheetFromRange())
                {
                    MessageBoxExt.Show("region_fill_cell_cover_selectRegion_please_cancel_protect_sheet", this);
                }
            }

            #endregion
        }
        #endregion
    }
}
