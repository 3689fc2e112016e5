/*
 * Online activation reuses the shared activation base and only sets its activation form to the
 * online activation dialog.
 */
using SymeLia.Common.Net;

namespace LANLAVAN.Net
{
    public class OnlineActivation : ActivationBase, IActivation
    {


        public OnlineActivation()
            : base()
        {
            FrmActivation = new LANLAVAN.Dlg.FrmOnlineActivate();
        }
    }
}
