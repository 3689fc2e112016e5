/*
 * Ribbon action for the "btn_bat_create_worksheet_blank" button that opens the
 * BatCreateSheets4BlankSheet window. Invoke runs the base check, records Do as the last click
 * handler, and then calls Do.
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
    /// 批量创建空白WorkSheet
    /// </summary>
    [KActionUIAttribute(Ids = "btn_bat_create_worksheet_blank", IsCommercialEdition = true)]
    public class BatCreateSheets4BlankSheetAction : KActionBase, IKAction
    {
        /// <summary>
        /// 日志
        /// </summary>
        private static readonly ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public override bool Invoke(ActionContext actionContext)
        {
            // If the base check fails, nothing is registered and no window opens.
            if (!base.Invoke(actionContext))
            {
                return false;
            }

            // Do is stored together with this context before it runs, so it is recorded even if
            // the window then fails to open.
            LastClickEvent.SetMethod(new ClickButtonEvent(Do), actionContext);

            return Do();
        }

        private Boolean Do()
        {
            try
            {
                // 空色工作簿
                var window = KWindowManager.GetInstance(typeof(BatCreateSheets4BlankSheet));

                // Any exception from creating or showing the window is logged and swallowed, so Do
                // still returns true.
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
