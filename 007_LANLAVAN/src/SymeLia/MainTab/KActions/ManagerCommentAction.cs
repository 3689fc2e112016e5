/*
 * A ribbon button action that opens the comment manager dialog. It returns false when the base
 * check fails. Otherwise Do is registered on LastClickEvent and shows the form modally.
 */
using LANLAVAN.Dlg.WorkbookAndSheets;
using SymeLia.Common.IKActions;

namespace SymeLia.MainTab.KActions
{
    [KActionUIAttribute(Ids = "btnManagerComment")]
    public class ManagerCommentAction : KActionBase, IKAction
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
            using (FrmManagerComment newForm = new FrmManagerComment())
            {
                // The using block disposes the form after it closes, and Do returns true
                // regardless.
                newForm.ShowDialog();
            }

            return true;
        }
    }
}
