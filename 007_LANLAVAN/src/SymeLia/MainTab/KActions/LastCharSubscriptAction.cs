using SymeLia.Common.IKActions;
using SymeLia.MainTab.KActionsImpl;

namespace SymeLia.MainTab.KActions
{
    /// <summary>
    /// Ribbon command that subscripts the last character of each text cell of the selection.
    /// </summary>
    [KActionUI(Ids = "btnLastCharSubscript")]
    public class LastCharSubscriptAction : KActionBase, IKAction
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
            return new LastCharSubscriptActionImpl().LastCharSubscript() >= 0;
        }
    }
}
