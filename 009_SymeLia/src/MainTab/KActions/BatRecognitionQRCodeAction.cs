/*
 * Ribbon action for the button with id btn_bat_Pic_QRCode. When the commercial-edition check
 * passes, it records Do as the last click handler and opens the WindowDecodeQR dialog through
 * KWindowManager.
 */
using System;
using System.Reflection;
using SymeLia.Common.IKActions;
using SymeLia.WpfApp.Common;
using SymeLia.WpfApp.FrontEnd.BatDecode;
using log4net;

namespace SymeLia.MainTab.KActions
{
    [KActionUI(Ids = "btn_bat_Pic_QRCode")]
    public class BatRecognitionQRCodeAction : KActionBase, IKAction
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public override bool Invoke(ActionContext actionContext)
        {
            // This action uses the commercial-edition check instead of the plain base Invoke, and
            // a failed check returns before the click is recorded.
            if (!base.Invoke4CommercialEdition(actionContext))
            {
                return false;
            }
            LastClickEvent.SetMethod(new ClickButtonEvent(Do), actionContext);
            return Do();
        }

        private bool Do()
        {
            try
            {
                KWindowManager.ShowDialog(KWindowManager.GetInstance(typeof(WindowDecodeQR)), true);
            }
            catch (Exception e)
            {
                // Errors raised while opening the dialog are only logged, so Do still returns
                // true.
                log.Error(e);
            }
            return true;
        }
    }
}
