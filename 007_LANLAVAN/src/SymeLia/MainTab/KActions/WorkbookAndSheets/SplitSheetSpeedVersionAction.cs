/*
 * Ribbon command for btnSplitSheet_speedversion: after the base check it stores Do with
 * LastClickEvent.SetMethod for repeating, then opens FrmSplitSheets4SpeedVersion modally, disposes
 * it on close and returns true.
 */
using LANLAVAN.Dlg.WorkbookAndSheets;
using SymeLia.Common.IKActions;

namespace SymeLia.MainTab.KActions
{
    /// <summary>
    /// 拆分工作表 - 极速版（按一个字段的值拆分，数据量有限）
    /// </summary>
    [KActionUI(Ids = "btnSplitSheet_speedversion")]
    public class SplitSheetSpeedVersionAction : KActionBase, IKAction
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
            using (FrmSplitSheets4SpeedVersion form = new FrmSplitSheets4SpeedVersion())
            {
                form.ShowDialog();
            }
            return true;
        }
    }
}
