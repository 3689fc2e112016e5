using LANLAVAN.CustomControls;

namespace LANLAVAN.Dlg.CellAndRange
{
    partial class FrmDeleteObject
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
            this.chkDeleteDrawingObject = new System.Windows.Forms.CheckBox();
            this.chkDeleteChart = new System.Windows.Forms.CheckBox();
            this.chkDeleteAX = new System.Windows.Forms.CheckBox();
            this.chkDeleteSmartArt = new System.Windows.Forms.CheckBox();
            this.chkDeleteComment = new System.Windows.Forms.CheckBox();
            this.chkDeleteOthers = new System.Windows.Forms.CheckBox();
            this.chkDeleteForm = new System.Windows.Forms.CheckBox();
            this.chkDeleteGraphic = new System.Windows.Forms.CheckBox();
            this.lblObjectType = new LANLAVAN.CustomControls.KLabel();
            this.lblRange = new LANLAVAN.CustomControls.KLabel();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.chkSelectedSheet = new LANLAVAN.CustomControls.KRegion();
            this.chkAllDelete = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // chkDeleteDrawingObject
            // 
            this.chkDeleteDrawingObject.AutoSize = true;
            this.chkDeleteDrawingObject.Checked = true;
            this.chkDeleteDrawingObject.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkDeleteDrawingObject.Location = new System.Drawing.Point(38, 33);
            this.chkDeleteDrawingObject.Name = "chkDeleteDrawingObject";
            this.chkDeleteDrawingObject.Text = "图片";
            this.chkDeleteDrawingObject.Size = new System.Drawing.Size(66, 16);
            this.chkDeleteDrawingObject.TabIndex = 0;
            this.chkDeleteDrawingObject.UseVisualStyleBackColor = true;
            this.chkDeleteDrawingObject.Click += new System.EventHandler(this.chkDeleteDrawingObject_Click);
            // 
            // chkDeleteChart
            // 
            this.chkDeleteChart.AutoSize = true;
            this.chkDeleteChart.Checked = true;
            this.chkDeleteChart.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkDeleteChart.Location = new System.Drawing.Point(38, 64);
            this.chkDeleteChart.Name = "chkDeleteChart";
            this.chkDeleteChart.Text = "图表";
            this.chkDeleteChart.Size = new System.Drawing.Size(66, 16);
            this.chkDeleteChart.TabIndex = 1;
            this.chkDeleteChart.UseVisualStyleBackColor = true;
            this.chkDeleteChart.Click += new System.EventHandler(this.chkDeleteChart_Click);
            // 
            // chkDeleteAX
            // 
            this.chkDeleteAX.AutoSize = true;
            this.chkDeleteAX.Checked = true;
            this.chkDeleteAX.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkDeleteAX.Location = new System.Drawing.Point(38, 95);
            this.chkDeleteAX.Name = "chkDeleteAX";
            this.chkDeleteAX.Text = "ActiveX 控件";
            this.chkDeleteAX.Size = new System.Drawing.Size(66, 16);
            this.chkDeleteAX.TabIndex = 2;
            this.chkDeleteAX.UseVisualStyleBackColor = true;
            this.chkDeleteAX.Click += new System.EventHandler(this.checkBox1_Click);
            // 
            // chkDeleteSmartArt
            // 
            this.chkDeleteSmartArt.AutoSize = true;
            this.chkDeleteSmartArt.Checked = true;
            this.chkDeleteSmartArt.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkDeleteSmartArt.Location = new System.Drawing.Point(116, 33);
            this.chkDeleteSmartArt.Name = "chkDeleteSmartArt";
            this.chkDeleteSmartArt.Text = "SmartArt";
            this.chkDeleteSmartArt.Size = new System.Drawing.Size(90, 16);
            this.chkDeleteSmartArt.TabIndex = 3;
            this.chkDeleteSmartArt.UseVisualStyleBackColor = true;
            this.chkDeleteSmartArt.Click += new System.EventHandler(this.chkDeleteSmartArt_Click);
            // 
            // chkDeleteComment
            // 
            this.chkDeleteComment.AutoSize = true;
            this.chkDeleteComment.Checked = true;
            this.chkDeleteComment.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkDeleteComment.Location = new System.Drawing.Point(218, 33);
            this.chkDeleteComment.Name = "chkDeleteComment";
            this.chkDeleteComment.Text = "文本框";
            this.chkDeleteComment.Size = new System.Drawing.Size(66, 16);
            this.chkDeleteComment.TabIndex = 6;
            this.chkDeleteComment.UseVisualStyleBackColor = true;
            this.chkDeleteComment.Click += new System.EventHandler(this.chkDeleteComment_Click);
            // 
            // chkDeleteOthers
            // 
            this.chkDeleteOthers.AutoSize = true;
            this.chkDeleteOthers.Checked = true;
            this.chkDeleteOthers.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkDeleteOthers.Location = new System.Drawing.Point(116, 64);
            this.chkDeleteOthers.Name = "chkDeleteOthers";
            this.chkDeleteOthers.Text = "其他对象";
            this.chkDeleteOthers.Size = new System.Drawing.Size(90, 16);
            this.chkDeleteOthers.TabIndex = 4;
            this.chkDeleteOthers.UseVisualStyleBackColor = true;
            this.chkDeleteOthers.Click += new System.EventHandler(this.chkDeleteOthers_Click);
            // 
            // chkDeleteForm
            // 
            this.chkDeleteForm.AutoSize = true;
            this.chkDeleteForm.Checked = true;
            this.chkDeleteForm.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkDeleteForm.Location = new System.Drawing.Point(218, 64);
            this.chkDeleteForm.Name = "chkDeleteForm";
            this.chkDeleteForm.Text = "窗体控件";
            this.chkDeleteForm.Size = new System.Drawing.Size(84, 16);
            this.chkDeleteForm.TabIndex = 7;
            this.chkDeleteForm.UseVisualStyleBackColor = true;
            this.chkDeleteForm.Click += new System.EventHandler(this.chkDeleteForm_Click);
            // 
            // chkDeleteGraphic
            // 
            this.chkDeleteGraphic.AutoSize = true;
            this.chkDeleteGraphic.Checked = true;
            this.chkDeleteGraphic.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkDeleteGraphic.Location = new System.Drawing.Point(116, 95);
            this.chkDeleteGraphic.Name = "chkDeleteGraphic";
            this.chkDeleteGraphic.Text = "图形";
            this.chkDeleteGraphic.Size = new System.Drawing.Size(90, 16);
            this.chkDeleteGraphic.TabIndex = 5;
            this.chkDeleteGraphic.UseVisualStyleBackColor = true;
            this.chkDeleteGraphic.Click += new System.EventHandler(this.chkDeleteGraphic_Click);
            // 
            // lblObjectType
            // 
            this.lblObjectType.Location = new System.Drawing.Point(22, 12);
            this.lblObjectType.Name = "lblObjectType";
            this.lblObjectType.Caption = "对象类型";
            this.lblObjectType.Size = new System.Drawing.Size(273, 15);
            this.lblObjectType.TabIndex = 1;
            this.lblObjectType.TabStop = false;
            // 
            // lblRange
            // 
            this.lblRange.Location = new System.Drawing.Point(22, 126);
            this.lblRange.Name = "lblRange";
            this.lblRange.Caption = "范围";
            this.lblRange.Size = new System.Drawing.Size(273, 16);
            this.lblRange.TabIndex = 11;
            this.lblRange.TabStop = false;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(53, 332);
            this.btnOK.Name = "btnOK";
            this.btnOK.Text = "确定";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 100;
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(209, 332);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Text = "取消";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 101;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // chkSelectedSheet
            // 
            this.chkSelectedSheet.Location = new System.Drawing.Point(25, 141);
            this.chkSelectedSheet.Name = "chkSelectedSheet";
            this.chkSelectedSheet.Size = new System.Drawing.Size(272, 147);
            this.chkSelectedSheet.TabIndex = 10;
            // 
            // chkAllDelete
            // 
            this.chkAllDelete.AutoSize = true;
            this.chkAllDelete.Checked = true;
            this.chkAllDelete.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAllDelete.Location = new System.Drawing.Point(38, 303);
            this.chkAllDelete.Name = "chkAllDelete";
            this.chkAllDelete.Text = "全部对象";
            this.chkAllDelete.Size = new System.Drawing.Size(90, 16);
            this.chkAllDelete.TabIndex = 99;
            this.chkAllDelete.UseVisualStyleBackColor = true;
            this.chkAllDelete.Click += new System.EventHandler(this.chkAllDelete_Click);
            // 
            // FrmDeleteObject
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(318, 365);
            this.Controls.Add(this.chkAllDelete);
            this.Controls.Add(this.chkSelectedSheet);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblRange);
            this.Controls.Add(this.lblObjectType);
            this.Controls.Add(this.chkDeleteForm);
            this.Controls.Add(this.chkDeleteGraphic);
            this.Controls.Add(this.chkDeleteOthers);
            this.Controls.Add(this.chkDeleteComment);
            this.Controls.Add(this.chkDeleteSmartArt);
            this.Controls.Add(this.chkDeleteAX);
            this.Controls.Add(this.chkDeleteChart);
            this.Controls.Add(this.chkDeleteDrawingObject);
            this.Name = "FrmDeleteObject";
            this.Text = "删除对象";
            this.Load += new System.EventHandler(this.FrmDeleteObject_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.CheckBox chkDeleteDrawingObject;
        private System.Windows.Forms.CheckBox chkDeleteChart;
        private System.Windows.Forms.CheckBox chkDeleteAX;
        private System.Windows.Forms.CheckBox chkDeleteSmartArt;
        private System.Windows.Forms.CheckBox chkDeleteComment;
        private System.Windows.Forms.CheckBox chkDeleteOthers;
        private System.Windows.Forms.CheckBox chkDeleteForm;
        private System.Windows.Forms.CheckBox chkDeleteGraphic;
        private LANLAVAN.CustomControls.KLabel lblObjectType;
        private LANLAVAN.CustomControls.KLabel lblRange;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private LANLAVAN.CustomControls.KRegion chkSelectedSheet;
        private System.Windows.Forms.CheckBox chkAllDelete;
    }
}
