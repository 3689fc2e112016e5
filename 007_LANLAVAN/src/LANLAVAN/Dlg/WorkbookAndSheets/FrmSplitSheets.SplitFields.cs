/*
 * Keeps the split dialog's main and secondary field pickers in step: choosing a main column offers
 * only the columns to its right as secondary choices, and any change in either picker refreshes
 * the lists through GetList. A secondary choice also decides whether the new-workbook option is
 * available.
 */
using System;
using System.Windows.Forms;
using LANLAVAN.Dlg;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.Excel;

namespace LANLAVAN.Dlg.WorkbookAndSheets
{
    public partial class FrmSplitSheets : FrmBase
    {
        private void cmbMainSplitFields_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbMainSplitFields.SelectedIndex == -1)
            {
                cmbSecondarySplitFields.SelectedIndex = -1;
                cmbSecondarySplitFields.Enabled = false;
                lstExpectantSplitItems.Items.Clear();
                lstChoiceSplitItems.Items.Clear();
                return;
            } 
                
            if (cmbMainSplitFields.SelectedIndex > -1)
            {
                // Main index i maps to column i+1, so this holds only while a column lies to its
                // right; with 5 columns, index 3 (column 4) offers column 5, while index 4 offers
                // nothing.
                if (cmbMainSplitFields.SelectedIndex < (m_sourceRange.Columns.Count - 1))
                {
                    this.cmbSecondarySplitFields.Enabled = true;
                    this.cmbSecondarySplitFields.Items.Clear();
                    for (int i = (this.cmbMainSplitFields.SelectedIndex + 2); i <= this.m_sourceRange.Columns.Count; i++)
                    {
                        SplitItem item = new SplitItem { 
                            RowIndex = 1, 
                            ColIndex = i, 
                            ColName = m_sourceRange.Cells[1, i].Address.Split('$')[1]
                        };
                        this.cmbSecondarySplitFields.Items.Add(item);
                    }
                }
                else
                {
                    this.cmbSecondarySplitFields.Items.Clear();
                    this.cmbSecondarySplitFields.Enabled = false;
                }
                this.GetList();
            }
        }

        private void cmbSecondarySplitFields_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Both cases refresh the lists, but only a chosen secondary field enables the
            // new-workbook option.
            if (cmbSecondarySplitFields.SelectedIndex == -1)
            {
                GetList();
                optMainSplitFieldsNewWorkbook.Enabled = false;
            }

            if (cmbSecondarySplitFields.SelectedIndex > -1)
            {
                GetList();
                optMainSplitFieldsNewWorkbook.Enabled = true;
            }
        }
    }
}
