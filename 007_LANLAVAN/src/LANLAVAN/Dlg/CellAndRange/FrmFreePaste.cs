using System;
using System.Windows.Forms;

namespace LANLAVAN.Dlg.CellAndRange
{
    public partial class FrmFreePaste : FrmBase
    {
        private string[] allItemNames;

        public FrmFreePaste()
        {
            this.InitializeComponent();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void Form_FreePaste_Load(object sender, EventArgs e)
        {
            // Returning here leaves both panels where the designer put them and leaves
            // allItemNames null.
            if (!SymeLia.Common.KExtensions.KApplication.CurrentSatisfyCondition(true, true, true, true, true, true, true, null))
                return;

            this.pnlFormat.Visible = true;
            this.pnlFilter.Visible = false;

            // The filter panel sits to the right of the client area in the designer, so it is
            // moved onto the format panel's spot; only one of the two is visible at a time.
            this.pnlFilter.Top = this.pnlFormat.Top;
            this.pnlFilter.Left = this.pnlFormat.Left;
            // Each name must match a designer Name inside pnlFormat, or the lookup in
            // rdoChooseAll_CheckedChanged yields null and the cast fails.
            this.allItemNames = new string[] { "chkValueFilter", "chkFormulaFilter","chkFontFilter", "chkBackgroundFilter",
                "chkWithValidation","chkWithComment"};
        }

        private void rdoChooseAll_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged also fires when the button is unchecked, so act only on the checked
            // side.
            if (this.rdoChooseAll.Checked)
            {
                this.pnlFormat.Visible = true;
                this.pnlFilter.Visible = false;

                // Setting Checked raises each box's CheckedChanged handler, so chkWithValidation's
                // rules run during this loop.
                foreach (string itemName in this.allItemNames)
                {
                    ((CheckBox)this.pnlFormat.Controls[itemName]).Checked = true;                    
                }
            }
        }

        private void rdoFormat_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rdoFormat.Checked)
            {                
                this.pnlFormat.Visible = false;
                this.pnlFilter.Visible = true;
            }

        }

        private void chkClear_CheckedChanged(object sender, EventArgs e)
        {
            if (this.chkValueFilter.Checked)
            {
                this.chkWithComment.Enabled = true;
                this.chkWithValidation.Checked = false;
            }
            else
            {
                if (!this.chkWithValidation.Checked)
                {
                    this.chkWithComment.Enabled = false;
                    this.chkWithComment.Checked = false;
                }
            }
        }

        private void chkWithValidation_CheckedChanged(object sender, EventArgs e)
        {
            if (this.chkWithValidation.Checked)
            {
                this.chkWithComment.Enabled = true;
                // Checking chkClear raises chkClear_CheckedChanged, which can uncheck
                // chkWithValidation again.
                this.chkClear.Checked = true;
            }
            else
            {
                if (this.chkClear.Checked)
                {
                    this.chkWithComment.Enabled = false;
                    this.chkWithComment.Checked = false;
                }
            }
        }
    }
}
