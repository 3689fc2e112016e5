using LANLAVAN.Dlg.CellAndRange;
using SymeLia.Common.IKActions;

namespace SymeLia.MainTab.KActions
{
    /// <summary>
    /// Ribbon command that opens the modal dialog for inserting blank rows or columns at intervals.
    /// The form is disposed when it closes.
    /// </summary>
    [KActionUIAttribute(Ids = "btnInsertBlankRowOrColumn")]
    public class InsertBlankRowOrColumnAction : KActionBase, IKAction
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
            using (FrmBlankRowOrCol newForm = new FrmBlankRowOrCol())
            {
                newForm.ShowDialog();
            }

            return true;
        }
    }
}
