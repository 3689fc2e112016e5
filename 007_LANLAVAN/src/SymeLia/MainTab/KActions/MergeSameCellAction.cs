using SymeLia.Common.IKActions;
using SymeLia.MainTab.KActionsImpl;

namespace SymeLia.MainTab.KActions
{
    /// <summary>
    /// Ribbon command that merges equal neighbouring cells of each column of the selection.
    /// </summary>
    [KActionUI(Ids = "btnMergeSameCell")]
    public class MergeSameCellAction : KActionBase, IKAction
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
            return new MergeSameCellActionImpl().MergeSameCell();
        }
    }
}
