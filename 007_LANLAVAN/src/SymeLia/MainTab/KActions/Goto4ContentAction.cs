/*
 * A ribbon button action that opens the content goto dialog modally. After the dialog closes, it
 * calls KCommFunc.ExcelScreenUpdating with true. Do is registered on LastClickEvent after the base
 * check passes.
 */
using LANLAVAN.Dlg.CellAndRange;
using SymeLia.Common;
using SymeLia.Common.IKActions;
using SymeLia.Common.Units;
using Microsoft.Office.Interop.Excel;
using System.Windows.Forms;

namespace SymeLia.MainTab.KActions
{
    [KActionUIAttribute(Ids = "btnGoto4Content")]
    public class Goto4ContentAction : KActionBase, IKAction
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
            using (FrmContentGoto newForm = new FrmContentGoto())
            {
                newForm.ShowDialog();

                // This runs after the dialog returns but before the form is disposed, whichever
                // way the dialog was closed.
                KCommFunc.ExcelScreenUpdating(true);
            }

            return true;
        }
    }
}
