/*
 * Three ribbon commands that each create a fresh HideSelectRegionLogic and return one of its
 * methods: hide the selection, hide everything outside it, or unhide all rows and columns. Each
 * stores its Do with LastClickEvent first, so the repeat command reruns the same operation on
 * whatever is selected then.
 */
using LANLAVAN.Model;
using SymeLia.Common.IKActions;

namespace SymeLia.MainTab.KActions
{
    /// <summary>
    /// 隐藏所选区域
    /// </summary>
    [KActionUI(Ids = "btnHideSelectRegion")]
    public class HideSelectRegionAction : KActionBase, IKAction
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
            // A new logic object for each call means no state carries over between runs.
            return new HideSelectRegionLogic().Action();
        }
    }

    /// <summary>
    /// 隐藏未选区域
    /// </summary>
    [KActionUI(Ids = "btnHideNoSelectRegion")]
    public class HideNoSelectRegionAction : KActionBase, IKAction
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
            return new HideSelectRegionLogic().Action_HideUnSelectRegion();
        }
    }

    /// <summary>
    /// 取消隐藏所有行和列
    /// </summary>
    [KActionUI(Ids = "btnCancelHideAllCells")]
    public class CancelHideAllCellsAction : KActionBase, IKAction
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
            // The logic call's result becomes the button's result, unlike the dialog commands,
            // which always return true.
            return new HideSelectRegionLogic().Action_CancelHideAllCells();
        }
    }
}
