/*
 * Ribbon command for btnShowSetting: after the base check it stores Do for the repeat command and
 * shows FrmAppShowSettings modally; the using block disposes the form once ShowDialog returns.
 */
using LANLAVAN.Dlg.View;
using SymeLia.Common.IKActions;

namespace SymeLia.MainTab.KActions
{
    /// <summary>
    /// 显示设置
    /// </summary>
    [KActionUI(Ids = "btnShowSetting")]
    public class ShowSettingAction : KActionBase, IKAction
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
            using (FrmAppShowSettings form = new FrmAppShowSettings())
            {
                form.ShowDialog();
            }
            return true;
        }
    }
}
