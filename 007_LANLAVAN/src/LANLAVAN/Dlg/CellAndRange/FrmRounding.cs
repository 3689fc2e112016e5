/*
 * Lets the user round the numeric constants in the current Excel selection to a chosen number of
 * digits using one of four modes, and previews the first seven results before writing anything
 * back. Every option change calls RefreshTable, which reads the selection through GetNumberCells
 * and formats each value with GetRoundValue into the seven grid rows created on Load. OK runs
 * IsValueOK, which repeats the same lookup and overwrites each cell's Value2 with the rounded
 * number. The dialog closes only when IsValueOK returns true.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.Office.Interop.Excel;
using SymeLia.Common;
using SymeLia.Common.KExtensions;
using SymeLia.Common.Units;

namespace LANLAVAN.Dlg.CellAndRange
{
	/// <summary>
	///  对选中区域的数据进行指定位数的四舍五入计算
	/// </summary>
	public partial class FrmRounding : LANLAVAN.Dlg.FrmBase
	{
		#region #1 窗体内控件

		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Label lblDecimal;

		private LANLAVAN.CustomControls.KLabel kLabelMode;

		private System.Windows.Forms.Panel pnlDecimal;

		private System.Windows.Forms.Panel pnlMode;

		private System.Windows.Forms.RadioButton rbnAuto;

		private System.Windows.Forms.RadioButton rbnRoundDown;

		private System.Windows.Forms.RadioButton rbnRoundUp;

		private System.Windows.Forms.RadioButton rbnRoundOff;

		private System.Windows.Forms.Panel pnlPreview;

		private LANLAVAN.CustomControls.KLabel kLabelPreview;

		private System.Windows.Forms.Panel pnlButtons;

		private System.Windows.Forms.Button btnCancel;

		private System.Windows.Forms.Button btnOK;

		private System.Windows.Forms.NumericUpDown numericUpDown1;

		private System.Windows.Forms.DataGridView dataGridView1;

		private System.Windows.Forms.DataGridViewTextBoxColumn colValue;

		/// <summary>
		/// Number of preview rows, set to 7 in the constructor. Load uses it to create the rows and
		/// every loop that writes them uses it as a bound, so the two must stay in step.
		/// </summary>
		private int mColCount;

		/// <summary>
		/// 初始化窗体内控件
		/// </summary>
		private void InitializeComponent()
		{
			System.Windows.Forms.DataGridViewCellStyle rowHeaderStyle = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle cellStyle = new System.Windows.Forms.DataGridViewCellStyle();
			this.lblDecimal = new System.Windows.Forms.Label();
			this.kLabelMode = new LANLAVAN.CustomControls.KLabel();
			this.pnlDecimal = new System.Windows.Forms.Panel();
			this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
			this.pnlMode = new System.Windows.Forms.Panel();
			this.rbnAuto = new System.Windows.Forms.RadioButton();
			this.rbnRoundDown = new System.Windows.Forms.RadioButton();
			this.rbnRoundUp = new System.Windows.Forms.RadioButton();
			this.rbnRoundOff = new System.Windows.Forms.RadioButton();
			this.pnlPreview = new System.Windows.Forms.Panel();
			this.dataGridView1 = new System.Windows.Forms.DataGridView();
			this.colValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.kLabelPreview = new LANLAVAN.CustomControls.KLabel();
			this.pnlButtons = new System.Windows.Forms.Panel();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.pnlDecimal.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
			this.pnlMode.SuspendLayout();
			this.pnlPreview.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
			this.pnlButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblDecimal
			// 
			this.lblDecimal.AutoSize = true;
			this.lblDecimal.Location = new System.Drawing.Point(12, 16);
			this.lblDecimal.Name = "lblDecimal";
			this.lblDecimal.Size = new System.Drawing.Size(83, 12);
			this.lblDecimal.TabIndex = 0;
			this.lblDecimal.Text = "保留小数位数：";
			// 
			// kLabelMode
			// 
			this.kLabelMode.Caption = "舍入方式";
			this.kLabelMode.Location = new System.Drawing.Point(14, 16);
			this.kLabelMode.Name = "kLabelMode";
			this.kLabelMode.Size = new System.Drawing.Size(167, 14);
			this.kLabelMode.TabIndex = 20;
			this.kLabelMode.TabStop = false;
			// 
			// pnlDecimal
			// 
			this.pnlDecimal.Controls.Add(this.numericUpDown1);
			this.pnlDecimal.Controls.Add(this.lblDecimal);
			this.pnlDecimal.Location = new System.Drawing.Point(24, 24);
			this.pnlDecimal.Name = "pnlDecimal";
			this.pnlDecimal.Size = new System.Drawing.Size(200, 40);
			this.pnlDecimal.TabIndex = 10;
			// 
			// numericUpDown1
			// 
			this.numericUpDown1.Location = new System.Drawing.Point(101, 12);
			this.numericUpDown1.Name = "numericUpDown1";
			this.numericUpDown1.Size = new System.Drawing.Size(80, 21);
			this.numericUpDown1.TabIndex = 1;
			this.numericUpDown1.Value = new decimal(new int[] { 2, 0, 0, 0 });
			this.numericUpDown1.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
			// 
			// pnlMode
			// 
			this.pnlMode.Controls.Add(this.rbnAuto);
			this.pnlMode.Controls.Add(this.rbnRoundDown);
			this.pnlMode.Controls.Add(this.rbnRoundUp);
			this.pnlMode.Controls.Add(this.rbnRoundOff);
			this.pnlMode.Controls.Add(this.kLabelMode);
			this.pnlMode.Location = new System.Drawing.Point(24, 70);
			this.pnlMode.Name = "pnlMode";
			this.pnlMode.Size = new System.Drawing.Size(200, 178);
			this.pnlMode.TabIndex = 20;
			// 
			// rbnAuto
			// 
			this.rbnAuto.AutoSize = true;
			this.rbnAuto.Location = new System.Drawing.Point(32, 138);
			this.rbnAuto.Name = "rbnAuto";
			this.rbnAuto.Size = new System.Drawing.Size(125, 16);
			this.rbnAuto.TabIndex = 5;
			this.rbnAuto.Text = "四舍六入五成双";
			this.rbnAuto.UseVisualStyleBackColor = true;
			this.rbnAuto.CheckedChanged += new System.EventHandler(this.rbnAuto_CheckedChanged);
			// 
			// rbnRoundDown
			// 
			this.rbnRoundDown.AutoSize = true;
			this.rbnRoundDown.Location = new System.Drawing.Point(32, 104);
			this.rbnRoundDown.Name = "rbnRoundDown";
			this.rbnRoundDown.Size = new System.Drawing.Size(89, 16);
			this.rbnRoundDown.TabIndex = 4;
			this.rbnRoundDown.Text = "向下舍入";
			this.rbnRoundDown.UseVisualStyleBackColor = true;
			this.rbnRoundDown.CheckedChanged += new System.EventHandler(this.rbnRoundDown_CheckedChanged);
			// 
			// rbnRoundUp
			// 
			this.rbnRoundUp.AutoSize = true;
			this.rbnRoundUp.Location = new System.Drawing.Point(32, 70);
			this.rbnRoundUp.Name = "rbnRoundUp";
			this.rbnRoundUp.Size = new System.Drawing.Size(89, 16);
			this.rbnRoundUp.TabIndex = 3;
			this.rbnRoundUp.Text = "向上舍入";
			this.rbnRoundUp.UseVisualStyleBackColor = true;
			this.rbnRoundUp.CheckedChanged += new System.EventHandler(this.rbnRoundUp_CheckedChanged);
			// 
			// rbnRoundOff
			// 
			this.rbnRoundOff.AutoSize = true;
			this.rbnRoundOff.Checked = true;
			this.rbnRoundOff.Location = new System.Drawing.Point(32, 36);
			this.rbnRoundOff.Name = "rbnRoundOff";
			this.rbnRoundOff.Size = new System.Drawing.Size(89, 16);
			this.rbnRoundOff.TabIndex = 2;
			this.rbnRoundOff.TabStop = true;
			this.rbnRoundOff.Text = "四舍五入";
			this.rbnRoundOff.UseVisualStyleBackColor = true;
			this.rbnRoundOff.CheckedChanged += new System.EventHandler(this.rbnRoundOff_CheckedChanged);
			// 
			// pnlPreview
			// 
			this.pnlPreview.Controls.Add(this.dataGridView1);
			this.pnlPreview.Controls.Add(this.kLabelPreview);
			this.pnlPreview.Location = new System.Drawing.Point(236, 24);
			this.pnlPreview.Name = "pnlPreview";
			this.pnlPreview.Size = new System.Drawing.Size(200, 224);
			this.pnlPreview.TabIndex = 30;
			// 
			// dataGridView1
			// 
			this.dataGridView1.AllowUserToAddRows = false;
			this.dataGridView1.AllowUserToDeleteRows = false;
			this.dataGridView1.AllowUserToResizeColumns = false;
			this.dataGridView1.AllowUserToResizeRows = false;
			this.dataGridView1.BackgroundColor = System.Drawing.SystemColors.ButtonHighlight;
			this.dataGridView1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.dataGridView1.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
			this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridView1.ColumnHeadersVisible = false;
			this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
				this.colValue});
			this.dataGridView1.EnableHeadersVisualStyles = false;
			this.dataGridView1.Location = new System.Drawing.Point(19, 41);
			this.dataGridView1.MultiSelect = false;
			this.dataGridView1.Name = "dataGridView1";
			this.dataGridView1.ReadOnly = true;
			rowHeaderStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			rowHeaderStyle.BackColor = System.Drawing.SystemColors.Control;
			rowHeaderStyle.Font = new System.Drawing.Font("", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			rowHeaderStyle.ForeColor = System.Drawing.SystemColors.WindowText;
			rowHeaderStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			rowHeaderStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			rowHeaderStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGridView1.RowHeadersDefaultCellStyle = rowHeaderStyle;
			this.dataGridView1.RowHeadersVisible = false;
			this.dataGridView1.RowHeadersWidth = 100;
			this.dataGridView1.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			this.dataGridView1.RowTemplate.Height = 25;
			this.dataGridView1.RowTemplate.ReadOnly = true;
			this.dataGridView1.ScrollBars = System.Windows.Forms.ScrollBars.None;
			this.dataGridView1.Size = new System.Drawing.Size(166, 172);
			this.dataGridView1.TabIndex = 31;
			this.dataGridView1.TabStop = false;
			// 
			// colValue
			// 
			cellStyle.ForeColor = System.Drawing.Color.Black;
			cellStyle.SelectionBackColor = System.Drawing.Color.White;
			cellStyle.SelectionForeColor = System.Drawing.Color.Black;
			this.colValue.DefaultCellStyle = cellStyle;
			this.colValue.HeaderText = "";
			this.colValue.Name = "colValue";
			this.colValue.ReadOnly = true;
			this.colValue.Width = 200;
			// 
			// kLabelPreview
			// 
			this.kLabelPreview.Caption = "预览";
			this.kLabelPreview.Location = new System.Drawing.Point(19, 16);
			this.kLabelPreview.Name = "kLabelPreview";
			this.kLabelPreview.Size = new System.Drawing.Size(166, 15);
			this.kLabelPreview.TabIndex = 30;
			this.kLabelPreview.TabStop = false;
			// 
			// pnlButtons
			// 
			this.pnlButtons.Controls.Add(this.btnCancel);
			this.pnlButtons.Controls.Add(this.btnOK);
			this.pnlButtons.Location = new System.Drawing.Point(25, 254);
			this.pnlButtons.Name = "pnlButtons";
			this.pnlButtons.Size = new System.Drawing.Size(411, 44);
			this.pnlButtons.TabIndex = 40;
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(305, 10);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 8;
			this.btnCancel.Text = "取消";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(31, 10);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 7;
			this.btnOK.Text = "确定";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// FrmRounding
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(459, 310);
			this.Controls.Add(this.pnlButtons);
			this.Controls.Add(this.pnlPreview);
			this.Controls.Add(this.pnlMode);
			this.Controls.Add(this.pnlDecimal);
			this.Name = "FrmRounding";
			this.Text = "四舍五入";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmRounding_FormClosing);
			this.Load += new System.EventHandler(this.FrmRounding_Load);
			this.Controls.SetChildIndex(this.pnlDecimal, 0);
			this.Controls.SetChildIndex(this.pnlMode, 0);
			this.Controls.SetChildIndex(this.pnlPreview, 0);
			this.Controls.SetChildIndex(this.pnlButtons, 0);
			this.pnlDecimal.ResumeLayout(false);
			this.pnlDecimal.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
			this.pnlMode.ResumeLayout(false);
			this.pnlMode.PerformLayout();
			this.pnlPreview.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
			this.pnlButtons.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		#region #2 功能函数
		/// <summary>
		/// 对选中区域的数据进行指定位数的四舍五入计算
		/// </summary>
		public FrmRounding()
		{
			InitializeComponent();
			this.mColCount = 7; // 表格有7列
		}
		#endregion

		#region # 3 自定义函数
		/// <summary>
		/// 取消
		/// </summary>
		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.Close();
		}
		
		/// <summary>
		/// 确定
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e)
		{
			if (IsValueOK())
			{
				this.Close();
			}
		}
		
		/// <summary>
		/// 初始化
		/// </summary>
		private void FrmRounding_Load(object sender, EventArgs e)
		{
			// In the Excel modes a negative digit count rounds to the left of the decimal point,
			// e.g. Round(1234, -2) gives 1200. The auto mode only accepts 0 to 15, which
			// DecimalIsValid checks.
			this.numericUpDown1.Maximum = 50;
			this.numericUpDown1.Minimum = -50;
			for (int i = 1; i <= this.mColCount; i++)
			{
				using (DataGridViewRow xRow = new DataGridViewRow())
				{
					DataGridViewTextBoxCell cellData = new DataGridViewTextBoxCell();
					xRow.Cells.Add(cellData);

					xRow.Height = 25;
					this.dataGridView1.Rows.Add(xRow);
				}
			} // 表格内增加7行

			// The rows exist only from this point, so this is the first refresh that actually
			// fills the preview.
			RefreshTable(null, null);

		}
		
		/// <summary>
		/// 对数据进行四舍五入
		/// </summary>
		public double GetRoundValue( double xInput, int Decimal )
		{
			// Exactly one radio button is checked, and the else branch is the auto mode. The three
			// Excel functions round halves away from zero while Math.Round rounds halves to even,
			// so 2.5 at 0 digits gives 3 in the first branch but 2 in the last.
			if( rbnRoundOff.Checked )
			{
				//按照常规的四舍五入进行计算
				return Connect.ExcelApp.WorksheetFunction.Round(xInput, Decimal);
			}
			else if( rbnRoundUp.Checked )
			{
				//将数字向上舍入, ( 远离零值的方向 )
				return Connect.ExcelApp.WorksheetFunction.RoundUp(xInput, Decimal);
			}
			else if( rbnRoundDown.Checked )
			{
				//将数字向下舍前往 ( 靠近零值的方向 )
				return Connect.ExcelApp.WorksheetFunction.RoundDown(xInput, Decimal);
			}
			else
			{
				// Math.Round throws for digits outside 0 to 15, which is why RefreshTable and
				// IsValueOK check DecimalIsValid before any call reaches here.
				return Math.Round( xInput, Decimal );
			}

		}

		/// <summary>
		/// 刷新数值
		/// </summary>
		private void IntDataGridView(object sender)
		{
			RefreshTable(null, null);
		}
		
		/// <summary>
		/// 退出窗体
		/// </summary>
		private void FrmRounding_FormClosing(object sender, FormClosingEventArgs e)
		{
		}
		
		/// <summary>
		/// 修改保留小数之后更新表格数据
		/// </summary>
		private void numericUpDown1_ValueChanged(object sender, EventArgs e)
		{
			RefreshTable(null, null);
		}
		
		/// <summary>
		/// 舍入方式为“四舍五入”
		/// </summary>
		private void rbnRoundOff_CheckedChanged(object sender, EventArgs e)
		{
			RefreshTable(null, null);
		}
		
		/// <summary>
		/// 舍入方式为“向上舍入”
		/// </summary>
		private void rbnRoundUp_CheckedChanged(object sender, EventArgs e)
		{
			RefreshTable(null, null);
		}
		
		/// <summary>
		/// 舍入方式为“向下舍入”
		/// </summary>
		private void rbnRoundDown_CheckedChanged(object sender, EventArgs e)
		{
			RefreshTable(null, null);
		}
		
		/// <summary>
		/// 舍入方式为“自动舍入”
		/// </summary>
		private void rbnAuto_CheckedChanged(object sender, EventArgs e)
		{
			if( rbnAuto.Checked )
			{
				// Blanks the preview directly. RefreshTable would give the same empty rows,
				// because DecimalIsValid is false in this state. When auto is being unchecked,
				// execution falls through to a normal refresh.
				if( numericUpDown1.Value<0 || numericUpDown1.Value>15 )
				{//如果精度值小于0或者大于15，则全部清空
					
					for (int i = 0; i < this.mColCount; i++)        //7行
					{
						this.dataGridView1.Rows[i].Cells[0].Value = "";
					}
					return;
				}
			}
			RefreshTable(null, null);
		}

		/// <summary>
		/// 选区中的常量数字单元格（公式、文本、空单元格不参与舍入）
		/// </summary>
		private List<Range> GetNumberCells()
		{
			List<Range> cells = new List<Range>();
			Range selection = Connect.ExcelApp.Selection as Range;
			if (selection == null)
			{
				return cells;
			}
			// Intersecting with UsedRange keeps a whole-column or whole-sheet selection from
			// walking every empty cell. A null intersection means nothing in use was selected.
			Range used = Connect.ExcelApp.Intersect(selection, selection.Worksheet.UsedRange);
			if (used == null)
			{
				return cells;
			}
			foreach (Range cell in used.Cells)
			{
				// Value2 is a double only for numeric content, and dates arrive as serial numbers.
				// HasFormula comes back as object, hence true.Equals rather than a cast.
				if (cell.Value2 is double && !true.Equals(cell.HasFormula))
				{
					cells.Add(cell);
				}
			}
			return cells;
		}

		/// <summary>
		/// 自动舍入（Math.Round）只接受 0 到 15 位小数
		/// </summary>
		private bool DecimalIsValid()
		{
			return !rbnAuto.Checked || (numericUpDown1.Value >= 0 && numericUpDown1.Value <= 15);
		}

		/// <summary>
		/// 预览：选区中前几个数字按当前设置舍入的结果（原值 → 结果）
		/// </summary>
		private void RefreshTable(object sender, EventArgs e)
		{
			// Guards against calls made before Load has added the rows, where indexing Rows[i]
			// would throw.
			if (this.dataGridView1.Rows.Count < this.mColCount)
			{
				return;
			}
			List<Range> cells = DecimalIsValid() ? GetNumberCells() : new List<Range>();
			for (int i = 0; i < this.mColCount; i++)
			{
				string text = "";
				if (i < cells.Count)
				{
					double value = (double)cells[i].Value2;
					// With 2 digits in round-off mode a row reads like "3.14159 → 3.14". Rows
					// beyond the number of found cells are blanked.
					text = value + " → " + GetRoundValue(value, (int)numericUpDown1.Value);
				}
				this.dataGridView1.Rows[i].Cells[0].Value = text;
			}
		}

		/// <summary>
		/// 按设置舍入选区中的数字；条件不满足或位数无效时提示并返回 false（对话框不关闭）
		/// </summary>
		private bool IsValueOK()
		{
			if (!KApplication.CurrentSatisfyCondition(KCommFunc.KTrue, KCommFunc.KTrue, KCommFunc.KTrue, KCommFunc.KFalse, KCommFunc.KTrue, KCommFunc.KFalse, KCommFunc.KFalse, true))
			{
				return false;
			}
			if (!DecimalIsValid())
			{
				MessageBox.Show(this, "自动舍入时小数位数须在 0 到 15 之间。", this.Text);
				return false;
			}
			int digits = (int)numericUpDown1.Value;
			try
			{
				// Start and End are paired through finally, so End still runs when a cell write
				// throws.
				KApplication.RunExcelApiActionsStart();
				foreach (Range cell in GetNumberCells())
				{
					// GetNumberCells is queried again rather than reusing the preview list, so the
					// whole selection is rounded and not only the first seven.
					cell.Value2 = GetRoundValue((double)cell.Value2, digits);
				}
			}
			finally
			{
				KApplication.RunExcelApiActionsEnd();
			}
			return true;
		}

		/// <summary>
		/// 释放用到的资源
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

	}
}
