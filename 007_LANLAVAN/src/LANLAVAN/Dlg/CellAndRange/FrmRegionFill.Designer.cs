namespace LANLAVAN.Dlg.CellAndRange
{
    using System.ComponentModel;
    using System.Windows.Forms;
    using LANLAVAN.CustomControls;

    public partial class FrmRegionFill : FrmBase
    {
        private IContainer components = null;
        private Label lblSelectRange;
        private KRefEdit xRefSelectRange;
        private Button btnDoIt;
        private Button btnClose;
        private KLabel klblFillType;
        private RadioButton Radio2;
        private RadioButton Radio1;
        private RadioButton radioCondition;
        private TextBox txtTag;
        private Label toolTip;
        private Label lblTag;

        private void InitializeComponent()
        {
            this.lblSelectRange = new Label();
            this.xRefSelectRange = new KRefEdit();
            this.klblFillType = new KLabel();
            this.Radio1 = new RadioButton();
            this.Radio2 = new RadioButton();
            this.radioCondition = new RadioButton();
            this.lblTag = new Label();
            this.txtTag = new TextBox();
            this.toolTip = new Label();
            this.btnDoIt = new Button();
            this.btnClose = new Button();
            this.SuspendLayout();
            this.lblSelectRange.AutoSize = true;
            this.lblSelectRange.Location = new System.Drawing.Point(12, 16);
            this.lblSelectRange.Text = "填充范围";
            this.xRefSelectRange.Location = new System.Drawing.Point(80, 12);
            this.xRefSelectRange.Size = new System.Drawing.Size(222, 22);
            this.klblFillType.Caption = "填充方式";
            this.klblFillType.Location = new System.Drawing.Point(12, 46);
            this.klblFillType.Size = new System.Drawing.Size(290, 16);
            this.Radio1.AutoSize = true;
            this.Radio1.Location = new System.Drawing.Point(24, 70);
            this.Radio1.Text = "空白单元格填充左侧的值";
            this.Radio1.CheckedChanged += new System.EventHandler(this.Radio1_CheckedChanged);
            this.Radio2.AutoSize = true;
            this.Radio2.Location = new System.Drawing.Point(24, 96);
            this.Radio2.Text = "空白单元格填充上方的值";
            this.Radio2.CheckedChanged += new System.EventHandler(this.Radio2_CheckedChanged);
            this.radioCondition.AutoSize = true;
            this.radioCondition.Location = new System.Drawing.Point(24, 122);
            this.radioCondition.Text = "空白单元格填充指定内容";
            this.radioCondition.CheckedChanged += new System.EventHandler(this.radioCondition_CheckedChanged);
            this.lblTag.AutoSize = true;
            this.lblTag.Location = new System.Drawing.Point(42, 151);
            this.lblTag.Text = "内容";
            this.txtTag.Location = new System.Drawing.Point(80, 147);
            this.txtTag.Size = new System.Drawing.Size(150, 21);
            this.txtTag.Enter += new System.EventHandler(this.txtTag_Enter);
            this.txtTag.Click += new System.EventHandler(this.txtTag_Click);
            this.txtTag.TextChanged += new System.EventHandler(this.txtTag_TextChanged);
            this.toolTip.AutoSize = true;
            this.toolTip.Location = new System.Drawing.Point(12, 180);
            this.btnDoIt.Location = new System.Drawing.Point(146, 205);
            this.btnDoIt.Size = new System.Drawing.Size(75, 23);
            this.btnDoIt.Text = "填充";
            this.btnDoIt.Click += new System.EventHandler(this.btnDoIt_Click);
            this.btnClose.Location = new System.Drawing.Point(227, 205);
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.Text = "关闭";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            this.ClientSize = new System.Drawing.Size(316, 240);
            this.Controls.AddRange(new Control[] { this.lblSelectRange, this.xRefSelectRange, this.klblFillType, this.Radio1, this.Radio2,
                this.radioCondition, this.lblTag, this.txtTag, this.toolTip, this.btnDoIt, this.btnClose });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Text = "区域填充";
            this.Load += new System.EventHandler(this.AllBlackRegionFill_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
