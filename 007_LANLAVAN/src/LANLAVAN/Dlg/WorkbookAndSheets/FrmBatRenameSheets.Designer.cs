using System;
using System.Drawing;
using System.Windows.Forms;
using LANLAVAN.Language;

namespace LANLAVAN.Dlg.WorkbookAndSheets
{
    partial class FrmBatRenameSheets
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.LstSheets = new System.Windows.Forms.ListBox();
            this.LstNewSheets = new System.Windows.Forms.ListBox();
            this.LblBefore = new System.Windows.Forms.Label();
            this.LblAfter = new System.Windows.Forms.Label();
            this.LblHeadLeft = new System.Windows.Forms.Label();
            this.LblHeadRight = new System.Windows.Forms.Label();
            this.ChkVisibleOnly = new System.Windows.Forms.CheckBox();
            this.BtnModify = new System.Windows.Forms.Button();
            this.BtnHelp = new System.Windows.Forms.Button();
            this.KLineTop = new LANLAVAN.CustomControls.KHorizontalLine();
            this.KLineBottom = new LANLAVAN.CustomControls.KHorizontalLine();
            this.BtnExit = new System.Windows.Forms.Button();
            this.PnlSource = new System.Windows.Forms.Panel();
            this.TxtPrefix = new System.Windows.Forms.TextBox();
            this.RefCells = new LANLAVAN.CustomControls.KRefEdit();
            this.RdoText = new System.Windows.Forms.RadioButton();
            this.RdoCells = new System.Windows.Forms.RadioButton();
            this.PnlPosition = new System.Windows.Forms.Panel();
            this.RdoSuffix = new System.Windows.Forms.RadioButton();
            this.RdoPrefix = new System.Windows.Forms.RadioButton();
            this.RdoReplace = new System.Windows.Forms.RadioButton();
            this.PnlSource.SuspendLayout();
            this.PnlPosition.SuspendLayout();
            this.SuspendLayout();
            // 
            // LstSheets
            // 
            this.LstSheets.AccessibleName = "Before change";
            this.LstSheets.AllowDrop = true;
            this.LstSheets.FormattingEnabled = true;
            this.LstSheets.HorizontalScrollbar = true;
            this.LstSheets.ItemHeight = 12;
            this.LstSheets.Location = new System.Drawing.Point(34, 78);
            this.LstSheets.Name = "LstSheets";
            this.LstSheets.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.LstSheets.Size = new System.Drawing.Size(174, 184);
            this.LstSheets.TabIndex = 2;
            this.LstSheets.SelectedIndexChanged += new System.EventHandler(this.LstSheets_SelectedIndexChanged);
            // 
            // LstNewSheets
            // 
            this.LstNewSheets.AccessibleName = "After change";
            this.LstNewSheets.FormattingEnabled = true;
            this.LstNewSheets.HorizontalScrollbar = true;
            this.LstNewSheets.ItemHeight = 12;
            this.LstNewSheets.Location = new System.Drawing.Point(370, 78);
            this.LstNewSheets.Name = "LstNewSheets";
            this.LstNewSheets.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.LstNewSheets.Size = new System.Drawing.Size(172, 184);
            this.LstNewSheets.TabIndex = 4;
            // 
            // LblBefore
            // 
            this.LblBefore.AutoSize = true;
            this.LblBefore.Location = new System.Drawing.Point(37, 54);
            this.LblBefore.Name = "LblBefore";
            this.LblBefore.Size = new System.Drawing.Size(65, 12);
            this.LblBefore.TabIndex = 9;
            this.LblBefore.Text = "Before_copy";
            // 
            // LblAfter
            // 
            this.LblAfter.AutoSize = true;
            this.LblAfter.Location = new System.Drawing.Point(367, 54);
            this.LblAfter.Name = "LblAfter";
            this.LblAfter.Size = new System.Drawing.Size(75, 12);
            this.LblAfter.TabIndex = 13;
            this.LblAfter.Text = "After_rename";
            // 
            // LblHeadLeft
            // 
            this.LblHeadLeft.AutoSize = true;
            this.LblHeadLeft.Location = new System.Drawing.Point(144, 12);
            this.LblHeadLeft.Name = "LblHeadLeft";
            this.LblHeadLeft.Size = new System.Drawing.Size(83, 24);
            this.LblHeadLeft.TabIndex = 24;
            this.LblHeadLeft.Text = "________________\r\nReference to change";
            this.LblHeadLeft.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // LblHeadRight
            // 
            this.LblHeadRight.AutoSize = true;
            this.LblHeadRight.Location = new System.Drawing.Point(456, 12);
            this.LblHeadRight.Name = "LblHeadRight";
            this.LblHeadRight.Size = new System.Drawing.Size(54, 12);
            this.LblHeadRight.TabIndex = 25;
            this.LblHeadRight.Text = "________";
            this.LblHeadRight.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // ChkVisibleOnly
            // 
            this.ChkVisibleOnly.AutoSize = true;
            this.ChkVisibleOnly.Checked = true;
            this.ChkVisibleOnly.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ChkVisibleOnly.Location = new System.Drawing.Point(427, 47);
            this.ChkVisibleOnly.Name = "ChkVisibleOnly";
            this.ChkVisibleOnly.Size = new System.Drawing.Size(78, 16);
            this.ChkVisibleOnly.TabIndex = 3;
            this.ChkVisibleOnly.Text = "Visible Only";
            this.ChkVisibleOnly.UseVisualStyleBackColor = true;
            this.ChkVisibleOnly.CheckedChanged += new System.EventHandler(this.ChkVisibleOnly_CheckedChanged);
            // 
            // BtnModify
            // 
            this.BtnModify.Location = new System.Drawing.Point(321, 371);
            this.BtnModify.Name = "BtnModify";
            this.BtnModify.Size = new System.Drawing.Size(75, 23);
            this.BtnModify.TabIndex = 22;
            this.BtnModify.Text = "Rename";
            this.BtnModify.UseVisualStyleBackColor = true;
            this.BtnModify.Click += new System.EventHandler(this.BtnModify_Click);
            // 
            // BtnHelp
            // 
            this.BtnHelp.Location = new System.Drawing.Point(20, 371);
            this.BtnHelp.Name = "BtnHelp";
            this.BtnHelp.Size = new System.Drawing.Size(75, 23);
            this.BtnHelp.TabIndex = 17;
            this.BtnHelp.Text = "Help";
            this.BtnHelp.UseVisualStyleBackColor = true;
            this.BtnHelp.Click += new System.EventHandler(this.BtnHelp_Click);
            // 
            // KLineTop
            // 
            this.KLineTop.Location = new System.Drawing.Point(5, 358);
            this.KLineTop.Name = "KLineTop";
            this.KLineTop.Size = new System.Drawing.Size(588, 1);
            this.KLineTop.TabIndex = 26;
            // 
            // KLineBottom
            // 
            this.KLineBottom.Location = new System.Drawing.Point(5, 398);
            this.KLineBottom.Name = "KLineBottom";
            this.KLineBottom.Size = new System.Drawing.Size(588, 1);
            this.KLineBottom.TabIndex = 27;
            // 
            // BtnExit
            // 
            this.BtnExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.BtnExit.Location = new System.Drawing.Point(472, 371);
            this.BtnExit.Name = "BtnExit";
            this.BtnExit.Size = new System.Drawing.Size(72, 23);
            this.BtnExit.TabIndex = 23;
            this.BtnExit.Text = "Close";
            this.BtnExit.UseVisualStyleBackColor = true;
            this.BtnExit.Click += new System.EventHandler(this.BtnExit_Click);
            // 
            // PnlSource
            // 
            this.PnlSource.Controls.Add(this.TxtPrefix);
            this.PnlSource.Controls.Add(this.RefCells);
            this.PnlSource.Controls.Add(this.RdoText);
            this.PnlSource.Controls.Add(this.RdoCells);
            this.PnlSource.Location = new System.Drawing.Point(37, 270);
            this.PnlSource.Name = "PnlSource";
            this.PnlSource.Size = new System.Drawing.Size(170, 77);
            this.PnlSource.TabIndex = 8;
            // 
            // TxtPrefix
            // 
            this.TxtPrefix.Location = new System.Drawing.Point(38, 24);
            this.TxtPrefix.Name = "TxtPrefix";
            this.TxtPrefix.Size = new System.Drawing.Size(125, 21);
            this.TxtPrefix.TabIndex = 7;
            this.TxtPrefix.TextChanged += new System.EventHandler(this.TxtPrefix_TextChanged);
            this.TxtPrefix.Enter += new System.EventHandler(this.TxtPrefix_Enter);
            this.TxtPrefix.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TxtPrefix_MouseDown);
            // 
            // RefCells
            // 
            this.RefCells.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.RefCells.Name = "RefCells";
            this.RefCells.SetParent = null;
            this.RefCells.Size = new System.Drawing.Size(121, 22);
            this.RefCells.m_ChangeSet = this.RefCells_ChangeSet;
            this.RefCells.m_ControlEnter = this.RefCells_ControlEnter;
            this.RefCells.TabIndex = 2;
            this.RefCells.ToolTips = new System.Windows.Forms.ToolTip(this.components);
            this.RefCells.m_EhForm = this;
            // 
            // RdoText
            // 
            this.RdoText.AccessibleDescription = null;
            this.RdoText.AccessibleName = null;
            this.RdoText.AutoSize = true;
            this.RdoText.Location = new System.Drawing.Point(5, 4);
            this.RdoText.Name = "RdoText";
            this.RdoText.Size = new System.Drawing.Size(161, 16);
            this.RdoText.TabIndex = 1;
            this.RdoText.Text = "Add Prefixed as prefixed";
            this.RdoText.UseVisualStyleBackColor = true;
            this.RdoText.CheckedChanged += new System.EventHandler(this.RdoText_CheckedChanged);
            // 
            // RdoCells
            // 
            this.RdoCells.AutoSize = true;
            this.RdoCells.Location = new System.Drawing.Point(4, 50);
            this.RdoCells.Name = "RdoCells";
            this.RdoCells.Size = new System.Drawing.Size(47, 16);
            this.RdoCells.TabIndex = 0;
            this.RdoCells.Text = "Refer";
            this.RdoCells.UseVisualStyleBackColor = true;
            this.RdoCells.CheckedChanged += new System.EventHandler(this.RdoCells_CheckedChanged);
            this.RdoCells.Enter += new System.EventHandler(this.TxtPrefix_Enter);
            this.RdoCells.MouseDown += new System.Windows.Forms.MouseEventHandler(this.RdoCells_MouseDown);
            // 
            // PnlPosition
            // 
            this.PnlPosition.Controls.Add(this.RdoSuffix);
            this.PnlPosition.Controls.Add(this.RdoPrefix);
            this.PnlPosition.Controls.Add(this.RdoReplace);
            this.PnlPosition.Location = new System.Drawing.Point(215, 270);
            this.PnlPosition.Name = "PnlPosition";
            this.PnlPosition.Size = new System.Drawing.Size(154, 77);
            this.PnlPosition.TabIndex = 7;
            // 
            // RdoSuffix
            // 
            this.RdoSuffix.AccessibleDescription = null;
            this.RdoSuffix.AccessibleName = null;
            this.RdoSuffix.AutoSize = true;
            this.RdoSuffix.Location = new System.Drawing.Point(7, 50);
            this.RdoSuffix.Name = "RdoSuffix";
            this.RdoSuffix.Size = new System.Drawing.Size(53, 16);
            this.RdoSuffix.TabIndex = 5;
            this.RdoSuffix.Text = "Suffix";
            this.RdoSuffix.UseVisualStyleBackColor = true;
            this.RdoSuffix.CheckedChanged += new System.EventHandler(this.RdoSuffix_CheckedChanged);
            // 
            // RdoPrefix
            // 
            this.RdoPrefix.AccessibleDescription = null;
            this.RdoPrefix.AccessibleName = null;
            this.RdoPrefix.AutoSize = true;
            this.RdoPrefix.Checked = true;
            this.RdoPrefix.Location = new System.Drawing.Point(6, 28);
            this.RdoPrefix.Name = "RdoPrefix";
            this.RdoPrefix.Size = new System.Drawing.Size(53, 16);
            this.RdoPrefix.TabIndex = 4;
            this.RdoPrefix.TabStop = true;
            this.RdoPrefix.Text = "prefix";
            this.RdoPrefix.UseVisualStyleBackColor = true;
            this.RdoPrefix.CheckedChanged += new System.EventHandler(this.RdoPrefix_CheckedChanged);
            // 
            // RdoReplace
            // 
            this.RdoReplace.AccessibleDescription = null;
            this.RdoReplace.AccessibleName = null;
            this.RdoReplace.AutoSize = true;
            this.RdoReplace.Location = new System.Drawing.Point(6, 4);
            this.RdoReplace.Name = "RdoReplace";
            this.RdoReplace.Size = new System.Drawing.Size(101, 16);
            this.RdoReplace.TabIndex = 2;
            this.RdoReplace.Text = "Add TextSheet";
            this.RdoReplace.UseVisualStyleBackColor = true;
            this.RdoReplace.CheckedChanged += new System.EventHandler(this.RdoReplace_CheckedChanged);
            // 
            // FrmBatRenameSheets
            // 
            this.AcceptButton = this.BtnModify;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.BtnExit;
            this.ClientSize = new System.Drawing.Size(567, 427);
            this.Controls.Add(this.ChkVisibleOnly);
            this.Controls.Add(this.LblHeadRight);
            this.Controls.Add(this.LblHeadLeft);
            this.Controls.Add(this.KLineTop);
            this.Controls.Add(this.KLineBottom);
            this.Controls.Add(this.PnlPosition);
            this.Controls.Add(this.PnlSource);
            this.Controls.Add(this.BtnModify);
            this.Controls.Add(this.BtnExit);
            this.Controls.Add(this.BtnHelp);
            this.Controls.Add(this.LblAfter);
            this.Controls.Add(this.LblBefore);
            this.Controls.Add(this.LstNewSheets);
            this.Controls.Add(this.LstSheets);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpFileName = "WorksheasRename.html";
            this.Load += new System.EventHandler(this.FrmBatRenameSheets_Load);
            this.PnlSource.ResumeLayout(false);
            this.PnlSource.PerformLayout();
            this.PnlPosition.ResumeLayout(false);
            this.PnlPosition.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ListBox LstSheets;
        private ListBox LstNewSheets;
        private Label LblBefore;
        private Label LblAfter;
        private Label LblHeadLeft;
        private Label LblHeadRight;
        private CheckBox ChkVisibleOnly;
        private Button BtnModify;
        private Button BtnHelp;
        private LANLAVAN.CustomControls.KHorizontalLine KLineTop;
        private LANLAVAN.CustomControls.KHorizontalLine KLineBottom;
        private Button BtnExit;
        private Panel PnlSource;
        private TextBox TxtPrefix;
        private CustomControls.KRefEdit RefCells;
        private RadioButton RdoText;
        private RadioButton RdoCells;
        private Panel PnlPosition;
        private RadioButton RdoSuffix;
        private RadioButton RdoPrefix;
        private RadioButton RdoReplace;
    }
}
