namespace SymeLia.ProfessionalTab.Group.PrintLabel
{
    partial class FrmPrintLabelRule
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
            this.refEdit = new LANLAVAN.CustomControls.KRefEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.cbxFieldType = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.grpCommon = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cbxCommonField = new System.Windows.Forms.ComboBox();
            this.grpBarCode = new System.Windows.Forms.GroupBox();
            this.cbxBarCodeType = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.cbxBarCodeField = new System.Windows.Forms.ComboBox();
            this.grpQrCode = new System.Windows.Forms.GroupBox();
            this.cbxInterval = new System.Windows.Forms.ComboBox();
            this.btnSubtract = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.btnAdd = new System.Windows.Forms.Button();
            this.lstTarget = new System.Windows.Forms.ListBox();
            this.lstSource = new System.Windows.Forms.ListBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.grpTotal = new System.Windows.Forms.GroupBox();
            this.cbxSpec4Total = new System.Windows.Forms.ComboBox();
            this.ckxTotalInfront = new System.Windows.Forms.CheckBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.cbxFields4Total = new System.Windows.Forms.ComboBox();
            this.grpCommon.SuspendLayout();
            this.grpBarCode.SuspendLayout();
            this.grpQrCode.SuspendLayout();
            this.grpTotal.SuspendLayout();
            this.SuspendLayout();
            // 
            // refEdit
            // 
            this.refEdit.ActiveWindow = null;
            this.refEdit.IsActiveParentForm = true;
            this.refEdit.IsShowValue = false;
            this.refEdit.Location = new System.Drawing.Point(12, 24);
            this.refEdit.Name = "refEdit";
            this.refEdit.SelectRange = null;
            this.refEdit.Size = new System.Drawing.Size(175, 18);
            this.refEdit.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 11);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 4;
            this.label1.Text = "模板位置：";
            // 
            // cbxFieldType
            // 
            this.cbxFieldType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxFieldType.FormattingEnabled = true;
            this.cbxFieldType.Items.AddRange(new object[] {
            "常规",
            "图片",
            "条形码",
            "二维码",
            "第{}个，共{}个"});
            this.cbxFieldType.Location = new System.Drawing.Point(12, 66);
            this.cbxFieldType.Margin = new System.Windows.Forms.Padding(2);
            this.cbxFieldType.Name = "cbxFieldType";
            this.cbxFieldType.Size = new System.Drawing.Size(176, 20);
            this.cbxFieldType.TabIndex = 13;
            this.cbxFieldType.SelectedIndexChanged += new System.EventHandler(this.cbxFieldType_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 53);
            this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 12;
            this.label3.Text = "字段类别：";
            // 
            // grpCommon
            // 
            this.grpCommon.Controls.Add(this.label2);
            this.grpCommon.Controls.Add(this.cbxCommonField);
            this.grpCommon.Location = new System.Drawing.Point(213, 226);
            this.grpCommon.Margin = new System.Windows.Forms.Padding(2);
            this.grpCommon.Name = "grpCommon";
            this.grpCommon.Padding = new System.Windows.Forms.Padding(2);
            this.grpCommon.Size = new System.Drawing.Size(172, 81);
            this.grpCommon.TabIndex = 17;
            this.grpCommon.TabStop = false;
            this.grpCommon.Text = "常规/图片";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 21);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 13;
            this.label2.Text = "对应字段：";
            // 
            // cbxCommonField
            // 
            this.cbxCommonField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxCommonField.FormattingEnabled = true;
            this.cbxCommonField.Location = new System.Drawing.Point(8, 38);
            this.cbxCommonField.Margin = new System.Windows.Forms.Padding(2);
            this.cbxCommonField.Name = "cbxCommonField";
            this.cbxCommonField.Size = new System.Drawing.Size(156, 20);
            this.cbxCommonField.TabIndex = 12;
            // 
            // grpBarCode
            // 
            this.grpBarCode.Controls.Add(this.cbxBarCodeType);
            this.grpBarCode.Controls.Add(this.label5);
            this.grpBarCode.Controls.Add(this.label4);
            this.grpBarCode.Controls.Add(this.cbxBarCodeField);
            this.grpBarCode.Location = new System.Drawing.Point(213, 54);
            this.grpBarCode.Margin = new System.Windows.Forms.Padding(2);
            this.grpBarCode.Name = "grpBarCode";
            this.grpBarCode.Padding = new System.Windows.Forms.Padding(2);
            this.grpBarCode.Size = new System.Drawing.Size(172, 110);
            this.grpBarCode.TabIndex = 18;
            this.grpBarCode.TabStop = false;
            this.grpBarCode.Text = "条形码";
            // 
            // cbxBarCodeType
            // 
            this.cbxBarCodeType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxBarCodeType.FormattingEnabled = true;
            this.cbxBarCodeType.Items.AddRange(new object[] {
            "AZTEC",
            "CODABAR",
            "CODE_39",
            "CODE_93",
            "CODE_128",
            "DATA_MATRIX",
            "EAN_8",
            "EAN_13",
            "ITF",
            "PDF_417",
            "UPC_A",
            "UPC_E",
            "MSI",
            "PLESSEY"});
            this.cbxBarCodeType.Location = new System.Drawing.Point(8, 82);
            this.cbxBarCodeType.Margin = new System.Windows.Forms.Padding(2);
            this.cbxBarCodeType.Name = "cbxBarCodeType";
            this.cbxBarCodeType.Size = new System.Drawing.Size(156, 20);
            this.cbxBarCodeType.TabIndex = 17;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(8, 66);
            this.label5.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(77, 12);
            this.label5.TabIndex = 16;
            this.label5.Text = "条形码类别：";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(8, 19);
            this.label4.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 12);
            this.label4.TabIndex = 13;
            this.label4.Text = "对应字段：";
            // 
            // cbxBarCodeField
            // 
            this.cbxBarCodeField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxBarCodeField.FormattingEnabled = true;
            this.cbxBarCodeField.Location = new System.Drawing.Point(8, 38);
            this.cbxBarCodeField.Margin = new System.Windows.Forms.Padding(2);
            this.cbxBarCodeField.Name = "cbxBarCodeField";
            this.cbxBarCodeField.Size = new System.Drawing.Size(156, 20);
            this.cbxBarCodeField.TabIndex = 12;
            // 
            // grpQrCode
            // 
            this.grpQrCode.Controls.Add(this.cbxInterval);
            this.grpQrCode.Controls.Add(this.btnSubtract);
            this.grpQrCode.Controls.Add(this.label6);
            this.grpQrCode.Controls.Add(this.btnAdd);
            this.grpQrCode.Controls.Add(this.lstTarget);
            this.grpQrCode.Controls.Add(this.lstSource);
            this.grpQrCode.Location = new System.Drawing.Point(14, 106);
            this.grpQrCode.Margin = new System.Windows.Forms.Padding(2);
            this.grpQrCode.Name = "grpQrCode";
            this.grpQrCode.Padding = new System.Windows.Forms.Padding(2);
            this.grpQrCode.Size = new System.Drawing.Size(172, 173);
            this.grpQrCode.TabIndex = 19;
            this.grpQrCode.TabStop = false;
            this.grpQrCode.Text = "二维码";
            // 
            // cbxInterval
            // 
            this.cbxInterval.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxInterval.FormattingEnabled = true;
            this.cbxInterval.Items.AddRange(new object[] {
            ",",
            "、",
            "-",
            "\\",
            "/",
            ">",
            "\\n",
            "\\t"});
            this.cbxInterval.Location = new System.Drawing.Point(92, 146);
            this.cbxInterval.Margin = new System.Windows.Forms.Padding(2);
            this.cbxInterval.Name = "cbxInterval";
            this.cbxInterval.Size = new System.Drawing.Size(74, 20);
            this.cbxInterval.TabIndex = 6;
            // 
            // btnSubtract
            // 
            this.btnSubtract.Location = new System.Drawing.Point(79, 87);
            this.btnSubtract.Margin = new System.Windows.Forms.Padding(2);
            this.btnSubtract.Name = "btnSubtract";
            this.btnSubtract.Size = new System.Drawing.Size(15, 26);
            this.btnSubtract.TabIndex = 5;
            this.btnSubtract.Text = "<";
            this.btnSubtract.UseVisualStyleBackColor = true;
            this.btnSubtract.Click += new System.EventHandler(this.btnSubtract_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(10, 150);
            this.label6.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(77, 12);
            this.label6.TabIndex = 3;
            this.label6.Text = "字段间隔符：";
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(79, 42);
            this.btnAdd.Margin = new System.Windows.Forms.Padding(2);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(15, 25);
            this.btnAdd.TabIndex = 2;
            this.btnAdd.Text = ">";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // lstTarget
            // 
            this.lstTarget.FormattingEnabled = true;
            this.lstTarget.ItemHeight = 12;
            this.lstTarget.Location = new System.Drawing.Point(97, 21);
            this.lstTarget.Margin = new System.Windows.Forms.Padding(2);
            this.lstTarget.Name = "lstTarget";
            this.lstTarget.Size = new System.Drawing.Size(69, 112);
            this.lstTarget.TabIndex = 1;
            // 
            // lstSource
            // 
            this.lstSource.FormattingEnabled = true;
            this.lstSource.ItemHeight = 12;
            this.lstSource.Location = new System.Drawing.Point(8, 21);
            this.lstSource.Margin = new System.Windows.Forms.Padding(2);
            this.lstSource.Name = "lstSource";
            this.lstSource.Size = new System.Drawing.Size(69, 112);
            this.lstSource.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(134, 293);
            this.btnOK.Margin = new System.Windows.Forms.Padding(2);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(52, 24);
            this.btnOK.TabIndex = 20;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // grpTotal
            // 
            this.grpTotal.Controls.Add(this.cbxSpec4Total);
            this.grpTotal.Controls.Add(this.ckxTotalInfront);
            this.grpTotal.Controls.Add(this.label9);
            this.grpTotal.Controls.Add(this.label8);
            this.grpTotal.Controls.Add(this.cbxFields4Total);
            this.grpTotal.Location = new System.Drawing.Point(416, 136);
            this.grpTotal.Margin = new System.Windows.Forms.Padding(2);
            this.grpTotal.Name = "grpTotal";
            this.grpTotal.Padding = new System.Windows.Forms.Padding(2);
            this.grpTotal.Size = new System.Drawing.Size(172, 142);
            this.grpTotal.TabIndex = 22;
            this.grpTotal.TabStop = false;
            this.grpTotal.Text = "第{}页，共{}页";
            this.grpTotal.Visible = false;
            // 
            // cbxSpec4Total
            // 
            this.cbxSpec4Total.FormattingEnabled = true;
            this.cbxSpec4Total.Location = new System.Drawing.Point(87, 102);
            this.cbxSpec4Total.Margin = new System.Windows.Forms.Padding(2);
            this.cbxSpec4Total.Name = "cbxSpec4Total";
            this.cbxSpec4Total.Size = new System.Drawing.Size(61, 20);
            this.cbxSpec4Total.TabIndex = 17;
            // 
            // ckxTotalInfront
            // 
            this.ckxTotalInfront.AutoSize = true;
            this.ckxTotalInfront.Location = new System.Drawing.Point(10, 74);
            this.ckxTotalInfront.Margin = new System.Windows.Forms.Padding(2);
            this.ckxTotalInfront.Name = "ckxTotalInfront";
            this.ckxTotalInfront.Size = new System.Drawing.Size(102, 16);
            this.ckxTotalInfront.TabIndex = 16;
            this.ckxTotalInfront.Text = "共{}页 在前面";
            this.ckxTotalInfront.UseVisualStyleBackColor = true;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(8, 106);
            this.label9.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(77, 12);
            this.label9.TabIndex = 14;
            this.label9.Text = "字段间隔符：";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(8, 21);
            this.label8.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(65, 12);
            this.label8.TabIndex = 13;
            this.label8.Text = "对应字段：";
            // 
            // cbxFields4Total
            // 
            this.cbxFields4Total.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxFields4Total.FormattingEnabled = true;
            this.cbxFields4Total.Location = new System.Drawing.Point(8, 38);
            this.cbxFields4Total.Margin = new System.Windows.Forms.Padding(2);
            this.cbxFields4Total.Name = "cbxFields4Total";
            this.cbxFields4Total.Size = new System.Drawing.Size(156, 20);
            this.cbxFields4Total.TabIndex = 12;
            // 
            // FrmPrintLabelRule
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(202, 332);
            this.Controls.Add(this.grpTotal);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.grpQrCode);
            this.Controls.Add(this.grpBarCode);
            this.Controls.Add(this.grpCommon);
            this.Controls.Add(this.cbxFieldType);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.refEdit);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "FrmPrintLabelRule";
            this.Text = "新增数据对应规则";
            this.Load += new System.EventHandler(this.FrmAddPrintLabelRule_Load);
            this.Controls.SetChildIndex(this.refEdit, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.cbxFieldType, 0);
            this.Controls.SetChildIndex(this.grpCommon, 0);
            this.Controls.SetChildIndex(this.grpBarCode, 0);
            this.Controls.SetChildIndex(this.grpQrCode, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.grpTotal, 0);
            this.grpCommon.ResumeLayout(false);
            this.grpCommon.PerformLayout();
            this.grpBarCode.ResumeLayout(false);
            this.grpBarCode.PerformLayout();
            this.grpQrCode.ResumeLayout(false);
            this.grpQrCode.PerformLayout();
            this.grpTotal.ResumeLayout(false);
            this.grpTotal.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private LANLAVAN.CustomControls.KRefEdit refEdit;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbxFieldType;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox grpCommon;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cbxCommonField;
        private System.Windows.Forms.GroupBox grpBarCode;
        private System.Windows.Forms.ComboBox cbxBarCodeType;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox cbxBarCodeField;
        private System.Windows.Forms.GroupBox grpQrCode;
        private System.Windows.Forms.ComboBox cbxInterval;
        private System.Windows.Forms.Button btnSubtract;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.ListBox lstTarget;
        private System.Windows.Forms.ListBox lstSource;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.GroupBox grpTotal;
        private System.Windows.Forms.ComboBox cbxSpec4Total;
        private System.Windows.Forms.CheckBox ckxTotalInfront;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox cbxFields4Total;
    }
}
