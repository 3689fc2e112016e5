/*
 * Toolbar action that opens the cancel-hyperlink dialog. It first records Do as the last click
 * handler, so the same dialog can be shown again later.
 */
using LANLAVAN.Dlg.CellAndRange;
using SymeLia.Common.IKActions;

namespace SymeLia.MainTab.KActions
{
    /// <summary>
    /// 取消超链接
    /// </summary>
    [KActionUI(Ids = "btnCancelHyperlink")]
    internal class CancelHyperlinkAction : KActionBase, IKAction
    {
        public override bool Invoke(ActionContext actionContext)
        {
            // When the base check fails, the method returns before anything is recorded or shown.
            if (!base.Invoke(actionContext))
            {
                return false;
            }
            LastClickEvent.SetMethod(new ClickButtonEvent(Do), actionContext);
            return Do();
        }

        private bool Do()
        {
            // The dialog is modal and is disposed when it closes; Do returns true whatever the
            // user chose.
            using (FrmCancelLink form = new FrmCancelLink())
            {
                form.ShowDialog();
            }
            return true;
        }
    }
}
