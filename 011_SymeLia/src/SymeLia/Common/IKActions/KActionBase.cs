/*
 * Base for ribbon function classes, providing the pre-run checks. Invoke runs the environment
 * check only. Invoke4CommercialEdition runs the same check and then requires
 * KEnvironment.IsRegistered, logging and showing a message when it fails. The static task-pane
 * fields are shared by all subclasses, so each pane slot exists once per process rather than once
 * per action instance.
 */
using log4net;
using LANLAVAN.Melretro.KLocalhost;
using LANLAVAN.Net;

namespace SymeLia.Common.IKActions
{
    /// <summary>
    /// 功能类的基类。子类先调用 base.Invoke（环境检查）或 base.Invoke4CommercialEdition（环境检查 + 商业版授权），
    /// 返回 false 时不执行功能。
    /// </summary>
    public abstract class KActionBase
    {
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// 切换按钮打开的任务窗格（按下时创建，弹起时移除），各窗格一个
        /// </summary>
        protected static ExcelTaskPane.KCustomTaskPane s_customTaskPane;

        protected static ExcelTaskPane.KCustomTaskPane s_worksheetBarTaskPane;

        protected static ExcelTaskPane.KCustomTaskPane s_barCodeUserControl;

        protected static ExcelTaskPane.KCustomTaskPane s_barCodeCustomTaskPane;

        /// <summary>
        /// 环境检查：上下文要求检查时，宿主须已打开工作簿
        /// </summary>
        public virtual bool Invoke(ActionContext actionContext)
        {
            return CheckEnv(actionContext);
        }

        /// <summary>
        /// 商业版功能：环境检查通过且插件已注册（激活）才执行
        /// </summary>
        public bool Invoke4CommercialEdition(ActionContext actionContext)
        {
            // 不调用可被子类重写的 Invoke：子类的 Invoke 正是调用本方法的地方
            if (!CheckEnv(actionContext))
            {
                return false;
            }
            // Read live from KEnvironment, so activation takes effect on the next call.
            if (!KEnvironment.IsRegistered)
            {
                log.Info(actionContext.FunctionId + ": 未注册，商业版功能不可用");
                MessageBoxExt.Show("此功能为商业版功能，请先激活。");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true without touching the host when the context does not ask for a check;
        /// otherwise it needs both an application and an active workbook.
        /// </summary>
        private static bool CheckEnv(ActionContext actionContext)
        {
            if (!actionContext.IsCheckEnv)
            {
                return true;
            }
            if (Connect.ExcelApp == null || Connect.ExcelApp.ActiveWorkbook == null)
            {
                log.Info(actionContext.FunctionId + ": 没有打开的工作簿");
                MessageBoxExt.Show("请先打开或新建一个工作簿。");
                return false;
            }
            return true;
        }
    }
}
