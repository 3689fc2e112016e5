using LANLAVAN.Dlg.FormulaAndCalc;
using SymeLia.Common.IKActions;

namespace SymeLia.MainTab.KActions
{
    /// <summary>
    /// Ribbon command that opens the modal dialog converting the references of formulas (absolute / relative). The form is disposed when it closes.
    /// </summary>
    [KActionUIAttribute(Ids = "btnTransformationRef")]
    public class TransformationRefAction : KActionBase, IKAction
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
            using (FrmTransformQuote newForm = new FrmTransformQuote())
            {
                newForm.ShowDialog();
            }

            return true;
        }
    }
}
