/*
 * Fills a dialog's workbook list for showing and hiding Excel windows, and activates a chosen
 * sheet. RefreshHiddenSheetInfo walks every Excel window, listing each caption with a visible or
 * hidden marker. It caches each workbook's very hidden worksheets in mdicVeryHidden and records
 * active sheet names in mdicActiveSht, then reactivates the window that was active at the start.
 * lbSheets_SelectStudy strips the markers from the selected entries and activates that window and
 * sheet when activation mode is checked.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using LANLAVAN.Language;
using LANLAVAN.Units;
using System.Collections.Generic;
using LANLAVAN.Dlg.Common;
namespace LANLAVAN.Dlg.View
{
	public partial class FrmWorkbookSheetShowHide : FrmBase
	{
		private void RefreshHiddenSheetInfo()
		{
			string caption = string.Empty;
			string sheetName = string.Empty;

			try
			{
				gxlApp.EnableCancelKey = XlEnableCancelKey.xlErrorHandler;
				// Screen updates stay off while windows are activated one by one; the finally
				// block runs RunExcelApiActionsEnd even on an early return.
				gxlApp.ScreenUpdating = false;

				if (gxlApp.Windows.Count == 0)//因为后面要用到 ActiveWindow
				{
					MessageBoxExt.Show(ConstValue.NoOpenedWindow, this);
					return;
				}

				lstWorkbook.Items.Clear();
				bool isOpenSheeting = CommFunc.HasVisibleWindow();	//是否正打开着工作表
				if (isOpenSheeting)
				{
					caption = gxlApp.ActiveWindow.Caption;
				}
				mdicActiveSht.Clear();
				foreach (Window wd in gxlApp.Windows)
				{
					_Workbook wb = wd.Parent as _Workbook;

					#region
					// A workbook's very hidden sheets are scanned only the first time its name is
					// seen; later refreshes keep that first entry.
					if (!mdicVeryHidden.ContainsKey(wb.Name))
					{
						mdicVeryHidden.Add(wb.Name, new Dictionary<string, string>());
						foreach (object obj in wb.Sheets)
						{
							Worksheet sheet = obj as Worksheet;
							if (sheet != null && sheet.Visible == XlSheetVisibility.xlSheetVeryHidden)
								mdicVeryHidden[wb.Name][sheet.Name] = string.Empty;
						}
					}
					#endregion

					if (wd.Visible)
					{
						lstWorkbook.Items.Add("＜ " + wd.Caption);
					}
					else
					{
						lstWorkbook.Items.Add("＞ " + wd.Caption);
					}

					if (isOpenSheeting)
					{
						if (wd.Visible)
						{
							// The window must be active so that ActiveSheet reports this window's
							// sheet.
							wd.Activate();
							Microsoft.Office.Interop.Excel.Application app = wd.Application;
							if (app != null)
							{
								Worksheet activeSheet = app.ActiveSheet as Worksheet;
								if (activeSheet != null)
								{
									sheetName = activeSheet.Name;
								}
							}
						}
						else
						{
							sheetName = string.Empty;
						}
						mdicActiveSht.Add(wd.Caption, sheetName);
					}
				}

				if (isOpenSheeting)
				{
					// Reactivates the window whose caption was saved before the loop.
					gxlApp.Windows[caption].Activate();
				}
				lstWorkbook.SelectedIndex = 0;
				// The button's text and Tag follow the first entry's marker, and Tag is true when
				// that window is visible.
				if (VBString.Left(lstWorkbook.Text, 1) == "＜")
				{
					btnHideWorkbook.Text = WinFormHelper.GetValue(ConstValue.shownWorkbook);
					btnHideWorkbook.Tag = true;
				}
				else
				{
					btnHideWorkbook.Text = WinFormHelper.GetValue(ConstValue.hiddenWorkbook);
					btnHideWorkbook.Tag = false;
				}
			}
			finally
			{
				CommFunc.RunExcelApiActionsEnd(true, true, true);
			}
		}

		private void lbSheets_SelectStudy(object sender, EventArgs e)
		{
			if (!chkActivateModel.Checked)
				return;

			// Mid from position 3 is meant to drop the one-character marker and its following
			// space from the list text.
			string name = VBString.Mid(lstWorkbook.Text, 3);
			// Hidden windows are left alone.
			if (!gxlApp.Windows[name].Visible)
				return;

			gxlApp.Windows[name].Activate();

			name = VBString.Mid(lstWorksheet.Text, 3);
			_Worksheet sheet = gxlApp.ActiveWorkbook.Sheets[name] as _Worksheet;
			if (sheet == null)
				return;
			if (!CommFunc.IsVisibleSheet(sheet))
				return;

			sheet.Activate();
		}
	}
}
