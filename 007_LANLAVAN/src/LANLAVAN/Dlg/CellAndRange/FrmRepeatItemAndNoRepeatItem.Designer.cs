using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;

namespace LANLAVAN.Dlg.CellAndRange
{
    partial class FrmRepeatItemAndNoRepeatItem
    {
        /// <summary>
        /// 标记颜色的默认值（ARGB，浅黄）
        /// </summary>
        private static readonly int s_DefaultValue = System.Drawing.Color.Yellow.ToArgb();

        /// <summary>
        /// 清除标记时的填充：xlColorIndexNone
        /// </summary>
        private const int s_Color = -4142;

        private Range rangeOne;
        private Range rangeTwo;
        private Dictionary<string, int> rangeOneUniqueDict = new Dictionary<string, int>();
        private Dictionary<string, int> rangeTwoUniqueDict = new Dictionary<string, int>();

        private System.ComponentModel.IContainer components = null;
        private Label lblRangeOne;
        private Label lblRangeTwo;
        private LANLAVAN.CustomControls.KRefEdit refRangeOne;
        private LANLAVAN.CustomControls.KRefEdit refRangeTwo;
        private Label lblSameItem;
        private Label lblRangeOneUnique;
        private Label lblRangeTwoUnique;
        private ListBox lstSameItem;
        private ListBox lstRangeOneUnique;
        private ListBox lstlstRangeTowUnique;
        private LANLAVAN.Dlg.View.ColorSelectButton colorSelect;
        private Button cmdIdentificateDifferentItem;
        private Button btnClearIds;
        private Button cmdExportSameItem;
        private Button cmdExportDifferentItem;
        private Button btnOK;
        private Button btnClose;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblRangeOne = new Label { AutoSize = true, Location = new System.Drawing.Point(12, 15), Text = "区域一：" };
            this.refRangeOne = new LANLAVAN.CustomControls.KRefEdit { Location = new System.Drawing.Point(70, 12), Size = new System.Drawing.Size(200, 21) };
            this.lblRangeTwo = new Label { AutoSize = true, Location = new System.Drawing.Point(290, 15), Text = "区域二：" };
            this.refRangeTwo = new LANLAVAN.CustomControls.KRefEdit { Location = new System.Drawing.Point(348, 12), Size = new System.Drawing.Size(200, 21) };
            this.lblSameItem = new Label { AutoSize = true, Location = new System.Drawing.Point(12, 45), Text = "相同项" };
            this.lblRangeOneUnique = new Label { AutoSize = true, Location = new System.Drawing.Point(198, 45), Text = "仅区域一有" };
            this.lblRangeTwoUnique = new Label { AutoSize = true, Location = new System.Drawing.Point(384, 45), Text = "仅区域二有" };
            this.lstSameItem = new ListBox { Location = new System.Drawing.Point(12, 63), Size = new System.Drawing.Size(176, 160) };
            this.lstRangeOneUnique = new ListBox { Location = new System.Drawing.Point(198, 63), Size = new System.Drawing.Size(176, 160) };
            this.lstlstRangeTowUnique = new ListBox { Location = new System.Drawing.Point(384, 63), Size = new System.Drawing.Size(164, 160) };
            this.colorSelect = new LANLAVAN.Dlg.View.ColorSelectButton { Location = new System.Drawing.Point(12, 235), Size = new System.Drawing.Size(80, 23) };
            this.cmdIdentificateDifferentItem = new Button { Location = new System.Drawing.Point(98, 235), Size = new System.Drawing.Size(90, 23), Text = "标记不同项" };
            this.btnClearIds = new Button { Location = new System.Drawing.Point(194, 235), Size = new System.Drawing.Size(80, 23), Text = "清除标记", Enabled = false };
            this.cmdExportSameItem = new Button { Location = new System.Drawing.Point(280, 235), Size = new System.Drawing.Size(90, 23), Text = "导出相同项" };
            this.cmdExportDifferentItem = new Button { Location = new System.Drawing.Point(376, 235), Size = new System.Drawing.Size(90, 23), Text = "导出不同项" };
            this.btnOK = new Button { Location = new System.Drawing.Point(392, 270), Size = new System.Drawing.Size(75, 23), Text = "比较" };
            this.btnClose = new Button { Location = new System.Drawing.Point(473, 270), Size = new System.Drawing.Size(75, 23), Text = "关闭" };
            this.SuspendLayout();
            this.cmdIdentificateDifferentItem.Click += new System.EventHandler(this.cmdIdentificateDifferentItem_Click);
            this.btnClearIds.Click += new System.EventHandler(this.btnClearIds_Click);
            this.cmdExportSameItem.Click += new System.EventHandler(this.cmdExportSameItem_Click);
            this.cmdExportDifferentItem.Click += new System.EventHandler(this.cmdExportDifferentItem_Click);
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(560, 305);
            this.Controls.AddRange(new Control[] { this.lblRangeOne, this.refRangeOne, this.lblRangeTwo, this.refRangeTwo, this.lblSameItem,
                this.lblRangeOneUnique, this.lblRangeTwoUnique, this.lstSameItem, this.lstRangeOneUnique, this.lstlstRangeTowUnique, this.colorSelect,
                this.cmdIdentificateDifferentItem, this.btnClearIds, this.cmdExportSameItem, this.cmdExportDifferentItem, this.btnOK, this.btnClose });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Text = "相同项与不同项";
            this.Load += new System.EventHandler(this.FrmRepeatItemAndNoRepeatItem_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
