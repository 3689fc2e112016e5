/*
 * Dialog handlers: loading seeds the colour picker from s_DefaultValue, Close dismisses the form,
 * and OK runs DoCompare between a paired Excel start and end call, logging any exception.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using SymeLia.Common;
using SymeLia.Common.KExtensions;
using LANLAVAN.Dlg ;
namespace LANLAVAN.Dlg.CellAndRange
{
    public partial class FrmRepeatItemAndNoRepeatItem : FrmBase
    {
        public FrmRepeatItemAndNoRepeatItem()
        {
           InitializeComponent();
        }
        private void FrmRepeatItemAndNoRepeatItem_Load(object sender, EventArgs e)
        {
            
            // Color.FromArgb with a single int reads it as a packed ARGB value, alpha included.
            colorSelect.SelectedColor = Color.FromArgb(s_DefaultValue);

        }
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                KApplication.RunExcelApiActionsStart(XlEnableCancelKey.xlErrorHandler, false, false, false);
                DoCompare();
            }
            catch (Exception Ex)
            {
                log.Error(Ex);

            }
            finally
            {
                // Placed in finally so the end call always pairs with the start call, even when
                // DoCompare throws.
                KApplication.RunExcelApiActionsEnd(true, true, true);
            }

        }
    }
}
