/*
 * Ribbon action for "btn_create_markwon" that opens the FrmMarkdown form modally. Invoke runs the
 * base check, records Do as the last click handler, and then calls Do.
 */
using SymeLia.Common.IKActions;
using SymeLia.ProfessionalTab.Functions.MarkDown;

namespace SymeLia.ProfessionalTab.KActions
{
    /// <summary>
    /// 创建Markdown表格
    /// </summary>
    [KActionUIAttribute(Ids = "btn_create_markwon", IsCommercialEdition = false)]
    public class CreateMarkdownAction : KActionBase, IKAction
    {
        public override bool Invoke(ActionContext actionContext)
        {
            if (!base.Invoke(actionContext))
            {
                return false;
            }

            LastClickEvent.SetMethod(new ClickButtonEvent(Do), actionContext);

            return Do();
        }

        private bool Do()
        {
            FrmMarkdown frm = new FrmMarkdown();
            // The finally block disposes the form even when ShowDialog throws. The exception
            // itself is not caught and still reaches the caller.
            try
            {
                frm.ShowDialog();
            }
            finally
            {
                if (frm != null)
                {
                    frm.Dispose();
                }
            }

            // Returns true once the dialog has closed normally.
            return true;
        }
    }
}
