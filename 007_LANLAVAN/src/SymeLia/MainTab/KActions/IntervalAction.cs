/*
 * A ribbon button action that opens the dialog for colouring alternating rows or columns. After
 * the base check, it registers Do with LastClickEvent and runs it.
 */
using LANLAVAN.Dlg.View;
using SymeLia.Common.IKActions;
using Microsoft.Office.Interop.Excel;

namespace SymeLia.MainTab.KActions
{
    [KActionUIAttribute(Ids = "btnInterval")]
    public class IntervalAction : KActionBase, IKAction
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
            using (FrmIntervalColOrRowSetColor newForm = new FrmIntervalColOrRowSetColor())
            {
                // Modal call; the form is disposed when it closes, and success is always reported.
                newForm.ShowDialog();
            }

            return true;
        }
    }
}
