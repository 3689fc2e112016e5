/*
 * Ribbon action for "btnSplitSheet" that opens the SplitWorksheet4Key window as a dialog. Invoke
 * goes through the base commercial-edition check, records Do as the last click handler, and then
 * calls Do.
 */
using SymeLia.Common.IKActions;
using SymeLia.WpfApp.Common;
using SymeLia.WpfApp.FrontEnd.SplitWorkSheet;
using log4net;
using System;
using System.Reflection;

namespace SymeLia.ProfessionalTab.KActions
{
    /// <summary>
    /// 按照字段拆分工作表-拆分成许多 Excel文件
    /// </summary>
    [KActionUIAttribute(Ids = "btnSplitSheet", IsCommercialEdition = true)]
    public class SplitWorksheet4KeyAction : KActionBase, IKAction
    {
        /// <summary>
        /// 日志
        /// </summary>
        private static readonly ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public override bool Invoke(ActionContext actionContext)
        {
            // A failed edition check returns false before anything is registered or opened.
            if (!base.Invoke4CommercialEdition(actionContext))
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
                var window = KWindowManager.GetInstance(typeof(SplitWorksheet4Key));

                // Errors from getting or showing the window are logged and swallowed, so Do still
                // returns true.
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
