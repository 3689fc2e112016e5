/*
 * Rearranges the values of a source range into a block that starts at a destination cell. It
 * either transposes the range, or cuts the row-by-row sequence of values into groups of
 * numCutSource items laid out as rows or columns. Load takes the current selection as the source
 * and suggests a destination, while radio and count changes only swap the preview image and resize
 * the form through SetPreview. btnOK_Click reads both ranges back from the reference edits, builds
 * an object[,] and writes it in a single Value2 assignment.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SymeLia.Common;

using Microsoft.Office.Interop.Excel;

namespace LANLAVAN.Dlg.CellAndRange
{
	/// <summary>
	///  行列转置
	/// </summary>
	public partial class FrmSplitRowOrColumn : LANLAVAN.Dlg.FrmBase
	{
		#region #1 控件

		private System.ComponentModel.IContainer components;   //定义一个控件容器
		
		private Microsoft.Office.Interop.Excel.Range mRangeSrc;

		private Microsoft.Office.Interop.Excel.Range mRangeDest;
		
		/// <summary>
		/// Extra width added to the picture box and the form for the two CAPK previews in
		/// SetPreview.
		/// </summary>
		private int mCodeWidth = 130; 

		private System.Windows.Forms.Label label1;

		private System.Windows.Forms.Label label2;

		private System.Windows.Forms.Label label3;

		private System.Windows.Forms.GroupBox groupBox1;

		private System.Windows.Forms.GroupBox groupBox2;

		private System.Windows.Forms.RadioButton rbnSpecView3;

		private System.Windows.Forms.RadioButton rbnSpecView2;

		private System.Windows.Forms.RadioButton rbnCAPK;

		private System.Windows.Forms.RadioButton rbnPKCA;

		private System.Windows.Forms.NumericUpDown numCutSource;

		private System.Windows.Forms.Button btnOK;

		private System.Windows.Forms.Button btnCancel;

		private System.Windows.Forms.PictureBox pbxPrevew;

		private LANLAVAN.CustomControls.KRefEdit refSource;

		private LANLAVAN.CustomControls.KRefEdit refDest;
		#endregion
		#region #2 功能函数
		/// <summary>
		/// 行、列转置
		/// </summary>
		public FrmSplitRowOrColumn()
		{
			InitializeComponent();
		}

		#endregion
		#region #3 自定义函数

		/// <summary>
		/// 退出窗口
		/// </summary>
		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// 预览界面调整
		/// </summary>
		private void SetPreview()
		{
			// Only the four view/arrangement combinations are handled. If no pair matches, the
			// size and image are left as they were.
			if( rbnSpecView2.Checked && rbnPKCA.Checked )
			{
				
				this.pbxPrevew.Width = 220 + 70; 
				this.Width = 478 + 130;
				this.pbxPrevew.Image = global::SymeLia.Common.Properties.Resources.split_row_col_1;
			}
			else if( rbnSpecView2.Checked && rbnCAPK.Checked )
			{
				this.pbxPrevew.Width = 220 + this.mCodeWidth + 70;
				this.Width = 478 + this.mCodeWidth + 130;
				this.pbxPrevew.Image = global::SymeLia.Common.Properties.Resources.split_row_col_2;
			}
			else if( rbnSpecView3.Checked && rbnPKCA.Checked )
			{
				this.pbxPrevew.Width = 220 + 70 ;
				this.Width = 478 + 130;
				this.pbxPrevew.Image = global::SymeLia.Common.Properties.Resources.split_row_col_4;
			}
			else if( rbnSpecView3.Checked && rbnCAPK.Checked )
			{
				this.pbxPrevew.Width = 220 +this.mCodeWidth + 70;
				this.Width = 478 +this.mCodeWidth + 130;
				this.pbxPrevew.Image = global::SymeLia.Common.Properties.Resources.split_row_col_3;
			}
		}
		
		private void rbnSpecView2_CheckedChanged(object sender, EventArgs e)
		{
			SetPreview();
		}
		
		private void rbnSpecView3_CheckedChanged(object sender, EventArgs e)
		{
			SetPreview();
		}
		
		private void numCutSource_ValueChanged(object sender, EventArgs e)
		{
			// The handler is detached around the assignment and reattached afterwards, so it
			// cannot run re-entrantly while the radio changes.
			numCutSource.ValueChanged -= new EventHandler(this.numCutSource_ValueChanged);
			// Any change of the count forces the third view; the count itself stays as set.
			this.rbnSpecView3.Checked = true;
			numCutSource.ValueChanged += new EventHandler(this.numCutSource_ValueChanged);
		}

		/// <summary>
		/// 源区域取当前选区，目标默认为源区域右侧隔一列的单元格
		/// </summary>
		private void FrmSplitRowOrColumn_Load(object sender, EventArgs e)
		{
			this.mRangeSrc = Connect.ExcelApp.Selection as Range;
			if (this.mRangeSrc != null)
			{
				this.refSource.SelectRange = this.mRangeSrc;
				// For a source of B2:C5, which starts in column 2 and spans 2 columns, the
				// destination defaults to E2, leaving column D blank.
				this.refDest.SelectRange = (Range)this.mRangeSrc.Worksheet.Cells[this.mRangeSrc.Row, this.mRangeSrc.Column + this.mRangeSrc.Columns.Count + 1];
			}
			SetPreview();
		}

		/// <summary>
		/// 把源区域的值（按行依次取）重排到目标单元格起的区域：
		/// 转置时行变列、列变行；否则每组 numCutSource 个，按行排列时每组占一行，按列排列时每组占一列
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e)
		{
			this.mRangeSrc = this.refSource.SelectRange;
			this.mRangeDest = this.refDest.SelectRange;
			if (this.mRangeSrc == null || this.mRangeDest == null)
			{
				MessageBox.Show(this, "请选择源区域和目标单元格。", this.Text);
				return;
			}

			int srcRows = this.mRangeSrc.Rows.Count;
			int srcCols = this.mRangeSrc.Columns.Count;
			// Value2 of a multi-cell range is a 1-based object[,], while a single cell gives a
			// scalar that lands in items[0].
			object value = this.mRangeSrc.Value2;
			object[] items = new object[srcRows * srcCols];
			if (value is object[,])
			{
				object[,] values = (object[,])value;
				int k = 0;
				// Flattening walks row by row, so B2:C3 yields B2, C2, B3, C3.
				for (int i = values.GetLowerBound(0); i <= values.GetUpperBound(0); i++)
				{
					for (int j = values.GetLowerBound(1); j <= values.GetUpperBound(1); j++)
					{
						items[k++] = values[i, j];
					}
				}
			}
			else
			{
				items[0] = value;
			}

			int rows, cols;
			object[,] result;
			if (this.rbnSpecView2.Checked)
			{
				object[,] source = value as object[,];
				rows = srcCols;
				cols = srcRows;
				result = new object[rows, cols];
				for (int i = 0; i < srcRows; i++)
				{
					for (int j = 0; j < srcCols; j++)
					{
						// Source cell (i, j) goes to (j, i), so a 2×3 source becomes 3×2. For a
						// single cell the scalar itself is copied.
						result[j, i] = source == null ? value : source[source.GetLowerBound(0) + i, source.GetLowerBound(1) + j];
					}
				}
			}
			else
			{
				int size = (int)this.numCutSource.Value;
				// Ceiling division: 7 items with size 3 give 3 groups. In the row layout item 4
				// goes to [1, 1], and the last two slots of row 2 stay null.
				int groups = (items.Length + size - 1) / size;
				bool byRow = this.rbnPKCA.Checked;
				rows = byRow ? groups : size;
				cols = byRow ? size : groups;
				result = new object[rows, cols];
				for (int k = 0; k < items.Length; k++)
				{
					if (byRow)
					{
						result[k / size, k % size] = items[k];
					}
					else
					{
						// The column layout mirrors the row layout: item k goes to row k % size of
						// column k / size.
						result[k % size, k / size] = items[k];
					}
				}
			}

			// Only the top-left cell of the chosen destination matters. It is resized to the
			// result's shape, and whatever lies in that area is overwritten.
			Range target = ((Range)this.mRangeDest.Cells[1, 1]).get_Resize(rows, cols);
			target.Value2 = result;
			this.Close();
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
