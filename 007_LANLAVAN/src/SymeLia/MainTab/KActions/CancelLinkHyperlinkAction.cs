/*
 * Action bound to the btnCancelLinkHyperlink id. Once the base Invoke check passes, it registers
 * Do with LastClickEvent and runs it. Do shows FrmCancelLink modally and then returns true.
 */
using SymeLia.Common.IKActions;
using LANLAVAN.Dlg.CellAndRange;

namespace SymeLia.MainTab.KActions
{
    [KActionUI(Ids = "btnCancelLinkHyperlink")]
    class CancelLinkHyperlinkAction : KActionBase, IKAction
    {
        public override bool Invoke(ActionContext actionContext)
        {
            if (!base.Invoke(actionContext))
            {
                return false;
            }
            LastClickEvent.SetMethod(Do, actionContext);
            return Do();
        }

        private bool Do()
        {

            using (var frm = new FrmCancelLink())
            {
                frm.ShowDialog();
            }
            return true;
        }
    }
}
