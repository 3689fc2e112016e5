/*
 * Ribbon action for "btn_change_number_symbol" that shows the FrmChangeNumberSymbol form modally.
 * Invoke runs the base check, records Do as the last click handler, and then calls Do.
 */
using SymeLia.Common.IKActions;
using SymeLia.ProfessionalTab.Functions.ChangeNumberSymbol;

namespace SymeLia.ProfessionalTab.KActions
{
    /// <summary>
    /// 货币符号转换
    /// </summary>
    [KActionUIAttribute(Ids = "btn_change_number_symbol", IsCommercialEdition = true)]
    public class ChangeNumberSymbolAction : KActionBase, IKAction
    {
        public override bool Invoke(ActionContext actionContext)
        {
            if (!base.Invoke(actionContext))
            {
                return false;
            }

            LastClickEvent.SetMethod(new ClickButtonEvent(Do), actionContext);

            return Do();
        }

        private bool Do()
        {
            // The using block disposes the form once ShowDialog returns. No exception is caught
            // here, so errors reach the caller of Invoke.
            using (FrmChangeNumberSymbol form = new FrmChangeNumberSymbol())
            {
                form.ShowDialog();
            }

            // Returns true whatever the user did in the form.
            return true;
        }
    }
}
