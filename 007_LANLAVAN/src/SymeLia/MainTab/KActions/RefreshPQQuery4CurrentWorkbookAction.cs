/*
 * Runs RefreshPQQueryLogic's refresh of Power Query queries across all open workbooks, then shows
 * a completion message. After the base check, Do is registered on LastClickEvent and run.
 */
using SymeLia.Common;
using LANLAVAN.Melretro.KLocalhost;
using SymeLia.Common.IKActions;
using SymeLia.MainTab.Logic;
using log4net;
using System.Reflection;

namespace SymeLia.MainTab.KActions
{
    [KActionUI(Ids = "refreshPQQuery4OpenWorkbooks")]
    public class RefreshPQQuery4CurrentWorkbookAction : KActionBase, IKAction
    {
        private static readonly ILog s_log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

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
            RefreshPQQueryLogic refreshPQQueryLogic = new RefreshPQQueryLogic();
            // The method name covers all open workbooks, not only the active one.
            refreshPQQueryLogic.DoRefreashPQQuery4AllOpenWorkbooks();
            // The message is shown once the refresh call returns, and success is reported after
            // it.
            MessageBoxExt.Show("更新当前工作簿 PQ查询 完成！", null);

            return true;
        }
    }
}
