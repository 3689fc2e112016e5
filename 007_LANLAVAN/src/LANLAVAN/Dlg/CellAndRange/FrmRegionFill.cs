/*
 * A dialog that fills the blank cells of a range, using the value to the left, the value above, or
 * text the user types. The three radio handlers and the text box handlers keep the hint label and
 * the content controls in step with the chosen mode. Typing in or clicking the text box switches
 * to the custom-text mode. On confirm, the range, mode, text and hint label go to a
 * RegionFillLogic object, which does the work; the dialog stays open afterwards.
 */
#pragma warning disable 0219

using SymeLia.Common.KExtensions;
namespace LANLAVAN.Dlg.CellAndRange
{
    using System;
    using System.Data;
    using System.Windows.Forms;
    using LANLAVAN.Language;

    using LANLAVAN.Model;
    using Microsoft.Office.Core;
    using Microsoft.Office.Interop.Excel;

    /// <summary>
    ///     区域填充
    /// </summary>
    public partial class FrmRegionFill : FrmBase
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public FrmRegionFill()
        {
            InitializeComponent();
            // Init must run after InitializeComponent, because it checks a radio whose handler
            // writes to toolTip and lblTag.
            Init();
        }

        /// <summary>
        ///     要填充的区域（打开窗口时取选区）
        /// </summary>
        public Range SelectRange { get; set; }

        /// <summary>
        ///     默认填充左侧的值
        /// </summary>
        private void Init()
        {
            // Checking this radio fires Radio1_CheckedChanged, so the hint text is set before the
            // form is shown.
            Radio1.Checked = true;
        }

        /// <summary>
        ///     关闭窗口
        /// </summary>
        /// <param name="sender"> </param>
        /// <param name="e"> </param>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnClose_Click(object sender, EventArgs e)
        {
            // The stored range is dropped before closing, so nothing outside the form sees a range
            // from a cancelled dialog.
            SelectRange = null;
            this.Close();
        }

        /// <summary>
        /// Radio事件  单元格为空，填充左边单元格的值(不含空格子) (最简单的填充)
        /// </summary>
        /// <param name="sender"> </param>
        /// <param name="e"> </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Radio1_CheckedChanged(object sender, EventArgs e)
        {
            // This handler runs on every state change of Radio1, checked or unchecked.
            this.toolTip.Text = CommonHelper.GetValue("左侧值(不含空格)");
            this.lblTag.Enabled = false;
        }

        /// <summary>
        /// Radio事件 单元格为空，填充上边单元格的值(不含空格)
        /// </summary>
        /// <param name="sender"> </param>
        /// <param name="e"> </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Radio2_CheckedChanged(object sender, EventArgs e)
        {
            this.toolTip.Text = CommonHelper.GetValue("向上非空值");
            this.lblTag.Enabled = false;
        }

        /// <summary>
        /// Radio事件 单元格包含指定内容
        /// </summary>
        /// <param name="sender"> </param>
        /// <param name="e"> </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void radioCondition_CheckedChanged(object sender, EventArgs e)
        {
            this.toolTip.Text = string.Empty;
            this.lblTag.Enabled = true;
            // Selecting the current text lets the user type over it right away.
            this.txtTag.SelectAll();
        }

        /// <summary>
        /// 选中单元格包含指定内容
        /// </summary>
        /// <param name="sender"> </param>
        /// <param name="e"> </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void txtTag_Enter(object sender, EventArgs e)
        {
            // Entering the text box selects the custom-content mode, so typed text is always used
            // with that mode.
            this.radioCondition.Checked = true;
            this.lblTag.Enabled = true;
        }

        /// <summary>
        /// 选中单元格包含指定内容
        /// </summary>
        /// <param name="sender"> </param>
        /// <param name="e"> </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void txtTag_Click(object sender, EventArgs e)
        {
            this.radioCondition.Checked = true;
            this.lblTag.Enabled = true;
        }

        /// <summary>
        /// 文本框勾选
        /// </summary>
        /// <param name="sender"> </param>
        /// <param name="e"> </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void txtTag_TextChanged(object sender, EventArgs e)
        {
            this.lblTag.Enabled = true;
            // Any edit, including one made in code, switches the mode to custom content.
            this.radioCondition.Checked = true;
        }

        /// <summary>
        /// 执行区域填充
        /// </summary>
        /// <param name="sender"> </param>
        /// <param name="e"> </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnDoIt_Click(object sender, EventArgs e)
        {
            var regionFillOption = new RegionFillLogic();
            // The range comes from the range box, so a range the user edited after the form opened
            // is the one used.
            regionFillOption.SelectRange = xRefSelectRange.SelectRange;
            // The hint label is passed in so the fill logic can write to it.
            regionFillOption.ToolTip = toolTip;

            // If no radio is checked, SelectType keeps whatever RegionFillLogic starts with.
            if (Radio1.Checked)
                regionFillOption.SelectType = SelectType.BlankCell_Left_NoBlankValue;
            else if (Radio2.Checked) regionFillOption.SelectType = SelectType.BlankCell_Up_NoNullValue;
            else if (radioCondition.Checked) regionFillOption.SelectType = SelectType.Custom_Character;

            // The typed text is passed in every mode, not only the custom-content mode.
            regionFillOption.SpecCharacter = txtTag.Text;
            regionFillOption.Action();
        }

        /// <summary>
        /// 获取区域填充
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AllBlackRegionFill_Load(object sender, EventArgs e)
        {
            // The range box is filled only when the Excel selection is a Range, such as cells
            // rather than a shape.
            if (SymeLia.Common.Connect.ExcelApp.Selection is Microsoft.Office.Interop.Excel.Range)
            {
                SelectRange = SymeLia.Common.Connect.ExcelApp.Selection as Microsoft.Office.Interop.Excel.Range;
                if (SelectRange != null) xRefSelectRange.SelectRange = SelectRange;
            }

            // The title is set on every load, whether or not a range was found.
            xRefSelectRange.Title = CommonHelper.GetValue("需要填充的范围");
        }
    }
}
