/*
 * Ribbon command for btnCreateFilesLinkList: once the base check passes it stores Do through
 * LastClickEvent.SetMethod so the repeat command can rerun it, then shows
 * FrmCreateWorkbookFileLink modally and disposes it on close.
 */
using LANLAVAN.Dlg.WorkbookAndSheets;
using SymeLia.Common.IKActions;

namespace SymeLia.MainTab.KActions
{
    /// <summary>
    /// 创建文件超链接目录
    /// </summary>
    [KActionUI(Ids = "btnCreateFilesLinkList")]
    public class CreateFilesLinkListAction : KActionBase, IKAction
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
            using (FrmCreateWorkbookFileLink form = new FrmCreateWorkbookFileLink())
            {
                form.ShowDialog();
            }
            return true;
        }
    }
}
