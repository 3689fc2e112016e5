namespace SymeLia.ProfessionalTab.Group.PrintLabel
{
    partial class PrintLabelControl
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.panel_1 = new System.Windows.Forms.FlowLayoutPanel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.filler2 = new System.Windows.Forms.Panel();
            this.numHaedLine = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.refSourceSelectRegion = new LANLAVAN.CustomControls.KRefEdit();
            this.filler1 = new System.Windows.Forms.Panel();
            this.cbxIgnoreHideLine = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.refTemplateRegion = new LANLAVAN.CustomControls.KRefEdit();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnLoadTemplateRule = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnNewRule = new System.Windows.Forms.Button();
            this.btnChange = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.lstView = new System.Windows.Forms.ListView();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btnOption = new System.Windows.Forms.Button();
            this.btnNext_2 = new System.Windows.Forms.Button();
            this.panOption = new System.Windows.Forms.Panel();
            this.refOption = new LANLAVAN.CustomControls.KRefEdit();
            this.label9 = new System.Windows.Forms.Label();
            this.panel_3 = new System.Windows.Forms.FlowLayoutPanel();
            this.radPerPageOneLable = new System.Windows.Forms.RadioButton();
            this.radPerPageMutilLabel = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label8 = new System.Windows.Forms.Label();
            this.numPerPageLabelCount = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.numAcrossInterval = new System.Windows.Forms.NumericUpDown();
            this.numDirectionInterval = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.numPerLineLabelCount = new System.Windows.Forms.NumericUpDown();
            this.chxIgnoreFormat = new System.Windows.Forms.CheckBox();
            this.filler3 = new System.Windows.Forms.Panel();
            this.btnPrivous2 = new System.Windows.Forms.Button();
            this.btnCreateLabel = new System.Windows.Forms.Button();
            this.panel_1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.filler2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numHaedLine)).BeginInit();
            this.filler1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panOption.SuspendLayout();
            this.panel_3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPerPageLabelCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numAcrossInterval)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDirectionInterval)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPerLineLabelCount)).BeginInit();
            this.SuspendLayout();
            // 
            // panel_1
            // 
            this.panel_1.Controls.Add(this.groupBox2);
            this.panel_1.Controls.Add(this.groupBox3);
            this.panel_1.Controls.Add(this.groupBox4);
            this.panel_1.Controls.Add(this.panel3);
            this.panel_1.Controls.Add(this.panOption);
            this.panel_1.Location = new System.Drawing.Point(11, 12);
            this.panel_1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.panel_1.Name = "panel_1";
            this.panel_1.Size = new System.Drawing.Size(292, 737);
            this.panel_1.TabIndex = 15;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.filler2);
            this.groupBox2.Controls.Add(this.refSourceSelectRegion);
            this.groupBox2.Controls.Add(this.filler1);
            this.groupBox2.Location = new System.Drawing.Point(3, 2);
            this.groupBox2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox2.Size = new System.Drawing.Size(276, 166);
            this.groupBox2.TabIndex = 42;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "数据源";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(4, 21);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(90, 15);
            this.label3.TabIndex = 22;
            this.label3.Text = "数据源区域:";
            // 
            // filler2
            // 
            this.filler2.Controls.Add(this.numHaedLine);
            this.filler2.Controls.Add(this.label5);
            this.filler2.Location = new System.Drawing.Point(7, 78);
            this.filler2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.filler2.Name = "filler2";
            this.filler2.Size = new System.Drawing.Size(251, 32);
            this.filler2.TabIndex = 30;
            // 
            // numHaedLine
            // 
            this.numHaedLine.Location = new System.Drawing.Point(69, 4);
            this.numHaedLine.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.numHaedLine.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numHaedLine.Name = "numHaedLine";
            this.numHaedLine.Size = new System.Drawing.Size(80, 25);
            this.numHaedLine.TabIndex = 1;
            this.numHaedLine.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(4, 9);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(60, 15);
            this.label5.TabIndex = 0;
            this.label5.Text = "标题行:";
            // 
            // refSourceSelectRegion
            // 
            this.refSourceSelectRegion.ActiveWindow = null;
            this.refSourceSelectRegion.IsShowValue = false;
            this.refSourceSelectRegion.Location = new System.Drawing.Point(4, 41);
            this.refSourceSelectRegion.Margin = new System.Windows.Forms.Padding(5);
            this.refSourceSelectRegion.Name = "refSourceSelectRegion";
            this.refSourceSelectRegion.SelectRange = null;
            this.refSourceSelectRegion.Size = new System.Drawing.Size(264, 29);
            this.refSourceSelectRegion.TabIndex = 17;
            // 
            // filler1
            // 
            this.filler1.Controls.Add(this.cbxIgnoreHideLine);
            this.filler1.Location = new System.Drawing.Point(7, 122);
            this.filler1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.filler1.Name = "filler1";
            this.filler1.Size = new System.Drawing.Size(251, 29);
            this.filler1.TabIndex = 29;
            // 
            // cbxIgnoreHideLine
            // 
            this.cbxIgnoreHideLine.AutoSize = true;
            this.cbxIgnoreHideLine.Location = new System.Drawing.Point(4, 5);
            this.cbxIgnoreHideLine.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cbxIgnoreHideLine.Name = "cbxIgnoreHideLine";
            this.cbxIgnoreHideLine.Size = new System.Drawing.Size(104, 19);
            this.cbxIgnoreHideLine.TabIndex = 32;
            this.cbxIgnoreHideLine.Text = "忽略隐藏行";
            this.cbxIgnoreHideLine.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.refTemplateRegion);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Location = new System.Drawing.Point(3, 172);
            this.groupBox3.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox3.Size = new System.Drawing.Size(276, 85);
            this.groupBox3.TabIndex = 43;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "模板";
            // 
            // refTemplateRegion
            // 
            this.refTemplateRegion.ActiveWindow = null;
            this.refTemplateRegion.IsShowValue = false;
            this.refTemplateRegion.Location = new System.Drawing.Point(7, 44);
            this.refTemplateRegion.Margin = new System.Windows.Forms.Padding(5);
            this.refTemplateRegion.Name = "refTemplateRegion";
            this.refTemplateRegion.SelectRange = null;
            this.refTemplateRegion.Size = new System.Drawing.Size(251, 29);
            this.refTemplateRegion.TabIndex = 22;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(11, 21);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(75, 15);
            this.label4.TabIndex = 21;
            this.label4.Text = "模板区域:";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.panel1);
            this.groupBox4.Controls.Add(this.panel2);
            this.groupBox4.Controls.Add(this.lstView);
            this.groupBox4.Location = new System.Drawing.Point(3, 261);
            this.groupBox4.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox4.Size = new System.Drawing.Size(281, 336);
            this.groupBox4.TabIndex = 44;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "对应规则";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnLoadTemplateRule);
            this.panel1.Location = new System.Drawing.Point(7, 22);
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(268, 35);
            this.panel1.TabIndex = 40;
            // 
            // btnLoadTemplateRule
            // 
            this.btnLoadTemplateRule.Location = new System.Drawing.Point(8, 2);
            this.btnLoadTemplateRule.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnLoadTemplateRule.Name = "btnLoadTemplateRule";
            this.btnLoadTemplateRule.Size = new System.Drawing.Size(252, 29);
            this.btnLoadTemplateRule.TabIndex = 42;
            this.btnLoadTemplateRule.Text = "读取模板现有规则";
            this.btnLoadTemplateRule.UseVisualStyleBackColor = true;
            this.btnLoadTemplateRule.Click += new System.EventHandler(this.btnLoadTemplateRule_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnNewRule);
            this.panel2.Controls.Add(this.btnChange);
            this.panel2.Controls.Add(this.btnDelete);
            this.panel2.Location = new System.Drawing.Point(4, 58);
            this.panel2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(272, 42);
            this.panel2.TabIndex = 33;
            // 
            // btnNewRule
            // 
            this.btnNewRule.Location = new System.Drawing.Point(4, 2);
            this.btnNewRule.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnNewRule.Name = "btnNewRule";
            this.btnNewRule.Size = new System.Drawing.Size(80, 36);
            this.btnNewRule.TabIndex = 35;
            this.btnNewRule.Text = "新增";
            this.btnNewRule.UseVisualStyleBackColor = true;
            this.btnNewRule.Click += new System.EventHandler(this.btnNewRule_Click);
            // 
            // btnChange
            // 
            this.btnChange.Location = new System.Drawing.Point(91, 2);
            this.btnChange.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnChange.Name = "btnChange";
            this.btnChange.Size = new System.Drawing.Size(88, 36);
            this.btnChange.TabIndex = 34;
            this.btnChange.Text = "修改";
            this.btnChange.UseVisualStyleBackColor = true;
            this.btnChange.Click += new System.EventHandler(this.btnChange_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(181, 2);
            this.btnDelete.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(88, 36);
            this.btnDelete.TabIndex = 36;
            this.btnDelete.Text = "删除";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // lstView
            // 
            this.lstView.FullRowSelect = true;
            this.lstView.GridLines = true;
            this.lstView.HideSelection = false;
            this.lstView.Location = new System.Drawing.Point(4, 104);
            this.lstView.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.lstView.MultiSelect = false;
            this.lstView.Name = "lstView";
            this.lstView.Size = new System.Drawing.Size(277, 226);
            this.lstView.TabIndex = 39;
            this.lstView.UseCompatibleStateImageBehavior = false;
            this.lstView.View = System.Windows.Forms.View.Details;
            this.lstView.DoubleClick += new System.EventHandler(this.lstView_DoubleClick);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.btnOption);
            this.panel3.Controls.Add(this.btnNext_2);
            this.panel3.Location = new System.Drawing.Point(3, 601);
            this.panel3.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(281, 44);
            this.panel3.TabIndex = 33;
            // 
            // btnOption
            // 
            this.btnOption.Location = new System.Drawing.Point(7, 3);
            this.btnOption.Name = "btnOption";
            this.btnOption.Size = new System.Drawing.Size(96, 38);
            this.btnOption.TabIndex = 38;
            this.btnOption.Text = "更多(&T)>>";
            this.btnOption.Visible = false;
            this.btnOption.UseVisualStyleBackColor = true;
            this.btnOption.Click += new System.EventHandler(this.btnOption_Click);
            // 
            // btnNext_2
            // 
            this.btnNext_2.Location = new System.Drawing.Point(139, 1);
            this.btnNext_2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnNext_2.Name = "btnNext_2";
            this.btnNext_2.Size = new System.Drawing.Size(137, 41);
            this.btnNext_2.TabIndex = 37;
            this.btnNext_2.Text = "下一步";
            this.btnNext_2.UseVisualStyleBackColor = true;
            this.btnNext_2.Click += new System.EventHandler(this.btnNext_2_Click);
            // 
            // panOption
            // 
            this.panOption.Controls.Add(this.refOption);
            this.panOption.Controls.Add(this.label9);
            this.panOption.Location = new System.Drawing.Point(3, 650);
            this.panOption.Name = "panOption";
            this.panOption.Size = new System.Drawing.Size(281, 76);
            this.panOption.TabIndex = 45;
            // 
            // refOption
            // 
            this.refOption.ActiveWindow = null;
            this.refOption.IsShowValue = false;
            this.refOption.Location = new System.Drawing.Point(13, 37);
            this.refOption.Margin = new System.Windows.Forms.Padding(5);
            this.refOption.Name = "refOption";
            this.refOption.SelectRange = null;
            this.refOption.Size = new System.Drawing.Size(251, 29);
            this.refOption.TabIndex = 23;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(13, 13);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(165, 15);
            this.label9.TabIndex = 0;
            this.label9.Text = "循环区域（含标题名）:";
            // 
            // panel_3
            // 
            this.panel_3.Controls.Add(this.radPerPageOneLable);
            this.panel_3.Controls.Add(this.radPerPageMutilLabel);
            this.panel_3.Controls.Add(this.label1);
            this.panel_3.Controls.Add(this.panel4);
            this.panel_3.Controls.Add(this.groupBox1);
            this.panel_3.Controls.Add(this.chxIgnoreFormat);
            this.panel_3.Controls.Add(this.filler3);
            this.panel_3.Controls.Add(this.btnPrivous2);
            this.panel_3.Controls.Add(this.btnCreateLabel);
            this.panel_3.Location = new System.Drawing.Point(345, 12);
            this.panel_3.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.panel_3.Name = "panel_3";
            this.panel_3.Size = new System.Drawing.Size(288, 660);
            this.panel_3.TabIndex = 32;
            this.panel_3.VisibleChanged += new System.EventHandler(this.panel_3_VisibleChanged);
            // 
            // radPerPageOneLable
            // 
            this.radPerPageOneLable.AutoSize = true;
            this.radPerPageOneLable.Checked = true;
            this.radPerPageOneLable.Location = new System.Drawing.Point(3, 2);
            this.radPerPageOneLable.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.radPerPageOneLable.Name = "radPerPageOneLable";
            this.radPerPageOneLable.Size = new System.Drawing.Size(253, 19);
            this.radPerPageOneLable.TabIndex = 0;
            this.radPerPageOneLable.TabStop = true;
            this.radPerPageOneLable.Text = "每个标签一页（适合标签打印机）";
            this.radPerPageOneLable.UseVisualStyleBackColor = true;
            this.radPerPageOneLable.CheckedChanged += new System.EventHandler(this.radPerPageOneLable_CheckedChanged);
            // 
            // radPerPageMutilLabel
            // 
            this.radPerPageMutilLabel.AutoSize = true;
            this.radPerPageMutilLabel.Location = new System.Drawing.Point(3, 25);
            this.radPerPageMutilLabel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.radPerPageMutilLabel.Name = "radPerPageMutilLabel";
            this.radPerPageMutilLabel.Size = new System.Drawing.Size(238, 19);
            this.radPerPageMutilLabel.TabIndex = 1;
            this.radPerPageMutilLabel.Text = "多个标签一页（适合普通打印）";
            this.radPerPageMutilLabel.UseVisualStyleBackColor = true;
            this.radPerPageMutilLabel.CheckedChanged += new System.EventHandler(this.radPerPageMutilLabel_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(247, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(0, 15);
            this.label1.TabIndex = 40;
            // 
            // panel4
            // 
            this.panel4.Location = new System.Drawing.Point(3, 48);
            this.panel4.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(276, 28);
            this.panel4.TabIndex = 47;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.numPerPageLabelCount);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.numAcrossInterval);
            this.groupBox1.Controls.Add(this.numDirectionInterval);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.numPerLineLabelCount);
            this.groupBox1.Location = new System.Drawing.Point(3, 80);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox1.Size = new System.Drawing.Size(277, 181);
            this.groupBox1.TabIndex = 49;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "版式设置";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(25, 149);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(127, 15);
            this.label8.TabIndex = 5;
            this.label8.Text = "每页输出标签数：";
            // 
            // numPerPageLabelCount
            // 
            this.numPerPageLabelCount.Location = new System.Drawing.Point(167, 144);
            this.numPerPageLabelCount.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.numPerPageLabelCount.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numPerPageLabelCount.Name = "numPerPageLabelCount";
            this.numPerPageLabelCount.Size = new System.Drawing.Size(96, 25);
            this.numPerPageLabelCount.TabIndex = 1;
            this.numPerPageLabelCount.Value = new decimal(new int[] { 4, 0, 0, 0 });
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(24, 109);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(127, 15);
            this.label7.TabIndex = 4;
            this.label7.Text = "标签间横向间隔：";
            // 
            // numAcrossInterval
            // 
            this.numAcrossInterval.Location = new System.Drawing.Point(165, 104);
            this.numAcrossInterval.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.numAcrossInterval.Name = "numAcrossInterval";
            this.numAcrossInterval.Size = new System.Drawing.Size(97, 25);
            this.numAcrossInterval.TabIndex = 1;
            this.numAcrossInterval.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // numDirectionInterval
            // 
            this.numDirectionInterval.Location = new System.Drawing.Point(165, 64);
            this.numDirectionInterval.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.numDirectionInterval.Name = "numDirectionInterval";
            this.numDirectionInterval.Size = new System.Drawing.Size(97, 25);
            this.numDirectionInterval.TabIndex = 0;
            this.numDirectionInterval.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(24, 69);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(127, 15);
            this.label6.TabIndex = 3;
            this.label6.Text = "标签间纵向间隔：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(24, 29);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(127, 15);
            this.label2.TabIndex = 2;
            this.label2.Text = "每行输出标签数：";
            // 
            // numPerLineLabelCount
            // 
            this.numPerLineLabelCount.Location = new System.Drawing.Point(165, 24);
            this.numPerLineLabelCount.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.numPerLineLabelCount.Maximum = new decimal(new int[] { 4, 0, 0, 0 });
            this.numPerLineLabelCount.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numPerLineLabelCount.Name = "numPerLineLabelCount";
            this.numPerLineLabelCount.Size = new System.Drawing.Size(97, 25);
            this.numPerLineLabelCount.TabIndex = 1;
            this.numPerLineLabelCount.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // chxIgnoreFormat
            // 
            this.chxIgnoreFormat.AutoSize = true;
            this.chxIgnoreFormat.Location = new System.Drawing.Point(3, 265);
            this.chxIgnoreFormat.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.chxIgnoreFormat.Name = "chxIgnoreFormat";
            this.chxIgnoreFormat.Size = new System.Drawing.Size(240, 19);
            this.chxIgnoreFormat.TabIndex = 47;
            this.chxIgnoreFormat.Text = "忽略格式（字体/样式/颜色等）";
            this.chxIgnoreFormat.UseVisualStyleBackColor = true;
            // 
            // filler3
            // 
            this.filler3.Location = new System.Drawing.Point(3, 288);
            this.filler3.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.filler3.Name = "filler3";
            this.filler3.Size = new System.Drawing.Size(277, 302);
            this.filler3.TabIndex = 46;
            // 
            // btnPrivous2
            // 
            this.btnPrivous2.Location = new System.Drawing.Point(3, 594);
            this.btnPrivous2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnPrivous2.Name = "btnPrivous2";
            this.btnPrivous2.Size = new System.Drawing.Size(135, 41);
            this.btnPrivous2.TabIndex = 37;
            this.btnPrivous2.Text = "上一步";
            this.btnPrivous2.UseVisualStyleBackColor = true;
            this.btnPrivous2.Click += new System.EventHandler(this.btnPrivous2_Click);
            // 
            // btnCreateLabel
            // 
            this.btnCreateLabel.Location = new System.Drawing.Point(144, 594);
            this.btnCreateLabel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnCreateLabel.Name = "btnCreateLabel";
            this.btnCreateLabel.Size = new System.Drawing.Size(135, 41);
            this.btnCreateLabel.TabIndex = 48;
            this.btnCreateLabel.Text = "生成标签";
            this.btnCreateLabel.UseVisualStyleBackColor = true;
            this.btnCreateLabel.Click += new System.EventHandler(this.btnCreateLabel_Click);
            // 
            // PrintLabelControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel_3);
            this.Controls.Add(this.panel_1);
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "PrintLabelControl";
            this.Size = new System.Drawing.Size(318, 758);
            this.Load += new System.EventHandler(this.InputDataAndTemplateControl_Load);
            this.panel_1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.filler2.ResumeLayout(false);
            this.filler2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numHaedLine)).EndInit();
            this.filler1.ResumeLayout(false);
            this.filler1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panOption.ResumeLayout(false);
            this.panOption.PerformLayout();
            this.panel_3.ResumeLayout(false);
            this.panel_3.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPerPageLabelCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numAcrossInterval)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDirectionInterval)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPerLineLabelCount)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel panel_1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button btnNewRule;
        private System.Windows.Forms.Button btnChange;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.ListView lstView;
        private System.Windows.Forms.Button btnNext_2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel filler1;
        private System.Windows.Forms.FlowLayoutPanel panel_3;
        private System.Windows.Forms.Button btnPrivous2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel filler3;
        private System.Windows.Forms.NumericUpDown numPerLineLabelCount;
        private System.Windows.Forms.NumericUpDown numDirectionInterval;
        private System.Windows.Forms.NumericUpDown numAcrossInterval;
        private System.Windows.Forms.NumericUpDown numPerPageLabelCount;
        private System.Windows.Forms.Panel filler2;
        private System.Windows.Forms.CheckBox chxIgnoreFormat;
        private System.Windows.Forms.NumericUpDown numHaedLine;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckBox cbxIgnoreHideLine;
        private System.Windows.Forms.Button btnCreateLabel;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.RadioButton radPerPageMutilLabel;
        private System.Windows.Forms.RadioButton radPerPageOneLable;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnLoadTemplateRule;
        private System.Windows.Forms.Button btnOption;
        private System.Windows.Forms.Panel panOption;
        private System.Windows.Forms.Label label9;
        private LANLAVAN.CustomControls.KRefEdit refSourceSelectRegion;
        private LANLAVAN.CustomControls.KRefEdit refTemplateRegion;
        private LANLAVAN.CustomControls.KRefEdit refOption;
    }
}
