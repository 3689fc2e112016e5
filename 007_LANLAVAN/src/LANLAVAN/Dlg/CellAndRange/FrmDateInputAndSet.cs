/*
 * A date input dialog for Excel: the user picks a day on a calendar and a format from a list, sees
 * a preview, and then writes the date, its format, or both into the selection or the active cell.
 * The format list is filled from a text file in the language folder when the form loads. Changes
 * to the calendar or the list recompute the preview through one shared method. The list position
 * decides the mode: the last entry reuses the cell's own format, the next-to-last shows a day
 * serial number, and the first four have custom renderings.
 */
namespace LANLAVAN.Dlg.CellAndRange
{
	using SymeLia.Common;
	using SymeLia.Common.Units;
	using Microsoft.VisualBasic;
	using System;
	using System.Globalization;
	using System.IO;
	using System.Reflection;
	using System.Windows.Forms;
	using Microsoft.Office.Interop.Excel;
	using LANLAVAN;
	using LANLAVAN.Language;
	using LANLAVAN.Melretro.KLocalhost;
	using LANLAVAN.Units;
	using log4net;

	public partial class FrmDateInputAndSet : FrmBase
	{
		public FrmDateInputAndSet()
		{
			this.InitializeComponent();
		}

		private void FrmDateInput_Load(object sender, EventArgs e)
		{
			// The separator comes from Excel's international settings, so formatted list lines
			// follow the host's locale.
			object dateSeparator = ((Microsoft.Office.Interop.Excel._Application)g_xlApp).International[XlApplicationInternational.xlDateSeparator];
			using (System.IO.StreamReader streamReader = new StreamReader(System.IO.Path.Combine(LANLAVAN.Language.LanguageBaseHelperInfo.LanguageDir, "DateTimeFormat.ini")))
			{
				while (!streamReader.EndOfStream)
				{
					string text = streamReader.ReadLine();
					// Only lines carrying the marker go through string.Format with the separator
					// as argument; other lines are added verbatim, so list order equals file order
					// and every index check below depends on it.
					bool flag = text.Contains("<%DateFormat%>");
					if (flag)
					{
						this.ComboBox1.Items.Add(string.Format(text, dateSeparator));
					}
					else
					{
						this.ComboBox1.Items.Add(text);
					}
				}
			}
			// The file must supply at least six lines or this assignment throws; changing the
			// index also raises SelectedIndexChanged, which draws the first preview.
			this.ComboBox1.SelectedIndex = 5;
		}

		/// <summary>
		/// Builds a text rendering from lookup strings: yearFormat 1 gives year, month and day
		/// parts, 2 leaves out the year, and 3 leaves out the day. Slot 0 of the array is never
		/// filled, slots 1 to 3 are joined in order, and spaces are stripped at the end.
		/// </summary>
		private string DateFormat(DateTime date, int yearFormat)
		{
			string[] array = new string[4];
			// Eight fixed digits let the loop below read the year from the first four characters.
			string text = Strings.Format(date, "yyyyMMdd");
			bool flag = yearFormat == 1 || yearFormat == 3;
			if (flag)
			{
				int num = 1;
				do
				{
					int num2 = num;
					// Mid is 1-based, so a digit d picks character d+1 of the lookup; for year
					// 2024 the digits 2, 0, 2, 4 pick positions 3, 1, 3, 5.
					array[1] += VBString.Mid("ÁãÒ»¶þÈýËÄÎåÁùÆßØ°¾Å", Convert.ToInt32(Strings.Mid(text, num2, 1)) + 1, 1);
					num = num + 1;
				}
				while (num <= 4);
				array[1] += "Äê";
			}
			int integer = DateAndTime.Month(date);
			// Month m picks position m directly; for months 11 and 12 a character at position m-10
			// of a second lookup is also appended, so month 12 adds position 2.
			array[2] = VBString.Mid("Ò»¶þÈýËÄÎåÁùÆßØ°¾Å", integer, 1);
			bool flag2 = integer > 10;
			if (flag2)
			{
				array[2] += VBString.Mid("Ê®Ò»¶þ", integer - 10, 1);
				array[2] += "ÔÂ";
			}
			else
			{
				array[2] += "ÔÂ";
			}
			bool flag3 = yearFormat == 1 || yearFormat == 2;
			if (flag3)
			{
				// Choose is 1-based, so the tens digit plus one picks the prefix and the units
				// digit plus one picks the next character; day 25 gives prefix 3 and position 6.
				array[3] = (string)Interaction.Choose(date.Day / 10 + 1, new string[]
				{
					"",
					"Ê°",
					"·¡ÈþËÞ",
					"ÎéÁùÆß°Ë¾Å"
				}) + VBString.Mid("Ê®Ò»¶þÈýËÄÎåÁùÆßØ°¾Å", date.Day % 10 + 1, 1);
				array[3] += "ÈÕ";
			}
			string value = VBString.Join(array, "");
			return VBString.Replace(value, " ", "");
		}

		private void ComboBox1_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.ShowPreview();
		}

		/// <summary>
		/// Redraws the preview from the calendar's first selected day and the list position; the
		/// font is reset to 14 points on each call, so the smaller font used for the message below
		/// lasts only until the next refresh.
		/// </summary>
		private void ShowPreview()
		{
			DateTime selectionStart = this.MonthCalendar1.SelectionStart;
			this.TextBox1.Font = new System.Drawing.Font(this.TextBox1.Font.Name, 14f);
			// Last entry: the preview imitates the active cell's current number format, but only
			// if the cell holds a date.
			bool flag = this.ComboBox1.SelectedIndex == this.ComboBox1.Items.Count - 1;
			if (flag)
			{
				if (Microsoft.VisualBasic.Information.IsDate(((Microsoft.Office.Interop.Excel._Application)g_xlApp).ActiveCell.get_Value(Type.Missing)))
				{
					string numberFormat = ((Microsoft.Office.Interop.Excel._Application)g_xlApp).ActiveCell.NumberFormat.ToString();
					// Known format strings map to the same renderings as list entries 0 to 3; any
					// other format is converted by KCommFunc.FormatDate.
					if (numberFormat == "YYYY-MM-DD")
					{
						TextBox1.Text = DateFormat(selectionStart, 1).ToString();
					}
					else if (numberFormat == "YYYY/M/D")
					{
						TextBox1.Text = DateFormat(selectionStart, 2).ToString();
					}
					else if (numberFormat == "YYYYÄêMMÔÂDDÈÕ")
					{
						TextBox1.Text = DateFormat(selectionStart, 3).ToString();
					}
					else if (numberFormat == "YYYY/M/D AAAA")
					{
						TextBox1.Text = selectionStart.ToString("yyyy/M/d".Replace("-", "/")) + " " + DateAndTime.WeekdayName(DateAndTime.Weekday(selectionStart, FirstDayOfWeek.Sunday), false, FirstDayOfWeek.System);
					}
					else
					{
						TextBox1.Text = selectionStart.ToString(KCommFunc.FormatDate(((Microsoft.Office.Interop.Excel._Application)g_xlApp).ActiveCell.NumberFormat));
					}
					return;
				}
				// Reached only when the active cell holds no date; the text is a localized
				// message.
				TextBox1.Font = new System.Drawing.Font(TextBox1.Font.Name, 13f);
				TextBox1.Text = CommonHelper.GetValue("NOT_Date_Format");
			}
			else
			{
				bool flag2 = this.ComboBox1.SelectedIndex == this.ComboBox1.Items.Count - 2;
				if (flag2)
				{
					// Day count from 1899-12-31 plus one; for 2000-01-01 the difference is 36525
					// days, so the preview shows 36526.
					this.TextBox1.Text = (selectionStart.Subtract(new DateTime(1899, 12, 31)).Days + 1).ToString();
				}
				else
				{
					bool flag3 = this.ComboBox1.SelectedIndex == 0;
					if (flag3)
					{
						this.TextBox1.Text = this.DateFormat(selectionStart, 1).ToString();
					}
					else
					{
						bool flag4 = this.ComboBox1.SelectedIndex == 1;
						if (flag4)
						{
							this.TextBox1.Text = this.DateFormat(selectionStart, 2).ToString();
						}
						else
						{
							bool flag5 = this.ComboBox1.SelectedIndex == 2;
							if (flag5)
							{
								this.TextBox1.Text = this.DateFormat(selectionStart, 3).ToString();
							}
							else
							{
								bool flag6 = this.ComboBox1.SelectedIndex == 3;
								if (flag6)
								{
									this.TextBox1.Text = selectionStart.ToString("yyyy/M/d".Replace("-", "/")) + " " + DateAndTime.WeekdayName(DateAndTime.Weekday(selectionStart, FirstDayOfWeek.Sunday), false, FirstDayOfWeek.System);
								}
								else
								{
									CultureInfo cultureInfo = CultureInfo.CreateSpecificCulture("ZH-CN");
									// The selected combo text is converted to a date format
									// for the zh-CN culture, with any time-of-day suffix
									// removed first.
									this.TextBox1.Text = selectionStart.ToString(KCommFunc.FormatDate(this.ComboBox1.Text.Replace("-", "/").Replace(" h:mm:ss AM/PM", "")), cultureInfo);
								}
							}
						}
					}
				}
			}
		}

		private void Button1_Click(object sender, EventArgs e)
		{
			base.Close();
		}

		private void MonthCalendar1_DateSelected(object sender, DateRangeEventArgs e)
		{
			this.ShowPreview();
		}

		private void MonthCalendar1_DateChanged(object sender, DateRangeEventArgs e)
		{
			this.ShowPreview();
		}

		/// <summary>
		/// 插入日期（目标沿用选区的格式）
		/// </summary>
		private void rangeToApply_Click(object sender, EventArgs e)
		{
			this.InsertDateWithSelectionFormat();
		}

		/// <summary>
		/// 只设置日期格式
		/// </summary>
		private void Button2_Click(object sender, EventArgs e)
		{
			this.ApplyDateFormat();
		}

		/// <summary>
		/// 插入日期并设置所选格式
		/// </summary>
		private void Button3_Click(object sender, EventArgs e)
		{
			this.InsertDate();
		}

		/// <summary>
		/// Writes the calendar date into the target while taking formats from the current
		/// selection. RadioButton1 makes the whole selection the target; otherwise the active cell
		/// is used.
		/// </summary>
		private void InsertDateWithSelectionFormat()
		{
			Range range = ((Microsoft.Office.Interop.Excel._Application)g_xlApp).Selection as Range;
			Range range2;
			bool @checked = this.RadioButton1.Checked;
			if (@checked)
			{
				range2 = (((Microsoft.Office.Interop.Excel._Application)g_xlApp).Selection as Range);
			}
			else
			{
				range2 = ((Microsoft.Office.Interop.Excel._Application)g_xlApp).ActiveCell;
			}
			Range range3 = null;
			try
			{
				// SpecialCells throws when no blank cell is found; the empty catch leaves range3
				// null, which the check below treats as a filled range.
				range3 = range2.SpecialCells(XlCellType.xlCellTypeBlanks, Type.Missing);
			}
			catch (Exception)
			{
			}
			// The prompt appears when any target cell already has content, found by comparing the
			// blank count with the total cell count.
			bool flag = range3 == null || range3.Cells.Count != range2.Cells.Count;
			if (flag)
			{
				DialogResult dialogResult = MessageBoxExt.Show("The Range Has Original Value,Continue?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, this);
				bool flag2 = dialogResult == DialogResult.No;
				if (flag2)
				{
					return;
				}
			}
			// Range info is saved before the paste and write so the undo action attached at the
			// end can restore the prior state.
			m_UndoUtilities.SaveRangeInfo(null, null);
			range.Copy(Type.Missing);
			// Formats are pasted before the value is written, so the date takes on the copied
			// format.
			range2.PasteSpecial(XlPasteType.xlPasteFormats, XlPasteSpecialOperation.xlPasteSpecialOperationNone, Type.Missing, Type.Missing);
			range2.set_Value(Type.Missing, this.MonthCalendar1.SelectionStart);
			range2.Columns.EntireColumn.AutoFit();
			((Microsoft.Office.Interop.Excel._Application)g_xlApp).CutCopyMode = XlCutCopyMode.xlCopy;
			this.m_UndoUtilities.AttachUndoRangeInfo(UndoAction.Undo_btnDateInput);
		}

		/// <summary>
		/// Changes only the number format of the target and leaves its values untouched; any
		/// exception is logged and not rethrown.
		/// </summary>
		private void ApplyDateFormat()
		{
			try
			{
				Range range = null;
				Range range2 = ((Microsoft.Office.Interop.Excel._Application)g_xlApp).Selection as Range;
				bool @checked = this.RadioButton1.Checked;
				if (@checked)
				{
					range = (((Microsoft.Office.Interop.Excel._Application)g_xlApp).Selection as Range);
				}
				else
				{
					range = ((Microsoft.Office.Interop.Excel._Application)g_xlApp).ActiveCell;
				}
				this.m_UndoUtilities.SaveRangeInfo(null, null);
				// Same index tests as the preview: the last entry copies the selection's formats,
				// the next-to-last sets YYYY/M/D, and any other entry uses the list text as the
				// Excel format string.
				bool flag = this.ComboBox1.SelectedIndex == this.ComboBox1.Items.Count - 1;
				if (flag)
				{
					range2.Copy(Type.Missing);
					range.PasteSpecial(XlPasteType.xlPasteFormats, XlPasteSpecialOperation.xlPasteSpecialOperationNone, Type.Missing, Type.Missing);
				}
				else
				{
					bool flag2 = this.ComboBox1.SelectedIndex == this.ComboBox1.Items.Count - 2;
					if (flag2)
					{
						range.NumberFormat = "YYYY/M/D";
					}
					else
					{
						range.NumberFormat = this.ComboBox1.Text;
					}
				}
				// Columns are fitted only when the target's value reads as a date.
				bool flag3 = Information.IsDate(range.get_Value(Type.Missing));
				if (flag3)
				{
					range.Columns.AutoFit();
				}
				this.m_UndoUtilities.AttachUndoRangeInfo(UndoAction.Undo_btnDateInput);
			}
			catch (Exception ex)
			{
				logger.Error(ex);
			}
		}

		/// <summary>
		/// Writes the date first and then applies the chosen format, the reverse of the order in
		/// InsertDateWithSelectionFormat; here a failed blank-cell lookup is logged.
		/// </summary>
		private void InsertDate()
		{
			Range range = null;
			Range range2 = null;
			range2 = (((Microsoft.Office.Interop.Excel._Application)g_xlApp).Selection as Range);
			bool @checked = this.RadioButton1.Checked;
			if (@checked)
			{
				range = (((Microsoft.Office.Interop.Excel._Application)g_xlApp).Selection as Range);
			}
			else
			{
				range = ((Microsoft.Office.Interop.Excel._Application)g_xlApp).ActiveCell;
			}
			Range range3 = null;
			try
			{
				range3 = range.SpecialCells(XlCellType.xlCellTypeBlanks, Type.Missing);
			}
			catch (Exception ex)
			{
				logger.Error(ex);
			}
			bool flag = range3 == null || range3.Cells.Count != range.Cells.Count;
			if (flag)
			{
				DialogResult dialogResult = MessageBoxExt.Show("The Range Has Original Value,Continue?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, this);
				bool flag2 = dialogResult == DialogResult.No;
				if (flag2)
				{
					return;
				}
			}
			this.m_UndoUtilities.SaveRangeInfo(null, null);
			// DateSerial rebuilds the date from year, month and day, so any time part of the
			// calendar selection is dropped.
			range.set_Value(Type.Missing, DateAndTime.DateSerial(this.MonthCalendar1.SelectionStart.Year, this.MonthCalendar1.SelectionStart.Month, this.MonthCalendar1.SelectionStart.Day));
			bool flag3 = this.ComboBox1.SelectedIndex == this.ComboBox1.Items.Count - 1;
			if (flag3)
			{
				range2.Copy(Type.Missing);
				range.PasteSpecial(XlPasteType.xlPasteFormats, XlPasteSpecialOperation.xlPasteSpecialOperationNone, Type.Missing, Type.Missing);
			}
			else
			{
				bool flag4 = this.ComboBox1.SelectedIndex == this.ComboBox1.Items.Count - 2;
				if (flag4)
				{
					range.NumberFormat = "YYYY/M/D";
				}
				else
				{
					range.NumberFormat = this.ComboBox1.Text;
				}
			}
			range.Columns.EntireColumn.AutoFit();
			this.m_UndoUtilities.AttachUndoRangeInfo(UndoAction.Undo_btnDateInput);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the controls and wires the calendar, list and button events; the list is a
		/// drop-down list, so its text is always one of the loaded lines, and RadioButton1 starts
		/// checked, making the selection the default target.
		/// </summary>
		private void InitializeComponent()
		{
			this.TextBox1 = new System.Windows.Forms.TextBox();
			this.MonthCalendar1 = new System.Windows.Forms.MonthCalendar();
			this.ComboBox1 = new System.Windows.Forms.ComboBox();
			this.Button3 = new System.Windows.Forms.Button();
			this.Button1 = new System.Windows.Forms.Button();
			this.Button2 = new System.Windows.Forms.Button();
			this.rangeToApply = new System.Windows.Forms.Button();
			this.GroupBox1 = new System.Windows.Forms.GroupBox();
			this.RadioButton2 = new System.Windows.Forms.RadioButton();
			this.RadioButton1 = new System.Windows.Forms.RadioButton();
			this.Label3 = new System.Windows.Forms.Label();
			this.Label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.GroupBox1.SuspendLayout();
			base.SuspendLayout();
			this.TextBox1.Enabled = false;
			this.TextBox1.Font = new System.Drawing.Font("SimSun", 14.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)134);
			this.TextBox1.Location = new System.Drawing.Point(297, 97);
			this.TextBox1.Name = "TextBox1";
			this.TextBox1.Size = new System.Drawing.Size(242, 29);
			this.TextBox1.TabIndex = 6;
			this.TextBox1.TabStop = false;
			this.TextBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.MonthCalendar1.Location = new System.Drawing.Point(18, 19);
			this.MonthCalendar1.Name = "MonthCalendar1";
			this.MonthCalendar1.TabIndex = 1;
			this.MonthCalendar1.DateChanged += new System.Windows.Forms.DateRangeEventHandler(this.MonthCalendar1_DateChanged);
			this.MonthCalendar1.DateSelected += new System.Windows.Forms.DateRangeEventHandler(this.MonthCalendar1_DateSelected);
			this.ComboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBox1.FormattingEnabled = true;
			this.ComboBox1.Location = new System.Drawing.Point(297, 36);
			this.ComboBox1.Name = "ComboBox1";
			this.ComboBox1.Size = new System.Drawing.Size(242, 20);
			this.ComboBox1.TabIndex = 2;
			this.ComboBox1.SelectedIndexChanged += new System.EventHandler(this.ComboBox1_SelectedIndexChanged);
			this.Button3.Location = new System.Drawing.Point(297, 216);
			this.Button3.Name = "Button3";
			this.Button3.Size = new System.Drawing.Size(83, 23);
			this.Button3.TabIndex = 102;
			this.Button3.Text = "Insert and Format";
			this.Button3.UseVisualStyleBackColor = true;
			this.Button3.Click += new System.EventHandler(this.Button3_Click);
			this.Button1.Location = new System.Drawing.Point(464, 216);
			this.Button1.Name = "Button1";
			this.Button1.Size = new System.Drawing.Size(75, 23);
			this.Button1.TabIndex = 103;
			this.Button1.Text = "Close";
			this.Button1.UseVisualStyleBackColor = true;
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Button2.Location = new System.Drawing.Point(154, 216);
			this.Button2.Name = "Button2";
			this.Button2.Size = new System.Drawing.Size(75, 23);
			this.Button2.TabIndex = 101;
			this.Button2.Text = "Set Format";
			this.Button2.UseVisualStyleBackColor = true;
			this.Button2.Click += new System.EventHandler(this.Button2_Click);
			this.rangeToApply.Location = new System.Drawing.Point(18, 216);
			this.rangeToApply.Name = "rangeToApply";
			this.rangeToApply.Size = new System.Drawing.Size(75, 23);
			this.rangeToApply.TabIndex = 100;
			this.rangeToApply.Text = "Insert Date";
			this.rangeToApply.UseVisualStyleBackColor = true;
			this.rangeToApply.Click += new System.EventHandler(this.rangeToApply_Click);
			this.GroupBox1.Controls.Add(this.RadioButton2);
			this.GroupBox1.Controls.Add(this.RadioButton1);
			this.GroupBox1.Location = new System.Drawing.Point(297, 143);
			this.GroupBox1.Name = "GroupBox1";
			this.GroupBox1.Size = new System.Drawing.Size(242, 46);
			this.GroupBox1.TabIndex = 5;
			this.GroupBox1.TabStop = false;
			this.RadioButton2.AutoSize = true;
			this.RadioButton2.Location = new System.Drawing.Point(127, 18);
			this.RadioButton2.Name = "RadioButton2";
			this.RadioButton2.Size = new System.Drawing.Size(101, 16);
			this.RadioButton2.TabIndex = 7;
			this.RadioButton2.TabStop = true;
			this.RadioButton2.Text = "Active Cell";
			this.RadioButton2.UseVisualStyleBackColor = true;
			this.RadioButton1.AutoSize = true;
			this.RadioButton1.Checked = true;
			this.RadioButton1.Location = new System.Drawing.Point(22, 18);
			this.RadioButton1.Name = "RadioButton1";
			this.RadioButton1.Size = new System.Drawing.Size(89, 16);
			this.RadioButton1.TabIndex = 6;
			this.RadioButton1.TabStop = true;
			this.RadioButton1.Text = "Selection";
			this.RadioButton1.UseVisualStyleBackColor = true;
			this.Label3.AutoSize = true;
			this.Label3.Location = new System.Drawing.Point(264, 160);
			this.Label3.Name = "Label3";
			this.Label3.Size = new System.Drawing.Size(29, 12);
			this.Label3.TabIndex = 1;
			this.Label3.Text = "Range";
			this.Label2.AutoSize = true;
			this.Label2.Location = new System.Drawing.Point(246, 105);
			this.Label2.Name = "Label2";
			this.Label2.Size = new System.Drawing.Size(29, 12);
			this.Label2.TabIndex = 1;
			this.Label2.Text = "Preview";
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(246, 40);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(47, 12);
			this.label1.TabIndex = 1;
			this.label1.Text = "Format";
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(557, 255);
			base.Controls.Add(this.TextBox1);
			base.Controls.Add(this.MonthCalendar1);
			base.Controls.Add(this.ComboBox1);
			base.Controls.Add(this.Button3);
			base.Controls.Add(this.Button1);
			base.Controls.Add(this.Button2);
			base.Controls.Add(this.rangeToApply);
			base.Controls.Add(this.GroupBox1);
			base.Controls.Add(this.Label3);
			base.Controls.Add(this.Label2);
			base.Controls.Add(this.label1);
			base.Name = "FrmDateInputAndSet";
			this.Text = "Date Input";
			this.Load += new System.EventHandler(this.FrmDateInput_Load);
			base.Controls.SetChildIndex(this.label1, 0);
			base.Controls.SetChildIndex(this.Label2, 0);
			base.Controls.SetChildIndex(this.Label3, 0);
			base.Controls.SetChildIndex(this.GroupBox1, 0);
			base.Controls.SetChildIndex(this.rangeToApply, 0);
			base.Controls.SetChildIndex(this.Button2, 0);
			base.Controls.SetChildIndex(this.Button1, 0);
			base.Controls.SetChildIndex(this.Button3, 0);
			base.Controls.SetChildIndex(this.ComboBox1, 0);
			base.Controls.SetChildIndex(this.MonthCalendar1, 0);
			base.Controls.SetChildIndex(this.TextBox1, 0);
			this.GroupBox1.ResumeLayout(false);
			this.GroupBox1.PerformLayout();
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		#region main
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Label label1;

		private System.Windows.Forms.Label Label2;

		private System.Windows.Forms.Label Label3;

		private System.Windows.Forms.GroupBox GroupBox1;

		private System.Windows.Forms.RadioButton RadioButton2;

		private System.Windows.Forms.RadioButton RadioButton1;

		private System.Windows.Forms.Button rangeToApply;

		private System.Windows.Forms.Button Button2;

		private System.Windows.Forms.Button Button3;

		private System.Windows.Forms.ComboBox ComboBox1;

		private System.Windows.Forms.Button Button1;

		private System.Windows.Forms.MonthCalendar MonthCalendar1;

		private System.Windows.Forms.TextBox TextBox1;

		/// <summary>
		/// One logger shared by all instances, named after the declaring type.
		/// </summary>
		private static ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		#endregion
	}
}
