/*
 * Ribbon action for "bat_files_rename" that opens a file-renaming control in an Excel custom task
 * pane docked on the right. Invoke saves the context's task pane collection in a field, and Do
 * needs that field, so Invoke has to run first. Each Do call adds a new workbook and a new pane,
 * points the shared static s_customTaskPane at that pane, and ties the pane's visibility to the
 * ribbon button through Connect.SetInvalidate.
 */
using SymeLia.Common;
using SymeLia.Common.ExcelTaskPane;
using SymeLia.Common.IKActions;
using SymeLia.ProfessionalTab.Functions.KFileRename;
using log4net;
using Microsoft.Office.Core;
using System;
using System.Reflection;
using Excel = Microsoft.Office.Interop.Excel;
using Mouse = System.Windows.Input.Mouse;
using MSForms = System.Windows.Forms;

namespace SymeLia.ProfessionalTab.KActions
{
    /// <summary>
    /// 批量重命名
    /// </summary>
    [KActionUIAttribute(Ids = "bat_files_rename")]
    public class FileRenameAction : KActionBase, IKAction
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// CustomTaskPane编辑器集合
        /// </summary>
        private KCustomTaskPaneCollection m_customTaskPaneCollection = null;

        /// <summary>
        /// 动态显示控件
        /// </summary>
        private FrmFileRename m_control;

        /// <summary>
        /// Sets the shared pane reference to null before this class is first used, so the
        /// VisibleChanged handler sees no pane until Do creates one.
        /// </summary>
        static FileRenameAction()
        {
            s_customTaskPane = null;
        }

        public override bool Invoke(ActionContext actionContext)
        {
            if (!base.Invoke(actionContext))
            {
                return false;
            }

            LastClickEvent.SetMethod(new ClickButtonEvent(Do), actionContext);

            // 按钮的总集合
            this.m_customTaskPaneCollection = actionContext.CustomTaskPaneCollection;

            return Do();
        }

        private Boolean Do()
        {
            /** 标题 */
            String title = "批量重命名文件";

            // Do starts by adding a new workbook through Connect.ExcelApp, before the pane is
            // built.
            Excel.Workbook wb = Connect.ExcelApp.Workbooks.Add(Type.Missing);

            m_control = new FrmFileRename();

            // The new pane replaces any earlier reference in s_customTaskPane, so the visibility
            // handler always reads the most recently created pane.
            s_customTaskPane = this.m_customTaskPaneCollection.Add(m_control, title);
            s_customTaskPane.VisibleChanged += this.DynamicControl_VisibleChanged;
            s_customTaskPane.DockPosition = MsoCTPDockPosition.msoCTPDockPositionRight;
            // The handler is attached before Visible is set to true, so it also sees this first
            // change.
            s_customTaskPane.Visible = true;
            return true;
        }

        private void DynamicControl_VisibleChanged(object sender, EventArgs e)
        {
            if (s_customTaskPane != null)
            {
                // The id passed here matches the Ids in the attribute, so the button state follows
                // whether the pane is shown.
                Connect.SetInvalidate("bat_files_rename", s_customTaskPane.Visible);
            }
        }
    }
}
