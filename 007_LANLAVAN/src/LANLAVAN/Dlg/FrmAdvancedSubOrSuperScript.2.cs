/*
 * Shows the FrmSetSubscript dialog modally between undo bookkeeping: range info is saved before it
 * opens and attached as one undo entry after it closes.
 */
using System.Windows.Forms;
using LANLAVAN.Dlg.CellAndRange;
using LANLAVAN.Language;
using SymeLia.Common.KExtensions;

namespace LANLAVAN.Dlg
{
    public class FrmAdvancedSubOrSuperScript : FrmBase
    {
        public bool Do()
        {
            // When the chained condition check fails, returns false before any undo state is
            // saved.
            if (!new KCondition().CheckCurrentWorkbook().CheckVisibleWindow().Build())
                return false;

            m_UndoUtilities.SaveRangeInfo();

            using (var frm = new FrmSetSubscript())
            {
                frm.ShowDialog();

                // Runs however the dialog closed, because the ShowDialog result is not checked.
                m_UndoUtilities.AttachUndoRangeInfo(UndoAction.AdvancedSubOrSuperScript);
            }

            return true;
        }
    }
}
