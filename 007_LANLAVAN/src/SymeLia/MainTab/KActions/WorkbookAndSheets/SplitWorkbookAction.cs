/*
 * Ribbon action for btnSplitWorkbook: once the base checks pass, Invoke registers Do with
 * LastClickEvent together with the context, then runs Do, which shows the split dialog modally and
 * disposes it after it closes.
 */
using LANLAVAN.Dlg.WorkbookAndSheets;
using SymeLia.Common.IKActions;

namespace SymeLia.MainTab.KActions
{
    /// <summary>
    /// 拆分工作簿（按一个或两个字段的值拆分数据区域）
    /// </summary>
    [KActionUI(Ids = "btnSplitWorkbook")]
    public class SplitWorkbookAction : KActionBase, IKAction
    {
        public override bool Invoke(ActionContext actionContext)
        {
            // When the base check fails, nothing is registered and no dialog appears.
            if (!base.Invoke(actionContext))
            {
                return false;
            }

            LastClickEvent.SetMethod(Do, actionContext);

            return Do();
        }

        private bool Do()
        {
            using (FrmSplitSheets form = new FrmSplitSheets())
            {
                form.ShowDialog();
            }
            // True is returned whatever the user chose in the dialog.
            return true;
        }
    }
}
