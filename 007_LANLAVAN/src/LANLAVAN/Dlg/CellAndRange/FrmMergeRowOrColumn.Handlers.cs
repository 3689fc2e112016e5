/*
 * Event handlers for a dialog that previews merging the cells of an Excel range into its first
 * column or its first row. On load, the working range is the part of the current selection that
 * falls inside the sheet's used range. The orientation option buttons swap the demo picture and
 * rebuild the prompt in the target frame from that range. The delimiter options and the delimiter
 * text box keep m_Delimiter in step with the user's choice. Entering a new address in the region
 * box replaces the working range.
 */
namespace LANLAVAN.Dlg.CellAndRange
{
	using LANLAVAN.Language;
	using Microsoft.Office.Interop.Excel;
	using System;
	using System.Drawing;
	using System.Reflection;
	using System.Windows.Forms;
	using SymeLia.Common;
	using SymeLia.Common.KExtensions;
	using SymeLia.Common.KResources;
	using SymeLia.Common.Units;
	using Microsoft.VisualBasic;
	
	public partial class FrmMergeRowOrColumn : FrmBase
	{
		
		private void btnClose_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void FrmMergeRowOrColumn_Load(object sender, EventArgs e)
		{
			// Intersecting with UsedRange trims a selection such as whole columns down to the
			// cells in use. The trailing Missing.Value arguments fill Intersect's optional
			// parameters. If the two ranges do not overlap, the result is null, and UpdatePrompt
			// then keeps its default text.
			this.m_UserRange = this.g_xlApp.Intersect(Connect.ExcelApp.GetWorksheetFromSelection().UsedRange, Connect.ExcelApp.GetSelectionRange(), Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);
			// The handlers are called directly because the preselected option raises no
			// CheckedChanged event. This sets the picture and the prompt for the initial
			// orientation.
			if (this.optColumn.Checked)
			{
				this.optColumn_CheckedChanged(null, null);
			}
			else
			{
				this.optRow_CheckedChanged(null, null);
			}

			// With no SelectRange, both orientation options are disabled and the region box is
			// left unset.
			if (this.SelectRange == null)
			{
				this.optColumn.Enabled = false;
				this.optRow.Enabled = false;
				return;
			}
			this.txtSelectArea.SelectRange = this.SelectRange;
		}

		private void optColumn_CheckedChanged(object sender, EventArgs e)
		{
			this.picDemo.Image = DemoImage(ResourcePathNameDict.merge_to_first_col);
			this.UpdatePrompt(this.m_UserRange);
		}
		
		private void optRow_CheckedChanged(object sender, EventArgs e)
		{
			this.picDemo.Image = DemoImage(ResourcePathNameDict.merge_to_first_row);
			this.UpdatePrompt(this.m_UserRange);
		}
		
		private void optNothing_CheckedChanged(object sender, EventArgs e)
		{
			this.m_Delimiter = "";
		}
		
		private void optSpace_CheckedChanged(object sender, EventArgs e)
		{
			this.m_Delimiter = " ";
		}
		
		private void optNewLine_CheckedChanged(object sender, EventArgs e)
		{
			// Chr(10) is a line feed, which Excel shows as a line break inside a cell.
			this.m_Delimiter = Strings.Chr(10).ToString();
		}
		
		private void optInsertChar_CheckedChanged(object sender, EventArgs e)
		{
			// The whole existing text is selected so that typing replaces it.
			this.txtDelimiter.SelectionStart = 0;
			this.txtDelimiter.SelectionLength = this.txtDelimiter.Text.Length;
			this.txtDelimiter.Focus();
			this.m_Delimiter = this.txtDelimiter.Text;
		}
		
		private void txtDelimiter_MouseDown(object sender, MouseEventArgs e)
		{
			this.optInsertChar.Checked = true;
			this.m_Delimiter = this.txtDelimiter.Text;
		}
		
		private void txtDelimiter_TextChanged(object sender, EventArgs e)
		{
			// Typing or clicking in the box switches the choice to the custom character, so the
			// typed text becomes the delimiter.
			this.optInsertChar.Checked = true;
			this.m_Delimiter = this.txtDelimiter.Text;
		}
		
		private void UpdatePrompt(Microsoft.Office.Interop.Excel.Range rngTarget)
		{
			// This default prompt remains when the range is null or does not resolve to a range.
			this.fraTarget.Text = LanguageHelper.GetValue("please_select_cell_region");
			if (rngTarget != null)
			{
				if (rngTarget.IsRange())
				{
					if (this.optColumn.Checked)
					{
						if (rngTarget.Columns.Count == 1)
						{
							this.fraTarget.Text = LanguageHelper.GetValue("select_region_is_single_column");
						}
						else
						{
							string col = this.ColumnName(rngTarget.Cells[1, 1]);
							// The last column is found by offsetting the first cell by
							// Columns.Count - 1. For B2:D5, the count is 3, so the offset of 2
							// lands on D, and the prompt reads B - D merged to column B.
							string col2 = this.ColumnName((Microsoft.Office.Interop.Excel.Range)rngTarget.Cells[1, 1].Offset[0, rngTarget.Columns.Count - 1].Cells[1, 1]);
							this.fraTarget.Text = Strings.Chr(32).ToString() + col.ToString() + " - " + col2 + LanguageHelper.GetValue("column_data_merger_to_position") + col + " " + LanguageHelper.GetValue("column") + " ";
						}
					}
					else if (rngTarget.Rows.Count == 1)
					{
						this.fraTarget.Text = LanguageHelper.GetValue("select_region_is_single_row");
					}
					else
					{
						int row = (int)rngTarget.Cells[1, 1].Row;
						// The last row is found the same way. For A3:C7, the offset of 4 from row
						// 3 gives row 7.
						int row2 = ((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Range)rngTarget.Cells[1, 1]).Offset[rngTarget.Rows.Count - 1, 0].Cells[1, 1]).Row;
						this.fraTarget.Text = Strings.Chr(32).ToString() + row + " - " + row2 + LanguageHelper.GetValue("row_data_merger_to_position") + row + " " + LanguageHelper.GetValue("row") + " ";
					}
				}
			}
		}

		private void txtSelectArea_regionChangeHandle(object sender, EventArgs e)
		{
			if (!string.IsNullOrEmpty(this.txtSelectArea.Address) && this.txtSelectArea.Address.IsRange())
			{
				this.optColumn.Enabled = true;
				this.optRow.Enabled = true;
				this.m_UserRange = KCommFunc.GetRangeFormStr(this.txtSelectArea.Address);
				this.UpdatePrompt(this.m_UserRange);
			}
			else
			{
				this.optColumn.Enabled = false;
				this.optRow.Enabled = false;
				// On an invalid address, m_UserRange keeps its previous value, and the prompt is
				// rebuilt from that range.
				this.UpdatePrompt(this.m_UserRange);
			}
		}
	}
}
