/*
 * Ribbon action for "btnExport_HightPic" that opens the BatExportPicture4HighDef window as a
 * dialog. Invoke goes through the base commercial-edition check, records Do as the last click
 * handler, and then calls Do.
 */
using SymeLia.Common.IKActions;
using SymeLia.WpfApp.Common;
using SymeLia.WpfApp.FrontEnd.HighDefinitionExportPicture;
using log4net;
using System;
using System.Reflection;

namespace SymeLia.ProfessionalTab.KActions
{
    /// <summary>
    /// 高清图片
    /// </summary>
    [KActionUIAttribute(Ids = "btnExport_HightPic", IsCommercialEdition = true)]
    public class ExportHighPicAction : KActionBase, IKAction
    {
        /// <summary>
        /// 日志
        /// </summary>
        private static readonly ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public override bool Invoke(ActionContext actionContext)
        {
            // A failed edition check returns false before Do is registered or run.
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
                // 实例
                var window = KWindowManager.GetInstance(typeof(BatExportPicture4HighDef));

                // Errors from KWindowManager are logged and swallowed, so Do always reports true.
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
