/*
 * A WinForms dialog, based on FrmBase, collects options for creating file hyperlinks in the active
 * Excel workbook. On load it picks the first sheet type and, if the workbook's structure is
 * protected, moves the placement choice from the in-sheet option to the in-tab option. LookForFile
 * walks a directory, optionally recursing, and appends each match to files and filePaths while
 * bumping count.
 */
using LANLAVAN.CustomControls;
using SymeLia.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using System.IO;
using log4net;
using SymeLia.Common.Units;

namespace LANLAVAN.Dlg.WorkbookAndSheets
{
    public partial class FrmCreateWorkbookFileLink : FrmBase
    {
        #region 变量
        private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Each match appends to files and filePaths at the same index and increments count, so
        /// count equals the number of entries added since construction; nothing here resets the
        /// three.
        /// </summary>
        private int count = 0;
        private List<string> files;
        private List<string> filePaths;
        #endregion

        #region 控件
        private IContainer components;
        private Label lblPath;
        private Label lblSheetType;
        private ComboBox foreSheetType;
        private GroupBox grpTreePosition;
        private GroupBox grpOptions;
        private KSelectDir ktreeSelectPath;
        private RadioButton cbTreeOther;
        private RadioButton cbTreeInTab;
        private RadioButton cbTreeInSheet;
        private CheckBox cbForSelF;
        private CheckBox cbOption2;
        private CheckBox cbOption1;
        private Button btnOK;
        private Button btnClose;
        private ToolTip toolTip1;
        #endregion

        #region 构造方法

        public FrmCreateWorkbookFileLink()
        {
            InitializeComponent();
            files = new List<string>();
            filePaths = new List<string>();
        }
        #endregion
        #region 事件处理方法

        /// <summary>
        /// 加载方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RegisterRecordID1_Load(object sender, EventArgs e)
        {
            // Index 0 is valid because InitializeComponent fills the combo box with six items.
            foreSheetType.SelectedIndex = 0;
            // With structure protection on, the in-sheet placement radio is unchecked and
            // disabled, and the in-tab one is checked in its place.
            if (Connect.ExcelApp.ActiveWorkbook.ProtectStructure)
            {
                cbTreeInSheet.Checked = false;
                cbTreeInSheet.Enabled = false;
                cbTreeInTab.Checked = true;
            }
            this.ktreeSelectPath.AllowMultiSelect = true;
        }
        /// <summary>
        /// 关闭窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void cbForSelF_CheckedChanged(object sender, EventArgs e)
        {
            // Checking keeps the current selection but locks it; unchecking resets the choice to
            // the first item before re-enabling it.
            if (cbForSelF.Checked)
            {
                foreSheetType.Enabled = false;
            }
            else
            {
                foreSheetType.SelectedIndex = 0;
                foreSheetType.Enabled = true;
            }
        }
        #endregion
        #region Excel工程通过目录文件批量创建文件超链接其他相关方法
        /// <summary>
        /// 通过目录查找相应文件
        /// </summary>
        /// <param name="bSon">是否搜索目录下的子目录(true，搜索子目录；false，不搜索)</param>
        /// <param name="sPath">路径</param>
        /// <param name="filter">查找的文件类型(如：.xls格式)</param>
        private void LookForFile(bool bSon, string sPath, List<string> filter=null)
        {
            // Built outside the try, so a malformed sPath throws to the caller instead of being
            // logged.
            DirectoryInfo di = new DirectoryInfo(sPath);
            try
            {
                // A null filter collects the subdirectories of sPath rather than files.
                if (filter == null)
                {
                    DirectoryInfo[] dirInfos = di.GetDirectories();
                    foreach (DirectoryInfo item in dirInfos)
                    {
                        count++;
                        files.Add(item.Name);
                        filePaths.Add(item.FullName);
                    }
                }
                else
                {
                    FileInfo[] fileInfos = di.GetFiles();
                    foreach (FileInfo item in fileInfos)
                    {
                        // A file is added once for every pattern it matches, so with two
                        // overlapping patterns one file appears twice in both lists.
                        foreach (string f in filter)
                        {
                            if (item.Extension.VBLike(f.Trim()))
                            {
                                count++;
                                files.Add(item.Name);
                                filePaths.Add(item.FullName);
                            }
                        }
                    }
                }
                //判断是否搜索子目录
                if (di.GetDirectories().Count() > 0 && bSon)
                {
                    DirectoryInfo[] direArr = di.GetDirectories();
                    foreach (DirectoryInfo item in direArr)
                    {
                        LookForFile(bSon, item.FullName, filter);
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are logged and swallowed, and entries added before the failure stay in
                // the lists. A failing subdirectory ends only its own call, so the parent loop
                // goes on to its siblings.
                log.Error(e);
            }
        }

        #endregion

        #region 优化代码
        #region 组件创建的代码
        private void InitializeComponent()
        {
            this.components = new Container();
            this.lblPath = new Label();
            this.lblSheetType = new Label();
            this.foreSheetType = new ComboBox();
            this.grpTreePosition = new GroupBox();
            this.cbTreeOther = new RadioButton();
            this.cbTreeInTab = new RadioButton();
            this.cbTreeInSheet = new RadioButton();
            this.grpOptions = new GroupBox();
            this.cbForSelF = new CheckBox();
            this.cbOption2 = new CheckBox();
            this.cbOption1 = new CheckBox();
            this.ktreeSelectPath = new KSelectDir();
            this.btnOK = new Button();
            this.btnClose = new Button();
            this.toolTip1 = new ToolTip(this.components);
            this.grpTreePosition.SuspendLayout();
            this.grpOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblPath
            // 
            this.lblPath.AutoSize = true;
            this.lblPath.Location = new Point(15, 19);
            this.lblPath.Name = "lblPath";
            this.lblPath.Size = new Size(71, 12);
            this.lblPath.TabIndex = 0;
            this.lblPath.Text = "";
            // 
            // lblSheetType
            // 
            this.lblSheetType.AutoSize = true;
            this.lblSheetType.Location = new Point(15, 56);
            this.lblSheetType.Name = "lblSheetType";
            this.lblSheetType.Size = new Size(71, 12);
            this.lblSheetType.TabIndex = 0;
            this.lblSheetType.Text = "";
            // 
            // foreSheetType
            // 
            this.foreSheetType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.foreSheetType.FormattingEnabled = true;
            this.foreSheetType.Items.AddRange(new object[] {
            "",
            "",
            "",
            "",
            "",
            ""});
            this.foreSheetType.Location = new Point(92, 52);
            this.foreSheetType.Name = "foreSheetType";
            this.foreSheetType.Size = new Size(228, 20);
            this.foreSheetType.TabIndex = 2;
            this.toolTip1.SetToolTip(this.foreSheetType, "");
            // 
            // grpTreePosition
            // 
            this.grpTreePosition.Controls.Add(this.cbTreeOther);
            this.grpTreePosition.Controls.Add(this.cbTreeInTab);
            this.grpTreePosition.Controls.Add(this.cbTreeInSheet);
            this.grpTreePosition.Location = new Point(185, 103);
            this.grpTreePosition.Name = "grpTreePosition";
            this.grpTreePosition.Size = new Size(135, 123);
            this.grpTreePosition.TabIndex = 6;
            this.grpTreePosition.TabStop = false;
            this.grpTreePosition.Text = "";
            // 
            // cbTreeOther
            // 
            this.cbTreeOther.AutoSize = true;
            this.cbTreeOther.Location = new Point(24, 94);
            this.cbTreeOther.Name = "cbTreeOther";
            this.cbTreeOther.Size = new Size(89, 16);
            this.cbTreeOther.TabIndex = 9;
            this.cbTreeOther.Text = "";
            this.cbTreeOther.UseVisualStyleBackColor = true;
            // 
            // cbTreeInTab
            // 
            this.cbTreeInTab.AutoSize = true;
            this.cbTreeInTab.Location = new Point(24, 58);
            this.cbTreeInTab.Name = "cbTreeInTab";
            this.cbTreeInTab.Size = new Size(89, 16);
            this.cbTreeInTab.TabIndex = 8;
            this.cbTreeInTab.Text = "";
            this.cbTreeInTab.UseVisualStyleBackColor = true;
            // 
            // cbTreeInSheet
            // 
            this.cbTreeInSheet.AutoSize = true;
            this.cbTreeInSheet.Checked = true;
            this.cbTreeInSheet.Location = new Point(24, 22);
            this.cbTreeInSheet.Name = "cbTreeInSheet";
            this.cbTreeInSheet.Size = new Size(89, 16);
            this.cbTreeInSheet.TabIndex = 7;
            this.cbTreeInSheet.TabStop = true;
            this.cbTreeInSheet.Text = "";
            this.cbTreeInSheet.UseVisualStyleBackColor = true;
            // 
            // grpOptions
            // 
            this.grpOptions.Controls.Add(this.cbForSelF);
            this.grpOptions.Controls.Add(this.cbOption2);
            this.grpOptions.Controls.Add(this.cbOption1);
            this.grpOptions.Location = new Point(15, 103);
            this.grpOptions.Name = "grpOptions";
            this.grpOptions.Size = new Size(144, 123);
            this.grpOptions.TabIndex = 3;
            this.grpOptions.TabStop = false;
            this.grpOptions.Text = "";
            // 
            // cbForSelF
            // 
            this.cbForSelF.AutoSize = true;
            this.cbForSelF.Location = new Point(23, 94);
            this.cbForSelF.Name = "cbForSelF";
            this.cbForSelF.Size = new Size(114, 16);
            this.cbForSelF.TabIndex = 5;
            this.cbForSelF.Text = "";
            this.cbForSelF.UseVisualStyleBackColor = true;
            this.cbForSelF.CheckedChanged += new EventHandler(this.cbForSelF_CheckedChanged);
            // 
            // cbOption2
            // 
            this.cbOption2.AutoSize = true;
            this.cbOption2.Checked = true;
            this.cbOption2.CheckState = CheckState.Checked;
            this.cbOption2.Location = new Point(23, 58);
            this.cbOption2.Name = "cbOption2";
            this.cbOption2.Size = new Size(102, 16);
            this.cbOption2.TabIndex = 4;
            this.cbOption2.Text = "";
            this.cbOption2.UseVisualStyleBackColor = true;
            // 
            // cbOption1
            // 
            this.cbOption1.AutoSize = true;
            this.cbOption1.Checked = true;
            this.cbOption1.CheckState = CheckState.Checked;
            this.cbOption1.Location = new Point(23, 22);
            this.cbOption1.Name = "cbOption1";
            this.cbOption1.Size = new Size(114, 16);
            this.cbOption1.TabIndex = 3;
            this.cbOption1.Text = "";
            this.cbOption1.UseVisualStyleBackColor = true;
            // 
            // ktreeSelectPath
            // 
            this.ktreeSelectPath.Location = new Point(92, 12);
            this.ktreeSelectPath.Name = "ktreeSelectPath";
            this.ktreeSelectPath.Size = new Size(228, 26);
            this.ktreeSelectPath.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.Location = new Point(17, 247);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 10;
            this.btnOK.Text = "";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new Point(245, 247);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.TabIndex = 11;
            this.btnClose.Text = "";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // FrmCreateWorkbookFileLink
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(336, 284);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.ktreeSelectPath);
            this.Controls.Add(this.grpOptions);
            this.Controls.Add(this.grpTreePosition);
            this.Controls.Add(this.foreSheetType);
            this.Controls.Add(this.lblSheetType);
            this.Controls.Add(this.lblPath);
            this.Name = "FrmCreateWorkbookFileLink";
            this.Text = "";
            this.Load += new EventHandler(this.RegisterRecordID1_Load);
            this.grpTreePosition.ResumeLayout(false);
            this.grpTreePosition.PerformLayout();
            this.grpOptions.ResumeLayout(false);
            this.grpOptions.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region 资源释放的方法
        protected override void Dispose(bool disposing)
        {
            // components owns toolTip1, so disposing it releases the tooltip along with the form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #endregion
    }
}
