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
			// Only these four combinations change the preview; any other state leaves the picture
			// and form size as they are.
			if( rbnSpecView2.Checked && rbnPKCA.Checked )
			{
				
				this.pbxPrevew.Width = 220 + 70; 
				this.Width = 478 + 130;
				this.pbxPrevew.Image = global::SymeLia.Common.Properties.Resources.split_row_col_1;
			}
			else if( rbnSpecView2.Checked && rbnCAPK.Checked )
			{
				// The CAPK layouts widen both the picture and the form by mCodeWidth. With 130,
				// the picture is 420 instead of 290 and the form is 738 instead of 608.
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
			// The handler is detached so the Value assignments below don't call it again.
			numCutSource.ValueChanged -= new EventHandler(this.numCutSource_ValueChanged);
			// Any change of the count forces the third view.
			this.rbnSpecView3.Checked = true;
			//特殊赋值是针对最大值和最小值相等的判断
			if (numCutSource.Value == numCutSource.Maximum && numCutSource.Maximum > numCutSource.Minimum)
			{
				// At the maximum the value steps down one first, so the mirror below doesn't land
				// on zero. With Min 0 and Max 10, a value of 10 becomes 9 and then 1.
				numCutSource.Value--;
			}
			// The value is mirrored against Maximum; with Max 10, a value of 4 becomes 6.
			this.numCutSource.Value = this.numCutSource.Maximum - this.numCutSource.Value; 
			// The handler is reattached so later user changes are handled again.
			numCutSource.ValueChanged += new EventHandler(this.numCutSource_ValueChanged);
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
