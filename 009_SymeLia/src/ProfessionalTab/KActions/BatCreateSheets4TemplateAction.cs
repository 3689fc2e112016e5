/*
 * Ribbon action for "btn_bat_create_worksheet_template" that opens the BatCreateSheets4Template
 * window as a dialog. Invoke passes through the commercial-edition check in the base class,
 * records Do as the last click handler, and then calls Do.
 */
using SymeLia.Common.IKActions;
using SymeLia.WpfApp.Common;
using SymeLia.WpfApp.FrontEnd.BatCreateSheet;
using log4net;
using System;
using System.Reflection;

namespace SymeLia.ProfessionalTab.KActions
{
    /// <summary>
    /// 批量创建WorkSheet-使用模板
    /// </summary>
    [KActionUIAttribute(Ids = "btn_bat_create_worksheet_template", IsCommercialEdition = true)]
    public class BatCreateSheets4TemplateAction : KActionBase, IKAction
    {
        /// <summary>
        /// 日志
        /// </summary>
        private static readonly ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public override bool Invoke(ActionContext actionContext)
        {
            // When Invoke4CommercialEdition returns false, the action stops before anything is
            // registered or shown.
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
                var window = KWindowManager.GetInstance(typeof(BatCreateSheets4Template));

                // An exception while getting or showing the window is only logged, and Do still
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
