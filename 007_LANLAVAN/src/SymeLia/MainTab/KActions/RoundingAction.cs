using LANLAVAN.Dlg.CellAndRange;
using SymeLia.Common.IKActions;

namespace SymeLia.MainTab.KActions
{
    /// <summary>
    /// Ribbon command that opens the modal dialog for rounding the numbers of the selection. The form is disposed when it closes.
    /// </summary>
    [KActionUIAttribute(Ids = "btnRounding")]
    public class RoundingAction : KActionBase, IKAction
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
            using (FrmRounding newForm = new FrmRounding())
            {
                newForm.ShowDialog();
            }

            return true;
        }
    }
}
