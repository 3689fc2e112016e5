/*
 * Ribbon command for btnSelectAllSheets: it stores Do for the repeat command and returns what a
 * new SelectAllSheetsActionImpl reports from SelectAllSheets.
 */
using SymeLia.Common.IKActions;
using SymeLia.MainTab.KActionsImpl;

namespace SymeLia.MainTab.KActions
{
    /// <summary>
    /// 选中所有工作表
    /// </summary>
    [KActionUI(Ids = "btnSelectAllSheets")]
    public class SelectAllSheetsAction : KActionBase, IKAction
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
            return new SelectAllSheetsActionImpl().SelectAllSheets();
        }
    }
}
