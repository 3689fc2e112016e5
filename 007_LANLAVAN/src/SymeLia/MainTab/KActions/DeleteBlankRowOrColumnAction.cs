/*
 * A ribbon button action that opens the dialog for deleting blank rows or columns. Once the base
 * gate passes, it registers Do with LastClickEvent and runs it. Do shows the form modally.
 */
using LANLAVAN.Dlg.CellAndRange;
using SymeLia.Common.IKActions;
using Microsoft.Office.Interop.Excel;

namespace SymeLia.MainTab.KActions
{
    [KActionUIAttribute(Ids = "btnDeleteBlankRowOrColumn")]
    class DeleteBlankRowOrColumnAction : KActionBase, IKAction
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
            using (FrmDeleteBlankRowOrColumn newForm = new FrmDeleteBlankRowOrColumn())
            {
                // Blocks until the user closes the form; the using block disposes it afterwards,
                // and success is reported whatever the dialog did.
                newForm.ShowDialog();
            }

            return true;
        }
    }
}
