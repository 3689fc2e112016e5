/*
 * Declares the dialog's controls and state, lays them out, and handles the button that hides or
 * shows one worksheet. Each list item carries a two-character marker before the name: "* " for
 * hidden, two spaces for visible. btnHideSheet_Click strips this marker with Mid and rewrites it
 * after changing visibility. The button's Tag tracks whether the selected sheet is hidden.
 * mdicVeryHidden lets a sheet that was very hidden at load go back to very hidden rather than
 * plain hidden.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LANLAVAN.Language;
using LANLAVAN.Melretro.KLocalhost;
using LANLAVAN.Units;
using Microsoft.Office.Interop.Excel;
using SymeLia.Common.KExtensions;

namespace LANLAVAN.Dlg.View
{
    /// <summary>
    /// 工作簿和工作表的显示与隐藏：控件、布局和隐藏/显示工作表的按钮
    /// </summary>
    public partial class FrmWorkbookSheetShowHide
    {
        private Microsoft.Office.Interop.Excel.Application gxlApp;

        /// <summary>
        /// 窗口标题 → 该窗口的活动工作表名（载入时记下，选表时更新）
        /// </summary>
        private Dictionary<string, string> mdicActiveSht;

        /// <summary>
        /// 工作簿名 → 载入时深度隐藏的工作表名，隐藏时这些表仍设为深度隐藏
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> mdicVeryHidden;

        private System.ComponentModel.IContainer components = null;
        private Label lblWorkbook;
        private Label lblWorksheet;
        private ListBox lstWorkbook;
        private ListBox lstWorksheet;
        private Label lblPath;
        private Button btnHideWorkbook;
        private Button btnHideSheet;
        private Button btnShowAllSheets;
        private Button btnHideOtherSheet;
        private Button btnShowOtherSheet;
        private Button btnNoCurrentSheet;
        private CheckBox chkActivateModel;
        private Button btnQuit;

        /// <summary>
        /// 隐藏或显示所选工作表（Tag 为 true 时显示）；工作簿中最后一张可见表不能隐藏，载入时深度隐藏的表隐藏时仍为深度隐藏
        /// </summary>
        private void btnHideSheet_Click(object sender, EventArgs e)
        {
            // A null Tag means no sheet state has been set for the button yet.
            if (lstWorksheet.SelectedIndex < 0 || btnHideSheet.Tag == null)
            {
                return;
            }
            // Detached so that rewriting the selected item's text below does not run
            // lstWorksheet_SelectedIndexChanged; the finally block reattaches it.
            lstWorksheet.SelectedIndexChanged -= lstWorksheet_SelectedIndexChanged;
            try
            {
                KApplication.RunExcelApiActionsStart(XlEnableCancelKey.xlErrorHandler);
                // Mid from position 3 drops the marker: "* Sheet2" gives "Sheet2".
                string wbkName = VBString.Mid(lstWorkbook.Text, 3);
                string shtName = VBString.Mid(lstWorksheet.Text, 3);
                // The workbook list holds window captions, so the workbook is found through its
                // window.
                Workbook wbk = gxlApp.Windows[wbkName].GetWorkbookFromWindow();
                dynamic sht = wbk.Sheets[shtName];
                if ((bool)btnHideSheet.Tag) //显示工作表
                {
                    sht.Visible = KSheet.GetSheetVisible;
                    btnHideSheet.Text = LanguageHelper.GetValue("hide");
                    btnHideSheet.Tag = false;
                    lstWorksheet.Items[lstWorksheet.SelectedIndex] = "  " + shtName;
                }
                else //隐藏工作表
                {
                    if (VisibleSheetsCount(wbk) <= 1)
                    {
                        MessageBoxExt.Show("工作簿中至少要有一张可见的工作表。", this);
                        // This return still runs the finally block, which ends the Excel action
                        // bracket and reattaches the handler.
                        return;
                    }
                    // A sheet recorded under this workbook's name as very hidden at load goes back
                    // to xlSheetVeryHidden; any other sheet becomes xlSheetHidden.
                    sht.Visible = mdicVeryHidden.ContainsKey(wbk.Name) && mdicVeryHidden[wbk.Name].ContainsKey(shtName)
                        ? XlSheetVisibility.xlSheetVeryHidden : XlSheetVisibility.xlSheetHidden;
                    btnHideSheet.Text = LanguageHelper.GetValue("show");
                    btnHideSheet.Tag = true;
                    lstWorksheet.Items[lstWorksheet.SelectedIndex] = "* " + shtName;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
            finally
            {
                KApplication.RunExcelApiActionsEnd(true, true, true);
                lstWorksheet.SelectedIndexChanged += lstWorksheet_SelectedIndexChanged;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the controls and wires each list, button and checkbox event, plus Load, to the
        /// form's handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblWorkbook = new Label();
            this.lblWorksheet = new Label();
            this.lstWorkbook = new ListBox();
            this.lstWorksheet = new ListBox();
            this.lblPath = new Label();
            this.btnHideWorkbook = new Button();
            this.btnHideSheet = new Button();
            this.btnShowAllSheets = new Button();
            this.btnHideOtherSheet = new Button();
            this.btnShowOtherSheet = new Button();
            this.btnNoCurrentSheet = new Button();
            this.chkActivateModel = new CheckBox();
            this.btnQuit = new Button();
            this.SuspendLayout();
            // 
            // lblWorkbook
            // 
            this.lblWorkbook.AutoSize = true;
            this.lblWorkbook.Location = new System.Drawing.Point(12, 9);
            this.lblWorkbook.Text = "工作簿（* 为隐藏）";
            // 
            // lblWorksheet
            // 
            this.lblWorksheet.AutoSize = true;
            this.lblWorksheet.Location = new System.Drawing.Point(232, 9);
            this.lblWorksheet.Text = "工作表（* 为隐藏）";
            // 
            // lstWorkbook
            // 
            this.lstWorkbook.FormattingEnabled = true;
            this.lstWorkbook.ItemHeight = 12;
            this.lstWorkbook.Location = new System.Drawing.Point(12, 27);
            this.lstWorkbook.Name = "lstWorkbook";
            this.lstWorkbook.Size = new System.Drawing.Size(210, 220);
            this.lstWorkbook.TabIndex = 0;
            this.lstWorkbook.SelectedIndexChanged += new System.EventHandler(this.lstWorkbooks_SelectedIndexChanged);
            this.lstWorkbook.DoubleClick += new System.EventHandler(this.lstWorkbook_DoubleClick);
            // 
            // lstWorksheet
            // 
            this.lstWorksheet.FormattingEnabled = true;
            this.lstWorksheet.ItemHeight = 12;
            this.lstWorksheet.Location = new System.Drawing.Point(232, 27);
            this.lstWorksheet.Name = "lstWorksheet";
            this.lstWorksheet.Size = new System.Drawing.Size(210, 220);
            this.lstWorksheet.TabIndex = 1;
            this.lstWorksheet.SelectedIndexChanged += new System.EventHandler(this.lstWorksheet_SelectedIndexChanged);
            this.lstWorksheet.DoubleClick += new System.EventHandler(this.lstWorksheet_DoubleClick);
            // 
            // lblPath
            // 
            this.lblPath.AutoSize = true;
            this.lblPath.Location = new System.Drawing.Point(12, 256);
            this.lblPath.Name = "lblPath";
            // 
            // btnHideWorkbook
            // 
            this.btnHideWorkbook.Location = new System.Drawing.Point(452, 27);
            this.btnHideWorkbook.Name = "btnHideWorkbook";
            this.btnHideWorkbook.Size = new System.Drawing.Size(110, 23);
            this.btnHideWorkbook.TabIndex = 2;
            this.btnHideWorkbook.Text = "隐藏工作簿";
            this.btnHideWorkbook.Click += new System.EventHandler(this.btnHideWorkbook_Click);
            // 
            // btnHideSheet
            // 
            this.btnHideSheet.Location = new System.Drawing.Point(452, 62);
            this.btnHideSheet.Name = "btnHideSheet";
            this.btnHideSheet.Size = new System.Drawing.Size(110, 23);
            this.btnHideSheet.TabIndex = 3;
            this.btnHideSheet.Text = "隐藏工作表";
            this.btnHideSheet.Click += new System.EventHandler(this.btnHideSheet_Click);
            // 
            // btnShowAllSheets
            // 
            this.btnShowAllSheets.Location = new System.Drawing.Point(452, 97);
            this.btnShowAllSheets.Name = "btnShowAllSheets";
            this.btnShowAllSheets.Size = new System.Drawing.Size(110, 23);
            this.btnShowAllSheets.TabIndex = 4;
            this.btnShowAllSheets.Text = "显示所有工作表";
            this.btnShowAllSheets.Click += new System.EventHandler(this.btnShowAllSheets_Click);
            // 
            // btnHideOtherSheet
            // 
            this.btnHideOtherSheet.Location = new System.Drawing.Point(452, 132);
            this.btnHideOtherSheet.Name = "btnHideOtherSheet";
            this.btnHideOtherSheet.Size = new System.Drawing.Size(110, 23);
            this.btnHideOtherSheet.TabIndex = 5;
            this.btnHideOtherSheet.Text = "隐藏其他工作表";
            this.btnHideOtherSheet.Click += new System.EventHandler(this.btnHideOtherSheet_Click);
            // 
            // btnShowOtherSheet
            // 
            this.btnShowOtherSheet.Location = new System.Drawing.Point(452, 167);
            this.btnShowOtherSheet.Name = "btnShowOtherSheet";
            this.btnShowOtherSheet.Size = new System.Drawing.Size(110, 23);
            this.btnShowOtherSheet.TabIndex = 6;
            this.btnShowOtherSheet.Text = "显示其他工作表";
            this.btnShowOtherSheet.Click += new System.EventHandler(this.btnShowOtherSheet_Click);
            // 
            // btnNoCurrentSheet
            // 
            this.btnNoCurrentSheet.Location = new System.Drawing.Point(452, 202);
            this.btnNoCurrentSheet.Name = "btnNoCurrentSheet";
            this.btnNoCurrentSheet.Size = new System.Drawing.Size(110, 23);
            this.btnNoCurrentSheet.TabIndex = 7;
            this.btnNoCurrentSheet.Text = "只显示活动表";
            this.btnNoCurrentSheet.Click += new System.EventHandler(this.btnNoCurrentSheet_Click);
            // 
            // chkActivateModel
            // 
            this.chkActivateModel.AutoSize = true;
            this.chkActivateModel.Location = new System.Drawing.Point(12, 280);
            this.chkActivateModel.Name = "chkActivateModel";
            this.chkActivateModel.TabIndex = 8;
            this.chkActivateModel.Text = "选中时激活工作簿和工作表";
            this.chkActivateModel.CheckedChanged += new System.EventHandler(this.chkActivateModel_CheckedChanged);
            // 
            // btnQuit
            // 
            this.btnQuit.Location = new System.Drawing.Point(452, 276);
            this.btnQuit.Name = "btnQuit";
            this.btnQuit.Size = new System.Drawing.Size(110, 23);
            this.btnQuit.TabIndex = 9;
            this.btnQuit.Text = "关闭";
            this.btnQuit.Click += new System.EventHandler(this.btnQuit_Click);
            // 
            // FrmWorkbookSheetShowHide
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(574, 311);
            this.Controls.Add(this.lblWorkbook);
            this.Controls.Add(this.lblWorksheet);
            this.Controls.Add(this.lstWorkbook);
            this.Controls.Add(this.lstWorksheet);
            this.Controls.Add(this.lblPath);
            this.Controls.Add(this.btnHideWorkbook);
            this.Controls.Add(this.btnHideSheet);
            this.Controls.Add(this.btnShowAllSheets);
            this.Controls.Add(this.btnHideOtherSheet);
            this.Controls.Add(this.btnShowOtherSheet);
            this.Controls.Add(this.btnNoCurrentSheet);
            this.Controls.Add(this.chkActivateModel);
            this.Controls.Add(this.btnQuit);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "FrmWorkbookSheetShowHide";
            this.Text = "工作簿和工作表的显示与隐藏";
            this.Load += new System.EventHandler(this.FrmWorkbookSheetShowHide_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
