/*
 * Keeps the secondary split-column choice in step with the main one: clearing the main choice
 * disables and empties the dependent controls, while picking a column fills the secondary list
 * with only the columns to its right before GetList runs.
 */
using LANLAVAN.BLL.CommonBLL;
using LANLAVAN.Language;
using LANLAVAN.Office.Excel;
using LANLAVAN.Utils;
using log4net;
using System;
using System.Data;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace LANLAVAN.Dlg.WorkbookAndSheets
{
    public partial class FrmSplitSheets4SpeedVersion : SymeLia.MainTab.Dlg.WorkbookAndSheets.FrmSplitSheets_Base
    {
        private void cmbMainSplitFields_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index -1 means no main column, so the dependent lists are emptied to leave no stale
            // items.
            if (this.cmbMainSplitFields.SelectedIndex == -1)
            {
                this.cmbSecondarySplitFields.SelectedIndex = -1;
                this.cmbSecondarySplitFields.Enabled = false;
                this.lstExpectantSplitItems.Items.Clear();
                this.lstChoiceSplitItems.Items.Clear();
            }

            if (this.cmbMainSplitFields.SelectedIndex > -1)
            {
                // Main index k maps to column k+1, so only columns k+2 onward are offered; e.g.
                // with 5 columns and index 1, the items cover columns 3 to 5, while the last
                // column leaves none.
                if (this.cmbMainSplitFields.SelectedIndex < this.m_sourceRange.Columns.Count - 1)
                {
                    this.cmbSecondarySplitFields.Enabled = true;
                    this.cmbSecondarySplitFields.Items.Clear();
                    // A first-row address such as $C$1 splits on '$' into an empty string, the
                    // letter and the row, so element 1 is the column letter.
                    for (int i = (this.cmbMainSplitFields.SelectedIndex + 2); i <= this.m_sourceRange.Columns.Count; i++)
                        this.cmbSecondarySplitFields.Items.Add(string.Format(LanguageHelper.GetValue("txtchange_col_index"), i, ((dynamic)this.m_sourceRange.Cells[1, i]).Address.Split('$')[1]));
                }
                else
                {
                    this.cmbSecondarySplitFields.SelectedIndex = -1;
                    this.cmbSecondarySplitFields.Items.Clear();
                    this.cmbSecondarySplitFields.Enabled = false;
                }

                this.GetList();
            }
        }
    }
}
