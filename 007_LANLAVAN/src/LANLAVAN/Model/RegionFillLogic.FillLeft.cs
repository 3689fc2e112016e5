/*
 * Fills empty cells of an Excel range with the value of the cell on their left, for the
 * left-direction case of the region fill. The range is read with one extra column on its left, so
 * that the first column has a source value. Blank cells are filled row by row, from left to right.
 * The number of filled cells is added to the caller's counter, and the count is shown in a message
 * on the tool tip.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SymeLia.Common;
using log4net;
using Microsoft.VisualBasic;
using LANLAVAN.Melretro.KLocalhost;

namespace LANLAVAN.Model
{
    /// <summary>
    ///     趋势填充区域填充填充逻辑类。
    /// </summary>
    public partial class RegionFillLogic : DataModelBase, IDataModelBase
    {       
        /// <summary>
        /// Returns false only when bExitSub is set, after showing sErrMsg. Otherwise it fills,
        /// updates lBlankCellsCount, sErrMsg, aData, strTemp, i and j through their refs, and
        /// returns true.
        /// </summary>
        private bool DoLeft(bool bExitSub, ref Microsoft.Office.Interop.Excel.Range rngTemp, ref int lBlankCellsCount,
            ref string sErrMsg, ref string strTemp, ref dynamic aData, bool bHasMergeArea, ref int j, ref int i,
            ref Dictionary<string, string> dicAddress)
        {
            if (bExitSub)
            {
                MessageBoxExt.Show(sErrMsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }

            // A single cell is filled only when it is empty and its left neighbour is not, so the
            // count becomes exactly 1.
            if (rngTemp.Cells.Count == 1)
            {
                if (Strings.Len(rngTemp.Offset[Type.Missing, -1].Value) > 0)
                {
                    if (Strings.Len(rngTemp.Value) == 0)
                    {
                        rngTemp.Value = rngTemp.Offset[Type.Missing, -1].Value;

                        lBlankCellsCount = 1; // 覆盖掉1个单元格数据   
                    }
                }

                sErrMsg = string.Format(LANLAVAN.Language.LanguageHelper.GetValue("region_fill_cell_cover_fill_count_cell"), lBlankCellsCount);
                ToolTip.Text = sErrMsg;
            }
            else
            {
                // In aData, column 1 is the column left of rngTemp, so aData[i, j] is
                // rngTemp.Cells[i, j - 1]. Excel returns this array with indexes starting at 1, so
                // the loops run from 1 (and from 2 for columns) up to GetLongLength inclusive.
                aData = rngTemp.Offset[Type.Missing, -1].Resize[Type.Missing, rngTemp.Columns.Count + 1].Value;

                // HasFormula is null when the block mixes formulas and constants, so only a block
                // with no formulas at all takes the bulk write-back path.
                if (false.Equals(rngTemp.Offset[Type.Missing, -1].Resize[Type.Missing, rngTemp.Columns.Count + 1].HasFormula))
                {
                    if (!bHasMergeArea)
                    {
                        for (i = 1; i <= aData.GetLongLength(0); i++)
                        {
                            // aData is updated in place, so one value spreads across a run of
                            // blanks. For the row A,"","" the pass at j=2 copies A, and the pass
                            // at j=3 then sees A to its left and copies it again, which adds 2 to
                            // the count.
                            for (j = 2; j <= aData.GetLongLength(1); j++)
                            {
                                if (Strings.Len(aData[i, j]) == 0)
                                {
                                    if (Strings.Len(aData[i, j - 1]) > 0)
                                    {
                                        aData[i, j] = aData[i, j - 1];
                                        lBlankCellsCount = lBlankCellsCount + 1;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        for (i = 1; i <= aData.GetLongLength(0); i++)
                        {
                            // strTemp carries the last non-blank value in the row, so a filled
                            // value can skip cells. A cell is filled only when its
                            // rngTemp-relative key "row\tcolumn" appears in dicAddress.
                            strTemp = Convert.ToString(aData[i, 1]);

                            for (j = 2; j <= aData.GetLongLength(1); j++)
                            {
                                if (Strings.Len(aData[i, j - 1]) > 0)
                                {
                                    strTemp = Convert.ToString(aData[i, j - 1]);
                                }

                                if (Strings.Len(aData[i, j]) == 0 &&
                                    dicAddress.ContainsKey(string.Format("{0}\t{1}", i, j - 1)) &&
                                    Strings.Len(strTemp) > 0)
                                {
                                    aData[i, j] = strTemp;
                                    lBlankCellsCount = lBlankCellsCount + 1;
                                }
                            }
                        }
                    }

                    // Writing the whole widened block back would replace nothing useful when no
                    // cell changed, so the write is skipped when the count is zero.
                    if (lBlankCellsCount != 0)
                    {
                        rngTemp.Offset[Type.Missing, -1].Resize[Type.Missing, rngTemp.Columns.Count + 1].Value = aData;
                    }
                }
                else
                {
                    // When the block holds formulas, only the changed cells are written through
                    // rngTemp.Cells[i, j - 1], so the other cells keep their formulas. aData is
                    // still updated so that values carry along the row.
                    if (!bHasMergeArea)
                    {
                        for (i = 1; i <= aData.GetLongLength(0); i++)
                        {
                            for (j = 2; j <= aData.GetLongLength(1); j++)
                            {
                                if (Strings.Len(aData[i, j]) == 0)
                                {
                                    if (Strings.Len(aData[i, j - 1]) > 0)
                                    {
                                        rngTemp.Cells[i, j - 1].Value = aData[i, j - 1];
                                        aData[i, j] = aData[i, j - 1];
                                        lBlankCellsCount = lBlankCellsCount + 1;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        for (i = 1; i <= aData.GetLongLength(0); i++)
                        {
                            strTemp = Convert.ToString(aData[i, 1]);

                            for (j = 2; j <= aData.GetLongLength(1); j++)
                            {
                                if (Strings.Len(aData[i, j - 1]) > 0)
                                {
                                    strTemp = Convert.ToString(aData[i, j - 1]);
                                }

                                if (Strings.Len(aData[i, j]) == 0 &&
                                    dicAddress.ContainsKey(string.Format("{0}\t{1}", i, j - 1)) &&
                                    Strings.Len(strTemp) > 0)
                                {
                                    rngTemp.Cells[i, j - 1].Value = strTemp;
                                    aData[i, j] = strTemp;
                                    lBlankCellsCount = lBlankCellsCount + 1;
                                }
                            }
                        }
                    }             
                }
            }

            // This runs for both the single-cell and the multi-cell path, so the tool tip always
            // shows the final count.
            sErrMsg = string.Format(LANLAVAN.Language.LanguageHelper.GetValue("region_fill_cell_cover_fill_count_cell"), lBlankCellsCount);
            ToolTip.Text = sErrMsg;

            return true;
        }
    }
}
