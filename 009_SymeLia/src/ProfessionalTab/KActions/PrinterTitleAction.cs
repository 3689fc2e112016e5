/*
 * Ribbon action for "btn_print_title" that opens the KPrintTitle window as a dialog, but only
 * after KPrintTitle.IsValid agrees. Invoke runs the base check, records Do as the last click
 * handler, and then calls Do.
 */
using SymeLia.Common.IKActions;
using SymeLia.WpfApp.Common;
using SymeLia.WpfApp.FrontEnd.PrintTitle;
using log4net;
using System;
using System.Reflection;

namespace SymeLia.ProfessionalTab.KActions
{
    /// <summary>
    /// 批量设置打印标题
    /// </summary>
    [KActionUIAttribute(Ids = "btn_print_title", IsCommercialEdition = true)]
    public class PrinterTitleAction : KActionBase, IKAction
    {
        /// <summary>
        /// 日志
        /// </summary>
        private static readonly ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public override bool Invoke(ActionContext actionContext)
        {
            // If the base check fails, the method returns false and nothing is registered.
            if (!base.Invoke(actionContext))
            {
                return false;
            }

            LastClickEvent.SetMethod(new ClickButtonEvent(Do), actionContext);

            return Do();
        }

        private Boolean Do()
        {
            try
            {
                // This is the only path in these actions where Do returns false: when IsValid
                // rejects the current state, the window is never created.
                if (!KPrintTitle.IsValid())
                {
                    return false;
                }

                // 打印标题设置
                var window = KWindowManager.GetInstance(typeof(KPrintTitle));

                KWindowManager.ShowDialog(window, true);
            }
            catch (Exception e)
            {
                // Exceptions, including any from IsValid, are logged and turn into a true result.
                log.Error(e);
            }

            return true;
        }
    }
}
