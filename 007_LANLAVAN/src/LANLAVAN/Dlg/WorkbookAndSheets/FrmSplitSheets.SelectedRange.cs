/*
 * Validates the range chosen in the split-sheets form and caches its data for the split. A region
 * change trims the selection to the sheet's used range and accepts it only as one contiguous block
 * of two or more cells with some content; otherwise it clears the box and resets m_sourceRange. An
 * accepted block fills m_arrayData and m_lastColumn and adds one split-field entry per column.
 * aSplit later reads those cached values to pull out chosen rows.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using LANLAVAN.Melretro.KLocalhost;
using SymeLia.Common;
using SymeLia.Common.KExtensions;
using Microsoft.Office.Interop.Excel;

namespace LANLAVAN.Dlg.WorkbookAndSheets
{
    public partial class FrmSplitSheets : FrmBase
    {
        #region 方法
        
        #region 只使用与该窗体的公共方法封装
        
        /// <summary>
        /// Returns a cell's display text from a two-dimensional value array at row i and column
        /// choiceListIndex; DateTime values are reformatted with m_dateFormat.
        /// </summary>
        public static string GetShowData(dynamic arrayData, int choiceListIndex, int i)
        {
            string showData = arrayData[i, choiceListIndex].ToString();
            if (arrayData[i, choiceListIndex] is DateTime)
                showData = arrayData[i, choiceListIndex].ToString(m_dateFormat);
           
            return showData;
        }
        #endregion

        private void txtSelectedRange_RegionChange(object sender, EventArgs e)
        {
            @Range sRange = txtSelectedRange.SelectRange;
            if (sRange == null)
            {
                return;
            }

            // Intersecting with UsedRange trims a selection such as whole columns down to the
            // data; the result is null when they don't overlap.
            m_sourceRange = g_xlApp.Intersect(sRange, sRange.GetWorksheetFromRange().UsedRange);
            // The keys of an earlier selection go (the index first, which also resets the second
            // key and the item lists), so none is picked while the source is rejected.
            cmbMainSplitFields.SelectedIndex = -1;
            cmbMainSplitFields.Items.Clear();
            
            if (m_sourceRange == null)
            {
                //选中的区域非数据区域，请重新选择！
                MessageBoxExt.Show("select_region_is_not_data_please_renew_select", this);
                txtSelectedRange.Text = "";
                txtSelectedRange.Focus();
                m_sourceRange = null;
                return;
            }
            
            m_sourceRange.DeleteBlank();

            // A1:C1 passes; a single cell or a multi-area selection like A1,C3 is rejected.
            if (m_sourceRange.Areas.Count == 1 && m_sourceRange.Cells.Count > 1) // 单区域而且大于1个以上的单元格
            {
                if (g_xlApp.WorksheetFunction.CountA(m_sourceRange) > 0)
                {
                    txtSelectedRange.Text = m_sourceRange.Address[Type.Missing, Type.Missing, XlReferenceStyle.xlA1,
                        Type.Missing, Type.Missing];
                    // A multi-cell Range.Value is a 1-based object array, so later reads start at
                    // index 1.
                    m_arrayData = (dynamic) m_sourceRange.Value;
                    
                    m_lastColumn = m_sourceRange.Columns.Count;

                    cmbMainSplitFields.Items.Clear();
                    // ColIndex runs from 1 to m_lastColumn, relative to the range and not to the
                    // sheet.
                    for (int i = 1; i <= m_lastColumn; i++)
                    {
                        SplitItem item;
                        SplitItem splitItem = new SplitItem();
                       
                        splitItem.ColIndex = i;
                        splitItem.RowIndex = 1;
                        // An address like "$C$1" splits on '$' into "", "C" and "1", so index 1 is
                        // the sheet column letter.
                        splitItem.ColName = ((string) m_sourceRange.Cells[1, i].Address).Split('$')[1];

                        item = splitItem;
                        cmbMainSplitFields.Items.Add(item);
                    }


                }
                else
                {
                    // 选中区域的单元格全部是空白单元格，请重新选择操作！
                    MessageBoxExt.Show("select_regions_all_blank_cells_please_try_again", this);
                    txtSelectedRange.Text = "";
                    txtSelectedRange.Focus();
                    m_sourceRange = null;
                }
            }
            else
            {
                MessageBoxExt.Show("region_fill_cell_cover_select_no_continuityRegion", this);
                txtSelectedRange.Text = "";
                txtSelectedRange.Focus();
                m_sourceRange = null;
            }
        }
        #endregion

        /// <summary>
        /// Treats each comma-separated entry, turned into a row index by GetNumber, as a row of
        /// m_arrayData and copies all its columns; "2,5" over 3 columns gives a 2×3 array.
        /// </summary>
        private object[,] aSplit(string strTemp)
        {
            string[] arr = Microsoft.VisualBasic.Strings.Split(strTemp, ",");
            object[,] result = new object[arr.Length, m_lastColumn];
            for (var j = 0; j < arr.Length; j++)
            {
                for (int k = 1; k <= m_lastColumn; k++)
                {
                    // The k - 1 shift maps 1-based source columns to the 0-based result.
                    result[j, k - 1] = m_arrayData[GetNumber(arr[j]), k];

                }
            }

            return result;
        }
    }
}
