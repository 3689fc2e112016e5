namespace SymeLia.ProfessionalTab.Functions.ChangeNumberSymbol
{
    partial class FrmChangeNumberSymbol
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
            this.SuspendLayout();
            // 
            // FrmChangeNumberSymbol
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 251);
            this.Name = "FrmChangeNumberSymbol";
            this.Text = "修改数字正负";
            this.Load += new System.EventHandler(this.FrmChangeNumberSymbol_Load);
            this.ResumeLayout(false);

        }
    }
}
