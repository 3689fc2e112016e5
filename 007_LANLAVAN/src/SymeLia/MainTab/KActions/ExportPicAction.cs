using LANLAVAN.Dlg.WorkbookAndSheets;
using SymeLia.Common.IKActions;

namespace SymeLia.MainTab.KActions
{
    /// <summary>
    /// Ribbon command that opens the modal dialog exporting the selected range or picture as an image file. The form is disposed when it closes.
    /// </summary>
    [KActionUIAttribute(Ids = "btnExportPic")]
    public class ExportPicAction : KActionBase, IKAction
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
            using (FrmExportPicture newForm = new FrmExportPicture())
            {
                newForm.ShowDialog();
            }

            return true;
        }
    }
}
