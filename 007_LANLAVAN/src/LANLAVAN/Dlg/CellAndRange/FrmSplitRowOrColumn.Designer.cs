using System.Windows.Forms;

namespace LANLAVAN.Dlg.CellAndRange
{
	public partial class FrmSplitRowOrColumn
	{
		/// <summary>
		/// 初始化窗体内控件
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new Label();
			this.label2 = new Label();
			this.label3 = new Label();
			this.refSource = new LANLAVAN.CustomControls.KRefEdit();
			this.refDest = new LANLAVAN.CustomControls.KRefEdit();
			this.groupBox1 = new GroupBox();
			this.groupBox2 = new GroupBox();
			this.rbnSpecView2 = new RadioButton();
			this.rbnSpecView3 = new RadioButton();
			this.rbnPKCA = new RadioButton();
			this.rbnCAPK = new RadioButton();
			this.numCutSource = new NumericUpDown();
			this.pbxPrevew = new PictureBox();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 15);
			this.label1.Text = "源区域：";
			this.refSource.Location = new System.Drawing.Point(80, 12);
			this.refSource.Size = new System.Drawing.Size(210, 21);
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(12, 44);
			this.label2.Text = "目标单元格：";
			this.refDest.Location = new System.Drawing.Point(80, 41);
			this.refDest.Size = new System.Drawing.Size(210, 21);
			this.rbnSpecView2.Size = new System.Drawing.Size(85, 22);
			this.rbnSpecView2.Location = new System.Drawing.Point(12, 20);
			this.rbnSpecView2.Text = "转置";
			this.rbnSpecView2.CheckedChanged += new System.EventHandler(this.rbnSpecView2_CheckedChanged);
			this.rbnSpecView3.Size = new System.Drawing.Size(85, 22);
			this.rbnSpecView3.Checked = true;
			this.rbnSpecView3.Location = new System.Drawing.Point(12, 44);
			this.rbnSpecView3.Text = "每组个数：";
			this.rbnSpecView3.CheckedChanged += new System.EventHandler(this.rbnSpecView3_CheckedChanged);
			this.numCutSource.Location = new System.Drawing.Point(100, 42);
			this.numCutSource.Minimum = 1;
			this.numCutSource.Maximum = 1048576;
			this.numCutSource.Value = 2;
			this.numCutSource.ValueChanged += new System.EventHandler(this.numCutSource_ValueChanged);
			this.numCutSource.Size = new System.Drawing.Size(60, 21);
			this.groupBox1.Controls.AddRange(new Control[] { this.rbnSpecView2, this.rbnSpecView3, this.numCutSource });
			this.groupBox1.Location = new System.Drawing.Point(12, 72);
			this.groupBox1.Size = new System.Drawing.Size(278, 74);
			this.groupBox1.Text = "拆分方式";
			this.rbnPKCA.Size = new System.Drawing.Size(100, 22);
			this.rbnPKCA.Checked = true;
			this.rbnPKCA.Location = new System.Drawing.Point(12, 20);
			this.rbnPKCA.Text = "按行排列";
			this.rbnPKCA.CheckedChanged += new System.EventHandler(this.rbnSpecView2_CheckedChanged);
			this.rbnCAPK.Size = new System.Drawing.Size(100, 22);
			this.rbnCAPK.Location = new System.Drawing.Point(130, 20);
			this.rbnCAPK.Text = "按列排列";
			this.rbnCAPK.CheckedChanged += new System.EventHandler(this.rbnSpecView3_CheckedChanged);
			this.groupBox2.Controls.AddRange(new Control[] { this.rbnPKCA, this.rbnCAPK });
			this.groupBox2.Location = new System.Drawing.Point(12, 152);
			this.groupBox2.Size = new System.Drawing.Size(278, 48);
			this.groupBox2.Text = "排列方向";
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(300, 15);
			this.label3.Text = "预览";
			this.pbxPrevew.Location = new System.Drawing.Point(300, 35);
			this.pbxPrevew.Size = new System.Drawing.Size(220, 165);
			this.pbxPrevew.SizeMode = PictureBoxSizeMode.Zoom;
			this.btnOK.Location = new System.Drawing.Point(134, 210);
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.Text = "确定";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			this.btnCancel.Location = new System.Drawing.Point(215, 210);
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.Text = "取消";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(532, 245);
			this.Controls.AddRange(new Control[] { this.label1, this.refSource, this.label2, this.refDest, this.groupBox1, this.groupBox2,
				this.label3, this.pbxPrevew, this.btnOK, this.btnCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Text = "拆分行列";
			this.Load += new System.EventHandler(this.FrmSplitRowOrColumn_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
