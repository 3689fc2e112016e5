/*
 * A text box and a docked button that together edit a range address on the active sheet. Typing or
 * assigning text raises RegionChange and refreshes the tooltip. The button can first activate a
 * given Excel window, then asks a helper for a range using the owning form and Title, writes any
 * chosen range back through SelectRange, and can reactivate the form. SelectRange converts in both
 * directions between the address text and a Range on the active sheet.
 */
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
            // Adding the fill-docked box before the right-docked button lets the button claim its
            // 28 pixels first, and the box takes the rest.
            Controls.Add(m_button);
            // Makes the control exactly one text line high.
            Height = m_textBox.PreferredHeight;
            m_textBox.TextChanged += (sender, e) =>
            {
                // Fires for typed text and for assignments through Text or SelectRange alike.
                ToolTips?.SetToolTip(m_textBox, m_textBox.Text);
                RegionChange?.Invoke(this, e);
            };
            m_button.Click += (sender, e) =>
            {
                if (ActiveWindow != null)
                {
                    ((dynamic)ActiveWindow).Activate();
                }
                // A null result leaves the current address and tooltip unchanged.
                Range range = KCommFunc.GetRangeFromInputBox(m_EhForm ?? FindForm(), Title);
                if (range != null)
                {
                    SelectRange = range;
                }
                // Off by default, in which case focus stays wherever the range prompt left it.
                if (IsActiveParentForm)
                {
                    FindForm()?.Activate();
                }
            };
        }

        /// <summary>
        /// 选取区域前先激活的 Excel 窗口（null 时用当前窗口）
        /// </summary>
        public object ActiveWindow { get; set; }

        /// <summary>
        /// 选取区域后重新激活所在窗体
        /// </summary>
        public bool IsActiveParentForm { get; set; }

        /// <summary>
        /// 地址改变时调用（同 RegionChange）
        /// </summary>
        public EventHandler m_ChangeSet
        {
            // Write-only. Each assignment adds one more handler, and nothing removes them.
            set { RegionChange += value; }
        }

        /// <summary>
        /// 进入地址框时调用
        /// </summary>
        public EventHandler m_ControlEnter
        {
            // Write-only. Each assignment adds one more Enter handler to the inner box.
            set { m_textBox.Enter += value; }
        }

        /// <summary>
        /// 放入的父控件（null 时不变）
        /// </summary>
        public Control SetParent
        {
            set
            {
                if (value != null)
                {
                    Parent = value;
                }
            }
        }

        /// <summary>
        /// 地址框的提示（显示当前地址）
        /// </summary>
        public ToolTip ToolTips { get; set; }

        /// <summary>
        /// 选取区域时的所属窗体（未设置时为控件所在窗体）
        /// </summary>
        public Form m_EhForm { get; set; }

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

        /// <summary>
        /// Routed to the inner box, so assigning Text raises RegionChange just as typing does.
        /// </summary>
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
                // These checks run first, so an empty box or a missing active sheet yields null
                // without reaching Range.
                if (string.IsNullOrEmpty(m_textBox.Text) || Connect.ExcelApp == null || Connect.ExcelApp.GetActiveSheet() == null)
                {
                    return null;
                }
                try
                {
                    // Text that is not a valid address, such as "abc", makes Range throw, and the
                    // catch turns that into null.
                    return Connect.ExcelApp.GetActiveSheet().Range[m_textBox.Text, Type.Missing];
                }
                catch (Exception)
                {
                    return null;
                }
            }
            set
            {
                // These arguments give the absolute A1 form without a workbook or sheet prefix,
                // e.g. $A$1:$C$9; null clears the box. Setting the text first fires TextChanged,
                // which puts the address into the tooltip; the block below then replaces that with
                // the cell's value.
                m_textBox.Text = value == null ? string.Empty : value.get_Address(true, true, XlReferenceStyle.xlA1, false, Type.Missing);
                // 选取后在地址框的提示里显示区域左上单元格的值
                if (IsShowValue && ToolTips != null && value != null)
                {
                    // Text is the displayed, formatted value, e.g. 12.5% rather than 0.125. For a
                    // multi-cell range, only the top-left cell is used.
                    ToolTips.SetToolTip(m_textBox, Convert.ToString(((Range)value.Cells[1, 1]).Text));
                }
            }
        }

        /// <summary>
        /// 选取区域后，在地址框的提示（ToolTips）中显示区域左上单元格的值
        /// </summary>
        public bool IsShowValue { get; set; } = true;
    }
}
