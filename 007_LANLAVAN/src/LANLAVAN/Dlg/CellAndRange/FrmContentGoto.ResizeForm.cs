/*
 * Grows or shrinks the dialog by the OK button's height when the summary checkbox changes, moving
 * OK, Cancel and the checkbox down or up by that amount.
 */
using System.Windows.Forms;


using log4net;


namespace LANLAVAN.Dlg.CellAndRange
{
    public partial class FrmContentGoto : FrmBase
    {
        private void ResizeForm()
        {
            // With height 23 and top 100, checking puts all three controls at top 123 and makes
            // the form 23 taller.
            int origlHeight = this.cmdOk.Height;
            int origTop = this.cmdOk.Top;

            // The shifts are relative to current positions, so repeated calls with the same state
            // keep moving the controls.
            if (this.chkDisplaySummary.Checked)
            {
                this.cmdOk.Top = origTop + origlHeight;
                this.cmdCancel.Top = origTop + origlHeight;
                this.chkDisplaySummary.Top = origTop + origlHeight;

                this.Height = this.Height + origlHeight;
            }
            else
            {
                this.cmdOk.Top = origTop - origlHeight;
                this.cmdCancel.Top = origTop - origlHeight;
                this.chkDisplaySummary.Top = origTop - origlHeight;

                this.Height = this.Height - origlHeight;
            }
        }
    }
}
