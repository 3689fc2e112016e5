/*
 * Ribbon command for btnMergeSheets: after the base check it stores Do with LastClickEvent, then
 * shows FrmMergeSheets modally and disposes it; it returns true whatever the dialog did.
 */
using LANLAVAN.Dlg.WorkbookAndSheets;
using SymeLia.Common.IKActions;

namespace SymeLia.MainTab.KActions
{
    /// <summary>
    /// 合并工作表
    /// </summary>
    [KActionUI(Ids = "btnMergeSheets")]
    public class MergeSheetsAction : KActionBase, IKAction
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
            using (FrmMergeSheets form = new FrmMergeSheets())
            {
                form.ShowDialog();
            }
            return true;
        }
    }
}
