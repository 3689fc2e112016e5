namespace LANLAVAN.Dlg.CellAndRange
{
    partial class FrmFreePaste
    {
        private System.ComponentModel.IContainer components = null;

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
            this.lblPasteType = new LANLAVAN.CustomControls.KLabel();
            this.rdoChooseAll = new System.Windows.Forms.RadioButton();
            this.rdoFormat = new System.Windows.Forms.RadioButton();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.pnlFormat = new System.Windows.Forms.Panel();
            this.chkWithComment = new System.Windows.Forms.CheckBox();
            this.chkWithValidation = new System.Windows.Forms.CheckBox();
            this.chkClear = new System.Windows.Forms.CheckBox();
            this.chkBackgroundFilter = new System.Windows.Forms.CheckBox();
            this.chkFontFilter = new System.Windows.Forms.CheckBox();
            this.chkFormulaFilter = new System.Windows.Forms.CheckBox();
            this.chkValueFilter = new System.Windows.Forms.CheckBox();
            this.lblFormat = new LANLAVAN.CustomControls.KLabel();
            this.pnlFilter = new System.Windows.Forms.Panel();
            this.rdoOption3 = new System.Windows.Forms.RadioButton();
            this.rdoOption2 = new System.Windows.Forms.RadioButton();
            this.rdoOption6 = new System.Windows.Forms.RadioButton();
            this.rdoOption5 = new System.Windows.Forms.RadioButton();
            this.rdoOption4 = new System.Windows.Forms.RadioButton();
            this.rdoOption1 = new System.Windows.Forms.RadioButton();
            this.lblFilter = new LANLAVAN.CustomControls.KLabel();
            this.pnlFormat.SuspendLayout();
            this.pnlFilter.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblPasteType
            // 
            this.lblPasteType.Caption = "";
            this.lblPasteType.Location = new System.Drawing.Point(20, 21);
            this.lblPasteType.Name = "lblPasteType";
            this.lblPasteType.Size = new System.Drawing.Size(252, 15);
            this.lblPasteType.TabIndex = 0;
            this.lblPasteType.TabStop = false;
            // 
            // rdoChooseAll
            // 
            this.rdoChooseAll.AutoSize = true;
            this.rdoChooseAll.Checked = true;
            this.rdoChooseAll.Location = new System.Drawing.Point(39, 42);
            this.rdoChooseAll.Name = "rdoChooseAll";
            this.rdoChooseAll.Size = new System.Drawing.Size(101, 16);
            this.rdoChooseAll.TabIndex = 1;
            this.rdoChooseAll.TabStop = true;
            this.rdoChooseAll.Text = "选择粘贴内容";
            this.rdoChooseAll.UseVisualStyleBackColor = true;
            this.rdoChooseAll.CheckedChanged += new System.EventHandler(this.rdoChooseAll_CheckedChanged);
            // 
            // rdoFormat
            // 
            this.rdoFormat.AutoSize = true;
            this.rdoFormat.Location = new System.Drawing.Point(166, 42);
            this.rdoFormat.Name = "rdoFormat";
            this.rdoFormat.Size = new System.Drawing.Size(89, 16);
            this.rdoFormat.TabIndex = 2;
            this.rdoFormat.Text = "粘贴方式";
            this.rdoFormat.UseVisualStyleBackColor = true;
            this.rdoFormat.CheckedChanged += new System.EventHandler(this.rdoFormat_CheckedChanged);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(197, 238);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 101;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(30, 238);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 100;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // pnlFormat
            // 
            this.pnlFormat.Controls.Add(this.chkWithComment);
            this.pnlFormat.Controls.Add(this.chkWithValidation);
            this.pnlFormat.Controls.Add(this.chkClear);
            this.pnlFormat.Controls.Add(this.chkBackgroundFilter);
            this.pnlFormat.Controls.Add(this.chkFontFilter);
            this.pnlFormat.Controls.Add(this.chkFormulaFilter);
            this.pnlFormat.Controls.Add(this.chkValueFilter);
            this.pnlFormat.Controls.Add(this.lblFormat);
            this.pnlFormat.Location = new System.Drawing.Point(20, 84);
            this.pnlFormat.Name = "pnlFormat";
            this.pnlFormat.Size = new System.Drawing.Size(260, 124);
            this.pnlFormat.TabIndex = 10;
            // 
            // chkWithComment
            // 
            this.chkWithComment.AutoSize = true;
            this.chkWithComment.Checked = true;
            this.chkWithComment.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkWithComment.Location = new System.Drawing.Point(146, 77);
            this.chkWithComment.Name = "chkWithComment";
            this.chkWithComment.Size = new System.Drawing.Size(90, 16);
            this.chkWithComment.TabIndex = 17;
            this.chkWithComment.Text = "批注";
            this.chkWithComment.UseVisualStyleBackColor = true;
            // 
            // chkWithValidation
            // 
            this.chkWithValidation.AutoSize = true;
            this.chkWithValidation.Checked = true;
            this.chkWithValidation.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkWithValidation.Location = new System.Drawing.Point(146, 52);
            this.chkWithValidation.Name = "chkWithValidation";
            this.chkWithValidation.Size = new System.Drawing.Size(66, 16);
            this.chkWithValidation.TabIndex = 16;
            this.chkWithValidation.Text = "有效性";
            this.chkWithValidation.UseVisualStyleBackColor = true;
            this.chkWithValidation.CheckedChanged += new System.EventHandler(this.chkWithValidation_CheckedChanged);
            // 
            // chkClear
            // 
            this.chkClear.AutoSize = true;
            this.chkClear.Location = new System.Drawing.Point(146, 27);
            this.chkClear.Name = "chkClear";
            this.chkClear.Size = new System.Drawing.Size(66, 16);
            this.chkClear.TabIndex = 15;
            this.chkClear.Text = "跳过空单元格";
            this.chkClear.UseVisualStyleBackColor = true;
            this.chkClear.CheckedChanged += new System.EventHandler(this.chkClear_CheckedChanged);
            // 
            // chkBackgroundFilter
            // 
            this.chkBackgroundFilter.AutoSize = true;
            this.chkBackgroundFilter.Checked = true;
            this.chkBackgroundFilter.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkBackgroundFilter.Location = new System.Drawing.Point(19, 102);
            this.chkBackgroundFilter.Name = "chkBackgroundFilter";
            this.chkBackgroundFilter.Size = new System.Drawing.Size(102, 16);
            this.chkBackgroundFilter.TabIndex = 14;
            this.chkBackgroundFilter.Text = "背景色";
            this.chkBackgroundFilter.UseVisualStyleBackColor = true;
            // 
            // chkFontFilter
            // 
            this.chkFontFilter.AutoSize = true;
            this.chkFontFilter.Checked = true;
            this.chkFontFilter.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkFontFilter.Location = new System.Drawing.Point(19, 77);
            this.chkFontFilter.Name = "chkFontFilter";
            this.chkFontFilter.Size = new System.Drawing.Size(66, 16);
            this.chkFontFilter.TabIndex = 13;
            this.chkFontFilter.Text = "字体";
            this.chkFontFilter.UseVisualStyleBackColor = true;
            // 
            // chkFormulaFilter
            // 
            this.chkFormulaFilter.AutoSize = true;
            this.chkFormulaFilter.Checked = true;
            this.chkFormulaFilter.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkFormulaFilter.Location = new System.Drawing.Point(19, 52);
            this.chkFormulaFilter.Name = "chkFormulaFilter";
            this.chkFormulaFilter.Size = new System.Drawing.Size(66, 16);
            this.chkFormulaFilter.TabIndex = 12;
            this.chkFormulaFilter.Text = "公式";
            this.chkFormulaFilter.UseVisualStyleBackColor = true;
            // 
            // chkValueFilter
            // 
            this.chkValueFilter.AutoSize = true;
            this.chkValueFilter.Checked = true;
            this.chkValueFilter.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkValueFilter.Location = new System.Drawing.Point(19, 27);
            this.chkValueFilter.Name = "chkValueFilter";
            this.chkValueFilter.Size = new System.Drawing.Size(66, 16);
            this.chkValueFilter.TabIndex = 11;
            this.chkValueFilter.Text = "数值";
            this.chkValueFilter.UseVisualStyleBackColor = true;
            // 
            // lblFormat
            // 
            this.lblFormat.Caption = "";
            this.lblFormat.Location = new System.Drawing.Point(5, 6);
            this.lblFormat.Name = "lblFormat";
            this.lblFormat.Size = new System.Drawing.Size(252, 15);
            this.lblFormat.TabIndex = 10;
            this.lblFormat.TabStop = false;
            // 
            // pnlFilter
            // 
            this.pnlFilter.Controls.Add(this.rdoOption3);
            this.pnlFilter.Controls.Add(this.rdoOption2);
            this.pnlFilter.Controls.Add(this.rdoOption6);
            this.pnlFilter.Controls.Add(this.rdoOption5);
            this.pnlFilter.Controls.Add(this.rdoOption4);
            this.pnlFilter.Controls.Add(this.rdoOption1);
            this.pnlFilter.Controls.Add(this.lblFilter);
            this.pnlFilter.Location = new System.Drawing.Point(303, 84);
            this.pnlFilter.Name = "pnlFilter";
            this.pnlFilter.Size = new System.Drawing.Size(260, 124);
            this.pnlFilter.TabIndex = 10;
            // 
            // rdoOption3
            // 
            this.rdoOption3.AutoSize = true;
            this.rdoOption3.Location = new System.Drawing.Point(21, 93);
            this.rdoOption3.Name = "rdoOption3";
            this.rdoOption3.Size = new System.Drawing.Size(71, 16);
            this.rdoOption3.TabIndex = 13;
            this.rdoOption3.Text = "公式和数字格式";
            this.rdoOption3.UseVisualStyleBackColor = true;
            // 
            // rdoOption2
            // 
            this.rdoOption2.AutoSize = true;
            this.rdoOption2.Location = new System.Drawing.Point(21, 60);
            this.rdoOption2.Name = "rdoOption2";
            this.rdoOption2.Size = new System.Drawing.Size(95, 16);
            this.rdoOption2.TabIndex = 12;
            this.rdoOption2.Text = "值和数字格式";
            this.rdoOption2.UseVisualStyleBackColor = true;
            // 
            // rdoOption6
            // 
            this.rdoOption6.AutoSize = true;
            this.rdoOption6.Location = new System.Drawing.Point(134, 93);
            this.rdoOption6.Name = "rdoOption6";
            this.rdoOption6.Size = new System.Drawing.Size(83, 16);
            this.rdoOption6.TabIndex = 16;
            this.rdoOption6.Text = "格式";
            this.rdoOption6.UseVisualStyleBackColor = true;
            // 
            // rdoOption5
            // 
            this.rdoOption5.AutoSize = true;
            this.rdoOption5.Location = new System.Drawing.Point(134, 60);
            this.rdoOption5.Name = "rdoOption5";
            this.rdoOption5.Size = new System.Drawing.Size(83, 16);
            this.rdoOption5.TabIndex = 15;
            this.rdoOption5.Text = "列宽";
            this.rdoOption5.UseVisualStyleBackColor = true;
            // 
            // rdoOption4
            // 
            this.rdoOption4.AutoSize = true;
            this.rdoOption4.Location = new System.Drawing.Point(134, 26);
            this.rdoOption4.Name = "rdoOption4";
            this.rdoOption4.Size = new System.Drawing.Size(83, 16);
            this.rdoOption4.TabIndex = 14;
            this.rdoOption4.Text = "除边框外全部";
            this.rdoOption4.UseVisualStyleBackColor = true;
            // 
            // rdoOption1
            // 
            this.rdoOption1.AutoSize = true;
            this.rdoOption1.Checked = true;
            this.rdoOption1.Location = new System.Drawing.Point(21, 27);
            this.rdoOption1.Name = "rdoOption1";
            this.rdoOption1.Size = new System.Drawing.Size(107, 16);
            this.rdoOption1.TabIndex = 11;
            this.rdoOption1.TabStop = true;
            this.rdoOption1.Text = "全部";
            this.rdoOption1.UseVisualStyleBackColor = true;
            // 
            // lblFilter
            // 
            this.lblFilter.Caption = "";
            this.lblFilter.Location = new System.Drawing.Point(5, 6);
            this.lblFilter.Name = "lblFilter";
            this.lblFilter.Size = new System.Drawing.Size(252, 15);
            this.lblFilter.TabIndex = 10;
            this.lblFilter.TabStop = false;
            // 
            // FrmFreePaste
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(300, 276);
            this.Controls.Add(this.pnlFilter);
            this.Controls.Add(this.pnlFormat);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.rdoFormat);
            this.Controls.Add(this.rdoChooseAll);
            this.Controls.Add(this.lblPasteType);
            this.Name = "FrmFreePaste";
            this.Text = "选择性粘贴";
            this.Load += new System.EventHandler(this.Form_FreePaste_Load);
            this.pnlFormat.ResumeLayout(false);
            this.pnlFormat.PerformLayout();
            this.pnlFilter.ResumeLayout(false);
            this.pnlFilter.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private LANLAVAN.CustomControls.KLabel lblPasteType;
        private System.Windows.Forms.RadioButton rdoChooseAll;
        private System.Windows.Forms.RadioButton rdoFormat;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Panel pnlFormat;
        private System.Windows.Forms.CheckBox chkWithComment;
        private System.Windows.Forms.CheckBox chkWithValidation;
        private System.Windows.Forms.CheckBox chkClear;
        private System.Windows.Forms.CheckBox chkBackgroundFilter;
        private System.Windows.Forms.CheckBox chkFontFilter;
        private System.Windows.Forms.CheckBox chkFormulaFilter;
        private System.Windows.Forms.CheckBox chkValueFilter;
        private LANLAVAN.CustomControls.KLabel lblFormat;
        private System.Windows.Forms.Panel pnlFilter;
        private LANLAVAN.CustomControls.KLabel lblFilter;
        private System.Windows.Forms.RadioButton rdoOption3;
        private System.Windows.Forms.RadioButton rdoOption2;
        private System.Windows.Forms.RadioButton rdoOption6;
        private System.Windows.Forms.RadioButton rdoOption5;
        private System.Windows.Forms.RadioButton rdoOption4;
        private System.Windows.Forms.RadioButton rdoOption1;
    }
}
