// ReSharper disable MethodOverloadWithOptionalParameter
// ReSharper disable RedundantThisQualifier


namespace LANLAVAN.Dlg.CellAndRange
{
    using System.ComponentModel;
    using System.Windows.Forms;
    using LANLAVAN.CustomControls;

    public partial class FrmBlankRowOrCol : FrmBase
    {
        private IContainer components = null;
        private Label lblSelectRange;
        private KRefEdit xRefSelectRange;
        private KLabel klblObject;
        private RadioButton radIsBlankRow;
        private RadioButton RadIsBlankColumn;
        private KLabel klblSetting;
        private Label lblInvert;
        private Label lblTag;
        private NumericUpDown numInvert;
        private NumericUpDown numRowCount;
        private Button btnDoIt;
        private Button btnClose;
        private PictureBox pBoxBlankVertical;
        private PictureBox pBoxBlankHorizonta;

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

        private void InitializeComponent()
        {
            this.lblSelectRange = new Label();
            this.xRefSelectRange = new KRefEdit();
            this.klblObject = new KLabel();
            this.radIsBlankRow = new RadioButton();
            this.RadIsBlankColumn = new RadioButton();
            this.klblSetting = new KLabel();
            this.lblInvert = new Label();
            this.lblTag = new Label();
            this.numInvert = new NumericUpDown();
            this.numRowCount = new NumericUpDown();
            this.btnDoIt = new Button();
            this.btnClose = new Button();
            this.pBoxBlankVertical = new PictureBox();
            this.pBoxBlankHorizonta = new PictureBox();
            this.SuspendLayout();
            this.lblSelectRange.AutoSize = true;
            this.lblSelectRange.Location = new System.Drawing.Point(12, 15);
            this.lblSelectRange.Text = "选择区域：";
            this.xRefSelectRange.Location = new System.Drawing.Point(90, 12);
            this.xRefSelectRange.Size = new System.Drawing.Size(250, 21);
            this.klblObject.Caption = "插入对象";
            this.klblObject.Location = new System.Drawing.Point(12, 44);
            this.klblObject.Size = new System.Drawing.Size(328, 16);
            this.radIsBlankRow.AutoSize = true;
            this.radIsBlankRow.Location = new System.Drawing.Point(30, 66);
            this.radIsBlankRow.Text = "空白行";
            this.radIsBlankRow.CheckedChanged += new System.EventHandler(this.radIsBlankRow_CheckedChanged);
            this.RadIsBlankColumn.AutoSize = true;
            this.RadIsBlankColumn.Location = new System.Drawing.Point(150, 66);
            this.RadIsBlankColumn.Text = "空白列";
            this.RadIsBlankColumn.CheckedChanged += new System.EventHandler(this.RadIsBlankColumn_CheckedChanged);
            this.klblSetting.Caption = "设置";
            this.klblSetting.Location = new System.Drawing.Point(12, 94);
            this.klblSetting.Size = new System.Drawing.Size(328, 16);
            this.lblInvert.AutoSize = true;
            this.lblInvert.Location = new System.Drawing.Point(30, 120);
            this.lblInvert.Text = "间隔：";
            this.numInvert.Location = new System.Drawing.Point(90, 117);
            this.numInvert.Minimum = 1;
            this.numInvert.Maximum = 10000;
            this.numInvert.Value = 1;
            this.numInvert.Size = new System.Drawing.Size(60, 21);
            this.lblTag.AutoSize = true;
            this.lblTag.Location = new System.Drawing.Point(30, 150);
            this.numRowCount.Location = new System.Drawing.Point(90, 147);
            this.numRowCount.Minimum = 1;
            this.numRowCount.Maximum = 10000;
            this.numRowCount.Value = 1;
            this.numRowCount.Size = new System.Drawing.Size(60, 21);
            this.pBoxBlankHorizonta.Location = new System.Drawing.Point(200, 117);
            this.pBoxBlankHorizonta.Size = new System.Drawing.Size(140, 60);
            this.pBoxBlankVertical.Location = new System.Drawing.Point(200, 117);
            this.pBoxBlankVertical.Size = new System.Drawing.Size(140, 60);
            this.pBoxBlankVertical.Visible = false;
            this.btnDoIt.Location = new System.Drawing.Point(184, 190);
            this.btnDoIt.Size = new System.Drawing.Size(75, 23);
            this.btnDoIt.Text = "确定";
            this.btnDoIt.Click += new System.EventHandler(this.btnDoIt_Click);
            this.btnClose.Location = new System.Drawing.Point(265, 190);
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.Text = "关闭";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            this.AcceptButton = this.btnDoIt;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(354, 225);
            this.Controls.AddRange(new Control[] { this.lblSelectRange, this.xRefSelectRange, this.klblObject, this.radIsBlankRow, this.RadIsBlankColumn,
                this.klblSetting, this.lblInvert, this.numInvert, this.lblTag, this.numRowCount, this.pBoxBlankHorizonta, this.pBoxBlankVertical,
                this.btnDoIt, this.btnClose });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Text = "插入空白行列";
            this.FormClosing += new FormClosingEventHandler(this.FrmBlankRowOrCol_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
