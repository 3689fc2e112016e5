/*
 * Opens the SplitWorksheet4Line window as a dialog for the "btn_split_worksheet_4_linecount"
 * action, gated by Invoke4CommercialEdition rather than the plain base Invoke; when that gate
 * returns false, no dialog is shown.
 */
using System;
using SymeLia.Common.IKActions;
using log4net;
using SymeLia.WpfApp.Common;
using SymeLia.WpfApp.FrontEnd.SplitWorkSheet;

namespace SymeLia.ProfessionalTab.KActions
{
    [KActionUI(Ids = "btn_split_worksheet_4_linecount")]
    public class SplitWorksheet4LineCountAction : KActionBase, IKAction
    {
        static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        public override bool Invoke(ActionContext actionContext)
        {
            if (!base.Invoke4CommercialEdition(actionContext))
            {
                return false;
            }
            // Do goes to LastClickEvent with the context first, then runs directly.
            LastClickEvent.SetMethod(() => Do(), actionContext);
            return Do();
        }
        private bool Do()
        {
            try
            {
                KWindowManager.ShowDialog(KWindowManager.GetInstance(typeof(SplitWorksheet4Line)),true);                
            }
            catch (Exception e)
            {
                // The exception is logged and not rethrown, so Do still returns true.
                log.Error(e);
            }
            return true;
        }
    }
}
