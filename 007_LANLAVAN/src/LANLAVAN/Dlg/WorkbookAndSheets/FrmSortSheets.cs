/*
 * Drives an Excel worksheet-sorting dialog over the workbook held in m_oBook. The two order radio
 * buttons and chkIsShow all call MoveUpLb. Selecting a row in lstFile while chkIsSave is checked
 * activates the worksheet with that name in Excel. SortList and SortArray sort a list of names and
 * a two-dimensional VB-style array in place by exchange, and GetNonNumeric removes the digits from
 * a string.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;

using SymeLia.Common.Units;
using LANLAVAN.Units;

namespace LANLAVAN.Dlg.WorkbookAndSheets
{
    public partial class FrmSortSheets : FrmBase
    {
        /// <summary>
        /// Workbook whose Sheets collection is searched by the name shown in lstFile; it must be
        /// set before a row is selected.
        /// </summary>
        private _Workbook m_oBook;
        private string m_strCurName;
        public FrmSortSheets()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 退出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
        /// <summary>
        /// 上移
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void chkIsShow_CheckedChanged(object sender, EventArgs e)
        {
            MoveUpLb();
        }
        /// <summary>
        /// 与文件排列一致
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void rdoOrderByFile_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires for the button being cleared as well as the one being set, so
            // only the newly checked button calls MoveUpLb.
            if(this.rdoOrderByFile.Checked)
            {
                MoveUpLb();
            }
        }
        /// <summary>
        /// 与文件名称一致
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void rdoOrderByName_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rdoOrderByName.Checked)
            {
                MoveUpLb();
            }
        }
        /// <summary>
        /// 显示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void chkIsSave_CheckedChanged(object sender, EventArgs e)
        {
            // Makes Excel raise a trappable error, instead of stopping, when the user presses the
            // cancel key during the calls that follow.
            g_xlApp.EnableCancelKey = XlEnableCancelKey.xlErrorHandler;
            // With no row selected there is no sheet name to look up, so nothing is activated.
            if (String.IsNullOrEmpty(this.lstFile.Text)) return;
            if (this.chkIsSave.Checked)
            {
                // Looks the sheet up by name; the as-cast yields null when the item is not a
                // worksheet, such as a chart sheet, and the next line skips activation then.
                _Worksheet oSheet = this.m_oBook.Sheets._Default[lstFile.Text] as _Worksheet;
                if (null != oSheet) oSheet.Activate();
            }
        }
        /// <summary>
        /// 选择一行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void lstFile_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Reuses the check box handler, which ignores sender and e, so selecting a row
            // activates its sheet whenever the box is checked.
            this.chkIsSave_CheckedChanged(null, null);
        }
        /// <summary>
        /// 比较
        /// </summary>
        /// <param name="aTemp"></param>
        void SortList(List<string> aTemp)
        {
            string strTemp = String.Empty;
            for (var i = 0; i < (aTemp.Count-1); i++)
            {
                for (int j = (i + 1); j < aTemp.Count; j++)
                {
                    // Ascending, culture-aware comparison: each later item is swapped into slot i
                    // whenever it sorts lower. Lists with zero or one item pass through unchanged.
                    if (aTemp[i].CompareTo(aTemp[j]) > 0)
                    {
                        strTemp = aTemp[j];
                        aTemp[j] = aTemp[i];
                        aTemp[i] = strTemp;
                    }
                }
            }
        }
        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="aTemp"></param>
        void SortArray(dynamic aTemp)
        {
            // Dimension 1 indexes rows and dimension 2 indexes columns; the sort keys are always
            // columns 1 and 2, whatever the lower bound is.
            int nLow = Information.LBound(aTemp, 1);
            int nFirst = Information.LBound(aTemp, 2);
            int nUp = Information.UBound(aTemp, 1);
            int nSecond =Information.UBound(aTemp, 2);

            for (var i = nLow; i <= (nUp-1); i++)
            {
                for (var j = (i+1); j <= nUp; j++)
                {
                    // First pass orders rows case-insensitively by column 1 and swaps every
                    // column, so each row moves as a whole.
                    if(Strings.UCase(aTemp[i,1]).CompareTo(Strings.UCase(aTemp[j,1]))>0)
                    {
                        for (var p = nFirst; p <= nSecond; p++)
                        {
                            var strTemp = aTemp[j, p];
                            aTemp[j, p] = aTemp[i, p];
                            aTemp[i, p] = strTemp;
                        }
                    }
                }
            }

            // Second pass orders rows that share a column 1 key by the integer in column 2.
            // Example: ("A",2),("a",1),("b",3) becomes ("a",1),("A",2),("b",3).
            for (var i = nLow; i <=(nUp-1); i++)
            {
                string strV1 = aTemp[i, 1];
                for (var j = (i + 1); j <= nUp; j++)
                {
                    // Rows are already grouped by key, so the first differing key ends the run for
                    // row i.
                    if (strV1.ToUpper() != Strings.UCase(aTemp[j, 1]))
                    {
                        break;
                    }
                    if (VBConversion.CInt(aTemp[i, 2]) > VBConversion.CInt(aTemp[j, 2]))
                    {
                        for (var p = nFirst; p <= nSecond; p++)
                        {
                            var strTemp = aTemp[j, p];
                            aTemp[j, p] = aTemp[i, p];
                            aTemp[i, p] = strTemp;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 取字符的非数字部分
        /// </summary>
        /// <param name="aTemp"></param>
        /// <returns></returns>
        string GetNonNumeric(string aTemp)
        {
            int k;
            string strTemp = String.Empty;
            string strTemp2 = String.Empty;
            // Mid is 1-based, so k runs from 1 to Length. Each character that IsNumeric rejects is
            // kept, so "Sheet12" gives "Sheet" and an empty string gives an empty string.
            for (k = 1; k <= (aTemp.Length); k++)
            {
                strTemp = VBString.Mid(aTemp, k, 1);
                if(!Microsoft.VisualBasic.Information.IsNumeric(strTemp))
                {
                    strTemp2 = strTemp2 + strTemp;
                }
            }
            return strTemp2;
        }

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
            this.lstWorkBook = new System.Windows.Forms.ListBox();
            this.lstFile = new System.Windows.Forms.ListBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnReload = new System.Windows.Forms.Button();
            this.btnReset = new System.Windows.Forms.Button();
            this.rdoOrderByFile = new System.Windows.Forms.RadioButton();
            this.rdoOrderByName = new System.Windows.Forms.RadioButton();
            this.chkIsSave = new System.Windows.Forms.CheckBox();
            this.chkIsShow = new System.Windows.Forms.CheckBox();
            this.btnDown = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblFileType = new System.Windows.Forms.Label();
            this.lblWorkBook = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lstWorkBook
            // 
            this.lstWorkBook.FormattingEnabled = true;
            this.lstWorkBook.ItemHeight = 12;
            this.lstWorkBook.Location = new System.Drawing.Point(17, 40);
            this.lstWorkBook.Name = "lstWorkBook";
            this.lstWorkBook.Size = new System.Drawing.Size(236, 220);
            this.lstWorkBook.TabIndex = 1;
            // 
            // lstFile
            // 
            this.lstFile.FormattingEnabled = true;
            this.lstFile.ItemHeight = 12;
            this.lstFile.Location = new System.Drawing.Point(279, 40);
            this.lstFile.Name = "lstFile";
            this.lstFile.Size = new System.Drawing.Size(259, 220);
            this.lstFile.TabIndex = 2;
            this.lstFile.SelectedIndexChanged += new System.EventHandler(this.lstFile_SelectedIndexChanged);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(556, 44);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 5;
            this.btnOk.Text = "确定(&O)";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnReload
            // 
            this.btnReload.Location = new System.Drawing.Point(556, 97);
            this.btnReload.Name = "btnReload";
            this.btnReload.Size = new System.Drawing.Size(75, 23);
            this.btnReload.TabIndex = 6;
            this.btnReload.Text = "刷新(&R)";
            this.btnReload.UseVisualStyleBackColor = true;
            this.btnReload.Click += new System.EventHandler(this.btnReload_Click);
            // 
            // btnReset
            // 
            this.btnReset.Location = new System.Drawing.Point(556, 147);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(75, 23);
            this.btnReset.TabIndex = 7;
            this.btnReset.Text = "重置(&Z)";
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // rdoOrderByFile
            // 
            this.rdoOrderByFile.AutoSize = true;
            this.rdoOrderByFile.Checked = true;
            this.rdoOrderByFile.Location = new System.Drawing.Point(556, 202);
            this.rdoOrderByFile.Name = "rdoOrderByFile";
            this.rdoOrderByFile.Size = new System.Drawing.Size(89, 16);
            this.rdoOrderByFile.TabIndex = 8;
            this.rdoOrderByFile.TabStop = true;
            this.rdoOrderByFile.Text = "与文件一致";
            this.rdoOrderByFile.UseVisualStyleBackColor = true;
            this.rdoOrderByFile.CheckedChanged += new System.EventHandler(this.rdoOrderByFile_CheckedChanged);
            // 
            // rdoOrderByName
            // 
            this.rdoOrderByName.AutoSize = true;
            this.rdoOrderByName.Location = new System.Drawing.Point(556, 236);
            this.rdoOrderByName.Name = "rdoOrderByName";
            this.rdoOrderByName.Size = new System.Drawing.Size(89, 16);
            this.rdoOrderByName.TabIndex = 9;
            this.rdoOrderByName.Text = "与名称一致";
            this.rdoOrderByName.UseVisualStyleBackColor = true;
            this.rdoOrderByName.CheckedChanged += new System.EventHandler(this.rdoOrderByName_CheckedChanged);
            // 
            // chkIsSave
            // 
            this.chkIsSave.AutoSize = true;
            this.chkIsSave.Checked = true;
            this.chkIsSave.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkIsSave.Location = new System.Drawing.Point(42, 288);
            this.chkIsSave.Name = "chkIsSave";
            this.chkIsSave.Size = new System.Drawing.Size(102, 16);
            this.chkIsSave.TabIndex = 3;
            this.chkIsSave.Text = "激活选择行";
            this.chkIsSave.UseVisualStyleBackColor = true;
            this.chkIsSave.CheckedChanged += new System.EventHandler(this.chkIsSave_CheckedChanged);
            // 
            // chkIsShow
            // 
            this.chkIsShow.AutoSize = true;
            this.chkIsShow.Location = new System.Drawing.Point(159, 288);
            this.chkIsShow.Name = "chkIsShow";
            this.chkIsShow.Size = new System.Drawing.Size(90, 16);
            this.chkIsShow.TabIndex = 4;
            this.chkIsShow.Text = "立即保存文档";
            this.chkIsShow.UseVisualStyleBackColor = true;
            this.chkIsShow.CheckedChanged += new System.EventHandler(this.chkIsShow_CheckedChanged);
            // 
            // btnDown
            // 
            this.btnDown.Location = new System.Drawing.Point(281, 285);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(75, 23);
            this.btnDown.TabIndex = 10;
            this.btnDown.Text = "下移(&D)";
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(463, 285);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = "退出(&X)";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblFileType
            // 
            this.lblFileType.AutoSize = true;
            this.lblFileType.Location = new System.Drawing.Point(17, 22);
            this.lblFileType.Name = "lblFileType";
            this.lblFileType.Size = new System.Drawing.Size(107, 12);
            this.lblFileType.TabIndex = 5;
            this.lblFileType.Text = "工作簿列表（单选）";
            // 
            // lblWorkBook
            // 
            this.lblWorkBook.AutoSize = true;
            this.lblWorkBook.Location = new System.Drawing.Point(279, 22);
            this.lblWorkBook.Name = "lblWorkBook";
            this.lblWorkBook.Size = new System.Drawing.Size(119, 12);
            this.lblWorkBook.TabIndex = 5;
            this.lblWorkBook.Text = "选择工作表（可多选）";
            // 
            // FrmSortSheets
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(663, 327);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.chkIsShow);
            this.Controls.Add(this.chkIsSave);
            this.Controls.Add(this.rdoOrderByName);
            this.Controls.Add(this.rdoOrderByFile);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.btnReload);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lstFile);
            this.Controls.Add(this.lstWorkBook);
            this.Controls.Add(this.lblWorkBook);
            this.Controls.Add(this.lblFileType);
            this.Name = "FrmSortSheets";
            this.Text = "工作表排序";
            this.Load += new System.EventHandler(this.FrmSortSheets_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        #endregion

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ListBox lstWorkBook;
        private System.Windows.Forms.ListBox lstFile;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnReload;
        private System.Windows.Forms.Button btnReset;
        private System.Windows.Forms.RadioButton rdoOrderByFile;
        private System.Windows.Forms.RadioButton rdoOrderByName;
        /// <summary>
        /// Its caption and handler deal with activating the selected sheet. chkIsShow carries the
        /// save caption, but its handler calls MoveUpLb.
        /// </summary>
        private System.Windows.Forms.CheckBox chkIsSave;
        private System.Windows.Forms.CheckBox chkIsShow;
        private System.Windows.Forms.Button btnDown;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblFileType;
        private System.Windows.Forms.Label lblWorkBook;

    }
}
