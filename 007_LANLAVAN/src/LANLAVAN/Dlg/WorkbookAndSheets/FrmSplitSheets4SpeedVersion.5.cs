/*
 * Validates the range the user picks, caches its values, and turns lists of row numbers into row
 * blocks for splitting. The region-change handler sets the shared fields m_sourceRange,
 * m_arrayData and m_lastColumn, and fills the split-field combo with one entry per column. aSplit
 * and GetShowData read m_arrayData afterwards, so they rely on a valid selection having been made
 * first.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using SymeLia;
using System.Data.OleDb;
using Microsoft.VisualBasic;
using SymeLia.Common;
using SymeLia.Common.KExtensions;
using SymeLia.MainTab.Dlg.WorkbookAndSheets;
using LANLAVAN.Language;

namespace LANLAVAN.Dlg.WorkbookAndSheets
{
	public class FrmSplitSheets4SpeedVersion : FrmSplitSheets_Base
	{
        /// <summary>
        /// Reads the cell at row i, column choiceListIndex of the value array and returns it as
        /// text, formatting DateTime values with s_dateFormat so that dates display consistently.
        /// </summary>
        private static string GetShowData(dynamic arrayData, int choiceListIndex,int i)
        {
            var value = arrayData[i, choiceListIndex];
            string rtnResult;
            if (value is DateTime)
            {
                rtnResult = value.ToString(s_dateFormat);
            }
            else
            {
                rtnResult = arrayData[i, choiceListIndex].ToString();
            }
            return rtnResult;
        }

        #region 事件处理程序

        private void txtSelectedRange_RegionChange(object sender, EventArgs e)
        {
            Range selectRange = this.txtSelectedRange.SelectRange; // 返回所选的range, 而不仅仅是地址
            if (selectRange == null) return;

            // Restricting the selection to UsedRange drops empty rows and columns, e.g. a
            // whole-column pick shrinks to the filled rows.
            m_sourceRange = g_xlApp.Intersect(selectRange, selectRange.GetWorksheetFromRange().UsedRange); // 获取当前工作表上的已使用单元格范围
            
            if (m_sourceRange == null)
            {
                MessageBoxExt.Show("select_region_is_not_data_please_renew_select", this);
                this.txtSelectedRange.Text = "";
                this.txtSelectedRange.Focus();
                m_sourceRange = null;                
                return;
            }
            m_sourceRange.DeleteBlank();

            // Only one contiguous area of at least two cells is accepted; anything else clears the
            // input and asks the user to select again.
            if (m_sourceRange.Areas.Count == 1 && m_sourceRange.Cells.Count > 1)
            {
                if (g_xlApp.WorksheetFunction.CountA(m_sourceRange) > 0)
                {
                    this.txtSelectedRange.Text = m_sourceRange.get_Address();
                    m_arrayData = m_sourceRange.Value;
                    m_lastColumn = m_sourceRange.Columns.Count; // 操作区域的总列数
                    cmbMainSplitFields.Items.Clear();
                    for (int i = 1; i <= m_lastColumn; i++)
                    {
                        // The address of the header cell, such as "$B$1", splits on '$' into "",
                        // "B", "1", so index 1 gives the column letter.
                        cmbMainSplitFields.Items.Add(string.Format(LanguageHelper.GetValue("txtchange_col_index"), i, m_sourceRange.Cells[1, i].Address.Split('$')[1]));
                    }
                }
                else
                {
                    MessageBoxExt.Show("select_regions_all_blank_cells_please_try_again", this);
                    this.txtSelectedRange.Text = "";
                    this.txtSelectedRange.Focus();
                    m_sourceRange = null;
                }
            }
            else
            {
                MessageBoxExt.Show("region_fill_cell_cover_select_no_continuityRegion", this);//选中区域内不能有空单元格, 也不能是不规则选择区域(存在多区域),请重新选择区域后再试.
                this.txtSelectedRange.Text = "";
                this.txtSelectedRange.Focus();
                m_sourceRange = null;
            }   
        }

        #endregion
        /// <summary>
        /// Takes 1-based row numbers such as "2,5" and, when m_lastColumn is 3, returns a 0-based
        /// 2×3 array holding all columns of source rows 2 and 5.
        /// </summary>
        private object[,] aSplit(string strTemp)
        {
            int i, k;
            string[] tmp = Strings.Split(strTemp, ",", -1, CompareMethod.Binary);
            object[,] arrayWrite = new object[tmp.Length, m_lastColumn];
            for (i = 0; i < tmp.Length; i++)
            {
                for (k = 1; k <= m_lastColumn; k++)
                {
                    arrayWrite[i, k - 1] = m_arrayData[System.Convert.ToInt32(tmp[i]), k];
                }
            }
            return arrayWrite;
        }
	}
}
