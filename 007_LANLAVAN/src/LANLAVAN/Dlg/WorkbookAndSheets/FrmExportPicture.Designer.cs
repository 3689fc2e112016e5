namespace LANLAVAN.Dlg.WorkbookAndSheets
{
    partial class FrmExportPicture
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private CustomControls.KLabel klabel11;
        private System.Windows.Forms.RadioButton Rad_XlCute;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox Txt_exportName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button Btn_cancel;
        private System.Windows.Forms.Button Btn_Ok;
        private System.Windows.Forms.RadioButton Rad_Picture;
        private System.Windows.Forms.RadioButton Rad_MemJpg;
        private System.Windows.Forms.RadioButton Rad_Jpg;
        private System.Windows.Forms.RadioButton Rod_XlPng;
        private System.Windows.Forms.RadioButton Rad_XlEmf;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton Rad_MemPng;
        private System.Windows.Forms.RadioButton Rad_PngTrans;
        private System.Windows.Forms.RadioButton Rad_MemBmp;        
        private System.Windows.Forms.RadioButton Rad_MemEmf;
        private System.Windows.Forms.RadioButton Rad_MemGif;
        private CustomControls.KSelectDir ksd;
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.Rad_Picture = new System.Windows.Forms.RadioButton();
            this.Rad_XlCute = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.Rad_MemJpg = new System.Windows.Forms.RadioButton();
            this.Rad_Jpg = new System.Windows.Forms.RadioButton();
            this.Rad_XlEmf = new System.Windows.Forms.RadioButton();
            this.Rod_XlPng = new System.Windows.Forms.RadioButton();
            this.klabel11 = new LANLAVAN.CustomControls.KLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.Txt_exportName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.Btn_cancel = new System.Windows.Forms.Button();
            this.Btn_Ok = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.Rad_MemPng = new System.Windows.Forms.RadioButton();
            this.Rad_PngTrans = new System.Windows.Forms.RadioButton();
            this.Rad_MemBmp = new System.Windows.Forms.RadioButton();
            this.Rad_MemEmf = new System.Windows.Forms.RadioButton();
            this.Rad_MemGif = new System.Windows.Forms.RadioButton();
            this.ksd = new LANLAVAN.CustomControls.KSelectDir();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.Rad_Picture);
            this.groupBox1.Controls.Add(this.Rad_XlCute);
            this.groupBox1.Location = new System.Drawing.Point(23, 21);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(157, 87);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "区域";
            // 
            // Rad_Picture
            // 
            this.Rad_Picture.AutoSize = true;
            this.Rad_Picture.Checked = true;
            this.Rad_Picture.Location = new System.Drawing.Point(24, 54);
            this.Rad_Picture.Name = "Rad_Picture";
            this.Rad_Picture.Size = new System.Drawing.Size(125, 16);
            this.Rad_Picture.TabIndex = 1;
            this.Rad_Picture.TabStop = true;
            this.Rad_Picture.Text = "粘贴图片的区域";
            this.Rad_Picture.UseVisualStyleBackColor = true;
            this.Rad_Picture.CheckedChanged += new System.EventHandler(this.Rad_Picture_CheckedChanged);
            // 
            // Rad_XlCute
            // 
            this.Rad_XlCute.AutoSize = true;
            this.Rad_XlCute.Location = new System.Drawing.Point(24, 24);
            this.Rad_XlCute.Name = "Rad_XlCute";
            this.Rad_XlCute.Size = new System.Drawing.Size(125, 16);
            this.Rad_XlCute.TabIndex = 0;
            this.Rad_XlCute.Text = "Excel选择的区域";
            this.Rad_XlCute.UseVisualStyleBackColor = true;
            this.Rad_XlCute.CheckedChanged += new System.EventHandler(this.Rad_XlCute_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.Rad_MemJpg);
            this.groupBox2.Controls.Add(this.Rad_Jpg);
            this.groupBox2.Controls.Add(this.Rad_XlEmf);
            this.groupBox2.Controls.Add(this.Rod_XlPng);
            this.groupBox2.Location = new System.Drawing.Point(193, 21);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(244, 87);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "格式";
            // 
            // Rad_MemJpg
            // 
            this.Rad_MemJpg.AutoSize = true;
            this.Rad_MemJpg.Location = new System.Drawing.Point(139, 54);
            this.Rad_MemJpg.Name = "Rad_MemJpg";
            this.Rad_MemJpg.Size = new System.Drawing.Size(101, 16);
            this.Rad_MemJpg.TabIndex = 6;
            this.Rad_MemJpg.Text = "JPG格式";
            this.Rad_MemJpg.UseVisualStyleBackColor = true;
            // 
            // Rad_Jpg
            // 
            this.Rad_Jpg.AutoSize = true;
            this.Rad_Jpg.Location = new System.Drawing.Point(26, 54);
            this.Rad_Jpg.Name = "Rad_Jpg";
            this.Rad_Jpg.Size = new System.Drawing.Size(101, 16);
            this.Rad_Jpg.TabIndex = 4;
            this.Rad_Jpg.Text = "JPG格式";
            this.Rad_Jpg.UseVisualStyleBackColor = true;
            this.Rad_Jpg.CheckedChanged += new System.EventHandler(this.Rad_Jpg_CheckedChanged);
            // 
            // Rad_XlEmf
            // 
            this.Rad_XlEmf.AutoSize = true;
            this.Rad_XlEmf.Location = new System.Drawing.Point(139, 24);
            this.Rad_XlEmf.Name = "Rad_XlEmf";
            this.Rad_XlEmf.Size = new System.Drawing.Size(101, 16);
            this.Rad_XlEmf.TabIndex = 5;
            this.Rad_XlEmf.Text = "Emf格式";
            this.Rad_XlEmf.UseVisualStyleBackColor = true;
            // 
            // Rod_XlPng
            // 
            this.Rod_XlPng.AutoSize = true;
            this.Rod_XlPng.Checked = true;
            this.Rod_XlPng.Location = new System.Drawing.Point(26, 24);
            this.Rod_XlPng.Name = "Rod_XlPng";
            this.Rod_XlPng.Size = new System.Drawing.Size(101, 16);
            this.Rod_XlPng.TabIndex = 3;
            this.Rod_XlPng.TabStop = true;
            this.Rod_XlPng.Text = "Png格式";
            this.Rod_XlPng.UseVisualStyleBackColor = true;
            // 
            // klabel11
            // 
            this.klabel11.Caption = "注意：不能和图表、图片、形状等对象一起明导出。\r\n导出请先全部取消选择。";
            this.klabel11.Location = new System.Drawing.Point(23, 129);
            this.klabel11.Name = "klabel11";
            this.klabel11.Size = new System.Drawing.Size(414, 15);
            this.klabel11.TabIndex = 1;
            this.klabel11.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(23, 203);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(71, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "导出位置";
            // 
            // Txt_exportName
            // 
            this.Txt_exportName.Location = new System.Drawing.Point(108, 238);
            this.Txt_exportName.Name = "Txt_exportName";
            this.Txt_exportName.Size = new System.Drawing.Size(87, 21);
            this.Txt_exportName.TabIndex = 14;
            this.Txt_exportName.Text = "单元格区域";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(23, 242);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(83, 12);
            this.label2.TabIndex = 5;
            this.label2.Text = "导出文件名";
            // 
            // Btn_cancel
            // 
            this.Btn_cancel.Location = new System.Drawing.Point(362, 238);
            this.Btn_cancel.Name = "Btn_cancel";
            this.Btn_cancel.Size = new System.Drawing.Size(75, 23);
            this.Btn_cancel.TabIndex = 16;
            this.Btn_cancel.Text = "取消";
            this.Btn_cancel.UseVisualStyleBackColor = true;
            this.Btn_cancel.Click += new System.EventHandler(this.Btn_cancel_Click);
            // 
            // Btn_Ok
            // 
            this.Btn_Ok.Location = new System.Drawing.Point(219, 237);
            this.Btn_Ok.Name = "Btn_Ok";
            this.Btn_Ok.Size = new System.Drawing.Size(75, 23);
            this.Btn_Ok.TabIndex = 15;
            this.Btn_Ok.Text = "确认保存";
            this.Btn_Ok.UseVisualStyleBackColor = true;
            this.Btn_Ok.Click += new System.EventHandler(this.Btn_Ok_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.Rad_MemPng);
            this.panel1.Controls.Add(this.Rad_PngTrans);
            this.panel1.Controls.Add(this.Rad_MemBmp);
            this.panel1.Controls.Add(this.Rad_MemEmf);
            this.panel1.Controls.Add(this.Rad_MemGif);
            this.panel1.Location = new System.Drawing.Point(23, 146);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(411, 34);
            this.panel1.TabIndex = 7;
            // 
            // Rad_MemPng
            // 
            this.Rad_MemPng.AutoSize = true;
            this.Rad_MemPng.Location = new System.Drawing.Point(256, 9);
            this.Rad_MemPng.Name = "Rad_MemPng";
            this.Rad_MemPng.Size = new System.Drawing.Size(65, 16);
            this.Rad_MemPng.TabIndex = 11;
            this.Rad_MemPng.Text = "PNG格式";
            this.Rad_MemPng.UseVisualStyleBackColor = true;
            // 
            // Rad_PngTrans
            // 
            this.Rad_PngTrans.AutoSize = true;
            this.Rad_PngTrans.Location = new System.Drawing.Point(178, 9);
            this.Rad_PngTrans.Name = "Rad_PngTrans";
            this.Rad_PngTrans.Size = new System.Drawing.Size(59, 16);
            this.Rad_PngTrans.TabIndex = 10;
            this.Rad_PngTrans.Text = "PNG透明";
            this.Rad_PngTrans.UseVisualStyleBackColor = true;
            // 
            // Rad_MemBmp
            // 
            this.Rad_MemBmp.AutoSize = true;
            this.Rad_MemBmp.Location = new System.Drawing.Point(340, 9);
            this.Rad_MemBmp.Name = "Rad_MemBmp";
            this.Rad_MemBmp.Size = new System.Drawing.Size(59, 16);
            this.Rad_MemBmp.TabIndex = 12;
            this.Rad_MemBmp.Text = "BMP格式";
            this.Rad_MemBmp.UseVisualStyleBackColor = true;
            // 
            // Rad_MemEmf
            // 
            this.Rad_MemEmf.AutoSize = true;
            this.Rad_MemEmf.Location = new System.Drawing.Point(100, 9);
            this.Rad_MemEmf.Name = "Rad_MemEmf";
            this.Rad_MemEmf.Size = new System.Drawing.Size(59, 16);
            this.Rad_MemEmf.TabIndex = 9;
            this.Rad_MemEmf.Text = "EMF格式";
            this.Rad_MemEmf.UseVisualStyleBackColor = true;
            // 
            // Rad_MemGif
            // 
            this.Rad_MemGif.AutoSize = true;
            this.Rad_MemGif.Checked = true;
            this.Rad_MemGif.Location = new System.Drawing.Point(22, 9);
            this.Rad_MemGif.Name = "Rad_MemGif";
            this.Rad_MemGif.Size = new System.Drawing.Size(59, 16);
            this.Rad_MemGif.TabIndex = 8;
            this.Rad_MemGif.TabStop = true;
            this.Rad_MemGif.Text = "GIF格式";
            this.Rad_MemGif.UseVisualStyleBackColor = true;
            // 
            // ksd
            // 
            this.ksd.Location = new System.Drawing.Point(100, 196);
            this.ksd.Name = "ksd";
            this.ksd.Size = new System.Drawing.Size(337, 26);
            this.ksd.TabIndex = 17;
            // 
            // FrmExportPicture
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(458, 271);
            this.Controls.Add(this.ksd);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.Btn_Ok);
            this.Controls.Add(this.Btn_cancel);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.Txt_exportName);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.klabel11);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "FrmExportPicture";
            this.Text = "导出图片";
            this.Load += new System.EventHandler(this.FrmExportPicture_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
