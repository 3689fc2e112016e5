/*
 * Drives the dialog's Excel actions: hiding or showing the worksheet chosen in one list, and
 * showing or hiding the workbook windows named in the other. Every list item carries a
 * two-character state marker, "✔ " or "✘ ". Each handler strips the marker with
 * VBString.Mid(...,3) to get the Excel name, then rewrites the item after changing Excel. Each
 * handler wraps its Excel calls in CommFunc.RunExcelApiActionsStart and RunExcelApiActionsEnd. It
 * also detaches a list's SelectedIndexChanged handler for the duration and reattaches it in
 * finally, so rewriting an item does not re-enter the selection logic.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using LANLAVAN.Language;
using LANLAVAN.Dlg.Common;
using LANLAVAN.Dlg.Properties;
using LANLAVAN.Units;
using Microsoft.Office.Interop.Excel;

namespace LANLAVAN.Dlg.View
{
	public partial class FrmWorkbookSheetShowHide : FrmBase
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ParamsValidate_SelectedIndexChanged(object sender, EventArgs e)
		{
			// flag is only compared with isHidden below, so the else-if branch runs exactly when
			// the button Tag is true.
			bool flag = true;
			this.lstWorksheet.SelectedIndexChanged -= this.listBox_sheetName_SelectedIndexChanged;
			try
			{
				CommFunc.RunExcelApiActionsStart(XlEnableCancelKey.xlErrorHandler, false, false, false);
				// Mid from position 3 drops the two-character marker, so "✔ Book1.xlsx" becomes
				// "Book1.xlsx", which is then used as the Windows key.
				string text = VBString.Mid(this.lstWorkbook.Text, 3);
				string text2 = VBString.Mid(this.lstWorksheet.Text, 3);
				Workbook workbookFromWindow = CommFunc.GetWorkbookFromWindow(this.gxlApp.Windows[text]);
				Worksheet worksheet = workbookFromWindow.Sheets[text2] as Worksheet;
				// The button's Tag records whether the selected sheet is hidden: false means the
				// button hides it, true means it shows it. The unboxing cast needs the Tag to hold
				// a bool.
				bool isHidden = (bool)this.btnHideSheet.Tag;
				if (!isHidden)
				{
					// Sheet visibility is changed only when the workbook structure is unprotected;
					// otherwise the protection message is shown and nothing changes.
					if (!workbookFromWindow.ProtectStructure)
					{
						// Hiding is refused when it would leave no visible sheet: with exactly one
						// visible sheet the count is 1, and the warning naming the sheet is shown
						// instead.
						if (this.VisibleSheetsCount(workbookFromWindow) > 1)
						{
							// mdicVeryHidden is looked up first by workbook name, then by sheet
							// name, and needs an entry for the workbook. Sheets recorded there go
							// back to very hidden rather than plain hidden.
							if (this.mdicVeryHidden[CommFunc.GetWorkbookFromWorksheet(worksheet).Name].ContainsKey(worksheet.Name))
							{
								worksheet.Visible = XlSheetVisibility.xlSheetVeryHidden;
							}
							else
							{
								worksheet.Visible = XlSheetVisibility.xlSheetHidden;
							}
							// After hiding, the button switches to its show caption with Tag true,
							// and the list item is re-prefixed with "✘ " while keeping its name.
							this.btnHideSheet.Text = WinFormHelper.GetValue("显示工作表");
							this.btnHideSheet.Tag = true;
							string str = "✘ ";
							string text3 = VBString.Mid(this.lstWorksheet.Items[this.lstWorksheet.SelectedIndex].ToString(), 3);
							object obj = str + text3;
							this.lstWorksheet.Items[this.lstWorksheet.SelectedIndex] = obj;
						}
						else
						{
							string value = WarningHelper.GetValue(Resources.XpathMsgNoOneSheetBeVisible, new object[]
							{
								worksheet.Name
							});
							MessageBoxExt.Show(value, this);
						}
					}
					else
					{
						MessageBoxExt.Show(Resources.XpathMsgProtectWorkBookWindows, this);
					}
				}
				else if (isHidden == flag)
				{
					if (!workbookFromWindow.ProtectStructure)
					{
						// Only the hidden and very hidden states act here; a sheet that is already
						// visible matches no case and nothing changes.
						switch (worksheet.Visible)
						{
						case XlSheetVisibility.xlSheetHidden:
							worksheet.Visible = CommFunc.GetSheetVisible;
							this.lstWorksheet.Items[this.lstWorksheet.SelectedIndex] = "✔ " + text2;
							this.btnHideSheet.Text = WinFormHelper.GetValue("隐藏工作表");
							this.btnHideSheet.Tag = false;
							break;
						case XlSheetVisibility.xlSheetVeryHidden:
							// A very hidden sheet is made visible only after the user answers Yes;
							// on No the item, button and sheet stay as they were.
							if (MessageBoxExt.Show(Resources.XpathMsgNowSheetVeryHiddenWouldYouLikeShow, MessageBoxButtons.YesNo, MessageBoxIcon.Question, this) == DialogResult.Yes)
							{
								worksheet.Visible = CommFunc.GetSheetVisible;
								this.lstWorksheet.Items[this.lstWorksheet.SelectedIndex] = "✔ " + text2;
								this.btnHideSheet.Text = WinFormHelper.GetValue("隐藏工作表");
								this.btnHideSheet.Tag = false;
							}
							break;
						}
					}
					else
					{
						MessageBoxExt.Show(Resources.XpathMsgProtectWorkBookWindows, this);
					}
				}
			}
			finally
			{
				CommFunc.RunExcelApiActionsEnd(true, true, true);
				this.lstWorksheet.SelectedIndexChanged += this.listBox_sheetName_SelectedIndexChanged;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ExcelInstanceWindowsChanged(object sender, EventArgs e)
		{
			this.lstWorkbook.SelectedIndexChanged -= this.listBox_windowsName_SelectedIndexChanged;
			try
			{
				CommFunc.RunExcelApiActionsStart(XlEnableCancelKey.xlErrorHandler, false, false, false);
				// The active caption is read only when a visible window exists. Otherwise it stays
				// empty, matches no list entry, and every listed window is hidden.
				string windowsName = string.Empty;
				if (CommFunc.HasVisibleWindow())
				{
					windowsName = RuntimeHelpers.GetObjectValue(this.gxlApp.ActiveWindow.Caption).ToString();
				}
				// With a single window the handler stops with a message. The return still runs the
				// finally block but skips setting TopMost.
				if (this.gxlApp.Windows.Count == 1)
				{
					MessageBoxExt.Show(Resources.XpathMsgOnlyOneWindow, this);
					return;
				}
				string text = string.Empty;
				checked
				{
					// For an empty list Items.Count - 1 is -1, so the loop does not run; the
					// checked block makes any overflow throw.
					int num2 = this.lstWorkbook.Items.Count - 1;
					for (int i = 0; i <= num2; i++)
					{
						text = VBString.Mid(this.lstWorkbook.Items[i].ToString(), 3);
						if (windowsName != text)
						{
							// Windows are looked up by the stripped item text, so each item must
							// match a current window caption.
							this.gxlApp.Windows[text].Visible = false;
							this.lstWorkbook.Items[i] = "✘ " + text;
						}
					}
				}
			}
			finally
			{
				CommFunc.RunExcelApiActionsEnd(true, true, true);
				this.lstWorkbook.SelectedIndexChanged += this.listBox_windowsName_SelectedIndexChanged;
			}
			// Reached only when the try block completes normally, not on the single-window return
			// or when an exception propagates.
			this.TopMost = true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void listBox_sheetName_MouseDoubleClick(object sender, EventArgs e)
		{
			try
			{
				this.lstWorkbook.SelectedIndexChanged -= this.listBox_windowsName_SelectedIndexChanged;
				// The active caption is captured before the loop, so the window that was active
				// beforehand can be activated again once all windows are shown.
				bool flag = CommFunc.HasVisibleWindow();
				string text = string.Empty;
				if (flag)
				{
					text = RuntimeHelpers.GetObjectValue(this.gxlApp.ActiveWindow.Caption).ToString();
				}
				CommFunc.RunExcelApiActionsStart(XlEnableCancelKey.xlErrorHandler, false, false, false);
				string text2 = string.Empty;
				int num = 0;
				checked
				{
					int num2 = this.lstWorkbook.Items.Count - 1;
					for (int i = num; i <= num2; i++)
					{
						text2 = VBString.Mid(this.lstWorkbook.Items[i].ToString(), 3);
						this.gxlApp.Windows[text2].Visible = true;
						this.lstWorkbook.Items[i] = "✔ " + text2;
					}
					if (flag)
					{
						this.gxlApp.Windows[text].Activate();
					}
				}
			}
			finally
			{
				CommFunc.RunExcelApiActionsEnd(true, true, true);
				this.lstWorkbook.SelectedIndexChanged += this.listBox_windowsName_SelectedIndexChanged;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void listBox_windowsName_MouseDoubleClick(object sender, EventArgs e)
		{
			try
			{
				this.lstWorkbook.SelectedIndexChanged -= this.listBox_windowsName_SelectedIndexChanged;
				bool flag = CommFunc.HasVisibleWindow();
				string text = string.Empty;
				if (flag)
				{
					text = RuntimeHelpers.GetObjectValue(this.gxlApp.ActiveWindow.Caption).ToString();
				}
				CommFunc.RunExcelApiActionsStart(XlEnableCancelKey.xlErrorHandler, false, false, false);
				VBString.Mid(this.lstWorkbook.Text, 3);
				checked
				{
					// The selected index is skipped, so its window keeps its current visibility
					// and marker; with no selection (SelectedIndex -1) every window is shown.
					for (int i = 0; i < this.lstWorkbook.Items.Count; i++)
					{
						string windowsName = string.Empty;
						if (i != this.lstWorkbook.SelectedIndex)
						{
							windowsName = VBString.Mid(this.lstWorkbook.Items[i].ToString(), 3);
							this.gxlApp.Windows[windowsName].Visible = true;
							this.lstWorkbook.Items[i] = "✔ " + windowsName;
						}
					}
					if (flag)
					{
						this.gxlApp.Windows[text].Activate();
					}
				}
			}
			finally
			{
				CommFunc.RunExcelApiActionsEnd(true, true, true);
				this.lstWorkbook.SelectedIndexChanged += this.listBox_windowsName_SelectedIndexChanged;
			}
			this.TopMost = true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ParamEvaluate_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.lstWorkbook.SelectedIndexChanged -= this.listBox_windowsName_SelectedIndexChanged;
			try
			{
				CommFunc.RunExcelApiActionsStart(XlEnableCancelKey.xlErrorHandler, false, false, false);
				string text = VBString.Mid(this.lstWorkbook.Text, 3);
				// The chosen window is made visible first, then every other listed window is
				// hidden, leaving only the selection shown and marked "✔ ".
				this.gxlApp.Windows[text].Visible = true;
				this.lstWorkbook.Items[this.lstWorkbook.SelectedIndex] = "✔ " + text;
				int num = 0;
				checked
				{
					int num2 = this.lstWorkbook.Items.Count - 1;
					for (int i = num; i <= num2; i++)
					{
						string text2 = string.Empty;
						if (i != this.lstWorkbook.SelectedIndex)
						{
							text2 = VBString.Mid(this.lstWorkbook.Items[i].ToString(), 3);
							this.gxlApp.Windows[text2].Visible = false;
							this.lstWorkbook.Items[i] = "✘ " + text2;
						}
					}
				}
			}
			finally
			{
				CommFunc.RunExcelApiActionsEnd(true, true, true);
				this.lstWorkbook.SelectedIndexChanged += this.listBox_windowsName_SelectedIndexChanged;
			}
			this.TopMost = true;
		}
	}
}
