using LANLAVAN.Dlg;
using SymeLia.Common.IKActions;

namespace SymeLia.MainTab.KActions
{
    /// <summary>
    /// Ribbon command for advanced sub/superscript: FrmAdvancedSubOrSuperScript.Do checks the
    /// active cell and opens the modal FrmSetSubscript editor.
    /// </summary>
    [KActionUI(Ids = "btnAdanceSubscript")]
    public class AdanceSubscriptAction : KActionBase, IKAction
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
            using (FrmAdvancedSubOrSuperScript command = new FrmAdvancedSubOrSuperScript())
            {
                return command.Do();
            }
        }
    }
}
