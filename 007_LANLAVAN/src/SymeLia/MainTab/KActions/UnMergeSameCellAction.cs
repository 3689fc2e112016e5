using SymeLia.Common.IKActions;
using SymeLia.MainTab.KActionsImpl;

namespace SymeLia.MainTab.KActions
{
    /// <summary>
    /// Ribbon command that splits merged cells of the selection back, filling each cell with the value.
    /// </summary>
    [KActionUI(Ids = "btnUnMergeSameCell")]
    public class UnMergeSameCellAction : KActionBase, IKAction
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
            return new MergeSameCellActionImpl().UnMergeSameCell();
        }
    }
}
