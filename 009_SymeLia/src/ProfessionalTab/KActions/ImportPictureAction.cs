/*
 * Opens the picture-import window as a dialog when the "import_pic" action fires, but only if the
 * base Invoke check passes; a delegate to Do is handed to LastClickEvent with the context before
 * Do runs once.
 */
using System;
using SymeLia.Common.IKActions;
using SymeLia.WpfApp;
using log4net;
using SymeLia.WpfApp.Common;

namespace SymeLia.ProfessionalTab.KActions
{
    [KActionUI(Ids = "import_pic")]
    public class ImportPictureAction : KActionBase, IKAction
    {
        static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        public override bool Invoke(ActionContext actionContext)
        {
            if (!base.Invoke(actionContext))
            {
                return false;
            }
            LastClickEvent.SetMethod(() => Do(), actionContext);
            return Do();
        }
        private bool Do()
        {
            try
            {
                KWindowManager.ShowDialog(KWindowManager.GetInstance(typeof(WindowImportPicture)), true);
            }
            catch (Exception e)
            {
                log.Error(e);
            }
            // Returns true even after a logged failure, so callers cannot tell whether the dialog
            // opened.
            return true;
        }
    }
}
