/*
 * Scope picker made of three radio buttons and a hidden-sheets check box at fixed positions. The
 * radios share this control as their container, so checking one unchecks the others. The check box
 * is enabled only while "all sheets" is checked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LANLAVAN.CustomControls
{
    /// <summary>
    /// 处理范围：选定区域、当前工作表或所有工作表（可包含隐藏的工作表）
    /// </summary>
    public class KRegion : UserControl
    {
        /// <summary>
        /// Selected range is the default scope.
        /// </summary>
        private readonly RadioButton m_optSelectRange = new RadioButton { Text = "选定区域", Location = new Point(12, 8), AutoSize = true, Checked = true };
        private readonly RadioButton m_optActiveSheet = new RadioButton { Text = "当前工作表", Location = new Point(12, 36), AutoSize = true };
        private readonly RadioButton m_optAllSheets = new RadioButton { Text = "所有工作表", Location = new Point(12, 64), AutoSize = true };
        private readonly CheckBox m_chkContainHideSheets = new CheckBox { Text = "包含隐藏的工作表", Location = new Point(32, 90), AutoSize = true, Enabled = false };

        public KRegion()
        {
            m_optAllSheets.CheckedChanged += (sender, e) => m_chkContainHideSheets.Enabled = m_optAllSheets.Checked;
            Controls.AddRange(new Control[] { m_optSelectRange, m_optActiveSheet, m_optAllSheets, m_chkContainHideSheets });
        }

        public bool IsSelectRange
        {
            get { return m_optSelectRange.Checked; }
            // Assigning true unchecks the other two radios. Assigning false to the checked one
            // leaves all three unchecked.
            set { m_optSelectRange.Checked = value; }
        }

        public bool IsActiveSheet
        {
            get { return m_optActiveSheet.Checked; }
            set { m_optActiveSheet.Checked = value; }
        }

        public bool IsAllSheets
        {
            get { return m_optAllSheets.Checked; }
            set { m_optAllSheets.Checked = value; }
        }

        /// <summary>
        /// 所有工作表时也处理隐藏的工作表
        /// </summary>
        public bool IsContainHideSheets
        {
            // The tick counts only with "all sheets" chosen, so a tick left over after switching
            // to another scope is ignored.
            get { return m_optAllSheets.Checked && m_chkContainHideSheets.Checked; }
            // Stores the tick even while the box is disabled; it takes effect once "all sheets" is
            // chosen.
            set { m_chkContainHideSheets.Checked = value; }
        }
    }
}
