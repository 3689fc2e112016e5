/*
 * Ribbon command for btnMergeWorkbooks: it stores Do before running it, so a repeat replays the
 * dialog even if this one is cancelled, then shows FrmMergeWorkbook modally and disposes it.
 */
using LANLAVAN.Dlg.WorkbookAndSheets;
using SymeLia.Common.IKActions;

namespace SymeLia.MainTab.KActions
{
    /// <summary>
    /// 合并工作簿
    /// </summary>
    [KActionUI(Ids = "btnMergeWorkbooks")]
    public class MergeWorkbooksAction : KActionBase, IKAction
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
            using (FrmMergeWorkbook form = new FrmMergeWorkbook())
            {
                form.ShowDialog();
            }
            return true;
        }
    }
}
