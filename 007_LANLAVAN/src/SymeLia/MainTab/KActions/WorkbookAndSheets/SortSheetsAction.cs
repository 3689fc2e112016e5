/*
 * Ribbon command for btnSortSheets: once the base check passes it stores Do through
 * LastClickEvent, then shows FrmSortSheets modally; the using block disposes the form after the
 * dialog closes.
 */
using LANLAVAN.Dlg.WorkbookAndSheets;
using SymeLia.Common.IKActions;

namespace SymeLia.MainTab.KActions
{
    /// <summary>
    /// 工作表排序
    /// </summary>
    [KActionUI(Ids = "btnSortSheets")]
    public class SortSheetsAction : KActionBase, IKAction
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
            using (FrmSortSheets form = new FrmSortSheets())
            {
                form.ShowDialog();
            }
            return true;
        }
    }
}
