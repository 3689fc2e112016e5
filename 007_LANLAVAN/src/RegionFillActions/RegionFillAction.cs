/*
 * Handles the btnRegionFill action: once the base check passes, it records the dialog method with
 * the context and opens the region fill form as a modal dialog.
 */
using SymeLia.Common.IKActions;

namespace RegionFillActions
{
    [KActionUI(Ids = "btnRegionFill")]
    class RegionFillAction : KActionBase, IKAction
    {
        public override bool Invoke( ActionContext i)
        {
            if(base.Invoke(i) == false) { return false;}
            LastClickEvent.SetMethod(ShowRegionFillDialog, i);
            return ShowRegionFillDialog();
        }private bool ShowRegionFillDialog()
        {
            using (LANLAVAN.Dlg.CellAndRange.FrmRegionFill f2 = new LANLAVAN.Dlg.CellAndRange.FrmRegionFill())
            {
                f2.ShowDialog();
            }


            // Returns true whatever the user does in the dialog; the using block disposes the form
            // once it closes.
            return true;
        }
    }
}
