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
			bool flag = true;
			this.PdfP1ebd2Z.SelectedIndexChanged -= this.listBox_sheetName_SelectedIndexChanged;
			try
			{
				CommFunc.RunExcelApiActionsStart(XlEnableCancelKey.xlErrorHandler, false, false, false);
				string text = VBString.Mid(this.dxPPxPsfGy.Text, 3);
				string text2 = VBString.Mid(this.PdfP1ebd2Z.Text, 3);
				Workbook workbookFromWindow = CommFunc.GetWorkbookFromWindow(this.ljYP3gAf2Z.Windows[text]);
				Worksheet worksheet = workbookFromWindow.Sheets[text2] as Worksheet;
				bool isHidden = (bool)this.p2FP6HDTeM.Tag;
				if (!isHidden)
				{
					if (!workbookFromWindow.ProtectStructure)
					{
						if (this.VisibleSheetsCount(workbookFromWindow) > 1)
						{
							if (this.GHCPq6BmBT[CommFunc.GetWorkbookFromWorksheet(worksheet).Name].ContainsKey(worksheet.Name))
							{
								worksheet.Visible = XlSheetVisibility.xlSheetVeryHidden;
							}
							else
							{
								worksheet.Visible = XlSheetVisibility.xlSheetHidden;
							}
							this.p2FP6HDTeM.Text = WinFormHelper.GetValue("显示工作表");
							this.p2FP6HDTeM.Tag = true;
							string str = "✘ ";
							string text3 = VBString.Mid(this.PdfP1ebd2Z.Items[this.PdfP1ebd2Z.SelectedIndex].ToString(), 3);
							object obj = str + text3;
							this.PdfP1ebd2Z.Items[this.PdfP1ebd2Z.SelectedIndex] = obj;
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
						switch (worksheet.Visible)
						{
						case XlSheetVisibility.xlSheetHidden:
							worksheet.Visible = CommFunc.GetSheetVisible;
							this.PdfP1ebd2Z.Items[this.PdfP1ebd2Z.SelectedIndex] = "✔ " + text2;
							this.p2FP6HDTeM.Text = WinFormHelper.GetValue("隐藏工作表");
							this.p2FP6HDTeM.Tag = false;
							break;
						case XlSheetVisibility.xlSheetVeryHidden:
							if (MessageBoxExt.Show(Resources.XpathMsgNowSheetVeryHiddenWouldYouLikeShow, MessageBoxButtons.YesNo, MessageBoxIcon.Question, this) == DialogResult.Yes)
							{
								worksheet.Visible = CommFunc.GetSheetVisible;
								this.PdfP1ebd2Z.Items[this.PdfP1ebd2Z.SelectedIndex] = "✔ " + text2;
								this.p2FP6HDTeM.Text = WinFormHelper.GetValue("隐藏工作表");
								this.p2FP6HDTeM.Tag = false;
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
				this.PdfP1ebd2Z.SelectedIndexChanged += this.listBox_sheetName_SelectedIndexChanged;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ExcelInstanceWindowsChanged(object sender, EventArgs e)
		{
			this.dxPPxPsfGy.SelectedIndexChanged -= this.listBox_windowsName_SelectedIndexChanged;
			try
			{
				CommFunc.RunExcelApiActionsStart(XlEnableCancelKey.xlErrorHandler, false, false, false);
				string windowsName = string.Empty;
				if (CommFunc.HasVisibleWindow())
				{
					windowsName = RuntimeHelpers.GetObjectValue(this.ljYP3gAf2Z.ActiveWindow.Caption).ToString();
				}
				if (this.ljYP3gAf2Z.Windows.Count == 1)
				{
					MessageBoxExt.Show(Resources.XpathMsgOnlyOneWindow, this);
					return;
				}
				string text = string.Empty;
				checked
				{
					int num2 = this.dxPPxPsfGy.Items.Count - 1;
					for (int i = 0; i <= num2; i++)
					{
						text = VBString.Mid(this.dxPPxPsfGy.Items[i].ToString(), 3);
						if (windowsName != text)
						{
							this.ljYP3gAf2Z.Windows[text].Visible = false;
							this.dxPPxPsfGy.Items[i] = "✘ " + text;
						}
					}
				}
			}
			finally
			{
				CommFunc.RunExcelApiActionsEnd(true, true, true);
				this.dxPPxPsfGy.SelectedIndexChanged += this.listBox_windowsName_SelectedIndexChanged;
			}
			this.TopMost = true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void listBox_sheetName_MouseDoubleClick(object sender, EventArgs e)
		{
			try
			{
				this.dxPPxPsfGy.SelectedIndexChanged -= this.listBox_windowsName_SelectedIndexChanged;
				bool flag = CommFunc.HasVisibleWindow();
				string text = string.Empty;
				if (flag)
				{
					text = RuntimeHelpers.GetObjectValue(this.ljYP3gAf2Z.ActiveWindow.Caption).ToString();
				}
				CommFunc.RunExcelApiActionsStart(XlEnableCancelKey.xlErrorHandler, false, false, false);
				string text2 = string.Empty;
				int num = 0;
				checked
				{
					int num2 = this.dxPPxPsfGy.Items.Count - 1;
					for (int i = num; i <= num2; i++)
					{
						text2 = VBString.Mid(this.dxPPxPsfGy.Items[i].ToString(), 3);
						this.ljYP3gAf2Z.Windows[text2].Visible = true;
						this.dxPPxPsfGy.Items[i] = "✔ " + text2;
					}
					if (flag)
					{
						this.ljYP3gAf2Z.Windows[text].Activate();
					}
				}
			}
			finally
			{
				CommFunc.RunExcelApiActionsEnd(true, true, true);
				this.dxPPxPsfGy.SelectedIndexChanged += this.listBox_windowsName_SelectedIndexChanged;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void listBox_windowsName_MouseDoubleClick(object sender, EventArgs e)
		{
			try
			{
				this.dxPPxPsfGy.SelectedIndexChanged -= this.listBox_windowsName_SelectedIndexChanged;
				bool flag = CommFunc.HasVisibleWindow();
				string text = string.Empty;
				if (flag)
				{
					text = RuntimeHelpers.GetObjectValue(this.ljYP3gAf2Z.ActiveWindow.Caption).ToString();
				}
				CommFunc.RunExcelApiActionsStart(XlEnableCancelKey.xlErrorHandler, false, false, false);
				VBString.Mid(this.dxPPxPsfGy.Text, 3);
				checked
				{
					for (int i = 0; i < this.dxPPxPsfGy.Items.Count; i++)
					{
						string windowsName = string.Empty;
						if (i != this.dxPPxPsfGy.SelectedIndex)
						{
							windowsName = VBString.Mid(this.dxPPxPsfGy.Items[i].ToString(), 3);
							this.ljYP3gAf2Z.Windows[windowsName].Visible = true;
							this.dxPPxPsfGy.Items[i] = "✔ " + windowsName;
						}
					}
					if (flag)
					{
						this.ljYP3gAf2Z.Windows[text].Activate();
					}
				}
			}
			finally
			{
				CommFunc.RunExcelApiActionsEnd(true, true, true);
				this.dxPPxPsfGy.SelectedIndexChanged += this.listBox_windowsName_SelectedIndexChanged;
			}
			this.TopMost = true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ParamEvaluate_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.dxPPxPsfGy.SelectedIndexChanged -= this.listBox_windowsName_SelectedIndexChanged;
			try
			{
				CommFunc.RunExcelApiActionsStart(XlEnableCancelKey.xlErrorHandler, false, false, false);
				string text = VBString.Mid(this.dxPPxPsfGy.Text, 3);
				this.ljYP3gAf2Z.Windows[text].Visible = true;
				this.dxPPxPsfGy.Items[this.dxPPxPsfGy.SelectedIndex] = "✔ " + text;
				int num = 0;
				checked
				{
					int num2 = this.dxPPxPsfGy.Items.Count - 1;
					for (int i = num; i <= num2; i++)
					{
						string text2 = string.Empty;
						if (i != this.dxPPxPsfGy.SelectedIndex)
						{
							text2 = VBString.Mid(this.dxPPxPsfGy.Items[i].ToString(), 3);
							this.ljYP3gAf2Z.Windows[text2].Visible = false;
							this.dxPPxPsfGy.Items[i] = "✘ " + text2;
						}
					}
				}
			}
			finally
			{
				CommFunc.RunExcelApiActionsEnd(true, true, true);
				this.dxPPxPsfGy.SelectedIndexChanged += this.listBox_windowsName_SelectedIndexChanged;
			}
			this.TopMost = true;
		}
	}
}
