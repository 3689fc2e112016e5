/*
 * Ribbon action cell_Decrypt. When the base Invoke check passes, it records Do as the last click
 * handler and shows the FrmDecrypt window centred over Excel.
 */
using LANLAVAN.Dlg;
using SymeLia.Common.IKActions;
using SymeLia.ProfessionalTab.Group.Security;
using log4net;

namespace SymeLia.MainTab.KActions
{
    [KActionUI(Ids = "cell_Decrypt")]
    public class CellDecryptAction : KActionBase, IKAction
    {
        public override bool Invoke(ActionContext actionContext)
        {
            if (!base.Invoke(actionContext))
            {
                return false;
            }
            LastClickEvent.SetMethod(new ClickButtonEvent(Do), actionContext);
            return this.Do();
        }

        private bool Do()
        {
            // Nothing catches errors here, so any exception from getting or showing the window
            // reaches the caller of Invoke.
            FrmBase.GetCurrentWindow(typeof(FrmDecrypt)).Show2ExcelCenter();
            return true;
        }

    }
}
