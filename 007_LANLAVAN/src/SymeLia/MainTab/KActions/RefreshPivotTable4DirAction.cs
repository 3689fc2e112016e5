/*
 * A ribbon button action that opens the pivot table refresh dialog. After the base check, it
 * registers Do on LastClickEvent and shows the form modally.
 */
using SymeLia.MainTab.Dlg.WorkbookAndSheets;
using Microsoft.Office.Interop.Excel;
using SymeLia.Common.IKActions;

namespace SymeLia.MainTab.KActions
{
    [KActionUI(Ids = "refreshPivotTable4Dir")]
    public class RefreshPivotTable4DirAction : KActionBase, IKAction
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
            using (FrmRefreshPivotTable form = new FrmRefreshPivotTable())
            {
                // Blocks until the form is closed, then disposes it; success is always reported.
                form.ShowDialog();
            }

            return true;
        }
    }
}
