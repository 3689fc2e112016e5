/*
 * Refreshes pivot tables through RefreshPivotTableLogic's open-workbooks routine, then shows a
 * completion message. Do is registered on LastClickEvent once the base check passes.
 */
using SymeLia.Common;
using LANLAVAN.Melretro.KLocalhost;
using SymeLia.Common.IKActions;
using SymeLia.MainTab.Logic;

namespace SymeLia.MainTab.KActions
{
    [KActionUI(Ids = "refreshPivotTable4OpenWorkbooks")]
    public class RefreshPivotTable4OpenWorkbooksAction : KActionBase, IKAction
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
            RefreshPivotTableLogic refreshPivotTableLogic = new RefreshPivotTableLogic();
            // A new logic object is created on each run, so no refresh state carries over between
            // clicks.
            refreshPivotTableLogic.DoFreshOpenWorkbooks();
            // The message is shown after the refresh call returns, and Do reports true.
            MessageBoxExt.Show("更新当前工作簿数据透视表完成！", null);

            return true;
        }
    }
}
