using LANLAVAN.Dlg.FormulaAndCalc;
using SymeLia.Common.IKActions;

namespace SymeLia.MainTab.KActions
{
    /// <summary>
    /// Ribbon command that opens the on-screen calculator. The calculator is modeless (it owns
    /// itself to the Excel window on load), so the user can keep working in the sheet.
    /// </summary>
    [KActionUIAttribute(Ids = "btnCalc")]
    public class CalcAction : KActionBase, IKAction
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
            FrmCalc newForm = new FrmCalc();
            newForm.Show();

            return true;
        }
    }
}
