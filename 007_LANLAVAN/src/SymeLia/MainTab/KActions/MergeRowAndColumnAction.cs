/*
 * A ribbon button action that opens the dialog for merging rows or columns. Once the base gate
 * passes, it registers Do with LastClickEvent and runs it.
 */
using LANLAVAN.Dlg.CellAndRange;
using SymeLia.Common.IKActions;
using Microsoft.Office.Interop.Excel;
using System.Windows.Forms;

namespace SymeLia.MainTab.KActions
{
    [KActionUIAttribute(Ids = "btnMergeRowAndColumn")]
    public class MergeRowAndColumnAction : KActionBase, IKAction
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
            using (FrmMergeRowOrColumn newForm = new FrmMergeRowOrColumn())
            {
                // Blocks until the user closes the form; it is then disposed, and the action
                // reports success.
                newForm.ShowDialog();
            }

            return true;
        }
    }
}
