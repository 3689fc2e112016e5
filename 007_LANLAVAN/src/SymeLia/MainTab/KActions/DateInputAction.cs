using LANLAVAN.Dlg.CellAndRange;
using SymeLia.Common.IKActions;

namespace SymeLia.MainTab.KActions
{
    /// <summary>
    /// Ribbon command that opens the modal calendar dialog for inserting dates and applying date formats. The form is disposed when it closes.
    /// </summary>
    [KActionUIAttribute(Ids = "btnDateInput")]
    public class DateInputAction : KActionBase, IKAction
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
            using (FrmDateInputAndSet newForm = new FrmDateInputAndSet())
            {
                newForm.ShowDialog();
            }

            return true;
        }
    }
}
