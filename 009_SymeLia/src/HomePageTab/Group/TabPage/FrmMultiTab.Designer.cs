namespace SymeLia.HomePageTab.Group.TabPage
{
    partial class FrmMultiTab
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.tabControlExtraWorkbooks = new TradeWright.UI.Forms.TabControlExtra();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.panel1.SuspendLayout();
            this.tabControlExtraWorkbooks.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tabControlExtraWorkbooks);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1209, 34);
            this.panel1.TabIndex = 0;
            this.panel1.DoubleClick += new System.EventHandler(this.panel1_DoubleClick);
            // 
            // tabControlExtraWorkbooks
            // 
            this.tabControlExtraWorkbooks.Controls.Add(this.tabPage2);
            this.tabControlExtraWorkbooks.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.tabControlExtraWorkbooks.DisplayStyle = TradeWright.UI.Forms.TabStyle.Chrome;
            this.tabControlExtraWorkbooks.DisplayStyleProvider.BlendStyle = TradeWright.UI.Forms.BlendStyle.Normal;
            this.tabControlExtraWorkbooks.DisplayStyleProvider.BorderColorDisabled = System.Drawing.SystemColors.ControlLight;
            this.tabControlExtraWorkbooks.DisplayStyleProvider.BorderColorFocused = System.Drawing.Color.FromArgb(127, 157, 185);
            this.tabControlExtraWorkbooks.DisplayStyleProvider.BorderColorHighlighted = System.Drawing.SystemColors.ControlDark;
            this.tabControlExtraWorkbooks.DisplayStyleProvider.BorderColorSelected = System.Drawing.SystemColors.ControlDark;
            this.tabControlExtraWorkbooks.DisplayStyleProvider.BorderColorUnselected = System.Drawing.SystemColors.ControlDark;
            this.tabControlExtraWorkbooks.DisplayStyleProvider.CloserButtonFillColorFocused = System.Drawing.Color.Empty;
            this.tabControlExtraWorkbooks.DisplayStyleProvider.CloserButtonFillColorFocusedActive = System.Drawing.Color.FromArgb(244, 159, 148);
            this.tabControlExtraWorkbooks.DisplayStyleProvider.CloserButtonFillColorHighlighted = System.Drawing.Color.Empty;
            this.tabControlExtraWorkbooks.DisplayStyleProvider.CloserButtonFillColorHighlightedActive = System.Drawing.Color.FromArgb(244, 159, 148);
            this.tabControlExtraWorkbooks.DisplayStyleProvider.CloserButtonFillColorSelected = System.Drawing.Color.Empty;
            this.tabControlExtraWorkbooks.DisplayStyleProvider.CloserButtonFillColorSelectedActive = System.Drawing.Color.FromArgb(244, 159, 148);
            this.tabControlExtraWorkbooks.DisplayStyleProvider.CloserButtonFillColorUnselected = System.Drawing.Color.Empty;
            this.tabControlExtraWorkbooks.DisplayStyleProvider.CloserButtonOutlineColorFocused = System.Drawing.Color.Empty;
            this.tabControlExtraWorkbooks.DisplayStyleProvider.CloserButtonOutlineColorFocusedActive = System.Drawing.Color.FromArgb(209, 106, 94);
            this.tabControlExtraWorkbooks.DisplayStyleProvider.CloserButtonOutlineColorHighlighted = System.Drawing.Color.Empty;
            this.tabControlExtraWorkbooks.DisplayStyleProvider.CloserButtonOutlineColorHighlightedActive = System.Drawing.Color.FromArgb(209, 106, 94);
            this.tabControlExtraWorkbooks.DisplayStyleProvider.CloserButtonOutlineColorSelected = System.Drawing.Color.Empty;
            this.tabControlExtraWorkbooks.DisplayStyleProvider.CloserButtonOutlineColorSelectedActive = System.Drawing.Color.FromArgb(209, 106, 94);
            this.tabControlExtraWorkbooks.DisplayStyleProvider.CloserButtonOutlineColorUnselected = System.Drawing.Color.Empty;
            this.tabControlExtraWorkbooks.DisplayStyleProvider.CloserColorFocused = System.Drawing.Color.Black;
            this.tabControlExtraWorkbooks.DisplayStyleProvider.CloserColorFocusedActive = System.Drawing.Color.White;
            this.tabControlExtraWorkbooks.DisplayStyleProvider.CloserColorHighlighted = System.Drawing.Color.Black;
            this.tabControlExtraWorkbooks.DisplayStyleProvider.CloserColorHighlightedActive = System.Drawing.Color.White;
            this.tabControlExtraWorkbooks.DisplayStyleProvider.CloserColorSelected = System.Drawing.Color.Black;
            this.tabControlExtraWorkbooks.DisplayStyleProvider.CloserColorSelectedActive = System.Drawing.Color.White;
            this.tabControlExtraWorkbooks.DisplayStyleProvider.CloserColorUnselected = System.Drawing.Color.Empty;
            this.tabControlExtraWorkbooks.DisplayStyleProvider.FocusTrack = false;
            this.tabControlExtraWorkbooks.DisplayStyleProvider.HotTrack = true;
            this.tabControlExtraWorkbooks.DisplayStyleProvider.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tabControlExtraWorkbooks.DisplayStyleProvider.Opacity = 1F;
            this.tabControlExtraWorkbooks.DisplayStyleProvider.Overlap = 16;
            this.tabControlExtraWorkbooks.DisplayStyleProvider.Padding = new System.Drawing.Point(16, 5);
            this.tabControlExtraWorkbooks.DisplayStyleProvider.PageBackgroundColorDisabled = System.Drawing.SystemColors.Control;
            this.tabControlExtraWorkbooks.DisplayStyleProvider.PageBackgroundColorFocused = System.Drawing.SystemColors.ControlLight;
            this.tabControlExtraWorkbooks.DisplayStyleProvider.PageBackgroundColorHighlighted = System.Drawing.SystemColors.Control;
            this.tabControlExtraWorkbooks.DisplayStyleProvider.PageBackgroundColorSelected = System.Drawing.SystemColors.ControlLightLight;
            this.tabControlExtraWorkbooks.DisplayStyleProvider.PageBackgroundColorUnselected = System.Drawing.SystemColors.Control;
            this.tabControlExtraWorkbooks.DisplayStyleProvider.SelectedTabIsLarger = false;
            this.tabControlExtraWorkbooks.DisplayStyleProvider.ShowTabCloser = true;
            this.tabControlExtraWorkbooks.DisplayStyleProvider.TabColorDisabled1 = System.Drawing.SystemColors.Control;
            this.tabControlExtraWorkbooks.DisplayStyleProvider.TabColorDisabled2 = System.Drawing.SystemColors.Control;
            this.tabControlExtraWorkbooks.DisplayStyleProvider.TabColorFocused1 = System.Drawing.SystemColors.ControlLight;
            this.tabControlExtraWorkbooks.DisplayStyleProvider.TabColorFocused2 = System.Drawing.SystemColors.ControlLight;
            this.tabControlExtraWorkbooks.DisplayStyleProvider.TabColorHighLighted1 = System.Drawing.SystemColors.Control;
            this.tabControlExtraWorkbooks.DisplayStyleProvider.TabColorHighLighted2 = System.Drawing.SystemColors.Control;
            this.tabControlExtraWorkbooks.DisplayStyleProvider.TabColorSelected1 = System.Drawing.SystemColors.ControlLightLight;
            this.tabControlExtraWorkbooks.DisplayStyleProvider.TabColorSelected2 = System.Drawing.SystemColors.ControlLightLight;
            this.tabControlExtraWorkbooks.DisplayStyleProvider.TabColorUnSelected1 = System.Drawing.SystemColors.Control;
            this.tabControlExtraWorkbooks.DisplayStyleProvider.TabColorUnSelected2 = System.Drawing.SystemColors.Control;
            this.tabControlExtraWorkbooks.DisplayStyleProvider.TabPageMargin = new System.Windows.Forms.Padding(1);
            this.tabControlExtraWorkbooks.DisplayStyleProvider.TextColorDisabled = System.Drawing.SystemColors.ControlDark;
            this.tabControlExtraWorkbooks.DisplayStyleProvider.TextColorFocused = System.Drawing.SystemColors.ControlText;
            this.tabControlExtraWorkbooks.DisplayStyleProvider.TextColorHighlighted = System.Drawing.SystemColors.ControlText;
            this.tabControlExtraWorkbooks.DisplayStyleProvider.TextColorSelected = System.Drawing.SystemColors.ControlText;
            this.tabControlExtraWorkbooks.DisplayStyleProvider.TextColorUnselected = System.Drawing.SystemColors.ControlText;
            this.tabControlExtraWorkbooks.HotTrack = true;
            this.tabControlExtraWorkbooks.ItemSize = new System.Drawing.Size(90, 26);
            this.tabControlExtraWorkbooks.Location = new System.Drawing.Point(-3, 0);
            this.tabControlExtraWorkbooks.Margin = new System.Windows.Forms.Padding(4);
            this.tabControlExtraWorkbooks.Name = "tabControlExtraWorkbooks";
            this.tabControlExtraWorkbooks.SelectedIndex = 0;
            this.tabControlExtraWorkbooks.Size = new System.Drawing.Size(1212, 30);
            this.tabControlExtraWorkbooks.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tabControlExtraWorkbooks.TabIndex = 1;
            this.tabControlExtraWorkbooks.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControlExtraWorkbooks_Selecting);
            this.tabControlExtraWorkbooks.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabControlExtraWorkbooks_Selected);
            // 
            // tabPage2
            // 
            this.tabPage2.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.tabPage2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPage2.Location = new System.Drawing.Point(4, 31);
            this.tabPage2.Margin = new System.Windows.Forms.Padding(4);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(4);
            this.tabPage2.Size = new System.Drawing.Size(1204, 0);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // FrmMultiTab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1209, 34);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmMultiTab";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "FrmMultiTab";
            this.VisibleChanged += new System.EventHandler(this.FrmMultiTab_VisibleChanged);
            this.panel1.ResumeLayout(false);
            this.tabControlExtraWorkbooks.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private TradeWright.UI.Forms.TabControlExtra tabControlExtraWorkbooks;
        private System.Windows.Forms.TabPage tabPage2;
    }
}
