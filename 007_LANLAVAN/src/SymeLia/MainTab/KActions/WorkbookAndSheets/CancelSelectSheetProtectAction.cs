/*
 * Ribbon command for btnCancelSelectSheetProtect: it stores Do for repeating and then returns the
 * result of the static CancelSelectedSheetsProtect call, so a failure there shows up as false.
 */
using SymeLia.Common.IKActions;
using SymeLia.MainTab.KActionsImpl;

namespace SymeLia.MainTab.KActions
{
    /// <summary>
    /// 取消选定工作表的保护
    /// </summary>
    [KActionUI(Ids = "btnCancelSelectSheetProtect")]
    public class CancelSelectSheetProtectAction : KActionBase, IKAction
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
            return CancelSelectSheetProtectActionImpl.CancelSelectedSheetsProtect();
        }
    }
}
