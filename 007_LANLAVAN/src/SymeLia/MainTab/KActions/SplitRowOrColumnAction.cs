using LANLAVAN.Dlg.CellAndRange;
using SymeLia.Common.IKActions;

namespace SymeLia.MainTab.KActions
{
    /// <summary>
    /// Ribbon command that opens the modal dialog for re-laying one row or column into several. The form is disposed when it closes.
    /// </summary>
    [KActionUIAttribute(Ids = "btnSplitRowOrColumn")]
    public class SplitRowOrColumnAction : KActionBase, IKAction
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
            using (FrmSplitRowOrColumn newForm = new FrmSplitRowOrColumn())
            {
                newForm.ShowDialog();
            }

            return true;
        }
    }
}
