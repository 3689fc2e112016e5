using System;
using System.Drawing;
using System.Windows.Forms;

using SymeLia.Common.KExtensions;

using Microsoft.Office.Interop.Excel;

namespace LANLAVAN.Dlg.CellAndRange
{
    public partial class FrmRepeatItemAndNoRepeatItem : FrmBase
    {
        #region Constructors

        public FrmRepeatItemAndNoRepeatItem()
            : base()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region Event handlers

        private void FrmRepeatItemAndNoRepeatItem_Load(object sender, System.EventArgs e)
        {
            // Starts the colour picker at the default colour, taken from an ARGB integer.
            this.colorSelect.SelectedColor = Color.FromArgb(s_DefaultValue);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // Suspends the spreadsheet's interactive state before the comparison. The finally
                // block always restores it, even when DoCompare throws.
                KApplication.RunExcelApiActionsStart(XlEnableCancelKey.xlErrorHandler, false, false, false, null);
                this.DoCompare();
            }
            catch (Exception ex)
            {
                // Errors are logged, not rethrown, so a failed comparison leaves the dialog open
                // and usable.
                log.Error(ex);
            }
            finally
            {
                KApplication.RunExcelApiActionsEnd(true, true, true, null);
            }
        }

        #endregion Event handlers
    }
}
