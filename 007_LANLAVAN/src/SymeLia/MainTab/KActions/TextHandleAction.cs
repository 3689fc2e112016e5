using LANLAVAN.Dlg.CellAndRange;
using SymeLia.Common.IKActions;

namespace SymeLia.MainTab.KActions
{
    /// <summary>
    /// Ribbon command that opens the modal text toolbox (change case, add or delete text, trim spaces, delete special characters). The form is disposed when it closes.
    /// </summary>
    [KActionUIAttribute(Ids = "btnTextHandle")]
    public class TextHandleAction : KActionBase, IKAction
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
            using (FrmTextManager newForm = new FrmTextManager())
            {
                newForm.ShowDialog();
            }

            return true;
        }
    }
}
