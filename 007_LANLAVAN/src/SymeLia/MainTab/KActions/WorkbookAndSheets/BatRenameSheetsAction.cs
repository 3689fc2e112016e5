/*
 * Ribbon command for btnBatRenameSheets: after the base check it stores Do through
 * LastClickEvent.SetMethod, then opens FrmBatRenameSheets modally and disposes it when the dialog
 * closes.
 */
using LANLAVAN.Dlg.WorkbookAndSheets;
using SymeLia.Common.IKActions;

namespace SymeLia.MainTab.KActions
{
    /// <summary>
    /// 批量重命名工作表
    /// </summary>
    [KActionUI(Ids = "btnBatRenameSheets")]
    public class BatRenameSheetsAction : KActionBase, IKAction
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
            using (FrmBatRenameSheets form = new FrmBatRenameSheets())
            {
                form.ShowDialog();
            }
            return true;
        }
    }
}
