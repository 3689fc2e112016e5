namespace LANLAVAN.Dlg.WorkbookAndSheets
{
    partial class FrmSplitSheets4SpeedVersion
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.fraMergeOptions = new System.Windows.Forms.GroupBox();
            this.optNewWorkbook = new System.Windows.Forms.RadioButton();
            this.optCurrenWorkbook = new System.Windows.Forms.RadioButton();
            this.chkIgnoreFormat = new System.Windows.Forms.CheckBox();
            this.chkFormulaTransformationValue = new System.Windows.Forms.CheckBox();
            this.cmdOk = new System.Windows.Forms.Button();
            this.cmkCancel = new System.Windows.Forms.Button();
            this.fraProgress = new System.Windows.Forms.ProgressBar();
            this.lblSummary = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.txtDirectory = new LANLAVAN.CustomControls.KSelectDir();
            this.cmbSecondarySplitFields = new System.Windows.Forms.ComboBox();
            this.cmbMainSplitFields = new System.Windows.Forms.ComboBox();
            this.cmbHeadingRows = new System.Windows.Forms.ComboBox();
            this.chkTitle = new System.Windows.Forms.CheckBox();
            this.txtSelectedRange = new LANLAVAN.CustomControls.KRefEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.fraMergeOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // fraMergeOptions
            // 
            this.fraMergeOptions.Controls.Add(this.optNewWorkbook);
            this.fraMergeOptions.Controls.Add(this.optCurrenWorkbook);
            this.fraMergeOptions.Controls.Add(this.chkIgnoreFormat);
            this.fraMergeOptions.Controls.Add(this.chkFormulaTransformationValue);
            this.fraMergeOptions.Location = new System.Drawing.Point(17, 87);
            this.fraMergeOptions.Name = "fraMergeOptions";
            this.fraMergeOptions.Size = new System.Drawing.Size(533, 88);
            this.fraMergeOptions.TabIndex = 20;
            this.fraMergeOptions.TabStop = false;
            this.fraMergeOptions.Text = "拆分选项";
            // 
            // optNewWorkbook
            // 
            this.optNewWorkbook.AutoSize = true;
            this.optNewWorkbook.Location = new System.Drawing.Point(296, 20);
            this.optNewWorkbook.Name = "optNewWorkbook";
            this.optNewWorkbook.Size = new System.Drawing.Size(203, 16);
            this.optNewWorkbook.TabIndex = 22;
            this.optNewWorkbook.Text = "所有拆分项保存到独立的新工作簿";
            this.optNewWorkbook.UseVisualStyleBackColor = true;
            this.optNewWorkbook.CheckedChanged += new System.EventHandler(this.optNewWorkbook_CheckedChanged);
            // 
            // optCurrenWorkbook
            // 
            this.optCurrenWorkbook.AutoSize = true;
            this.optCurrenWorkbook.Checked = true;
            this.optCurrenWorkbook.Location = new System.Drawing.Point(18, 20);
            this.optCurrenWorkbook.Name = "optCurrenWorkbook";
            this.optCurrenWorkbook.Size = new System.Drawing.Size(191, 16);
            this.optCurrenWorkbook.TabIndex = 21;
            this.optCurrenWorkbook.TabStop = true;
            this.optCurrenWorkbook.Text = "所有拆分项保存到当前工作簿中";
            this.optCurrenWorkbook.UseVisualStyleBackColor = true;
            this.optCurrenWorkbook.CheckedChanged += new System.EventHandler(this.optCurrenWorkbook_CheckedChanged);
            // 
            // chkIgnoreFormat
            // 
            this.chkIgnoreFormat.AutoSize = true;
            this.chkIgnoreFormat.Checked = true;
            this.chkIgnoreFormat.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkIgnoreFormat.Enabled = false;
            this.chkIgnoreFormat.Location = new System.Drawing.Point(198, 63);
            this.chkIgnoreFormat.Name = "chkIgnoreFormat";
            this.chkIgnoreFormat.Size = new System.Drawing.Size(72, 16);
            this.chkIgnoreFormat.TabIndex = 25;
            this.chkIgnoreFormat.Text = "忽略格式";
            this.chkIgnoreFormat.UseVisualStyleBackColor = true;
            // 
            // chkFormulaTransformationValue
            // 
            this.chkFormulaTransformationValue.AutoSize = true;
            this.chkFormulaTransformationValue.Checked = true;
            this.chkFormulaTransformationValue.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkFormulaTransformationValue.Enabled = false;
            this.chkFormulaTransformationValue.Location = new System.Drawing.Point(18, 64);
            this.chkFormulaTransformationValue.Name = "chkFormulaTransformationValue";
            this.chkFormulaTransformationValue.Size = new System.Drawing.Size(84, 16);
            this.chkFormulaTransformationValue.TabIndex = 24;
            this.chkFormulaTransformationValue.Text = "公式转为值";
            this.chkFormulaTransformationValue.UseVisualStyleBackColor = true;
            // 
            // cmdOk
            // 
            this.cmdOk.Location = new System.Drawing.Point(365, 215);
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.Size = new System.Drawing.Size(75, 22);
            this.cmdOk.TabIndex = 27;
            this.cmdOk.Text = "分拆";
            this.cmdOk.UseVisualStyleBackColor = true;
            this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
            // 
            // cmkCancel
            // 
            this.cmkCancel.Location = new System.Drawing.Point(477, 215);
            this.cmkCancel.Name = "cmkCancel";
            this.cmkCancel.Size = new System.Drawing.Size(75, 22);
            this.cmkCancel.TabIndex = 28;
            this.cmkCancel.Text = "退出";
            this.cmkCancel.UseVisualStyleBackColor = true;
            this.cmkCancel.Click += new System.EventHandler(this.cmkCancel_Click);
            // 
            // fraProgress
            // 
            this.fraProgress.Location = new System.Drawing.Point(17, 221);
            this.fraProgress.Name = "fraProgress";
            this.fraProgress.Size = new System.Drawing.Size(292, 13);
            this.fraProgress.TabIndex = 3;
            this.fraProgress.Visible = false;
            // 
            // lblSummary
            // 
            this.lblSummary.AutoSize = true;
            this.lblSummary.Location = new System.Drawing.Point(17, 225);
            this.lblSummary.Name = "lblSummary";
            this.lblSummary.Size = new System.Drawing.Size(221, 12);
            this.lblSummary.TabIndex = 4;
            this.lblSummary.Text = "数据较多，需要较长时间，请耐心等待！";
            this.lblSummary.Visible = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(17, 190);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(113, 12);
            this.label3.TabIndex = 9;
            this.label3.Text = "拆分结果存放文件夹";
            // 
            // txtDirectory
            // 
            this.txtDirectory.AllowMultiSelect = false;
            this.txtDirectory.ButtonName = null;
            this.txtDirectory.InitialFileName = null;
            this.txtDirectory.Location = new System.Drawing.Point(133, 182);
            this.txtDirectory.Name = "txtDirectory";
            this.txtDirectory.Size = new System.Drawing.Size(417, 26);
            this.txtDirectory.TabIndex = 26;
            this.txtDirectory.Title = "please_dir";
            this.txtDirectory.Load += new System.EventHandler(this.txtDirectory_Load);
            // 
            // cmbSecondarySplitFields
            // 
            this.cmbSecondarySplitFields.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSecondarySplitFields.FormattingEnabled = true;
            this.cmbSecondarySplitFields.Location = new System.Drawing.Point(428, 38);
            this.cmbSecondarySplitFields.Name = "cmbSecondarySplitFields";
            this.cmbSecondarySplitFields.Size = new System.Drawing.Size(121, 20);
            this.cmbSecondarySplitFields.TabIndex = 5;
            this.cmbSecondarySplitFields.Visible = false;
            // 
            // cmbMainSplitFields
            // 
            this.cmbMainSplitFields.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMainSplitFields.FormattingEnabled = true;
            this.cmbMainSplitFields.Location = new System.Drawing.Point(106, 38);
            this.cmbMainSplitFields.Name = "cmbMainSplitFields";
            this.cmbMainSplitFields.Size = new System.Drawing.Size(121, 20);
            this.cmbMainSplitFields.TabIndex = 4;
            this.cmbMainSplitFields.SelectedIndexChanged += new System.EventHandler(this.cmbMainSplitFields_SelectedIndexChanged);
            // 
            // cmbHeadingRows
            // 
            this.cmbHeadingRows.FormattingEnabled = true;
            this.cmbHeadingRows.Location = new System.Drawing.Point(465, 11);
            this.cmbHeadingRows.Name = "cmbHeadingRows";
            this.cmbHeadingRows.Size = new System.Drawing.Size(60, 20);
            this.cmbHeadingRows.TabIndex = 3;
            this.cmbHeadingRows.SelectedIndexChanged += new System.EventHandler(this.cmbHeadingRows_SelectedIndexChanged);
            this.cmbHeadingRows.Click += new System.EventHandler(this.cmbHeadingRows_Click);
            this.cmbHeadingRows.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbHeadingRows_KeyPress);
            // 
            // chkTitle
            // 
            this.chkTitle.AutoSize = true;
            this.chkTitle.Checked = true;
            this.chkTitle.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkTitle.Location = new System.Drawing.Point(318, 13);
            this.chkTitle.Name = "chkTitle";
            this.chkTitle.Size = new System.Drawing.Size(144, 16);
            this.chkTitle.TabIndex = 2;
            this.chkTitle.Text = "包含表格标题，位于前";
            this.chkTitle.UseVisualStyleBackColor = true;
            this.chkTitle.CheckedChanged += new System.EventHandler(this.chkTitle_CheckedChanged);
            // 
            // txtSelectedRange
            // 
            this.txtSelectedRange.IsShowValue = false;
            this.txtSelectedRange.Location = new System.Drawing.Point(106, 10);
            this.txtSelectedRange.Name = "txtSelectedRange";
            this.txtSelectedRange.SelectRange = null;
            this.txtSelectedRange.Size = new System.Drawing.Size(143, 23);
            this.txtSelectedRange.TabIndex = 1;
            this.txtSelectedRange.RegionChange += new System.EventHandler(this.txtSelectedRange_RegionChange);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 12);
            this.label1.TabIndex = 13;
            this.label1.Text = "目标数据区域";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(14, 42);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 13;
            this.label2.Text = "拆分字段";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(357, 42);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 12);
            this.label4.TabIndex = 13;
            this.label4.Text = "次拆分字段";
            this.label4.Visible = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(532, 15);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(17, 12);
            this.label5.TabIndex = 14;
            this.label5.Text = "行";
            // 
            // FrmSplitSheets4SpeedVersion
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(562, 253);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtSelectedRange);
            this.Controls.Add(this.chkTitle);
            this.Controls.Add(this.cmbHeadingRows);
            this.Controls.Add(this.cmbMainSplitFields);
            this.Controls.Add(this.cmbSecondarySplitFields);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtDirectory);
            this.Controls.Add(this.lblSummary);
            this.Controls.Add(this.fraProgress);
            this.Controls.Add(this.cmkCancel);
            this.Controls.Add(this.cmdOk);
            this.Controls.Add(this.fraMergeOptions);
            this.Name = "FrmSplitSheets4SpeedVersion";
            this.Text = "拆分工作表 - 极速版";
            this.Load += new System.EventHandler(this.FrmMergeSheets_Load);
            this.fraMergeOptions.ResumeLayout(false);
            this.fraMergeOptions.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.GroupBox fraMergeOptions;
        private System.Windows.Forms.RadioButton optNewWorkbook;
        private System.Windows.Forms.RadioButton optCurrenWorkbook;
        private System.Windows.Forms.CheckBox chkIgnoreFormat;
        private System.Windows.Forms.CheckBox chkFormulaTransformationValue;
        private System.Windows.Forms.Button cmdOk;
        private System.Windows.Forms.Button cmkCancel;
        private System.Windows.Forms.ProgressBar fraProgress;
        private System.Windows.Forms.Label lblSummary;
        private System.Windows.Forms.Label label3;
        private LANLAVAN.CustomControls.KSelectDir txtDirectory;
        private System.Windows.Forms.ComboBox cmbSecondarySplitFields;
        private System.Windows.Forms.ComboBox cmbMainSplitFields;
        private System.Windows.Forms.ComboBox cmbHeadingRows;
        private System.Windows.Forms.CheckBox chkTitle;
        private LANLAVAN.CustomControls.KRefEdit txtSelectedRange;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
    }
}
