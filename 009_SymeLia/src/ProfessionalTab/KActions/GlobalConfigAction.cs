/*
 * Ribbon action for "btnGlobalConfig" that opens the KGlobalConfig window as a dialog. Invoke runs
 * the base check, records Do as the last click handler, and then calls Do.
 */
using SymeLia.Common.IKActions;
using SymeLia.WpfApp.Common;
using SymeLia.WpfApp.FrontEnd.KGlobalConfig;
using log4net;
using System;
using System.Reflection;

namespace SymeLia.ProfessionalTab.KActions
{
    /// <summary>
    /// 全局设置
    /// </summary>
    [KActionUIAttribute(Ids = "btnGlobalConfig")]
    public class GlobalConfigAction : KActionBase, IKAction
    {
        /// <summary>
        /// 日志
        /// </summary>
        private static readonly ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public override bool Invoke(ActionContext actionContext)
        {
            // If the base check fails, the method returns false and opens no window.
            if (!base.Invoke(actionContext))
            {
                return false;
            }

            // Do is stored together with this context before it runs.
            LastClickEvent.SetMethod(new ClickButtonEvent(Do), actionContext);

            return Do();
        }

        private Boolean Do()
        {
            try
            {
                // 全局设置
                var window = KWindowManager.GetInstance(typeof(KGlobalConfig));

                // Errors while getting or showing the window are logged and swallowed, so Do
                // always returns true.
                KWindowManager.ShowDialog(window, true);
            }
            catch (Exception e)
            {
                log.Error(e);
            }

            return true;
        }
    }
}
