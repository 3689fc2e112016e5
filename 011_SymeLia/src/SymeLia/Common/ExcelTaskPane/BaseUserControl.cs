/*
 * Base for task-pane controls that adds a top-right help button; clicking it raises HelpRequested
 * with the current mouse position, and subclasses can hide it.
 */
using System.Windows.Forms;

namespace SymeLia.Common.ExcelTaskPane
{
    /// <summary>
    /// 任务窗格里的插件控件的基类：右上角一个帮助按钮（点击引发 HelpRequested），子类可隐藏
    /// </summary>
    public class BaseUserControl : UserControl
    {
        private readonly Button m_helpButton = new Button { Text = "?", Width = 24, Height = 24, Anchor = AnchorStyles.Top | AnchorStyles.Right };

        public BaseUserControl()
        {
            // Placed against the right edge at the initial width; the right anchor keeps it there
            // as the control is resized.
            m_helpButton.Left = Width - m_helpButton.Width;
            m_helpButton.Click += (sender, e) => OnHelpRequested(new HelpEventArgs(MousePosition));
            Controls.Add(m_helpButton);
        }

        public void SetHelpButtonVisible(bool visible)
        {
            m_helpButton.Visible = visible;
        }
    }
}
