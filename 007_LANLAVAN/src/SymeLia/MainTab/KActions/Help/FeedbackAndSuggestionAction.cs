/*
 * Ribbon command for btnFeedbackAndSuggestion: after the base check it stores Do with
 * LastClickEvent for the repeat command, then shows FrmFeedbackAdvice modally and disposes it when
 * it closes.
 */
using LANLAVAN.Dlg.Help;
using SymeLia.Common.IKActions;

namespace SymeLia.MainTab.KActions
{
    /// <summary>
    /// 反馈建议
    /// </summary>
    [KActionUI(Ids = "btnFeedbackAndSuggestion")]
    public class FeedbackAndSuggestionAction : KActionBase, IKAction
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
            using (FrmFeedbackAdvice form = new FrmFeedbackAdvice())
            {
                form.ShowDialog();
            }
            return true;
        }
    }
}
