/*
 * Ribbon command for btnReverseSelect: it stores Do for the repeat command, then runs
 * ReverseSelectActionImpl.ReverseSelect.
 */
using SymeLia.Common.IKActions;
using SymeLia.MainTab.KActionsImpl;

namespace SymeLia.MainTab.KActions
{
    /// <summary>
    /// 反选
    /// </summary>
    [KActionUI(Ids = "btnReverseSelect")]
    public class ReverseSelectAction : KActionBase, IKAction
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
            // A fresh impl instance is made on each run, and the outcome of this call is not used.
            new ReverseSelectActionImpl().ReverseSelect();
            return true;
        }
    }
}
