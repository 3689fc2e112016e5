using LANLAVAN.Dlg.CellAndRange;
using SymeLia.Common.IKActions;

namespace SymeLia.MainTab.KActions
{
    /// <summary>
    /// Ribbon command that opens the modal selective-paste dialog. The form is disposed when it closes.
    /// </summary>
    [KActionUIAttribute(Ids = "btnFreePaste")]
    public class FreePasteAction : KActionBase, IKAction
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
            using (FrmFreePaste newForm = new FrmFreePaste())
            {
                newForm.ShowDialog();
            }

            return true;
        }
    }
}
