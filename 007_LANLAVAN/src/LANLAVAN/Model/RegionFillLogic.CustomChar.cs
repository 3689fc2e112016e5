/*
 * Fills the empty cells of an Excel range with the user's chosen character and reports how many
 * were filled. It reads the range's values, finds cells whose text length is zero, and writes the
 * character into them. Merged areas are limited to positions listed in a row-and-column address
 * map. The count is shown in the tooltip.
 */
namespace LANLAVAN.Model
{
    #region ◇引用命名空间◇

    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Windows.Forms;

    using log4net;

    using Microsoft.VisualBasic;
    using Microsoft.Win32;

    using Excel = Microsoft.Office.Interop.Excel;

    using SymeLia;
    using SymeLia.Common;
    using LANLAVAN.Melretro.KLocalhost;
    using LANLAVAN.Language;

    #endregion

    #region ◇区域填充◇

    public partial class RegionFillLogic : DataModelBase, IDataModelBase
    {

        #region -DoCustomChar 常规精准区域填充-
        private bool DoCustomChar(ref Excel.Range rngTemp, ref int lBlankCellsCount, ref string sErrMsg, ref string strTemp, ref dynamic aData, bool bHasMergeArea, ref int j, ref int i, ref Dictionary<string, string> dicAddress)
        {
            // With no character set, the user is prompted and false is returned before the range
            // is touched.
            if (string.IsNullOrEmpty(SpecCharacter))
            {
                //提示设置区域填充的指定字符...
                MessageBoxExt.Show("region_fill_cell_cover_please_inputfill_char");
                return false;
            }
            // A single cell's Value is a scalar, not an array, so it is handled apart from the
            // array path below.
            if (rngTemp.Cells.Count == 1)
            {
                if (Strings.Len(rngTemp.Value) == 0)
                {
                    rngTemp.Value = SpecCharacter;
                    // This sets the count to 1 rather than adding to it. A non-empty single cell
                    // leaves the incoming count unchanged.
                    lBlankCellsCount = 1;
                }
                sErrMsg = string.Format(LanguageHelper.GetValue("region_fill_cell_cover_fill_count_cell"), lBlankCellsCount);
                ToolTip.Text = sErrMsg;
                return true;
            }
            strTemp = SpecCharacter;
            // For a multi-cell range, Value is a 1-based two-dimensional array: dimension 0 is
            // rows and dimension 1 is columns.
            aData = rngTemp.Value;
            // HasFormula is true, false or null (mixed), so only a range with no formulas at all
            // takes the bulk path. Writing the whole array back would replace formulas with their
            // values.
            if (false.Equals(rngTemp.HasFormula))
            {
                if (!bHasMergeArea)
                {
                    // Columns are the outer loop and rows the inner one. The loop indexes are ref
                    // parameters, so the caller sees where they stopped.
                    for (j = 1; j <= aData.GetLongLength(1); j++)
                    {
                        for (i = 1; i <= aData.GetLongLength(0); i++)
                        {
                            if (Strings.Len(aData[i, j]) == 0)
                            {
                                aData[i, j] = strTemp;
                                lBlankCellsCount++;
                            }
                        }
                    }
                }
                else
                {
                    for (j = 1; j <= aData.GetLongLength(1); j++)
                    {
                        for (i = 1; i <= aData.GetLongLength(0); i++)
                        {
                            // The key has the form "row\tcolumn", such as "2\t3". Blank cells
                            // missing from the map are skipped.
                            if (Strings.Len(aData[i, j]) == 0 && dicAddress.ContainsKey(i.ToString() + "\t" + j.ToString()))
                            {
                                aData[i, j] = strTemp;
                                lBlankCellsCount++;
                            }
                        }
                    }
                }
                // All edits are written back in one assignment, not cell by cell.
                rngTemp.Value = aData;
            }
            else
            {
                // Formulas are present, so only the blank cells are written one at a time and the
                // formulas stay intact.
                if (!bHasMergeArea)
                {
                    for (j = 1; j <= aData.GetLongLength(1); j++)
                    {
                        for (i = 1; i <= aData.GetLongLength(0); i++)
                        {
                            if (Strings.Len(aData[i, j]) == 0)
                            {
                                ((Excel.Range)rngTemp.Cells[i, j]).Value = strTemp;
                                lBlankCellsCount++;
                            }
                        }
                    }
                }
                else
                {
                    for (j = 1; j <= aData.GetLongLength(1); j++)
                    {
                        for (i = 1; i <= aData.GetLongLength(0); i++)
                        {
                            // This builds the same "row\tcolumn" key as the other merged-area
                            // loop.
                            if (Strings.Len(aData[i, j]) == 0 && dicAddress.ContainsKey(string.Format("{0}\t{1}", i, j)))
                            {
                                ((Excel.Range)rngTemp.Cells[i, j]).Value = strTemp;
                                lBlankCellsCount++;
                            }
                        }
                    }
                }
            }
            // The count adds to the incoming value. Starting at 0 with a 3×2 range holding two
            // blanks, it ends at 2.
            sErrMsg = string.Format(LanguageHelper.GetValue("region_fill_cell_cover_fill_count_cell"), lBlankCellsCount);
            ToolTip.Text = sErrMsg;
            return true;
        }
        #endregion

    }
    #endregion

}
