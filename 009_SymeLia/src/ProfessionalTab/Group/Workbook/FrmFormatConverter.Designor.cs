/*
 * Builds the dialog's layout: the conversion type combo at the top, then a toolbar over a split
 * between the folder tree and the file list. Below them sits an options panel with the output
 * folder, check boxes and same-name rules, followed by the OK and Cancel buttons. The event
 * handlers wired here are the ones defined in the form's other part. Defaults set here matter to
 * that logic, as radForceReplace and chkAddChildDir start checked.
 */
namespace SymeLia.ProfessionalTab.Group.Workbook
{
	partial class FrmFormatConverter
	{
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		/// <param name="disposing">如果应释放托管资源，为 true; 否则为 false。</param>
		protected override void Dispose(bool disposing)
		{
			// toolTip1 is created with components as its container, so it is released here.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region 代码

		/// <summary>
		/// 设计器支持所需的方法 - 不要
		/// 使用代码编辑器修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmFormatConverter));
			this.panel1 = new System.Windows.Forms.Panel();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.btnAdd = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.btnAll = new System.Windows.Forms.ToolStripButton();
			this.btnSelectPart = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.btnClear = new System.Windows.Forms.ToolStripButton();
			this.splitContainer2 = new System.Windows.Forms.SplitContainer();
			this.treeDirs = new System.Windows.Forms.TreeView();
			this.lstFiles = new System.Windows.Forms.ListView();
			this.fileName = new System.Windows.Forms.ColumnHeader();
			this.modifyDatetime = new System.Windows.Forms.ColumnHeader();
			this.fileType = new System.Windows.Forms.ColumnHeader();
			this.fileSize = new System.Windows.Forms.ColumnHeader();
			this.panel2 = new System.Windows.Forms.Panel();
			this.radSkip = new System.Windows.Forms.RadioButton();
			this.radKeep = new System.Windows.Forms.RadioButton();
			this.label3 = new System.Windows.Forms.Label();
			this.radForceReplace = new System.Windows.Forms.RadioButton();
			this.verticalLine1 = new LANLAVAN.CustomControls.VerticalLine();
			this.destDir = new LANLAVAN.CustomControls.KSelectDir();
			this.chkAddChildDir = new System.Windows.Forms.CheckBox();
			this.chkChangeRetainFileDir = new System.Windows.Forms.CheckBox();
			this.chkRetainScrFileDatetimer = new System.Windows.Forms.CheckBox();
			this.chkChangeAfterDeleteScrFile = new System.Windows.Forms.CheckBox();
			this.label2 = new System.Windows.Forms.Label();
			this.kHorizontalLine1 = new LANLAVAN.CustomControls.KHorizontalLine();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnPassword = new System.Windows.Forms.Button();
			this.panel3 = new System.Windows.Forms.Panel();
			this.cmbFormat = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
			this.splitContainer2.Panel1.SuspendLayout();
			this.splitContainer2.Panel2.SuspendLayout();
			this.splitContainer2.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel3.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.splitContainer1);
			this.panel1.Location = new System.Drawing.Point(17, 57);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(665, 398);
			this.panel1.TabIndex = 2;
			// 
			// splitContainer1
			// 
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.splitContainer1.IsSplitterFixed = true;
			this.splitContainer1.Location = new System.Drawing.Point(0, 0);
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.toolStrip1);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
			this.splitContainer1.Size = new System.Drawing.Size(665, 398);
			this.splitContainer1.SplitterDistance = 25;
			this.splitContainer1.TabIndex = 0;
			// 
			// toolStrip1
			// 
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAdd,
            this.toolStripSeparator1,
            this.btnAll,
            this.btnSelectPart,
            this.toolStripSeparator2,
            this.btnClear});
			this.toolStrip1.Location = new System.Drawing.Point(0, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(665, 25);
			this.toolStrip1.TabIndex = 2;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// btnAdd
			// 
			this.btnAdd.Image = ((System.Drawing.Image)(resources.GetObject("btnAdd.Image")));
			this.btnAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(52, 22);
			this.btnAdd.Text = "添加";
			this.btnAdd.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			// 
			// btnAll
			// 
			this.btnAll.Image = ((System.Drawing.Image)(resources.GetObject("btnAll.Image")));
			this.btnAll.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnAll.Name = "btnAll";
			this.btnAll.Size = new System.Drawing.Size(52, 22);
			this.btnAll.Text = "全选";
			this.btnAll.Click += new System.EventHandler(this.btnAll_Click);
			// 
			// btnSelectPart
			// 
			this.btnSelectPart.Image = ((System.Drawing.Image)(resources.GetObject("btnSelectPart.Image")));
			this.btnSelectPart.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnSelectPart.Name = "btnSelectPart";
			this.btnSelectPart.Size = new System.Drawing.Size(52, 22);
			this.btnSelectPart.Text = "反选";
			this.btnSelectPart.Click += new System.EventHandler(this.btnSelectPart_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
			// 
			// btnClear
			// 
			this.btnClear.Image = ((System.Drawing.Image)(resources.GetObject("btnClear.Image")));
			this.btnClear.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnClear.Name = "btnClear";
			this.btnClear.Size = new System.Drawing.Size(100, 22);
			this.btnClear.Text = "删除选中目录";
			this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
			// 
			// splitContainer2
			// 
			this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer2.Location = new System.Drawing.Point(0, 0);
			this.splitContainer2.Name = "splitContainer2";
			// 
			// splitContainer2.Panel1
			// 
			this.splitContainer2.Panel1.Controls.Add(this.treeDirs);
			// 
			// splitContainer2.Panel2
			// 
			this.splitContainer2.Panel2.Controls.Add(this.lstFiles);
			this.splitContainer2.Size = new System.Drawing.Size(665, 369);
			this.splitContainer2.SplitterDistance = 221;
			this.splitContainer2.TabIndex = 0;
			// 
			// treeDirs
			// 
			this.treeDirs.CheckBoxes = true;
			this.treeDirs.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeDirs.Location = new System.Drawing.Point(0, 0);
			this.treeDirs.Name = "treeDirs";
			this.treeDirs.Size = new System.Drawing.Size(221, 369);
			this.treeDirs.TabIndex = 3;
			this.treeDirs.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeDirs_AfterCheck);
			this.treeDirs.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeDirs_AfterSelect);
			// 
			// lstFiles
			// 
			this.lstFiles.CheckBoxes = true;
			this.lstFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.fileName,
            this.modifyDatetime,
            this.fileType,
            this.fileSize});
			this.lstFiles.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lstFiles.FullRowSelect = true;
			this.lstFiles.GridLines = true;
			this.lstFiles.HideSelection = false;
			this.lstFiles.Location = new System.Drawing.Point(0, 0);
			this.lstFiles.Name = "lstFiles";
			this.lstFiles.Size = new System.Drawing.Size(440, 369);
			this.lstFiles.TabIndex = 4;
			this.lstFiles.UseCompatibleStateImageBehavior = false;
			this.lstFiles.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lstFiles_ItemChecked);
			// 
			// fileName
			// 
			this.fileName.Text = "名称";
			// 
			// modifyDatetime
			// 
			this.modifyDatetime.Text = "修改时间";
			// 
			// fileType
			// 
			this.fileType.Text = "类型";
			// 
			// fileSize
			// 
			this.fileSize.Text = "大小";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.radSkip);
			this.panel2.Controls.Add(this.radKeep);
			this.panel2.Controls.Add(this.label3);
			this.panel2.Controls.Add(this.radForceReplace);
			this.panel2.Controls.Add(this.verticalLine1);
			this.panel2.Controls.Add(this.destDir);
			this.panel2.Controls.Add(this.chkAddChildDir);
			this.panel2.Controls.Add(this.chkChangeRetainFileDir);
			this.panel2.Controls.Add(this.chkRetainScrFileDatetimer);
			this.panel2.Controls.Add(this.chkChangeAfterDeleteScrFile);
			this.panel2.Controls.Add(this.label2);
			this.panel2.Location = new System.Drawing.Point(17, 461);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(668, 146);
			this.panel2.TabIndex = 3;
			// 
			// radSkip
			// 
			this.radSkip.AutoSize = true;
			this.radSkip.Location = new System.Drawing.Point(396, 118);
			this.radSkip.Name = "radSkip";
			this.radSkip.Size = new System.Drawing.Size(47, 16);
			this.radSkip.TabIndex = 22;
			this.radSkip.Text = "跳过";
			this.toolTip1.SetToolTip(this.radSkip, "遇到同名目标时不替换，直接跳过");
			this.radSkip.UseVisualStyleBackColor = true;
			// 
			// radKeep
			// 
			this.radKeep.AutoSize = true;
			this.radKeep.Location = new System.Drawing.Point(396, 96);
			this.radKeep.Name = "radKeep";
			this.radKeep.Size = new System.Drawing.Size(119, 16);
			this.radKeep.TabIndex = 21;
			this.radKeep.Text = "保留同名目标文件";
			this.toolTip1.SetToolTip(this.radKeep, "新的目标文件的生成规则是：在同名目标文件后加一个GUID");
			this.radKeep.UseVisualStyleBackColor = true;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(368, 54);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(155, 12);
			this.label3.TabIndex = 18;
			this.label3.Text = "替换时同名文件的处理方式:";
			// 
			// radForceReplace
			// 
			this.radForceReplace.AutoSize = true;
			this.radForceReplace.Checked = true;
			this.radForceReplace.Location = new System.Drawing.Point(396, 74);
			this.radForceReplace.Name = "radForceReplace";
			this.radForceReplace.Size = new System.Drawing.Size(71, 16);
			this.radForceReplace.TabIndex = 20;
			this.radForceReplace.TabStop = true;
			this.radForceReplace.Text = "覆盖文件";
			this.toolTip1.SetToolTip(this.radForceReplace, "生成目标文件时，覆盖旧的目标文件");
			this.radForceReplace.UseVisualStyleBackColor = true;
			// 
			// verticalLine1
			// 
			this.verticalLine1.Location = new System.Drawing.Point(342, 41);
			this.verticalLine1.Name = "verticalLine1";
			this.verticalLine1.Size = new System.Drawing.Size(3, 100);
			this.verticalLine1.TabIndex = 16;
			// 
			// destDir
			// 
			this.destDir.AllowMultiSelect = false;
			this.destDir.ButtonName = "选择输出目录";
			this.destDir.InitialFileName = null;
			this.destDir.Location = new System.Drawing.Point(75, 15);
			this.destDir.Name = "destDir";
			this.destDir.Size = new System.Drawing.Size(574, 26);
			this.destDir.TabIndex = 5;
			this.destDir.Title = "选择文件夹";
			// 
			// chkAddChildDir
			// 
			this.chkAddChildDir.AutoSize = true;
			this.chkAddChildDir.Checked = true;
			this.chkAddChildDir.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkAddChildDir.Location = new System.Drawing.Point(12, 54);
			this.chkAddChildDir.Name = "chkAddChildDir";
			this.chkAddChildDir.Size = new System.Drawing.Size(168, 16);
			this.chkAddChildDir.TabIndex = 10;
			this.chkAddChildDir.Text = "添加文件夹时包含子文件夹";
			this.chkAddChildDir.UseVisualStyleBackColor = true;
			// 
			// chkChangeRetainFileDir
			// 
			this.chkChangeRetainFileDir.AutoSize = true;
			this.chkChangeRetainFileDir.Checked = true;
			this.chkChangeRetainFileDir.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkChangeRetainFileDir.Location = new System.Drawing.Point(12, 118);
			this.chkChangeRetainFileDir.Name = "chkChangeRetainFileDir";
			this.chkChangeRetainFileDir.Size = new System.Drawing.Size(168, 16);
			this.chkChangeRetainFileDir.TabIndex = 13;
			this.chkChangeRetainFileDir.Text = "转换时保留文件的目录结构";
			this.chkChangeRetainFileDir.UseVisualStyleBackColor = true;
			// 
			// chkRetainScrFileDatetimer
			// 
			this.chkRetainScrFileDatetimer.AutoSize = true;
			this.chkRetainScrFileDatetimer.Location = new System.Drawing.Point(12, 96);
			this.chkRetainScrFileDatetimer.Name = "chkRetainScrFileDatetimer";
			this.chkRetainScrFileDatetimer.Size = new System.Drawing.Size(144, 16);
			this.chkRetainScrFileDatetimer.TabIndex = 12;
			this.chkRetainScrFileDatetimer.Text = "保留源文件的修改时间";
			this.chkRetainScrFileDatetimer.UseVisualStyleBackColor = true;
			// 
			// chkChangeAfterDeleteScrFile
			// 
			this.chkChangeAfterDeleteScrFile.AutoSize = true;
			this.chkChangeAfterDeleteScrFile.Location = new System.Drawing.Point(12, 74);
			this.chkChangeAfterDeleteScrFile.Name = "chkChangeAfterDeleteScrFile";
			this.chkChangeAfterDeleteScrFile.Size = new System.Drawing.Size(120, 16);
			this.chkChangeAfterDeleteScrFile.TabIndex = 11;
			this.chkChangeAfterDeleteScrFile.Text = "转换后删除源文件";
			this.chkChangeAfterDeleteScrFile.UseVisualStyleBackColor = true;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(9, 22);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(59, 12);
			this.label2.TabIndex = 9;
			this.label2.Text = "输出目录:";
			// 
			// kHorizontalLine1
			// 
			this.kHorizontalLine1.Location = new System.Drawing.Point(17, 613);
			this.kHorizontalLine1.Name = "kHorizontalLine1";
			this.kHorizontalLine1.Size = new System.Drawing.Size(666, 3);
			this.kHorizontalLine1.TabIndex = 4;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(499, 623);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 31;
			this.btnOK.Text = "确定";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(606, 623);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 32;
			this.btnCancel.Text = "取消";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnPassword
			// 
			this.btnPassword.Location = new System.Drawing.Point(20, 623);
			this.btnPassword.Name = "btnPassword";
			this.btnPassword.Size = new System.Drawing.Size(75, 23);
			this.btnPassword.TabIndex = 7;
			this.btnPassword.Text = "密码...";
			this.btnPassword.UseVisualStyleBackColor = true;
			this.btnPassword.Visible = false;
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.cmbFormat);
			this.panel3.Controls.Add(this.label1);
			this.panel3.Location = new System.Drawing.Point(20, 9);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(661, 39);
			this.panel3.TabIndex = 8;
			// 
			// cmbFormat
			// 
			this.cmbFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbFormat.FormattingEnabled = true;
			this.cmbFormat.Location = new System.Drawing.Point(72, 8);
			this.cmbFormat.Name = "cmbFormat";
			this.cmbFormat.Size = new System.Drawing.Size(574, 20);
			this.cmbFormat.TabIndex = 1;
			this.cmbFormat.SelectedIndexChanged += new System.EventHandler(this.cmbFormat_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(9, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(59, 12);
			this.label1.TabIndex = 2;
			this.label1.Text = "转换类型:";
			// 
			// FrmFormatConverter
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(699, 657);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.btnPassword);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.kHorizontalLine1);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Name = "FrmFormatConverter";
			this.Text = "格式转化";
			this.panel1.ResumeLayout(false);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel1.PerformLayout();
			this.splitContainer1.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.splitContainer2.Panel1.ResumeLayout(false);
			this.splitContainer2.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
			this.splitContainer2.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion 代码

		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton btnAdd;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripButton btnAll;
		private System.Windows.Forms.ToolStripButton btnSelectPart;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripButton btnClear;
		private System.Windows.Forms.SplitContainer splitContainer2;
		/// <summary>
		/// Has check boxes, and its AfterCheck and AfterSelect events drive the file list and the
		/// selection model.
		/// </summary>
		private System.Windows.Forms.TreeView treeDirs;
		/// <summary>
		/// Column order must match the sub-items built in UpdateListFile.
		/// </summary>
		private System.Windows.Forms.ListView lstFiles;
		private System.Windows.Forms.ColumnHeader fileName;
		private System.Windows.Forms.ColumnHeader modifyDatetime;
		private System.Windows.Forms.ColumnHeader fileType;
		private System.Windows.Forms.ColumnHeader fileSize;
		private System.Windows.Forms.Panel panel2;
		/// <summary>
		/// Its TextBox text, trimmed, is read as the output folder.
		/// </summary>
		private LANLAVAN.CustomControls.KSelectDir destDir;
		private System.Windows.Forms.CheckBox chkAddChildDir;
		private System.Windows.Forms.CheckBox chkChangeRetainFileDir;
		private System.Windows.Forms.CheckBox chkRetainScrFileDatetimer;
		private System.Windows.Forms.CheckBox chkChangeAfterDeleteScrFile;
		private System.Windows.Forms.Label label2;
		private LANLAVAN.CustomControls.KHorizontalLine kHorizontalLine1;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnPassword;
		private LANLAVAN.CustomControls.VerticalLine verticalLine1;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.ComboBox cmbFormat;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.RadioButton radForceReplace;
		private System.Windows.Forms.RadioButton radKeep;
		private System.Windows.Forms.RadioButton radSkip;
		private System.Windows.Forms.ToolTip toolTip1;
	}
}
