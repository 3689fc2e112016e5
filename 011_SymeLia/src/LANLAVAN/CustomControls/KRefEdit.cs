using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using SymeLia.Common;
using SymeLia.Common.KExtensions;
using SymeLia.Common.Units;

namespace LANLAVAN.CustomControls
{
    /// <summary>
    /// 选区输入框：文本框里是区域地址（活动工作表上的，如 $A$1:$C$9），右侧按钮用宿主的区域选择框选取区域。
    /// 地址改变时引发 RegionChange。
    /// </summary>
    public class KRefEdit : UserControl
    {
        private readonly TextBox m_textBox = new TextBox();
        private readonly Button m_button = new Button();

        public event EventHandler RegionChange;

        public KRefEdit()
        {
            m_button.Text = "...";
            m_button.Dock = DockStyle.Right;
            m_button.Width = 28;
            m_textBox.Dock = DockStyle.Fill;
            Controls.Add(m_textBox);
            Controls.Add(m_button);
            Height = m_textBox.PreferredHeight;
            m_textBox.TextChanged += (sender, e) => RegionChange?.Invoke(this, e);
            m_button.Click += (sender, e) =>
            {
                Range range = KCommFunc.GetRangeFromInputBox(FindForm(), Title);
                if (range != null)
                {
                    SelectRange = range;
                }
            };
        }

        /// <summary>
        /// 区域选择框的提示文字
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 文本框里的区域地址
        /// </summary>
        public string Address
        {
            get { return m_textBox.Text; }
        }

        /// <summary>
        /// 显示地址的文本框
        /// </summary>
        public TextBox CurrentTextBox
        {
            get { return m_textBox; }
        }

        public override string Text
        {
            get { return m_textBox.Text; }
            set { m_textBox.Text = value; }
        }

        /// <summary>
        /// 文本框里的地址对应的活动工作表区域；地址为空或无效时为 null
        /// </summary>
        public Range SelectRange
        {
            get
            {
                if (string.IsNullOrEmpty(m_textBox.Text) || Connect.ExcelApp == null || Connect.ExcelApp.GetActiveSheet() == null)
                {
                    return null;
                }
                try
                {
                    return Connect.ExcelApp.GetActiveSheet().Range[m_textBox.Text, Type.Missing];
                }
                catch (Exception)
                {
                    return null;
                }
            }
            set
            {
                m_textBox.Text = value == null ? string.Empty : value.get_Address(true, true, XlReferenceStyle.xlA1, false, Type.Missing);
            }
        }
    }
}
