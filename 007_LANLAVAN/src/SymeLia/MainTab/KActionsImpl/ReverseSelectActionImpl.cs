/*
 * Inverts the current Excel selection within the active sheet's used range and selects the result.
 * ReverseSelect passes each selected area, with the used range, to InvertSelection. That method
 * returns the part of the range outside the area as up to four rectangular strips joined by Union,
 * or null when nothing remains. The complements of all areas are then intersected, so the final
 * range holds the used cells that lie outside every selected area.
 */
using SymeLia.Common;
using SymeLia.Common.KExtensions;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using SymeLia.Common.Units;
using LANLAVAN.Melretro.KLocalhost;

namespace SymeLia.MainTab.KActionsImpl
{
    /// <summary>
    /// 反选
    /// </summary>
    public partial class ReverseSelectActionImpl : KCommFunc
    {
        /// <summary>
        /// 反选
        /// </summary>
        public void ReverseSelect()
        {
            Range rng = null;
            // The area count is read once to size the list and bound the later loops; Excel's
            // Areas collection is 1-based, hence the i - 1 list indexing.
            int areasCount = (int)gxlApp.GetSelectionRange().Areas.Count;
            List<Range> nrngList = new List<Range>(areasCount);
            for (int i = 1; i <= gxlApp.GetSelectionRange().Areas.Count; i++)
            {
                nrngList.Add(InvertSelection(gxlApp.GetSelectionRange().Areas[i], gxlApp.GetActiveSheet().UsedRange));
            }
            // Seeds rng with the first non-null complement; null entries mean the area covered the
            // whole used range or lay on another sheet, and they are skipped.
            for (int i = 1; i <= areasCount; i++)
            {
                if (nrngList[i - 1] != null)
                {
                    rng = nrngList[i - 1];
                    break;
                }
            }
            // Intersecting every complement keeps only cells outside all areas, e.g. areas A1:A10
            // and C1:C10 in used range A1:D10 leave B1:B10 and D1:D10. If an intersection has no
            // cells, rng becomes null, later steps are skipped and nothing is selected.
            for (int i = 1; i <= areasCount; i++)
            {
                if (rng != null && nrngList[i - 1] != null)
                {
                    rng = gxlApp.Intersect(rng, nrngList[i - 1]);
                }
            }
            if (rng != null)
            {
                rng.Select();
            }
        }

        /// <summary>
        /// Returns the cells of rng outside rngSelect, the whole rng when they do not overlap, or
        /// null when nothing is left or the ranges are on different sheets.
        /// </summary>
        private static Range InvertSelection(Range rngSelect, Range rng)
        {
            Range nrng1 = null;
            Range nrng2 = null;
            Range nrng3 = null;
            Range nrng4 = null;
            _Worksheet ws = rngSelect.GetWorksheetFromRange();
            // A null rng stands for the whole sheet.
            if (rng == null)
            {
                rng = ws.Cells;
            }
            if (ws != rng.Parent)
            {
                MessageBoxExt.Show("no_same_sheet_region",null);
                return null;
            }
            if (rngSelect.Address == rng.Address)
            {
                return null;
            }
            Range rngLap = gxlApp.Intersect(rngSelect, rng);
            if (rngLap != null)
            {
                if (rngLap.Address == rng.Address)
                {
                    return null;
                }
                // The overlap spans every row, so it is a column band and the rest is the columns
                // beside it. Cells[k] counts row by row, so with rng A1:E10 and overlap A1:B10,
                // Cells[3] is C1 and the result is C1:E10.
                if (rngLap.Rows.Count == rng.Rows.Count)
                {
                    string texttb = (string)(rngLap.Cells[1] as Range).Address;
                    if (texttb == (rng.Cells[1] as Range).Address)
                    {
                        return (gxlApp.Range[rng.Cells[rngLap.Columns.Count + 1], rng.Cells[rng.Count]]);
                    }
                    string texte = (string)(rngLap.Cells[rngLap.Count] as Range).Address;
                    // With rng A1:E10 and overlap D1:E10, rng.Count - 2 = 48 is C10, giving
                    // A1:C10.
                    if (texte == (rng.Cells[rng.Count] as Range).Address)
                    {
                        return (gxlApp.Range[rng.Cells[1], rng.Cells[rng.Count - rngLap.Columns.Count]]);
                    }
                    // A band in the middle leaves a left block ending one column before it and a
                    // right block starting one column after it.
                    nrng1 = gxlApp.Range[rng.Cells[1], ws.Cells[rng.Row + rng.Rows.Count - 1, rngLap.Column - 1]];
                    nrng2 = gxlApp.Range[ws.Cells[rng.Row, rngLap.Column + rngLap.Columns.Count], rng.Cells[rng.Count]];
                    return gxlApp.Union(nrng1, nrng2);

                }
                else if (rngLap.Columns.Count == rng.Columns.Count)
                {
                    // The overlap spans every column, so it is a row band; with rng A1:E10 and
                    // overlap A1:E3, Cells[16] is A4 and the result is A4:E10.
                    string text = (string)(rngLap.Cells[1] as Range).Address;
                    if (text == (rng.Cells[1] as Range).Address)
                    {
                        return (gxlApp.Range[rng.Cells[rngLap.Count + 1], rng.Cells[rng.Count]]);
                    }
                    string text1 = (string)(rngLap.Cells[rngLap.Count] as Range).Address;
                    if (text1 == (rng.Cells[rng.Count] as Range).Address)
                    {
                        return (gxlApp.Range[rng.Cells[1], rng.Cells[rng.Count - rngLap.Count]]);
                    }
                    nrng1 = gxlApp.Range[rng.Cells[1], ws.Cells[rngLap.Row - 1, rng.Columns.Count + rng.Column - 1]];
                    // The lower block starts after the cells of the upper block and of the band,
                    // counted row by row.
                    nrng2 = gxlApp.Range[rng.Cells[nrng1.Count + rngLap.Count + 1], rng.Cells[rng.Count]];
                    return gxlApp.Union(nrng1, nrng2);
                }
                else
                {
                    // Otherwise the overlap is an inner rectangle, and the rest is built from up
                    // to four strips: full-height ones left and right of it and full-width ones
                    // above and below it, overlapping at the corners.
                    if (rngLap.Column > rng.Column)
                    {
                        nrng1 = gxlApp.Range[rng.Cells[1], ws.Cells[rng.Row + rng.Rows.Count - 1, rngLap.Column - 1]];
                    }
                    if (rngLap.Row > rng.Row)
                    {
                        nrng2 = gxlApp.Range[rng.Cells[1], ws.Cells[rngLap.Row - 1, rng.Column + rng.Columns.Count - 1]];
                    }
                    if (rngLap.Column + rngLap.Columns.Count < rng.Column + rng.Columns.Count)
                    {
                        nrng3 = gxlApp.Range[ws.Cells[rng.Row, rngLap.Column + rngLap.Columns.Count], rng.Cells[rng.Count]];
                    }
                    if (rngLap.Row + rngLap.Rows.Count < rng.Row + rng.Rows.Count)
                    {
                        nrng4 = gxlApp.Range[ws.Cells[rngLap.Row + rngLap.Rows.Count, rng.Column], rng.Cells[rng.Count]];
                    }
                    // Joins the strips in order, starting from the first non-null one among the
                    // left, top and right strips.
                    Range nrng5 = null;
                    if (nrng1 != null)
                    {
                        nrng5 = nrng1;
                        if (nrng2 != null)
                        {
                            nrng5 = gxlApp.Union(nrng5, nrng2);
                        }
                        if (nrng3 != null)
                        {
                            nrng5 = gxlApp.Union(nrng5, nrng3);
                        }
                        if (nrng4 != null)
                        {
                            nrng5 = gxlApp.Union(nrng5, nrng4);
                        }
                    }
                    else if (nrng2 != null)
                    {
                        nrng5 = nrng2;
                        if (nrng3 != null)
                        {
                            nrng5 = gxlApp.Union(nrng5, nrng3);
                        }
                        if (nrng4 != null)
                        {
                            nrng5 = gxlApp.Union(nrng5, nrng4);
                        }
                    }
                    else if (nrng3 != null)
                    {
                        nrng5 = nrng3;
                        if (nrng4 != null)
                        {
                            nrng5 = gxlApp.Union(nrng5, nrng4);
                        }
                    }
                    return nrng5;
                }
            }
            // No overlap, so the whole range lies outside the selection.
            return rng;
        }
    }
}
