using LANLAVAN.Dlg.CellAndRange;
using SymeLia.Common.IKActions;

namespace SymeLia.MainTab.KActions
{
    /// <summary>
    /// Ribbon command that opens the modal dialog comparing two ranges (mark or export same and different items). The form is disposed when it closes.
    /// </summary>
    [KActionUIAttribute(Ids = "btnSameAndDifferentItems")]
    public class SameAndDifferentItemsAction : KActionBase, IKAction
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
            using (FrmRepeatItemAndNoRepeatItem newForm = new FrmRepeatItemAndNoRepeatItem())
            {
                newForm.ShowDialog();
            }

            return true;
        }
    }
}
