/*
 * Ribbon toggle action workbook_tab_window. It stores the press state from the ActionContext and
 * passes it to FrmMultiTabManager.DoDisplayWorkbookTabs.
 */
using SymeLia.Common.IKActions;
using SymeLia.ProfessionalTab.Group.TabPage;

namespace SymeLia.MainTab.KActions
{
    [KActionUI(Ids = "workbook_tab_window")]
    public class WorkbookTabsAction : KActionBase, IKAction
    {
        /// <summary>
        /// Do takes its state from this field rather than from a parameter, so the field must be
        /// set before Do runs.
        /// </summary>
        bool m_isPress;
        public override bool Invoke(ActionContext actionContext)
        {
            if (!base.Invoke(actionContext))
            {
                return false;
            }
            LastClickEvent.SetMethod(new ClickButtonEvent(Do), actionContext);
            // This is set after Do is registered but before it is called, so the current call uses
            // the new press state.
            m_isPress = actionContext.IsPress;
            return this.Do();
        }

        private bool Do()
        {
            FrmMultiTabManager.DoDisplayWorkbookTabs(m_isPress);
            return true;
        }

    }
}
