/*
 * Groups the data rows of m_arrayData by the value of a chosen main column, or by a main and a
 * secondary column together. It keeps each group's row numbers in m_splitDict and lists the group
 * keys in lstChoiceSplitItems. When heading rows are set, it also records their range from
 * m_sourceRange. Calling it again rebuilds the groups and the lists from scratch.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using VB = Microsoft.VisualBasic;
using SymeLia.MainTab.Dlg.WorkbookAndSheets;

namespace LANLAVAN.Dlg.WorkbookAndSheets
{
    /// <summary>
    /// 按指定简单类指令（数值、文本），拖动要素至拆分指令框从而进行拆分
    /// </summary>
    public class FrmSplitSheets4SpeedVersion : FrmSplitSheets_Base
    {
        /// <summary>
        /// 产生文件名列表
        /// </summary>
        private void GetList()
        {
            // With no source range the method stops before clearing anything, so both lists keep
            // their earlier items.
            if (m_sourceRange == null)
            {
                return;
            }

            this.lstChoiceSplitItems.Items.Clear();
            this.lstExpectantSplitItems.Items.Clear();

            int i;
            // Combo indexes are 0-based but the array columns here are 1-based, hence the +1.
            int mainColumnIndex = cmbMainSplitFields.SelectedIndex + 1;
            // Val reads the heading count from the text, so "2" means rows 1 and 2 are headings
            // and grouping starts at row 3.
            int HeadingLines = Convert.ToInt32(SymeLia.Common.Units.VBConversion.Val(cmbHeadingRows.Text));

            this.m_splitDict = new Dictionary<string, List<int>>();
            //判断当前拆分方式：主、次两个拆分字段，或仅主拆分字段
            if (cmbMainSplitFields.SelectedIndex > -1 && cmbSecondarySplitFields.SelectedIndex > -1)
            {
                // The secondary column is counted from the main one: main index 1 (column 2) with
                // secondary index 0 gives column 3.
                i = mainColumnIndex + cmbSecondarySplitFields.SelectedIndex + 1;
                // The loop runs up to the upper bound of the first array dimension, so the last
                // row is included.
                for (int m = HeadingLines + 1; m <= VB.Information.UBound(m_arrayData); m++)
                {
                    // A row is grouped only when both cells are non-empty; other rows go into no
                    // group.
                    if (VB.Strings.Len(m_arrayData[m, mainColumnIndex]) > 0 && VB.Strings.Len(m_arrayData[m, i]) > 0)
                    {
                        // For example, "East" and "A" give the key "East-A".
                        string keyStr2 = m_arrayData[m, mainColumnIndex] + "-" + m_arrayData[m, i];
                        //如果得到的多组合值中，没有再不新增，以免重复
                        if (!m_splitDict.ContainsKey(keyStr2))
                        {
                            m_splitDict.Add(keyStr2, new List<int>());
                        }
                        m_splitDict[keyStr2].Add(m);//记录对应的行号
                    }
                }
            }
            else if (cmbMainSplitFields.SelectedIndex > -1 && cmbSecondarySplitFields.SelectedIndex == -1)
            {
                for (int m = HeadingLines + 1; m <= VB.Information.UBound(m_arrayData); m++)
                {
                    if (VB.Strings.Len(m_arrayData[m, mainColumnIndex]) > 0)
                    {
                        // Keys use the formatted display value, so cells that show the same text
                        // fall into one group.
                        string r64XStr = GetShowData(m_arrayData, mainColumnIndex, m);//格式化得到显示值
                        if (!m_splitDict.ContainsKey(r64XStr))
                        {
                            m_splitDict.Add(r64XStr, new List<int>());
                        }
                        m_splitDict[r64XStr].Add(m);
                    }

                }
            }

            //根据拆分字典值，填充列表值
            if (m_splitDict.Count > 0)
            {
                List<string> keyList = new List<string>(this.m_splitDict.Keys);
                for (int k = 0; k <= this.m_splitDict.Count - 1; k++)
                {
                    this.lstChoiceSplitItems.Items.Add(keyList[k]);
                }

                if (HeadingLines > 0)
                {
                    // The heading range starts at the top-left cell, is
                    // cmbHeadingRows.SelectedIndex + 1 rows tall and spans every column of the
                    // source range.
                    m_headingRowsRange = ((Excel.Range)m_sourceRange.Cells[1, 1]).Resize[cmbHeadingRows.SelectedIndex + 1, m_sourceRange.Columns.Count];
                }
            }

            //清空用于暂存左右任意拖移的预存列表值
            this.m_expectantSplitItemsDict = new Dictionary<string, string>();
        }


    }
}
