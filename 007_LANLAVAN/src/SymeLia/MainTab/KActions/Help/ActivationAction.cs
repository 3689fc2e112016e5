/*
 * Ribbon command for btnActivation: after the base check it stores Do for the repeat command, and
 * the button's result is whatever KEnvironment.Activation.DoActive(true) returns.
 */
using LANLAVAN.Net;
using SymeLia.Common.IKActions;

namespace SymeLia.MainTab.KActions
{
    /// <summary>
    /// 手动激活：输入激活码，由服务器确认
    /// </summary>
    [KActionUI(Ids = "btnActivation")]
    public class ActivationAction : KActionBase, IKAction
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
            return KEnvironment.Activation.DoActive(true);
        }
    }
}
