/*
 * Shows a dialog whose check boxes and combo box switch Excel display options on the running
 * application, its active window and its active workbook. Each control's change event writes its
 * new value straight to Excel, so the form keeps no settings apart from its controls. Reset puts
 * the controls back to default values. Because the handlers are wired to CheckedChanged and
 * SelectedIndexChanged, every value Reset changes is pushed to Excel as well. The two apply
 * buttons set the static UndoUtilities flags, call SetDisplay on one workbook or on each open
 * workbook, and then record an undo entry; Close records one too.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using XlCommentDisplayMode = Microsoft.Office.Interop.Excel.XlCommentDisplayMode;
using XlDisplayDrawingObjects = Microsoft.Office.Interop.Excel.XlDisplayDrawingObjects;
using SymeLia.Common.Units;
using SymeLia.Common;
using LANLAVAN.Language;

namespace LANLAVAN.Dlg.View
{
	public partial class FrmAppShowSettings : FrmBase
	{
		
		/// <summary>
		/// Stays null unless components are added to it; Dispose checks for null before disposing
		/// it.
		/// </summary>
		System.ComponentModel.IContainer components = null ;
        private System.Windows.Forms.GroupBox grbShowInApp;
        private System.Windows.Forms.CheckBox cbkGirdLines;
        private System.Windows.Forms.CheckBox cbkSheetTabs;
        private System.Windows.Forms.CheckBox cbkColAndRowHeading;
        private System.Windows.Forms.CheckBox cbkZeroValues;
        private System.Windows.Forms.CheckBox cbkHorizontalScrollBar;
        private System.Windows.Forms.CheckBox cbkFormulaInCell;
        private System.Windows.Forms.CheckBox cbkVerticalScrollbar;
        private System.Windows.Forms.CheckBox cbkMarkShow;
        private System.Windows.Forms.GroupBox grbShowInApp2;
        private System.Windows.Forms.Button btnWindowSheet;
        private System.Windows.Forms.Button btnWindowBook;
        private System.Windows.Forms.Button btnReset;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.CheckBox cbkFullScreen;
        private System.Windows.Forms.CheckBox cbkObjectShow;
        private System.Windows.Forms.CheckBox cbkEditBar;
        private System.Windows.Forms.CheckBox cbkStatusBar;
        private System.Windows.Forms.CheckBox chkshowWindowInTaskbar;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cboMarkShow;

        public FrmAppShowSettings()
		{
			InitializeComponent();
		}

		/// <summary>
		/// OK Action
		/// </summary>
		private void buttonClose_Click(object sender, System.EventArgs e)
		{
            try
            {
                // Full screen mode hides the "Full Screen" command bar, so the bar is made visible
                // again before the dialog closes. Any failure here, such as the bar not being
                // found, is swallowed so that the undo record and Close still run.
                if (Connect.ExcelApp.DisplayFullScreen)
                {
                    Connect.ExcelApp.CommandBars["Full Screen"].Visible = true;
                }
            }
            catch{}
            // Records the current display settings as an undo step before the form goes away.
            m_UndoUtilities.AttachUndoViewSetInfo(UndoAction.Undo_ShowSetting);	
            Close();
		}

		/// <summary>
		/// Each assignment raises CheckedChanged when the value actually changes, which writes the
		/// default to Excel at once. Setting SelectedIndex to 0 likewise runs ShowMark and selects
		/// the indicator-only comment mode.
		/// </summary>
		private void Reset_Click(object sender, System.EventArgs e)
		{
            cboMarkShow.SelectedIndex = 0;
            cbkStatusBar.Checked = true;
            cbkEditBar.Checked = true;
            cbkFullScreen.Checked = false;
            chkshowWindowInTaskbar.Checked = true;
            cbkGirdLines.Checked = true;
            cbkColAndRowHeading.Checked = true;
            cbkVerticalScrollbar.Checked = true;
            cbkHorizontalScrollBar.Checked = true;
            cbkFormulaInCell.Checked = false;
            cbkSheetTabs.Checked = true;
            cbkZeroValues.Checked = true;
            cbkMarkShow.Checked = false;
            cbkObjectShow.Checked = false;

        }

		/// <summary>
		/// Although the name mentions headings, this handler is wired to cbkGirdLines and sets
		/// gridlines on the active window.
		/// </summary>
		private void cbkShowDisplayHeadings_Click(object sender, System.EventArgs e)
		{
            Connect.ExcelApp.ActiveWindow.DisplayGridlines = cbkGirdLines.Checked; 		
		}

		private void cbkShowDisplayVerticalScrollbar_Click(object sender, System.EventArgs e)
		{
            Connect.ExcelApp.ActiveWindow.DisplayVerticalScrollBar = cbkVerticalScrollbar.Checked;
		}

		private void cbkShowDisplayHorizontalScrollbar_Click(object sender, System.EventArgs e)
		{
            Connect.ExcelApp.ActiveWindow.DisplayHorizontalScrollBar  = cbkHorizontalScrollBar.Checked;
		}

		private void cbkShowDisplayRowColHeadings_Click(object sender, System.EventArgs e)
		{
            Connect.ExcelApp.ActiveWindow.DisplayHeadings = cbkColAndRowHeading.Checked;
		}

		private void cbkShowDisplayFormulas_Click(object sender, System.EventArgs e)
		{
            Connect.ExcelApp.ActiveWindow.DisplayFormulas = cbkFormulaInCell.Checked;
		}

		private void cbkShowDisplayZeros_Click(object sender, System.EventArgs e)
		{
            Connect.ExcelApp.ActiveWindow.DisplayZeros = cbkZeroValues.Checked;
		}

		private void cbkShowDisplayWorkbookTabs_Click(object sender, System.EventArgs e)
		{
            Connect.ExcelApp.ActiveWindow.DisplayWorkbookTabs = cbkSheetTabs.Checked;
		}

		private void cbkShowDisplayStatusBar_Click(object sender, System.EventArgs e)
		{
            Connect.ExcelApp.DisplayStatusBar = cbkStatusBar.Checked; 
		}

		private void cbkShowDisplayFormulaBar_Click(object sender, System.EventArgs e)
		{
            Connect.ExcelApp.DisplayFormulaBar = cbkEditBar.Checked;
		}

		/// <summary>
		/// The box is labelled "Hide objects", so checked means hidden, which is the reverse of the
		/// other boxes.
		/// </summary>
		private void cbkShowDisplayDrawingObjects_Click(object sender, System.EventArgs e)
		{
            if (cbkObjectShow.Checked)
                Connect.ExcelApp.ActiveWorkbook.DisplayDrawingObjects = XlDisplayDrawingObjects.xlHide;
			else
                Connect.ExcelApp.ActiveWorkbook.DisplayDrawingObjects = XlDisplayDrawingObjects.xlDisplayShapes ;
		}


		private void cbkShowDisplayFullScreen_Click(object sender, System.EventArgs e)
		{
            // Full screen is applied first, and the command bar is hidden only if Excel reports
            // that it is now in full screen; turning full screen off skips the bar.
            Connect.ExcelApp.DisplayFullScreen = cbkFullScreen.Checked;
            try
            {
                if (Connect.ExcelApp.DisplayFullScreen)
                { 
                    Connect.ExcelApp.CommandBars["Full Screen"].Visible = false;
                }
            }
            catch { }
		}

		/// <summary>
		/// Applies the same flag to Excel and to the local OS helper, so both stay in step.
		/// </summary>
		private void chkshowWindowInTaskbar_Click(object sender, System.EventArgs e)
		{
			// where will application windows be shown
            Connect.ExcelApp.ShowWindowsInTaskbar = chkshowWindowInTaskbar.Checked;

            //show app in the taskbar or when switching applications
            LocalOS.ShowWindowsInTaskbar(chkshowWindowInTaskbar.Checked);
		}

		private void btnWindowSheet_Click(object sender, System.EventArgs e)
		{
            // Both flags are set before SetDisplay and the undo record run, and each button sets
            // them to opposite values.
            UndoUtilities.IsApplyAllSheets = true;
            UndoUtilities.IsApplyAllBooks = false;
            // Only the active workbook is passed here; btnWindowBook passes each open workbook
            // instead.
            SetDisplay(Connect.ExcelApp.ActiveWorkbook);
            m_UndoUtilities.AttachUndoViewSetInfo(UndoAction.Undo_ShowSetting);     
		}

		private void btnWindowBook_Click(object sender, System.EventArgs e)
		{
            UndoUtilities.IsApplyAllBooks = true;
            UndoUtilities.IsApplyAllSheets = false;
            // Screen updating is suspended while each workbook is changed in turn. It is turned
            // back on after the first workbook is reactivated, and also when SetDisplay throws.
            Connect.ExcelApp.ScreenUpdating = false;


            // The workbook that is active before the loop is kept so that it can be activated
            // again once every workbook has been processed.
            Workbook oWorkbook = Connect.ExcelApp.ActiveWorkbook;

            try
            {
                foreach (Workbook activeWorkbook in Connect.ExcelApp.Workbooks)
                {
                    SetDisplay(activeWorkbook);
                }

                // If SetDisplay throws, this reactivation is skipped, but the finally block still
                // restores screen updating.
                oWorkbook.Activate();
            }
            finally
            {
                Connect.ExcelApp.ScreenUpdating = true;
            }
            // Drops the local reference to the COM workbook object once it is no longer needed.
            oWorkbook = null; 
            m_UndoUtilities.AttachUndoViewSetInfo(UndoAction.Undo_ShowSetting);   		
		}



        /// <summary>
        /// The indicator is first reset to none, and the switch then overrides it only for index 0
        /// (indicator only) or index 1 (comment and indicator). Index 2 ("None") and index -1 (no
        /// selection) leave it at none.
        /// </summary>
        private void ShowMark()
        {
            g_xlApp.DisplayCommentIndicator = XlCommentDisplayMode.xlNoIndicator;
            switch (cboMarkShow.SelectedIndex)
            {
                case 0:
                    g_xlApp.DisplayCommentIndicator = XlCommentDisplayMode.xlCommentIndicatorOnly;
                    break;

                case 1:
                    g_xlApp.DisplayCommentIndicator = XlCommentDisplayMode.xlCommentAndIndicator;
                    break;
            }
        }


        private void cboMarkShow_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowMark();
        }

        /// <summary>
        /// Releases the designer components and then lets the base form dispose its controls.
        /// </summary>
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
            this.grbShowInApp = new System.Windows.Forms.GroupBox();
            this.cbkSheetTabs = new System.Windows.Forms.CheckBox();
            this.cbkColAndRowHeading = new System.Windows.Forms.CheckBox();
            this.cbkZeroValues = new System.Windows.Forms.CheckBox();
            this.cbkHorizontalScrollBar = new System.Windows.Forms.CheckBox();
            this.cbkFormulaInCell = new System.Windows.Forms.CheckBox();
            this.cbkVerticalScrollbar = new System.Windows.Forms.CheckBox();
            this.cbkMarkShow = new System.Windows.Forms.CheckBox();
            this.cbkGirdLines = new System.Windows.Forms.CheckBox();
            this.grbShowInApp2 = new System.Windows.Forms.GroupBox();
            this.cboMarkShow = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cbkFullScreen = new System.Windows.Forms.CheckBox();
            this.cbkObjectShow = new System.Windows.Forms.CheckBox();
            this.cbkEditBar = new System.Windows.Forms.CheckBox();
            this.chkshowWindowInTaskbar = new System.Windows.Forms.CheckBox();
            this.cbkStatusBar = new System.Windows.Forms.CheckBox();
            this.btnWindowSheet = new System.Windows.Forms.Button();
            this.btnWindowBook = new System.Windows.Forms.Button();
            this.btnReset = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.grbShowInApp.SuspendLayout();
            this.grbShowInApp2.SuspendLayout();
            this.SuspendLayout();
            // 
            // grbShowInApp
            // 
            this.grbShowInApp.Controls.Add(this.cbkSheetTabs);
            this.grbShowInApp.Controls.Add(this.cbkColAndRowHeading);
            this.grbShowInApp.Controls.Add(this.cbkZeroValues);
            this.grbShowInApp.Controls.Add(this.cbkHorizontalScrollBar);
            this.grbShowInApp.Controls.Add(this.cbkFormulaInCell);
            this.grbShowInApp.Controls.Add(this.cbkVerticalScrollbar);
            this.grbShowInApp.Controls.Add(this.cbkMarkShow);
            this.grbShowInApp.Controls.Add(this.cbkGirdLines);
            this.grbShowInApp.Location = new System.Drawing.Point(13, 13);
            this.grbShowInApp.Name = "grbShowInApp";
            this.grbShowInApp.Size = new System.Drawing.Size(281, 153);
            this.grbShowInApp.TabIndex = 0;
            this.grbShowInApp.TabStop = false;
            this.grbShowInApp.Text = "Window";
            // 
            // cbkSheetTabs
            // 
            this.cbkSheetTabs.AutoSize = true;
            this.cbkSheetTabs.Location = new System.Drawing.Point(139, 123);
            this.cbkSheetTabs.Name = "cbkSheetTabs";
            this.cbkSheetTabs.Size = new System.Drawing.Size(102, 16);
            this.cbkSheetTabs.TabIndex = 8;
            this.cbkSheetTabs.Text = "Sheet tabs";
            this.cbkSheetTabs.UseVisualStyleBackColor = true;
            this.cbkSheetTabs.CheckedChanged += new System.EventHandler(this.cbkShowDisplayWorkbookTabs_Click);
            // 
            // cbkColAndRowHeading
            // 
            this.cbkColAndRowHeading.AutoSize = true;
            this.cbkColAndRowHeading.Location = new System.Drawing.Point(23, 123);
            this.cbkColAndRowHeading.Name = "cbkColAndRowHeading";
            this.cbkColAndRowHeading.Size = new System.Drawing.Size(90, 16);
            this.cbkColAndRowHeading.TabIndex = 4;
            this.cbkColAndRowHeading.Text = "Headings";
            this.cbkColAndRowHeading.UseVisualStyleBackColor = true;
            this.cbkColAndRowHeading.CheckedChanged += new System.EventHandler(this.cbkShowDisplayRowColHeadings_Click);
            // 
            // cbkZeroValues
            // 
            this.cbkZeroValues.AutoSize = true;
            this.cbkZeroValues.Location = new System.Drawing.Point(139, 90);
            this.cbkZeroValues.Name = "cbkZeroValues";
            this.cbkZeroValues.Size = new System.Drawing.Size(90, 16);
            this.cbkZeroValues.TabIndex = 7;
            this.cbkZeroValues.Text = "Zero values";
            this.cbkZeroValues.UseVisualStyleBackColor = true;
            this.cbkZeroValues.CheckedChanged += new System.EventHandler(this.cbkShowDisplayZeros_Click);
            // 
            // cbkHorizontalScrollBar
            // 
            this.cbkHorizontalScrollBar.AutoSize = true;
            this.cbkHorizontalScrollBar.Location = new System.Drawing.Point(23, 90);
            this.cbkHorizontalScrollBar.Name = "cbkHorizontalScrollBar";
            this.cbkHorizontalScrollBar.Size = new System.Drawing.Size(102, 16);
            this.cbkHorizontalScrollBar.TabIndex = 3;
            this.cbkHorizontalScrollBar.Text = "Horizontal scroll bar";
            this.cbkHorizontalScrollBar.UseVisualStyleBackColor = true;
            this.cbkHorizontalScrollBar.CheckedChanged += new System.EventHandler(this.cbkShowDisplayHorizontalScrollbar_Click);
            // 
            // cbkFormulaInCell
            // 
            this.cbkFormulaInCell.AutoSize = true;
            this.cbkFormulaInCell.Location = new System.Drawing.Point(139, 57);
            this.cbkFormulaInCell.Name = "cbkFormulaInCell";
            this.cbkFormulaInCell.Size = new System.Drawing.Size(90, 16);
            this.cbkFormulaInCell.TabIndex = 6;
            this.cbkFormulaInCell.Text = "Formulas";
            this.cbkFormulaInCell.UseVisualStyleBackColor = true;
            this.cbkFormulaInCell.CheckedChanged += new System.EventHandler(this.cbkShowDisplayFormulas_Click);
            // 
            // cbkVerticalScrollbar
            // 
            this.cbkVerticalScrollbar.AutoSize = true;
            this.cbkVerticalScrollbar.Location = new System.Drawing.Point(23, 57);
            this.cbkVerticalScrollbar.Name = "cbkVerticalScrollbar";
            this.cbkVerticalScrollbar.Size = new System.Drawing.Size(102, 16);
            this.cbkVerticalScrollbar.TabIndex = 2;
            this.cbkVerticalScrollbar.Text = "Vertical scroll bar";
            this.cbkVerticalScrollbar.UseVisualStyleBackColor = true;
            this.cbkVerticalScrollbar.CheckedChanged += new System.EventHandler(this.cbkShowDisplayVerticalScrollbar_Click);
            // 
            // cbkMarkShow
            // 
            this.cbkMarkShow.AutoSize = true;
            this.cbkMarkShow.Location = new System.Drawing.Point(139, 24);
            this.cbkMarkShow.Name = "cbkMarkShow";
            this.cbkMarkShow.Size = new System.Drawing.Size(78, 16);
            this.cbkMarkShow.TabIndex = 5;
            this.cbkMarkShow.Text = "Marks";
            this.cbkMarkShow.UseVisualStyleBackColor = true;
            this.cbkMarkShow.CheckedChanged += new System.EventHandler(this.cbkMarkShow_CheckedChanged);
            // 
            // cbkGirdLines
            // 
            this.cbkGirdLines.AutoSize = true;
            this.cbkGirdLines.Location = new System.Drawing.Point(23, 24);
            this.cbkGirdLines.Name = "cbkGirdLines";
            this.cbkGirdLines.Size = new System.Drawing.Size(78, 16);
            this.cbkGirdLines.TabIndex = 1;
            this.cbkGirdLines.Text = "Gridlines";
            this.cbkGirdLines.UseVisualStyleBackColor = true;
            this.cbkGirdLines.CheckedChanged += new System.EventHandler(this.cbkShowDisplayHeadings_Click);
            // 
            // grbShowInApp2
            // 
            this.grbShowInApp2.Controls.Add(this.cboMarkShow);
            this.grbShowInApp2.Controls.Add(this.label1);
            this.grbShowInApp2.Controls.Add(this.cbkFullScreen);
            this.grbShowInApp2.Controls.Add(this.cbkObjectShow);
            this.grbShowInApp2.Controls.Add(this.cbkEditBar);
            this.grbShowInApp2.Controls.Add(this.chkshowWindowInTaskbar);
            this.grbShowInApp2.Controls.Add(this.cbkStatusBar);
            this.grbShowInApp2.Location = new System.Drawing.Point(13, 181);
            this.grbShowInApp2.Name = "grbShowInApp2";
            this.grbShowInApp2.Size = new System.Drawing.Size(281, 159);
            this.grbShowInApp2.TabIndex = 9;
            this.grbShowInApp2.TabStop = false;
            this.grbShowInApp2.Text = "Application";
            // 
            // cboMarkShow
            // 
            this.cboMarkShow.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboMarkShow.FormattingEnabled = true;
            this.cboMarkShow.Items.AddRange(new object[] {
            "Indicator only",
            "Comment and indicator",
            "None"});
            this.cboMarkShow.Location = new System.Drawing.Point(139, 80);
            this.cboMarkShow.Name = "cboMarkShow";
            this.cboMarkShow.Size = new System.Drawing.Size(121, 20);
            this.cboMarkShow.TabIndex = 14;
            this.cboMarkShow.SelectedIndexChanged += new System.EventHandler(this.cboMarkShow_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(139, 60);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(95, 12);
            this.label1.TabIndex = 14;
            this.label1.Text = "Comments:";
            // 
            // cbkFullScreen
            // 
            this.cbkFullScreen.AutoSize = true;
            this.cbkFullScreen.Location = new System.Drawing.Point(23, 125);
            this.cbkFullScreen.Name = "cbkFullScreen";
            this.cbkFullScreen.Size = new System.Drawing.Size(90, 16);
            this.cbkFullScreen.TabIndex = 12;
            this.cbkFullScreen.Text = "Full screen";
            this.cbkFullScreen.UseVisualStyleBackColor = true;
            this.cbkFullScreen.CheckedChanged += new System.EventHandler(this.cbkShowDisplayFullScreen_Click);
            // 
            // cbkObjectShow
            // 
            this.cbkObjectShow.AutoSize = true;
            this.cbkObjectShow.Location = new System.Drawing.Point(23, 92);
            this.cbkObjectShow.Name = "cbkObjectShow";
            this.cbkObjectShow.Size = new System.Drawing.Size(90, 16);
            this.cbkObjectShow.TabIndex = 11;
            this.cbkObjectShow.Text = "Hide objects";
            this.cbkObjectShow.UseVisualStyleBackColor = true;
            this.cbkObjectShow.CheckedChanged += new System.EventHandler(this.cbkShowDisplayDrawingObjects_Click);
            // 
            // cbkEditBar
            // 
            this.cbkEditBar.AutoSize = true;
            this.cbkEditBar.Location = new System.Drawing.Point(23, 59);
            this.cbkEditBar.Name = "cbkEditBar";
            this.cbkEditBar.Size = new System.Drawing.Size(78, 16);
            this.cbkEditBar.TabIndex = 10;
            this.cbkEditBar.Text = "Formula bar";
            this.cbkEditBar.UseVisualStyleBackColor = true;
            this.cbkEditBar.CheckedChanged += new System.EventHandler(this.cbkShowDisplayFormulaBar_Click);
            // 
            // chkshowWindowInTaskbar
            // 
            this.chkshowWindowInTaskbar.AutoSize = true;
            this.chkshowWindowInTaskbar.Location = new System.Drawing.Point(139, 26);
            this.chkshowWindowInTaskbar.Name = "chkshowWindowInTaskbar";
            this.chkshowWindowInTaskbar.Size = new System.Drawing.Size(126, 16);
            this.chkshowWindowInTaskbar.TabIndex = 13;
            this.chkshowWindowInTaskbar.Text = "Windows in taskbar";
            this.chkshowWindowInTaskbar.UseVisualStyleBackColor = true;
            this.chkshowWindowInTaskbar.CheckedChanged += new System.EventHandler(this.chkshowWindowInTaskbar_Click);
            // 
            // cbkStatusBar
            // 
            this.cbkStatusBar.AutoSize = true;
            this.cbkStatusBar.Location = new System.Drawing.Point(23, 26);
            this.cbkStatusBar.Name = "cbkStatusBar";
            this.cbkStatusBar.Size = new System.Drawing.Size(72, 16);
            this.cbkStatusBar.TabIndex = 9;
            this.cbkStatusBar.Text = "Status bar";
            this.cbkStatusBar.UseVisualStyleBackColor = true;
            this.cbkStatusBar.CheckedChanged += new System.EventHandler(this.cbkShowDisplayStatusBar_Click);
            // 
            // btnWindowSheet
            // 
            this.btnWindowSheet.Location = new System.Drawing.Point(13, 349);
            this.btnWindowSheet.Name = "btnWindowSheet";
            this.btnWindowSheet.Size = new System.Drawing.Size(117, 23);
            this.btnWindowSheet.TabIndex = 100;
            this.btnWindowSheet.Text = "Apply to workbook";
            this.btnWindowSheet.UseVisualStyleBackColor = true;
            this.btnWindowSheet.Click += new System.EventHandler(this.btnWindowSheet_Click);
            // 
            // btnWindowBook
            // 
            this.btnWindowBook.Location = new System.Drawing.Point(13, 382);
            this.btnWindowBook.Name = "btnWindowBook";
            this.btnWindowBook.Size = new System.Drawing.Size(117, 23);
            this.btnWindowBook.TabIndex = 102;
            this.btnWindowBook.Text = "Apply to all workbooks";
            this.btnWindowBook.UseVisualStyleBackColor = true;
            this.btnWindowBook.Click += new System.EventHandler(this.btnWindowBook_Click);
            // 
            // btnReset
            // 
            this.btnReset.Location = new System.Drawing.Point(177, 349);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(117, 23);
            this.btnReset.TabIndex = 101;
            this.btnReset.Text = "Reset";
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new System.EventHandler(this.Reset_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(177, 382);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(117, 23);
            this.btnClose.TabIndex = 103;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // FrmAppShowSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(310, 417);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.btnWindowBook);
            this.Controls.Add(this.btnWindowSheet);
            this.Controls.Add(this.grbShowInApp2);
            this.Controls.Add(this.grbShowInApp);
            this.Name = "FrmAppShowSettings";
            this.Text = "Display Settings";
            this.Load += new System.EventHandler(this.FrmAppShowSettings_Load);
            this.Controls.SetChildIndex(this.grbShowInApp, 0);
            this.Controls.SetChildIndex(this.grbShowInApp2, 0);
            this.Controls.SetChildIndex(this.btnWindowSheet, 0);
            this.Controls.SetChildIndex(this.btnWindowBook, 0);
            this.Controls.SetChildIndex(this.btnReset, 0);
            this.Controls.SetChildIndex(this.btnClose, 0);
            this.grbShowInApp.ResumeLayout(false);
            this.grbShowInApp.PerformLayout();
            this.grbShowInApp2.ResumeLayout(false);
            this.grbShowInApp2.PerformLayout();
            this.ResumeLayout(false);
        }
	}
}
