/*
 * A ribbon button action that hands the formula-to-value work to Formula2NumberActionImpl. It
 * registers Do with LastClickEvent once the base check passes.
 */
using SymeLia.Common;
using SymeLia.Common.IKActions;
using SymeLia.MainTab.KActionsImpl;
using Microsoft.Office.Interop.Excel;
using System.Windows.Forms;

namespace SymeLia.MainTab.KActions
{
    [KActionUI(Ids = "btnFormula2Number")]
    public class Formula2NumberAction : KActionBase, IKAction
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
            Formula2NumberActionImpl formulas2NumberImpl = new Formula2NumberActionImpl();
            // The implementation's result is returned unchanged, so a false from FormulaToValue
            // becomes the result of Invoke.
            return formulas2NumberImpl.FormulaToValue();
        }
    }
}
