namespace LANLAVAN.Dlg.WorkbookAndSheets
{
    partial class FrmMergeSheets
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.curWorkbookSheet = new System.Windows.Forms.TabPage();
            this.btnMoveRowDown = new System.Windows.Forms.Button();
            this.btnMoveRowUp = new System.Windows.Forms.Button();
            this.btnSheetRemoveAll = new System.Windows.Forms.Button();
            this.btnSheetAddAll = new System.Windows.Forms.Button();
            this.btnSheetRemove = new System.Windows.Forms.Button();
            this.btnSheetAdd = new System.Windows.Forms.Button();
            this.lstCurWBSelectedSheets = new System.Windows.Forms.ListBox();
            this.wbCurAllSheetList = new System.Windows.Forms.ListBox();
            this.lblSelectedSheets = new System.Windows.Forms.Label();
            this.lblAllSheets = new System.Windows.Forms.Label();
            this.otherWorkbooks = new System.Windows.Forms.TabPage();
            this.btnWBMoveDown = new System.Windows.Forms.Button();
            this.btnWBMoveUp = new System.Windows.Forms.Button();
            this.btnWBRemoveAll = new System.Windows.Forms.Button();
            this.btnWBAddAll = new System.Windows.Forms.Button();
            this.btnWBRemove = new System.Windows.Forms.Button();
            this.btnWBAdd = new System.Windows.Forms.Button();
            this.lstWBSelectedWorkbooks = new System.Windows.Forms.ListBox();
            this.lstAllWorkbooks = new System.Windows.Forms.ListBox();
            this.lblSelectedWorkbooks = new System.Windows.Forms.Label();
            this.lblAllWorkbooks = new System.Windows.Forms.Label();
            this.txtCotains = new System.Windows.Forms.TextBox();
            this.chKCotainName = new System.Windows.Forms.CheckBox();
            this.chkIgnoreHidden = new System.Windows.Forms.CheckBox();
            this.chkAll = new System.Windows.Forms.CheckBox();
            this.lblSourceFolder = new System.Windows.Forms.Label();
            this.SelDir = new LANLAVAN.CustomControls.KSelectDir();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lblKeyWordsUnit = new System.Windows.Forms.Label();
            this.lblOperatorUnit = new System.Windows.Forms.Label();
            this.lblKeyWords = new System.Windows.Forms.Label();
            this.lblOperator = new System.Windows.Forms.Label();
            this.txtContainsKeyWords = new System.Windows.Forms.TextBox();
            this.txtContainsOperator = new System.Windows.Forms.TextBox();
            this.chkOption1 = new System.Windows.Forms.CheckBox();
            this.chkVisible = new System.Windows.Forms.CheckBox();
            this.chkOption4 = new System.Windows.Forms.CheckBox();
            this.chkOption3 = new System.Windows.Forms.CheckBox();
            this.chkOption2 = new System.Windows.Forms.CheckBox();
            this.chKTerms = new System.Windows.Forms.CheckBox();
            this.btnSelectOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.toolStripProgressBar1 = new System.Windows.Forms.ProgressBar();
            this.lblResult = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.curWorkbookSheet.SuspendLayout();
            this.otherWorkbooks.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tabControl1);
            this.groupBox1.Location = new System.Drawing.Point(16, 15);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(533, 426);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "选择要合并的工作表";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.curWorkbookSheet);
            this.tabControl1.Controls.Add(this.otherWorkbooks);
            this.tabControl1.Location = new System.Drawing.Point(6, 20);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(521, 400);
            this.tabControl1.TabIndex = 17;
            // 
            // curWorkbookSheet
            // 
            this.curWorkbookSheet.Controls.Add(this.btnMoveRowDown);
            this.curWorkbookSheet.Controls.Add(this.btnMoveRowUp);
            this.curWorkbookSheet.Controls.Add(this.btnSheetRemoveAll);
            this.curWorkbookSheet.Controls.Add(this.btnSheetAddAll);
            this.curWorkbookSheet.Controls.Add(this.btnSheetRemove);
            this.curWorkbookSheet.Controls.Add(this.btnSheetAdd);
            this.curWorkbookSheet.Controls.Add(this.lstCurWBSelectedSheets);
            this.curWorkbookSheet.Controls.Add(this.wbCurAllSheetList);
            this.curWorkbookSheet.Controls.Add(this.lblSelectedSheets);
            this.curWorkbookSheet.Controls.Add(this.lblAllSheets);
            this.curWorkbookSheet.Location = new System.Drawing.Point(4, 22);
            this.curWorkbookSheet.Name = "curWorkbookSheet";
            this.curWorkbookSheet.Padding = new System.Windows.Forms.Padding(3);
            this.curWorkbookSheet.Size = new System.Drawing.Size(513, 374);
            this.curWorkbookSheet.TabIndex = 0;
            this.curWorkbookSheet.Text = "当前工作簿";
            this.curWorkbookSheet.UseVisualStyleBackColor = true;
            // 
            // btnMoveRowDown
            // 
            this.btnMoveRowDown.Location = new System.Drawing.Point(236, 297);
            this.btnMoveRowDown.Name = "btnMoveRowDown";
            this.btnMoveRowDown.Size = new System.Drawing.Size(45, 23);
            this.btnMoveRowDown.TabIndex = 20;
            this.btnMoveRowDown.Text = "下移";
            this.btnMoveRowDown.UseVisualStyleBackColor = true;
            this.btnMoveRowDown.Click += new System.EventHandler(this.btnRemoveSelMoveDown_Click);
            // 
            // btnMoveRowUp
            // 
            this.btnMoveRowUp.Location = new System.Drawing.Point(236, 250);
            this.btnMoveRowUp.Name = "btnMoveRowUp";
            this.btnMoveRowUp.Size = new System.Drawing.Size(45, 23);
            this.btnMoveRowUp.TabIndex = 19;
            this.btnMoveRowUp.Text = "上移";
            this.btnMoveRowUp.UseVisualStyleBackColor = true;
            this.btnMoveRowUp.Click += new System.EventHandler(this.btnRemovedMoveUp_Click);
            // 
            // btnSheetRemoveAll
            // 
            this.btnSheetRemoveAll.Location = new System.Drawing.Point(236, 203);
            this.btnSheetRemoveAll.Name = "btnSheetRemoveAll";
            this.btnSheetRemoveAll.Size = new System.Drawing.Size(45, 23);
            this.btnSheetRemoveAll.TabIndex = 18;
            this.btnSheetRemoveAll.Text = "<<";
            this.btnSheetRemoveAll.UseVisualStyleBackColor = true;
            this.btnSheetRemoveAll.Click += new System.EventHandler(this.btnMergeSheetRemoveAll_Click);
            // 
            // btnSheetAddAll
            // 
            this.btnSheetAddAll.Location = new System.Drawing.Point(236, 156);
            this.btnSheetAddAll.Name = "btnSheetAddAll";
            this.btnSheetAddAll.Size = new System.Drawing.Size(45, 23);
            this.btnSheetAddAll.TabIndex = 17;
            this.btnSheetAddAll.Text = ">>";
            this.btnSheetAddAll.UseVisualStyleBackColor = true;
            this.btnSheetAddAll.Click += new System.EventHandler(this.btnMergeSheetFileMoveRightAll_Click);
            // 
            // btnSheetRemove
            // 
            this.btnSheetRemove.Location = new System.Drawing.Point(236, 109);
            this.btnSheetRemove.Name = "btnSheetRemove";
            this.btnSheetRemove.Size = new System.Drawing.Size(45, 23);
            this.btnSheetRemove.TabIndex = 16;
            this.btnSheetRemove.Text = "<";
            this.btnSheetRemove.UseVisualStyleBackColor = true;
            this.btnSheetRemove.Click += new System.EventHandler(this.btnMergeSheetRemoveSelected_Click);
            // 
            // btnSheetAdd
            // 
            this.btnSheetAdd.Location = new System.Drawing.Point(236, 62);
            this.btnSheetAdd.Name = "btnSheetAdd";
            this.btnSheetAdd.Size = new System.Drawing.Size(45, 23);
            this.btnSheetAdd.TabIndex = 15;
            this.btnSheetAdd.Text = ">";
            this.btnSheetAdd.UseVisualStyleBackColor = true;
            this.btnSheetAdd.Click += new System.EventHandler(this.btnAddMergeSheets_Click);
            // 
            // lstCurWBSelectedSheets
            // 
            this.lstCurWBSelectedSheets.FormattingEnabled = true;
            this.lstCurWBSelectedSheets.ItemHeight = 12;
            this.lstCurWBSelectedSheets.Location = new System.Drawing.Point(290, 30);
            this.lstCurWBSelectedSheets.Name = "lstCurWBSelectedSheets";
            this.lstCurWBSelectedSheets.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lstCurWBSelectedSheets.Size = new System.Drawing.Size(207, 328);
            this.lstCurWBSelectedSheets.TabIndex = 21;
            this.lstCurWBSelectedSheets.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lstMergeSheets_MouseDoubleClick);
            // 
            // wbCurAllSheetList
            // 
            this.wbCurAllSheetList.FormattingEnabled = true;
            this.wbCurAllSheetList.ItemHeight = 12;
            this.wbCurAllSheetList.Location = new System.Drawing.Point(5, 30);
            this.wbCurAllSheetList.Name = "wbCurAllSheetList";
            this.wbCurAllSheetList.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.wbCurAllSheetList.Size = new System.Drawing.Size(221, 328);
            this.wbCurAllSheetList.TabIndex = 14;
            this.wbCurAllSheetList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.wbCurAllSheetList_MouseDoubleClick);
            // 
            // lblSelectedSheets
            // 
            this.lblSelectedSheets.AutoSize = true;
            this.lblSelectedSheets.Location = new System.Drawing.Point(355, 10);
            this.lblSelectedSheets.Name = "lblSelectedSheets";
            this.lblSelectedSheets.Size = new System.Drawing.Size(77, 12);
            this.lblSelectedSheets.TabIndex = 13;
            this.lblSelectedSheets.Text = "要合并的工作表";
            // 
            // lblAllSheets
            // 
            this.lblAllSheets.AutoSize = true;
            this.lblAllSheets.Location = new System.Drawing.Point(83, 10);
            this.lblAllSheets.Name = "lblAllSheets";
            this.lblAllSheets.Size = new System.Drawing.Size(65, 12);
            this.lblAllSheets.TabIndex = 12;
            this.lblAllSheets.Text = "所有工作表";
            // 
            // otherWorkbooks
            // 
            this.otherWorkbooks.Controls.Add(this.btnWBMoveDown);
            this.otherWorkbooks.Controls.Add(this.btnWBMoveUp);
            this.otherWorkbooks.Controls.Add(this.btnWBRemoveAll);
            this.otherWorkbooks.Controls.Add(this.btnWBAddAll);
            this.otherWorkbooks.Controls.Add(this.btnWBRemove);
            this.otherWorkbooks.Controls.Add(this.btnWBAdd);
            this.otherWorkbooks.Controls.Add(this.lstWBSelectedWorkbooks);
            this.otherWorkbooks.Controls.Add(this.lstAllWorkbooks);
            this.otherWorkbooks.Controls.Add(this.lblSelectedWorkbooks);
            this.otherWorkbooks.Controls.Add(this.lblAllWorkbooks);
            this.otherWorkbooks.Controls.Add(this.txtCotains);
            this.otherWorkbooks.Controls.Add(this.chKCotainName);
            this.otherWorkbooks.Controls.Add(this.chkIgnoreHidden);
            this.otherWorkbooks.Controls.Add(this.chkAll);
            this.otherWorkbooks.Controls.Add(this.lblSourceFolder);
            this.otherWorkbooks.Controls.Add(this.SelDir);
            this.otherWorkbooks.Location = new System.Drawing.Point(4, 22);
            this.otherWorkbooks.Name = "otherWorkbooks";
            this.otherWorkbooks.Padding = new System.Windows.Forms.Padding(3);
            this.otherWorkbooks.Size = new System.Drawing.Size(513, 374);
            this.otherWorkbooks.TabIndex = 1;
            this.otherWorkbooks.Text = "其他工作簿";
            this.otherWorkbooks.UseVisualStyleBackColor = true;
            // 
            // btnWBMoveDown
            // 
            this.btnWBMoveDown.Location = new System.Drawing.Point(241, 299);
            this.btnWBMoveDown.Name = "btnWBMoveDown";
            this.btnWBMoveDown.Size = new System.Drawing.Size(45, 23);
            this.btnWBMoveDown.TabIndex = 31;
            this.btnWBMoveDown.Text = "下移";
            this.btnWBMoveDown.UseVisualStyleBackColor = true;
            this.btnWBMoveDown.Click += new System.EventHandler(this.btnWBMoveDown_Click);
            // 
            // btnWBMoveUp
            // 
            this.btnWBMoveUp.Location = new System.Drawing.Point(241, 258);
            this.btnWBMoveUp.Name = "btnWBMoveUp";
            this.btnWBMoveUp.Size = new System.Drawing.Size(45, 23);
            this.btnWBMoveUp.TabIndex = 30;
            this.btnWBMoveUp.Text = "上移";
            this.btnWBMoveUp.UseVisualStyleBackColor = true;
            this.btnWBMoveUp.Click += new System.EventHandler(this.btnWBMoveUp_Click);
            // 
            // btnWBRemoveAll
            // 
            this.btnWBRemoveAll.Location = new System.Drawing.Point(241, 217);
            this.btnWBRemoveAll.Name = "btnWBRemoveAll";
            this.btnWBRemoveAll.Size = new System.Drawing.Size(45, 23);
            this.btnWBRemoveAll.TabIndex = 29;
            this.btnWBRemoveAll.Text = "<<";
            this.btnWBRemoveAll.UseVisualStyleBackColor = true;
            this.btnWBRemoveAll.Click += new System.EventHandler(this.btnWBRemoveAllSelected_Click);
            // 
            // btnWBAddAll
            // 
            this.btnWBAddAll.Location = new System.Drawing.Point(241, 176);
            this.btnWBAddAll.Name = "btnWBAddAll";
            this.btnWBAddAll.Size = new System.Drawing.Size(45, 23);
            this.btnWBAddAll.TabIndex = 28;
            this.btnWBAddAll.Text = ">>";
            this.btnWBAddAll.UseVisualStyleBackColor = true;
            this.btnWBAddAll.Click += new System.EventHandler(this.btnWBAddAll_Click);
            // 
            // btnWBRemove
            // 
            this.btnWBRemove.Location = new System.Drawing.Point(241, 135);
            this.btnWBRemove.Name = "btnWBRemove";
            this.btnWBRemove.Size = new System.Drawing.Size(45, 23);
            this.btnWBRemove.TabIndex = 27;
            this.btnWBRemove.Text = "<";
            this.btnWBRemove.UseVisualStyleBackColor = true;
            this.btnWBRemove.Click += new System.EventHandler(this.btnWBRemoveSelected_Click);
            // 
            // btnWBAdd
            // 
            this.btnWBAdd.Location = new System.Drawing.Point(241, 94);
            this.btnWBAdd.Name = "btnWBAdd";
            this.btnWBAdd.Size = new System.Drawing.Size(45, 23);
            this.btnWBAdd.TabIndex = 26;
            this.btnWBAdd.Text = ">";
            this.btnWBAdd.UseVisualStyleBackColor = true;
            this.btnWBAdd.Click += new System.EventHandler(this.btnWBAddSelected_Click);
            // 
            // lstWBSelectedWorkbooks
            // 
            this.lstWBSelectedWorkbooks.FormattingEnabled = true;
            this.lstWBSelectedWorkbooks.HorizontalScrollbar = true;
            this.lstWBSelectedWorkbooks.ItemHeight = 12;
            this.lstWBSelectedWorkbooks.Location = new System.Drawing.Point(295, 93);
            this.lstWBSelectedWorkbooks.Name = "lstWBSelectedWorkbooks";
            this.lstWBSelectedWorkbooks.ScrollAlwaysVisible = true;
            this.lstWBSelectedWorkbooks.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lstWBSelectedWorkbooks.Size = new System.Drawing.Size(207, 232);
            this.lstWBSelectedWorkbooks.TabIndex = 32;
            this.lstWBSelectedWorkbooks.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lstWBSelectedWorkbooks_MouseDoubleClick);
            // 
            // lstAllWorkbooks
            // 
            this.lstAllWorkbooks.FormattingEnabled = true;
            this.lstAllWorkbooks.HorizontalScrollbar = true;
            this.lstAllWorkbooks.ItemHeight = 12;
            this.lstAllWorkbooks.Location = new System.Drawing.Point(10, 93);
            this.lstAllWorkbooks.Name = "lstAllWorkbooks";
            this.lstAllWorkbooks.ScrollAlwaysVisible = true;
            this.lstAllWorkbooks.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lstAllWorkbooks.Size = new System.Drawing.Size(221, 232);
            this.lstAllWorkbooks.TabIndex = 25;
            this.lstAllWorkbooks.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lstAllWorkbooks_MouseDoubleClick);
            // 
            // lblSelectedWorkbooks
            // 
            this.lblSelectedWorkbooks.AutoSize = true;
            this.lblSelectedWorkbooks.Location = new System.Drawing.Point(368, 76);
            this.lblSelectedWorkbooks.Name = "lblSelectedWorkbooks";
            this.lblSelectedWorkbooks.Size = new System.Drawing.Size(77, 12);
            this.lblSelectedWorkbooks.TabIndex = 24;
            this.lblSelectedWorkbooks.Text = "要合并的工作簿";
            // 
            // lblAllWorkbooks
            // 
            this.lblAllWorkbooks.AutoSize = true;
            this.lblAllWorkbooks.Location = new System.Drawing.Point(87, 76);
            this.lblAllWorkbooks.Name = "lblAllWorkbooks";
            this.lblAllWorkbooks.Size = new System.Drawing.Size(65, 12);
            this.lblAllWorkbooks.TabIndex = 23;
            this.lblAllWorkbooks.Text = "所有工作簿";
            // 
            // txtCotains
            // 
            this.txtCotains.Location = new System.Drawing.Point(226, 337);
            this.txtCotains.Name = "txtCotains";
            this.txtCotains.Size = new System.Drawing.Size(87, 21);
            this.txtCotains.TabIndex = 22;
            // 
            // chKCotainName
            // 
            this.chKCotainName.AutoSize = true;
            this.chKCotainName.Location = new System.Drawing.Point(15, 339);
            this.chKCotainName.Name = "chKCotainName";
            this.chKCotainName.Size = new System.Drawing.Size(204, 16);
            this.chKCotainName.TabIndex = 21;
            this.chKCotainName.Text = "只要文件名包含以下文字的";
            this.chKCotainName.UseVisualStyleBackColor = true;
            // 
            // chkIgnoreHidden
            // 
            this.chkIgnoreHidden.AutoSize = true;
            this.chkIgnoreHidden.Checked = true;
            this.chkIgnoreHidden.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkIgnoreHidden.Location = new System.Drawing.Point(124, 49);
            this.chkIgnoreHidden.Name = "chkIgnoreHidden";
            this.chkIgnoreHidden.Size = new System.Drawing.Size(96, 16);
            this.chkIgnoreHidden.TabIndex = 20;
            this.chkIgnoreHidden.Text = "忽略隐藏文件";
            this.chkIgnoreHidden.UseVisualStyleBackColor = true;
            this.chkIgnoreHidden.CheckedChanged += new System.EventHandler(this.btnAddWBSheets_Click);
            // 
            // chkAll
            // 
            this.chkAll.AutoSize = true;
            this.chkAll.Location = new System.Drawing.Point(15, 49);
            this.chkAll.Name = "chkAll";
            this.chkAll.Size = new System.Drawing.Size(96, 16);
            this.chkAll.TabIndex = 19;
            this.chkAll.Text = "包含子文件夹";
            this.chkAll.UseVisualStyleBackColor = true;
            this.chkAll.CheckedChanged += new System.EventHandler(this.btnAdd_Click);
            // 
            // lblSourceFolder
            // 
            this.lblSourceFolder.AutoSize = true;
            this.lblSourceFolder.Location = new System.Drawing.Point(15, 23);
            this.lblSourceFolder.Name = "lblSourceFolder";
            this.lblSourceFolder.Size = new System.Drawing.Size(65, 12);
            this.lblSourceFolder.TabIndex = 17;
            this.lblSourceFolder.Text = "源文件夹：";
            // 
            // SelDir
            // 
            this.SelDir.AllowMultiSelect = false;
            this.SelDir.Location = new System.Drawing.Point(89, 16);
            this.SelDir.Name = "SelDir";
            this.SelDir.Size = new System.Drawing.Size(413, 26);
            this.SelDir.TabIndex = 18;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lblKeyWordsUnit);
            this.groupBox2.Controls.Add(this.lblOperatorUnit);
            this.groupBox2.Controls.Add(this.lblKeyWords);
            this.groupBox2.Controls.Add(this.lblOperator);
            this.groupBox2.Controls.Add(this.txtContainsKeyWords);
            this.groupBox2.Controls.Add(this.txtContainsOperator);
            this.groupBox2.Controls.Add(this.chkOption1);
            this.groupBox2.Controls.Add(this.chkVisible);
            this.groupBox2.Controls.Add(this.chkOption4);
            this.groupBox2.Controls.Add(this.chkOption3);
            this.groupBox2.Controls.Add(this.chkOption2);
            this.groupBox2.Controls.Add(this.chKTerms);
            this.groupBox2.Location = new System.Drawing.Point(568, 15);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(244, 361);
            this.groupBox2.TabIndex = 50;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "选项";
            // 
            // lblKeyWordsUnit
            // 
            this.lblKeyWordsUnit.AutoSize = true;
            this.lblKeyWordsUnit.Location = new System.Drawing.Point(187, 104);
            this.lblKeyWordsUnit.Name = "lblKeyWordsUnit";
            this.lblKeyWordsUnit.Size = new System.Drawing.Size(17, 12);
            this.lblKeyWordsUnit.TabIndex = 4;
            this.lblKeyWordsUnit.Text = "行";
            // 
            // lblOperatorUnit
            // 
            this.lblOperatorUnit.AutoSize = true;
            this.lblOperatorUnit.Location = new System.Drawing.Point(187, 69);
            this.lblOperatorUnit.Name = "lblOperatorUnit";
            this.lblOperatorUnit.Size = new System.Drawing.Size(17, 12);
            this.lblOperatorUnit.TabIndex = 4;
            this.lblOperatorUnit.Text = "行";
            // 
            // lblKeyWords
            // 
            this.lblKeyWords.AutoSize = true;
            this.lblKeyWords.Location = new System.Drawing.Point(27, 104);
            this.lblKeyWords.Name = "lblKeyWords";
            this.lblKeyWords.Size = new System.Drawing.Size(65, 12);
            this.lblKeyWords.TabIndex = 3;
            this.lblKeyWords.Text = "忽略表尾：";
            // 
            // lblOperator
            // 
            this.lblOperator.AutoSize = true;
            this.lblOperator.Location = new System.Drawing.Point(27, 69);
            this.lblOperator.Name = "lblOperator";
            this.lblOperator.Size = new System.Drawing.Size(65, 12);
            this.lblOperator.TabIndex = 3;
            this.lblOperator.Text = "忽略表头：";
            // 
            // txtContainsKeyWords
            // 
            this.txtContainsKeyWords.Location = new System.Drawing.Point(98, 100);
            this.txtContainsKeyWords.Name = "txtContainsKeyWords";
            this.txtContainsKeyWords.Size = new System.Drawing.Size(83, 21);
            this.txtContainsKeyWords.TabIndex = 19;
            this.txtContainsKeyWords.TextChanged += new System.EventHandler(this.txtContainsKeyWords_TextChanged_1);
            this.txtContainsKeyWords.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtContainsKeyWords_KeyPress);
            // 
            // txtContainsOperator
            // 
            this.txtContainsOperator.Location = new System.Drawing.Point(98, 65);
            this.txtContainsOperator.Name = "txtContainsOperator";
            this.txtContainsOperator.Size = new System.Drawing.Size(83, 21);
            this.txtContainsOperator.TabIndex = 18;
            this.txtContainsOperator.TextChanged += new System.EventHandler(this.txtContainsOperator_TextChanged_1);
            this.txtContainsOperator.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtContainsOperator_KeyPress);
            // 
            // chkOption1
            // 
            this.chkOption1.AutoSize = true;
            this.chkOption1.Location = new System.Drawing.Point(27, 163);
            this.chkOption1.Name = "chkOption1";
            this.chkOption1.Size = new System.Drawing.Size(84, 16);
            this.chkOption1.TabIndex = 20;
            this.chkOption1.Text = "公式转数值";
            this.chkOption1.UseVisualStyleBackColor = true;
            // 
            // chkVisible
            // 
            this.chkVisible.AutoSize = true;
            this.chkVisible.Checked = true;
            this.chkVisible.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkVisible.Location = new System.Drawing.Point(27, 315);
            this.chkVisible.Name = "chkVisible";
            this.chkVisible.Size = new System.Drawing.Size(108, 16);
            this.chkVisible.TabIndex = 24;
            this.chkVisible.Text = "只合并可见工作表";
            this.chkVisible.UseVisualStyleBackColor = true;
            this.chkVisible.CheckedChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // chkOption4
            // 
            this.chkOption4.AutoSize = true;
            this.chkOption4.Location = new System.Drawing.Point(27, 277);
            this.chkOption4.Name = "chkOption4";
            this.chkOption4.Size = new System.Drawing.Size(132, 16);
            this.chkOption4.TabIndex = 23;
            this.chkOption4.Text = "增加数据来源列";
            this.chkOption4.UseVisualStyleBackColor = true;
            // 
            // chkOption3
            // 
            this.chkOption3.AutoSize = true;
            this.chkOption3.Location = new System.Drawing.Point(27, 239);
            this.chkOption3.Name = "chkOption3";
            this.chkOption3.Size = new System.Drawing.Size(84, 16);
            this.chkOption3.TabIndex = 22;
            this.chkOption3.Text = "忽略隐藏行";
            this.chkOption3.UseVisualStyleBackColor = true;
            // 
            // chkOption2
            // 
            this.chkOption2.AutoSize = true;
            this.chkOption2.Location = new System.Drawing.Point(27, 201);
            this.chkOption2.Name = "chkOption2";
            this.chkOption2.Size = new System.Drawing.Size(72, 16);
            this.chkOption2.TabIndex = 21;
            this.chkOption2.Text = "忽略格式";
            this.chkOption2.UseVisualStyleBackColor = true;
            // 
            // chKTerms
            // 
            this.chKTerms.AutoSize = true;
            this.chKTerms.Location = new System.Drawing.Point(27, 39);
            this.chKTerms.Name = "chKTerms";
            this.chKTerms.Size = new System.Drawing.Size(192, 16);
            this.chKTerms.TabIndex = 17;
            this.chKTerms.Text = "忽略各表的表头和表尾行";
            this.chKTerms.UseVisualStyleBackColor = true;
            this.chKTerms.Click += new System.EventHandler(this.chKTerms_CheckedChanged);
            // 
            // btnSelectOK
            // 
            this.btnSelectOK.Location = new System.Drawing.Point(586, 402);
            this.btnSelectOK.Name = "btnSelectOK";
            this.btnSelectOK.Size = new System.Drawing.Size(75, 33);
            this.btnSelectOK.TabIndex = 100;
            this.btnSelectOK.Text = "确定";
            this.btnSelectOK.UseVisualStyleBackColor = true;
            this.btnSelectOK.Click += new System.EventHandler(this.btnSelectOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(724, 402);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 33);
            this.btnCancel.TabIndex = 101;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.button1_Click);
            // 
            // toolStripProgressBar1
            // 
            this.toolStripProgressBar1.Location = new System.Drawing.Point(16, 447);
            this.toolStripProgressBar1.Name = "toolStripProgressBar1";
            this.toolStripProgressBar1.Size = new System.Drawing.Size(533, 13);
            this.toolStripProgressBar1.TabIndex = 3;
            this.toolStripProgressBar1.Visible = false;
            // 
            // lblResult
            // 
            this.lblResult.AutoSize = true;
            this.lblResult.Location = new System.Drawing.Point(14, 451);
            this.lblResult.Name = "lblResult";
            this.lblResult.Size = new System.Drawing.Size(281, 12);
            this.lblResult.TabIndex = 4;
            this.lblResult.Text = "";
            this.lblResult.Visible = false;
            // 
            // FrmMergeSheets
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(831, 472);
            this.Controls.Add(this.lblResult);
            this.Controls.Add(this.toolStripProgressBar1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSelectOK);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "FrmMergeSheets";
            this.Text = "合并工作表";
            this.Load += new System.EventHandler(this.chkVisible_CheckedChanged);
            this.groupBox1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.curWorkbookSheet.ResumeLayout(false);
            this.curWorkbookSheet.PerformLayout();
            this.otherWorkbooks.ResumeLayout(false);
            this.otherWorkbooks.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox chkVisible;
        private System.Windows.Forms.CheckBox chkOption4;
        private System.Windows.Forms.CheckBox chkOption3;
        private System.Windows.Forms.CheckBox chkOption2;
        private System.Windows.Forms.CheckBox chKTerms;
        private System.Windows.Forms.Button btnSelectOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblKeyWords;
        private System.Windows.Forms.Label lblOperator;
        private System.Windows.Forms.TextBox txtContainsKeyWords;
        private System.Windows.Forms.TextBox txtContainsOperator;
        private System.Windows.Forms.CheckBox chkOption1;
        private System.Windows.Forms.ProgressBar toolStripProgressBar1;
        private System.Windows.Forms.Label lblKeyWordsUnit;
        private System.Windows.Forms.Label lblOperatorUnit;
        private System.Windows.Forms.Label lblResult;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage curWorkbookSheet;
        private System.Windows.Forms.Button btnMoveRowDown;
        private System.Windows.Forms.Button btnMoveRowUp;
        private System.Windows.Forms.Button btnSheetRemoveAll;
        private System.Windows.Forms.Button btnSheetAddAll;
        private System.Windows.Forms.Button btnSheetRemove;
        private System.Windows.Forms.Button btnSheetAdd;
        private System.Windows.Forms.ListBox lstCurWBSelectedSheets;
        private System.Windows.Forms.ListBox wbCurAllSheetList;
        private System.Windows.Forms.Label lblSelectedSheets;
        private System.Windows.Forms.Label lblAllSheets;
        private System.Windows.Forms.TabPage otherWorkbooks;
        private System.Windows.Forms.TextBox txtCotains;
        private System.Windows.Forms.CheckBox chKCotainName;
        private System.Windows.Forms.CheckBox chkIgnoreHidden;
        private System.Windows.Forms.CheckBox chkAll;
        private System.Windows.Forms.Label lblSourceFolder;
        private LANLAVAN.CustomControls.KSelectDir SelDir;
        private System.Windows.Forms.Button btnWBMoveDown;
        private System.Windows.Forms.Button btnWBMoveUp;
        private System.Windows.Forms.Button btnWBRemoveAll;
        private System.Windows.Forms.Button btnWBAddAll;
        private System.Windows.Forms.Button btnWBRemove;
        private System.Windows.Forms.Button btnWBAdd;
        private System.Windows.Forms.ListBox lstWBSelectedWorkbooks;
        private System.Windows.Forms.ListBox lstAllWorkbooks;
        private System.Windows.Forms.Label lblSelectedWorkbooks;
        private System.Windows.Forms.Label lblAllWorkbooks;
    }
}
