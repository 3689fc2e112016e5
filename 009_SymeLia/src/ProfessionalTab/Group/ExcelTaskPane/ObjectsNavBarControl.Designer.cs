namespace SymeLia.ProfessionalTab.Group.ExcelTaskPane
{
    partial class ObjectsNavBarControl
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
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.txtSearchItem = new System.Windows.Forms.TextBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.radChart = new System.Windows.Forms.RadioButton();
            this.radWorksheet = new System.Windows.Forms.RadioButton();
            this.radListObject = new System.Windows.Forms.RadioButton();
            this.radPivotTable = new System.Windows.Forms.RadioButton();
            this.colAddressOrName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvShowInfos = new System.Windows.Forms.DataGridView();
            this.btnSearch = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvShowInfos)).BeginInit();
            this.SuspendLayout();
            // 
            // txtSearchItem
            // 
            this.txtSearchItem.Location = new System.Drawing.Point(8, 48);
            this.txtSearchItem.Margin = new System.Windows.Forms.Padding(4);
            this.txtSearchItem.Name = "txtSearchItem";
            this.txtSearchItem.Size = new System.Drawing.Size(220, 25);
            this.txtSearchItem.TabIndex = 4;
            this.toolTip1.SetToolTip(this.txtSearchItem, "输入查询条件后，按回车");
            this.txtSearchItem.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSearchItem_KeyDown);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 23.86364F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 23.57955F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 29.54545F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 23.01136F));
            this.tableLayoutPanel1.Controls.Add(this.radChart, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.radWorksheet, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.radListObject, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.radPivotTable, 2, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(7, 2);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(469, 39);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // radChart
            // 
            this.radChart.AutoSize = true;
            this.radChart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radChart.Location = new System.Drawing.Point(363, 4);
            this.radChart.Margin = new System.Windows.Forms.Padding(4);
            this.radChart.Name = "radChart";
            this.radChart.Size = new System.Drawing.Size(102, 31);
            this.radChart.TabIndex = 4;
            this.radChart.Text = "图表";
            this.radChart.UseVisualStyleBackColor = true;
            this.radChart.CheckedChanged += new System.EventHandler(this.radChart_CheckedChanged);
            // 
            // radWorksheet
            // 
            this.radWorksheet.AutoSize = true;
            this.radWorksheet.Checked = true;
            this.radWorksheet.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radWorksheet.Location = new System.Drawing.Point(4, 4);
            this.radWorksheet.Margin = new System.Windows.Forms.Padding(4);
            this.radWorksheet.Name = "radWorksheet";
            this.radWorksheet.Size = new System.Drawing.Size(103, 31);
            this.radWorksheet.TabIndex = 1;
            this.radWorksheet.TabStop = true;
            this.radWorksheet.Text = "工作表";
            this.radWorksheet.UseVisualStyleBackColor = true;
            this.radWorksheet.CheckedChanged += new System.EventHandler(this.radWorksheet_CheckedChanged);
            // 
            // radListObject
            // 
            this.radListObject.AutoSize = true;
            this.radListObject.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radListObject.Location = new System.Drawing.Point(115, 4);
            this.radListObject.Margin = new System.Windows.Forms.Padding(4);
            this.radListObject.Name = "radListObject";
            this.radListObject.Size = new System.Drawing.Size(102, 31);
            this.radListObject.TabIndex = 2;
            this.radListObject.Text = "超级表";
            this.radListObject.UseVisualStyleBackColor = true;
            this.radListObject.CheckedChanged += new System.EventHandler(this.radListObject_CheckedChanged);
            // 
            // radPivotTable
            // 
            this.radPivotTable.AutoSize = true;
            this.radPivotTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radPivotTable.Location = new System.Drawing.Point(225, 4);
            this.radPivotTable.Margin = new System.Windows.Forms.Padding(4);
            this.radPivotTable.Name = "radPivotTable";
            this.radPivotTable.Size = new System.Drawing.Size(130, 31);
            this.radPivotTable.TabIndex = 2;
            this.radPivotTable.Text = "数据透视表";
            this.radPivotTable.UseVisualStyleBackColor = true;
            this.radPivotTable.CheckedChanged += new System.EventHandler(this.radPivotTable_CheckedChanged);
            // 
            // colAddressOrName
            // 
            this.colAddressOrName.HeaderText = "地址/可见";
            this.colAddressOrName.MinimumWidth = 6;
            this.colAddressOrName.Name = "colAddressOrName";
            this.colAddressOrName.ReadOnly = true;
            this.colAddressOrName.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colAddressOrName.Width = 125;
            // 
            // colName
            // 
            this.colName.HeaderText = "名称";
            this.colName.MinimumWidth = 6;
            this.colName.Name = "colName";
            this.colName.ReadOnly = true;
            this.colName.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colName.Width = 200;
            // 
            // dgvShowInfos
            // 
            this.dgvShowInfos.AllowUserToAddRows = false;
            this.dgvShowInfos.AllowUserToDeleteRows = false;
            this.dgvShowInfos.AllowUserToResizeRows = false;
            this.dgvShowInfos.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dgvShowInfos.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvShowInfos.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colName,
            this.colAddressOrName});
            this.dgvShowInfos.Location = new System.Drawing.Point(7, 84);
            this.dgvShowInfos.Margin = new System.Windows.Forms.Padding(4);
            this.dgvShowInfos.Name = "dgvShowInfos";
            this.dgvShowInfos.ReadOnly = true;
            this.dgvShowInfos.RowHeadersVisible = false;
            this.dgvShowInfos.RowHeadersWidth = 51;
            this.dgvShowInfos.RowTemplate.Height = 23;
            this.dgvShowInfos.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dgvShowInfos.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvShowInfos.Size = new System.Drawing.Size(468, 776);
            this.dgvShowInfos.TabIndex = 3;
            this.dgvShowInfos.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvShowInfos_ColumnHeaderMouseClick);
            this.dgvShowInfos.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.dgvShowInfos_ColumnWidthChanged);
            this.dgvShowInfos.SelectionChanged += new System.EventHandler(this.dgvShowInfos_SelectionChanged);
            // 
            // btnSearch
            // 
            this.btnSearch.Location = new System.Drawing.Point(233, 46);
            this.btnSearch.Margin = new System.Windows.Forms.Padding(4);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(76, 29);
            this.btnSearch.TabIndex = 5;
            this.btnSearch.Text = "搜索";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // ObjectsNavBarControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.txtSearchItem);
            this.Controls.Add(this.dgvShowInfos);
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "ObjectsNavBarControl";
            this.Size = new System.Drawing.Size(485, 880);
            this.Load += new System.EventHandler(this.ObjectsNavBarControl_Load);
            this.Controls.SetChildIndex(this.dgvShowInfos, 0);
            this.Controls.SetChildIndex(this.txtSearchItem, 0);
            this.Controls.SetChildIndex(this.tableLayoutPanel1, 0);
            this.Controls.SetChildIndex(this.btnSearch, 0);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvShowInfos)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.RadioButton radChart;
        private System.Windows.Forms.RadioButton radWorksheet;
        private System.Windows.Forms.RadioButton radListObject;
        private System.Windows.Forms.RadioButton radPivotTable;
        private System.Windows.Forms.DataGridViewTextBoxColumn colAddressOrName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colName;
        private System.Windows.Forms.DataGridView dgvShowInfos;
        private System.Windows.Forms.TextBox txtSearchItem;
        private System.Windows.Forms.Button btnSearch;
    }
}
