/*
 * A ribbon button action that opens the dialog for refreshing Power Query queries across a
 * directory. Once the base gate passes, it registers Do with LastClickEvent and runs it.
 */
using SymeLia.Common.IKActions;
using SymeLia.MainTab.Dlg.WorkbookAndSheets;
using System.Reflection;
using System.Windows.Forms;
using log4net;
using log4net.Config;
using SymeLia.Common;

namespace SymeLia.MainTab.KActions
{
    [KActionUI(Ids = "refreshPQQuery4Dir")]
    public class RefreshPQQuery4DirAction : KActionBase, IKAction
    {
        private static readonly ILog s_log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public override bool Invoke(ActionContext actionContext)
        {
            if (!base.Invoke(actionContext))
            {
                return false;
            }

            LastClickEvent.SetMethod(Do, actionContext);

            return Do();
        }

        private bool Do()
        {
            using (var frmRefreshPQQuery4Dir = new FrmRefreshPQQuery4Dir())
            {
                // Modal call; the form is disposed after the user closes it, and the action
                // returns true whatever the dialog did.
                frmRefreshPQQuery4Dir.ShowDialog();
            }

            return true;
        }
    }
}
