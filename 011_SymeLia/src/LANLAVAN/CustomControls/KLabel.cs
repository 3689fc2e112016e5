/*
 * Group heading control. An auto-sized label sits at the top-left, and OnPaint draws a line at
 * half the control's height from 4 pixels right of the label to the right edge.
 */
using System.Drawing;
using System.Windows.Forms;

namespace LANLAVAN.CustomControls
{
    /// <summary>
    /// 分组标题：标题文字后接一条横线
    /// </summary>
    public class KLabel : UserControl
    {
        private readonly Label m_label = new Label();

        public KLabel()
        {
            m_label.AutoSize = true;
            m_label.Location = new Point(0, 0);
            Controls.Add(m_label);
        }

        /// <summary>
        /// 标题文字
        /// </summary>
        public string Caption
        {
            get { return m_label.Text; }
            // Invalidate repaints the control, so the line's start follows the label's new width.
            set { m_label.Text = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int y = Height / 2;
            e.Graphics.DrawLine(SystemPens.ControlDark, m_label.Right + 4, y, Width - 1, y);
        }
    }
}
