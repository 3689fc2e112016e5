/*
 * A ribbon button action that opens the object-deletion dialog. If the base gate fails, it returns
 * false. Otherwise it registers Do with LastClickEvent and shows the dialog modally.
 */
using LANLAVAN.Dlg.CellAndRange;
using SymeLia.Common.IKActions;
using Microsoft.Office.Interop.Excel;
using System.Windows.Forms;

namespace SymeLia.MainTab.KActions
{
    [KActionUIAttribute(Ids = "btnDeleteObjects")]
    public class DeleteObjectsAction : KActionBase, IKAction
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
            using (FrmDeleteObject newForm = new FrmDeleteObject())
            {
                // Modal call; the form is disposed when the using block ends, and Do returns true
                // regardless of the dialog's outcome.
                newForm.ShowDialog();
            }

            return true;
        }
    }
}
