/*
 * Ribbon command for btnShowOrHide: once the base check passes it stores Do through LastClickEvent
 * so it can be repeated, then shows FrmWorkbookSheetShowHide modally and disposes the form on
 * close.
 */
using LANLAVAN.Dlg.View;
using SymeLia.Common.IKActions;

namespace SymeLia.MainTab.KActions
{
    /// <summary>
    /// 工作簿和工作表的显示与隐藏
    /// </summary>
    [KActionUI(Ids = "btnShowOrHide")]
    public class ShowOrHideAction : KActionBase, IKAction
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
            using (FrmWorkbookSheetShowHide form = new FrmWorkbookSheetShowHide())
            {
                form.ShowDialog();
            }
            return true;
        }
    }
}
