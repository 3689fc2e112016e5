/*
 * Opens the online support page in the default handler for its URL. The address comes from
 * RibbonUIObjectHelper under the "online_support" key. Do is registered on LastClickEvent after
 * the base check.
 */
using LANLAVAN.Language;
using SymeLia.Common.IKActions;
using SymeLia.Common.Units;
using System;
using System.Windows.Forms;

namespace SymeLia.MainTab.KActions
{
    [KActionUI(Ids = "btnOnlineHelp")]
    public class OnlineHelpAction : KActionBase, IKAction
    {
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
            string url = RibbonUIObjectHelper.GetHelpUrl("online_support");
            // ShellExecute with the "open" verb and no owner window hands the URL to the system's
            // registered handler; the result is not checked.
            NativeMethods.ShellExecute(IntPtr.Zero, "open", url, "", "", NativeMethods.ShowCommands.SW_SHOWNORMAL);
            return true;
        }
    }
}
