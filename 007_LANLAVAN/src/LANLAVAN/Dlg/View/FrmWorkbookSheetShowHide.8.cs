/*
 * Lists every open Excel window in a dialog, marking each as visible "[=]" or hidden "[-]", and
 * links that list to the window's sheets and to Excel's active window. OnLoad creates the two
 * dictionaries, fills the window list through LoadingWkList and then saves the workbooks' status.
 * Closing through BtnHideClick attaches that saved status to undo. While loading, each visible
 * window is activated in turn to read its active sheet, and the window that was active at the
 * start is activated again afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using SymeLia.Common;
using Excel = Microsoft.Office.Interop.Excel;
using LANLAVAN.Language;
using SymeLia.Common.Units;
using SymeLia.Common.KExtensions;

namespace LANLAVAN.Dlg.View
{
    public partial class FrmWorkbookSheetShowHide : FrmBase
    {
        #region Windows Form Designer generated code
    
        private IContainer components;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private Button selBtn;
        private Button invertSelBtn;
        private Button invertSelForAllBtn;
        private Button selAllBtn;
        private Button showBtn;
        private ListBox wksList;
        private Label resetBtn;
        private Button invisibleBtn;
        private Button visibleBtn;
        private Button pullDownBtn;
        private Button pullUpBtn;
        private ListBox sheetsList;
        private CheckBox followWkCheckBox;
        private Button btnHide;


        private Button btnReset;
        private Label label1;
        private Label label2;
    
        /// <summary>
        /// Maps a window caption to the name of its active sheet when the list was loaded; hidden
        /// windows map to an empty string. It is rebuilt on each load.
        /// </summary>
        private Dictionary<string, string> hiddenWksDict;
    
        /// <summary>
        /// Keyed by workbook name, with an inner dictionary used as a set of very hidden worksheet
        /// names. A workbook is scanned only the first time it is seen, because this dictionary is
        /// never cleared.
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> hiddenWksSheetsDict;
    
        /// <summary>
        /// Taken from Connect in the constructor, before any control exists, so every handler
        /// shares this one application reference.
        /// </summary>
        private Excel._Application excelApp;
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // Disposes designer components only on an explicit dispose, not during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.resetBtn = new System.Windows.Forms.Label();
            this.invisibleBtn = new System.Windows.Forms.Button();
            this.showBtn = new System.Windows.Forms.Button();
            this.visibleBtn = new System.Windows.Forms.Button();
            this.pullDownBtn = new System.Windows.Forms.Button();
            this.pullUpBtn = new System.Windows.Forms.Button();
            this.wksList = new System.Windows.Forms.ListBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnReset = new System.Windows.Forms.Button();
            this.invertSelBtn = new System.Windows.Forms.Button();
            this.invertSelForAllBtn = new System.Windows.Forms.Button();
            this.selAllBtn = new System.Windows.Forms.Button();
            this.selBtn = new System.Windows.Forms.Button();
            this.sheetsList = new System.Windows.Forms.ListBox();
            this.followWkCheckBox = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btnHide = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.resetBtn);
            this.groupBox1.Controls.Add(this.invisibleBtn);
            this.groupBox1.Controls.Add(this.showBtn);
            this.groupBox1.Controls.Add(this.visibleBtn);
            this.groupBox1.Controls.Add(this.pullDownBtn);
            this.groupBox1.Controls.Add(this.pullUpBtn);
            this.groupBox1.Controls.Add(this.wksList);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(379, 285);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "工作簿";
            // 
            // resetBtn
            // 
            this.resetBtn.Location = new System.Drawing.Point(103, 256);
            this.resetBtn.Name = "resetBtn";
            this.resetBtn.Size = new System.Drawing.Size(261, 13);
            this.resetBtn.TabIndex = 2;
            this.resetBtn.Text = "重置工作簿的边框，网格线，标题行等默认值";
            // 
            // invisibleBtn
            // 
            this.invisibleBtn.Location = new System.Drawing.Point(13, 251);
            this.invisibleBtn.Name = "invisibleBtn";
            this.invisibleBtn.Size = new System.Drawing.Size(84, 23);
            this.invisibleBtn.TabIndex = 5;
            this.invisibleBtn.Text = "全选";
            this.invisibleBtn.UseVisualStyleBackColor = true;
            this.invisibleBtn.Click += new System.EventHandler(this.InvisibleBtnClick);
            // 
            // showBtn
            // 
            this.showBtn.Location = new System.Drawing.Point(280, 222);
            this.showBtn.Name = "showBtn";
            this.showBtn.Size = new System.Drawing.Size(86, 23);
            this.showBtn.TabIndex = 4;
            this.showBtn.Text = "重置";
            this.showBtn.UseVisualStyleBackColor = true;
            this.showBtn.Click += new System.EventHandler(this.ShowBtnClick);
            // 
            // visibleBtn
            // 
            this.visibleBtn.Location = new System.Drawing.Point(186, 222);
            this.visibleBtn.Name = "visibleBtn";
            this.visibleBtn.Size = new System.Drawing.Size(86, 23);
            this.visibleBtn.TabIndex = 3;
            this.visibleBtn.Text = "反选";
            this.visibleBtn.UseVisualStyleBackColor = true;
            this.visibleBtn.Click += new System.EventHandler(this.VisibleBtnClick);
            // 
            // pullDownBtn
            // 
            this.pullDownBtn.Location = new System.Drawing.Point(86, 222);
            this.pullDownBtn.Name = "pullDownBtn";
            this.pullDownBtn.Size = new System.Drawing.Size(94, 23);
            this.pullDownBtn.TabIndex = 2;
            this.pullDownBtn.Text = "取消隐藏工作簿";
            this.pullDownBtn.UseVisualStyleBackColor = true;
            this.pullDownBtn.Click += new System.EventHandler(this.PullDownBtnClick);
            // 
            // pullUpBtn
            // 
            this.pullUpBtn.Location = new System.Drawing.Point(13, 222);
            this.pullUpBtn.Name = "pullUpBtn";
            this.pullUpBtn.Size = new System.Drawing.Size(67, 23);
            this.pullUpBtn.TabIndex = 1;
            this.pullUpBtn.Text = "选择";
            this.pullUpBtn.UseVisualStyleBackColor = true;
            this.pullUpBtn.Click += new System.EventHandler(this.PullUpBtnClick);
            // 
            // wksList
            // 
            this.wksList.FormattingEnabled = true;
            this.wksList.ItemHeight = 12;
            this.wksList.Location = new System.Drawing.Point(13, 20);
            this.wksList.Name = "wksList";
            this.wksList.Size = new System.Drawing.Size(353, 196);
            this.wksList.TabIndex = 0;
            this.wksList.SelectedIndexChanged += new System.EventHandler(this.WkListSelectedIndexChanged);
            this.wksList.DoubleClick += new System.EventHandler(this.WkListDoubleClick);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnReset);
            this.groupBox2.Controls.Add(this.invertSelBtn);
            this.groupBox2.Controls.Add(this.invertSelForAllBtn);
            this.groupBox2.Controls.Add(this.selAllBtn);
            this.groupBox2.Controls.Add(this.selBtn);
            this.groupBox2.Controls.Add(this.sheetsList);
            this.groupBox2.Location = new System.Drawing.Point(397, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(385, 285);
            this.groupBox2.TabIndex = 7;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "工作表";
            // 
            // btnReset
            // 
            this.btnReset.Location = new System.Drawing.Point(283, 248);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(96, 23);
            this.btnReset.TabIndex = 12;
            this.btnReset.Text = "重置";
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new System.EventHandler(this.BtnResetClick);
            // 
            // invertSelBtn
            // 
            this.invertSelBtn.Location = new System.Drawing.Point(283, 191);
            this.invertSelBtn.Name = "invertSelBtn";
            this.invertSelBtn.Size = new System.Drawing.Size(96, 23);
            this.invertSelBtn.TabIndex = 11;
            this.invertSelBtn.Text = "反选";
            this.invertSelBtn.UseVisualStyleBackColor = true;
            this.invertSelBtn.Click += new System.EventHandler(this.InvertSelBtnClick);
            // 
            // invertSelForAllBtn
            // 
            this.invertSelForAllBtn.Location = new System.Drawing.Point(283, 134);
            this.invertSelForAllBtn.Name = "invertSelForAllBtn";
            this.invertSelForAllBtn.Size = new System.Drawing.Size(96, 23);
            this.invertSelForAllBtn.TabIndex = 10;
            this.invertSelForAllBtn.Text = "跨簿反选";
            this.invertSelForAllBtn.UseVisualStyleBackColor = true;
            this.invertSelForAllBtn.Click += new System.EventHandler(this.InvertSelForAllBtnClick);
            // 
            // selAllBtn
            // 
            this.selAllBtn.Location = new System.Drawing.Point(283, 77);
            this.selAllBtn.Name = "selAllBtn";
            this.selAllBtn.Size = new System.Drawing.Size(96, 23);
            this.selAllBtn.TabIndex = 9;
            this.selAllBtn.Text = "全选";
            this.selAllBtn.UseVisualStyleBackColor = true;
            this.selAllBtn.Click += new System.EventHandler(this.SelAllBtnClick);
            // 
            // selBtn
            // 
            this.selBtn.Location = new System.Drawing.Point(283, 20);
            this.selBtn.Name = "selBtn";
            this.selBtn.Size = new System.Drawing.Size(96, 23);
            this.selBtn.TabIndex = 8;
            this.selBtn.Text = "选择";
            this.selBtn.UseVisualStyleBackColor = true;
            this.selBtn.Click += new System.EventHandler(this.SelBtnClick);
            // 
            // sheetsList
            // 
            this.sheetsList.FormattingEnabled = true;
            this.sheetsList.ItemHeight = 12;
            this.sheetsList.Location = new System.Drawing.Point(12, 20);
            this.sheetsList.Name = "sheetsList";
            this.sheetsList.Size = new System.Drawing.Size(265, 256);
            this.sheetsList.TabIndex = 7;
            this.sheetsList.SelectedIndexChanged += new System.EventHandler(this.SheetListSelectedIndexChanged);
            this.sheetsList.DoubleClick += new System.EventHandler(this.SheetListDoubleClick);
            // 
            // followWkCheckBox
            // 
            this.followWkCheckBox.AutoSize = true;
            this.followWkCheckBox.Location = new System.Drawing.Point(18, 323);
            this.followWkCheckBox.Name = "followWkCheckBox";
            this.followWkCheckBox.Size = new System.Drawing.Size(126, 16);
            this.followWkCheckBox.TabIndex = 6;
            this.followWkCheckBox.Text = "窗口激活联动工作表";
            this.followWkCheckBox.UseVisualStyleBackColor = true;
            this.followWkCheckBox.CheckedChanged += new System.EventHandler(this.FollowWkCheckBoxCheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(172, 325);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(113, 12);
            this.label1.TabIndex = 3;
            this.label1.Text = "(取消隐藏 则打开)";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(397, 325);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(143, 12);
            this.label2.TabIndex = 3;
            this.label2.Text = "工作表标签颜色：   红 暗\r\n底红标签：隐藏/非可视表\r\n";
            // 
            // btnHide
            // 
            this.btnHide.Location = new System.Drawing.Point(707, 320);
            this.btnHide.Name = "btnHide";
            this.btnHide.Size = new System.Drawing.Size(75, 23);
            this.btnHide.TabIndex = 14;
            this.btnHide.Text = "关闭";
            this.btnHide.UseVisualStyleBackColor = true;
            this.btnHide.Click += new System.EventHandler(this.BtnHideClick);
            // 
            // FrmWorkbookSheetShowHide
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(794, 356);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnHide);
            this.Controls.Add(this.followWkCheckBox);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "FrmWorkbookSheetShowHide";
            this.Text = "工作簿和工作表的显示与隐藏";
            this.Load += new System.EventHandler(this.OnLoad);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FrmWorkbookSheetShowHide()
        {
            excelApp = Connect.ExcelApp;
            InitializeComponent();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BtnHideClick(object sender, EventArgs e)
        {
            // Attaches the status captured by SaveWorkbooksStatus in OnLoad to undo, so the
            // dialog's show and hide changes can be undone as a whole.
            m_UndoUtilities.AttachUndoWorkbooksStatus(UndoAction.HandleUndo);
            Close();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnLoad(object sender, EventArgs e)
        {
            // With no workbook open, the dictionaries stay null and the list stays empty.
            if (KApplication.HasOpenedWorkbook() == false)
            {
                MessageBoxExt.Show(LanguageConst.COMMAND_NO_OPENED_WORKBOOK, this);
                return;
            }
            hiddenWksDict = new Dictionary<string, string>();
            hiddenWksSheetsDict = new Dictionary<string, Dictionary<string, string>>();
            // Keeps the dialog above the Excel windows while the user works in them.
            KCommFuncBase.SetFormOnTop((int)Handle, true);
            LoadingWkList();
            // Runs after LoadingWkList, so the saved status already reflects the window that was
            // reactivated at the end of the load.
            m_UndoUtilities.SaveWorkbooksStatus();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WkListDoubleClick(object sender, EventArgs e)
        {
            // Passes null sender and args; the click handlers must not depend on them.
            PullUpBtnClick(null, null);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SheetListDoubleClick(object sender, EventArgs e)
        {
            SelBtnClick(null, null);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int VisibleSheetsCount(Excel.Workbook wkbBook)
        {
            //获得指定工作簿里的可视的工作表数量
            int iSheetsCount = 0; //可视工作表数量初始化
            // Iterates with dynamic so chart sheets are counted too; a workbook with three sheets,
            // one hidden, returns 2.
            foreach (dynamic skt in wkbBook.Sheets)
            {
                if (KSheet.IsVisibleSheet(skt)) //判断工作表是否可见
                {
                    iSheetsCount = iSheetsCount + 1; //可见工作表数量增加
                }
            }
            return iSheetsCount; //返回工作簿里可视工作表的数量
        }
                            
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadingWkList()
        {
			string wkName = string.Empty;
			string wkSheetName = string.Empty;
            try
            {
				excelApp.EnableCancelKey = Excel.XlEnableCancelKey.xlErrorHandler;
				excelApp.ScreenUpdating = false;
                // Windows.Count above zero guarantees the list gets at least one item, so setting
                // SelectedIndex to 0 below cannot fail.
                if(excelApp.Windows.Count == 0)
                {
                    MessageBoxExt.Show(LanguageConst.COMMAND_NO_OPENED_WORKBOOK, this);
                    return;
                }
                // 清空列表名称
                wksList.Items.Clear();
                //判断活动窗口是否可见
                bool actWdwVisible = KApplication.HasVisibleWindow();//判断活动窗口是否可视
                if (actWdwVisible)
                {
                    dynamic actWnd = excelApp.ActiveWindow; //设置当前窗口
                    wkName = (string)actWnd.Caption;
                }
                hiddenWksDict.Clear();
				foreach (Excel.Window wndObjInWkBook in excelApp.Windows)//遍历可视化或隐藏的Excel窗口
                {
					var wkBook = wndObjInWkBook.Parent as Excel._Workbook;
					// Each window's parent workbook is scanned once. A workbook with two windows
					// is recorded only for its first window.
					if(hiddenWksSheetsDict.ContainsKey(wkBook.Name) == false)
					{
						hiddenWksSheetsDict.Add(wkBook.Name, new Dictionary<string, string>());
						foreach (object skt in wkBook.Sheets)
						{
							var p=skt as Excel.Worksheet;
							// The as-cast skips chart sheets, so only worksheets can enter the
							// very-hidden set.
							if(p != null && p.Visible == Excel.XlSheetVisibility.xlSheetVeryHidden)
							{
								hiddenWksSheetsDict[wkBook.Name][p.Name] = string.Empty; 
							}
						}
					}
					if(wndObjInWkBook.Visible)
					{
						wksList.Items.Add("[=]" + wndObjInWkBook.Caption);
					}
					else
					{
						wksList.Items.Add("[-]" + wndObjInWkBook.Caption);
					}
					
                    // Active sheets are recorded only when a visible window exists to restore
                    // afterwards.
                    if (actWdwVisible)
                    {
                        if (wndObjInWkBook.Visible)  //该功能将针对可视化窗口进行处理
                        {
                            // 窗口可见则激活它
                            wndObjInWkBook.Activate();
							
							var parentApp = wndObjInWkBook.Application;
                            if (parentApp != null)
                            {
                                var curSheet = parentApp.ActiveSheet as Excel.Worksheet;
                                if (curSheet != null)
                                {
                                    wkSheetName = curSheet.Name;
                                }
                            }
                        }
                        else
                        {
                            wkSheetName = string.Empty;
                        }
                        hiddenWksDict.Add(wndObjInWkBook.Caption, wkSheetName); //记录原始的活动工作表名称
                    }
                }
				if(actWdwVisible)
				{
					// Looks up the window by the caption read before the loop, undoing the
					// activations done inside it.
					excelApp.Windows[wkName].Activate();  //如果本来是隐藏的，这里无意义
				}
                wksList.SelectedIndex = 0;          //将第一个窗口作为选中
                // The first item's marker chooses the button's action: "[=]" offers hiding and
                // sets Tag true, "[-]" offers unhiding and sets Tag false.
                if (VBString.Left(wksList.Text, 3) == "[=]")
                {
                    pullUpBtn.Text = WinFormHelper.GetValue("隐藏工作簿");
                    pullUpBtn.Tag = true;
                }
                else
                {
                    pullUpBtn.Text = WinFormHelper.GetValue("取消隐藏工作簿");
                    pullUpBtn.Tag = false;
                }
            }
            finally
			{
				// Runs on every exit, including the early return for zero windows and any
				// exception.
				KApplication.RunExcelApiActionsEnd(true, true, true);
			}
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FollowWkCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            // Only switching the option on triggers the sync; switching it off changes nothing in
            // Excel.
            if (!followWkCheckBox.Checked)
            {
                return;
            }
            // 如果当前窗口是隐藏的，则不激活
            var wkName = VBString.Mid(wksList.Text, 4);
            if (excelApp.Windows[wkName].Visible == false)
            {
                return;
            }
            excelApp.Windows[wkName].Activate();
            // The sheet entry's text loses its first two characters before the lookup in the newly
            // activated workbook.
            wkName = VBString.Mid(sheetsList.Text, 3);
            var nextSheet = excelApp.ActiveWorkbook.Sheets[wkName] as Excel._Worksheet;
            if (nextSheet == null)
            {
                return;
            }
            // A hidden sheet cannot be activated, so the sync stops at the workbook.
            if (KSheet.IsVisibleSheet(nextSheet) == false)
            {
                return;
            }
            nextSheet.Activate();
        }
    }
}
