/*
 * A ribbon button action that opens the format goto dialog. Once the base check passes, it
 * registers Do with LastClickEvent and shows the form modally.
 */
using LANLAVAN.Dlg.CellAndRange;
using SymeLia.Common.IKActions;
using Microsoft.Office.Interop.Excel;
using System.Windows.Forms;

namespace SymeLia.MainTab.KActions
{
    [KActionUIAttribute(Ids = "btnGotoFormat")]
    public class GotoFormatAction : KActionBase, IKAction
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
            using (FrmFormatGoto newForm = new FrmFormatGoto())
            {
                // Blocks until closed; the form is then disposed and the action returns true
                // regardless.
                newForm.ShowDialog();
            }

            return true;
        }
    }
}
