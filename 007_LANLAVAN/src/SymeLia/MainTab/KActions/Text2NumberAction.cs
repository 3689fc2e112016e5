/*
 * Runs the base check, registers Do with LastClickEvent so the click can be replayed, then hands
 * the conversion to Text2NumberActionImpl.
 */
using SymeLia.Common.IKActions;
using SymeLia.MainTab.KActionsImpl;

namespace SymeLia.MainTab.KActions
{
    /// <summary>
    /// Ribbon command that turns text-stored numbers of the selection into numbers.
    /// </summary>
    [KActionUI(Ids = "btnText2Number")]
    public class Text2NumberAction : KActionBase, IKAction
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
            // Any result of zero or more counts as success; only a negative result makes the
            // command report failure.
            return new Text2NumberActionImpl().TextToNumber() >= 0;
        }
    }
}
