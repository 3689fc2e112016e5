/*
 * Opens the dialog that builds a list of sheet links as a modal window, in response to the UI
 * control with id btnCreateSheetsLinkList.
 */
using LANLAVAN.Dlg.WorkbookAndSheets;
using SymeLia.Common.IKActions;
using Microsoft.Office.Interop.Excel;
using Application = Microsoft.Office.Interop.Excel.Application;
using DataTable = System.Data.DataTable;

namespace SymeLia.MainTab.KActions.WorkbookAndSheets
{
    [KActionUIAttribute(Ids = "btnCreateSheetsLinkList")]
    public class CreateSheetsLinkListAction : KActionBase, IKAction
    {

        public override bool Invoke(ActionContext actionContext)
        {
            if (!base.Invoke(actionContext)) return false;

            // SheetsLisk is registered with the action context before it runs, so it can be
            // invoked again later.
            LastClickEvent.SetMethod(SheetsLisk, actionContext);
            return SheetsLisk();
        }

        /// <summary>
        ///     工作表超链接
        /// </summary>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool SheetsLisk()
        {
            // The using block disposes the form once the modal dialog returns.
            using (var frmCreateSheetsLinkList = new FrmCreateSheetsLink())
            {
                // 呈现
                frmCreateSheetsLinkList.ShowDialog();
            }

            return true;
        }
    }
}
