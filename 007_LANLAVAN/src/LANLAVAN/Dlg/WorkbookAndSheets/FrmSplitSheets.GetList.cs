/*
 * Rebuilds the split candidates from the cached sheet data. Each data row below the header whose
 * key cells are non-empty is grouped by key into m_splitDict, which maps key text to row numbers,
 * and the keys then fill lstChoiceSplitItems. With both key combos selected, the key joins two
 * columns with a hyphen; with only the main one, it comes from GetShowData. m_sourceRange and
 * m_arrayData must be set first, and both list boxes and the chosen-items dictionary are emptied
 * on each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace LANLAVAN.Dlg.WorkbookAndSheets
{
    public partial class FrmSplitSheets : LANLAVAN.Dlg.FrmBase
    {
        #region"定义一些自己要用到的操作"
        /// <summary>
        /// 获取选择的项目集合
        /// </summary>
        private void GetList()
        {
            //判断给定的选择范围是否为NULL，若NULL直接退出
            if (m_sourceRange == null)
            {
                return;
            }
            lstChoiceSplitItems.Items.Clear();//清除待选项目中的项目
            lstExpectantSplitItems.Items.Clear();//清除已选项目中的项目
            // Combo index 0 maps to array column 1.
            int mainSplitFieldColumn = cmbMainSplitFields.SelectedIndex + 1;//这个是主要拆分关键字的列号
            int headingRows = GetNumber(cmbHeadingRows.Text);//表头行数
            //判断字典是否为NULL，若不是NULL就把字典里面的数据都清除
            if (m_splitDict != null)
            {
                m_splitDict.Clear();
            }
            // A fresh dictionary replaces the cleared one, so if no main key is selected it stays
            // empty and nothing is listed.
            m_splitDict = new Dictionary<string, List<int>>(); //重新定义字典
            //如果用户选择双关键字拆分数据
            if (cmbMainSplitFields.SelectedIndex > -1 && cmbSecondarySplitFields.SelectedIndex > -1)
            {
                // The secondary combo is indexed relative to the main column: main index 0 (column
                // 1) with secondary index 1 gives column 1 + 1 + 1 = 3.
                int secondarySplitFieldColumn = mainSplitFieldColumn + cmbSecondarySplitFields.SelectedIndex + 1;//这个是次关键字的列号
                // Rows up to the heading count are skipped; with 2 heading rows the scan starts at
                // row 3.
                int initialRow = headingRows + 1;  //开始数据行
                //从开始数据行一行一行的检查直至数组的最后一行
                //主次关键字的单元格都不为空时才把该行记入字典
                while (initialRow <= Microsoft.VisualBasic.Information.UBound(m_arrayData))
                {
                    // UBound gives the last index of the array's first dimension, the row bound;
                    // rows with either key cell empty join no group.
                    if (Microsoft.VisualBasic.Strings.Len(m_arrayData[initialRow, mainSplitFieldColumn]) > 0
                        && Microsoft.VisualBasic.Strings.Len(m_arrayData[initialRow, secondarySplitFieldColumn]) > 0)
                    {
                        if (m_splitDict.ContainsKey(m_arrayData[initialRow, mainSplitFieldColumn]
                            + "-"
                            + m_arrayData[initialRow, secondarySplitFieldColumn]) == false)
                        {
                            // Cell values "A" and "B" produce the key "A-B"; later rows with the
                            // same pair append to the existing row list.
                            m_splitDict.Add(m_arrayData[initialRow, mainSplitFieldColumn]
                                + "-"
                                + m_arrayData[initialRow, secondarySplitFieldColumn], new List<int>());
                        }
                        m_splitDict[m_arrayData[initialRow, mainSplitFieldColumn] + "-" + m_arrayData[initialRow, secondarySplitFieldColumn]].Add(initialRow);
                    }
                    initialRow++;
                }
            }
            //如果用户只选择一个拆分关键字，那么还是要做一个循环以开始数据行开始,一行一行的检查
            //直至数组的最后一行，关键字单元格不为空时才把该行记入字典
            if (cmbMainSplitFields.SelectedIndex > -1 && cmbSecondarySplitFields.SelectedIndex == -1)
            {
                int initialRow = headingRows + 1;
                while (initialRow <= Microsoft.VisualBasic.Information.UBound(m_arrayData))
                {
                    if (Microsoft.VisualBasic.Strings.Len(m_arrayData[initialRow, mainSplitFieldColumn]) > 0)
                    {
                        // Here the group key is the text returned by GetShowData rather than the
                        // raw cell string.
                        string showData = GetShowData(m_arrayData, mainSplitFieldColumn, initialRow);
                        if (m_splitDict.ContainsKey(showData) == false)
                        {
                            m_splitDict.Add(showData, new List<int>());
                        }
                        m_splitDict[showData].Add(initialRow);
                    }
                    initialRow++;
                }
            }
            //如果字典个数大于0，就把字典里面的项目全列在待选列表框中
            if (m_splitDict.Count > 0)
            {
                List<string> dictKeys = m_splitDict.Keys.ToList();
                for (int i = 0; i <= m_splitDict.Count - 1; i++)
                {
                    lstChoiceSplitItems.Items.Add(dictKeys[i]);
                }
                //如果表头行数大于0，那么表头范围从源区域的第一个单元格开始，行数为所选表头行数，列数为源区域的列数
                if (headingRows > 0)
                {
                    // The header range starts at the source's top-left cell and spans the heading
                    // combo index plus one rows and all source columns. It is only set when at
                    // least one group exists.
                    m_headingRowsRange = ((Excel.Range)m_sourceRange.Cells[1, 1]).Resize[cmbHeadingRows.SelectedIndex + 1, m_sourceRange.Columns.Count];
                }
            }
            // Chosen items start empty on every rebuild, matching the cleared
            // lstExpectantSplitItems.
            m_expectantSplitItemsDict = new Dictionary<string, string>();
        }
        #endregion
    }
}
