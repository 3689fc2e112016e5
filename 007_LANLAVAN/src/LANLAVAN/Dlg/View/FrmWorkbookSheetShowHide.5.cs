/*
 * Unhides the sheets of the workbook chosen in the dialog's workbook list and updates the matching
 * worksheet list entries. Hidden sheets are shown at once, while very hidden sheets are shown only
 * after the user confirms each one.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using LANLAVAN.Language;
using EH.DBC;
using SymeLia.Common.Units;
using SymeLia.Common.KExtensions;
using SymeLia.Common;

namespace LANLAVAN.Dlg.View
{
	public partial class FrmWorkbookSheetShowHide : FrmBase
	{
		private void btnShowAllSheets_Click(object sender, EventArgs e)
		{
			try
			{
				// Detached so that rewriting list items below does not fire the selection handler;
				// the finally block reattaches it.
				lstWorksheet.SelectedIndexChanged -= new EventHandler(lstWorksheet_SelectedIndexChanged);
                if (!new KCondition().CheckCurrentWorkbook(true).CheckActiveWorkbookProtect(false).CheckVisibleWindow(true).Build()) { return; }
                // Mid from position 3 drops the two-character marker at the front of a list entry;
                // entries of visible sheets get two spaces, as written below.
                string text = VBString.Mid(lstWorkbook.Text, 3);
				Workbook parent = base.g_xlApp.Windows[text].Parent as Workbook;
				object sheet = parent.Sheets[VBString.Mid(lstWorksheet.Text, 3)];

                KApplication.RunExcelApiActionsStart(XlEnableCancelKey.xlErrorHandler, false, false, false, null);
                foreach (dynamic item in parent.Sheets)
				{
                    // Visible sheets match no case and are left unchanged.
                    switch ((XlSheetVisibility)item.Visible)
					{
						case XlSheetVisibility.xlSheetHidden:
							item.Visible = XlSheetVisibility.xlSheetVisible;
							// The list item is found as sheet Index minus one, so the list must
							// hold the sheets in workbook order; for example, sheet 3 is item 2.
							lstWorksheet.Items[(int)item.Index - 1] = "  " + VBString.Mid(lstWorksheet.Items[(int)item.Index - 1].ToString(), 3);
							break;
						case XlSheetVisibility.xlSheetVeryHidden:
                            {
                                string tip = LanguageHelper.GetValue("sheet_deep_hide_noticfy_select_warning", item.Name);
                                // Cancel keeps only this sheet very hidden, and the loop goes on
                                // to the next sheet.
                                if (MessageBoxExt.Show(tip, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, this) == DialogResult.OK)
                                {
                                    item.Visible = XlSheetVisibility.xlSheetVisible;
                                    lstWorksheet.Items[(int)item.Index - 1] = "  " + VBString.Mid(lstWorksheet.Items[(int)item.Index - 1].ToString(), 3);
                                }
                            }
                            break;
					}
				}
			}
			catch (Exception ex)
			{
				// Errors are logged but not shown, and the finally block still restores the Excel
				// settings and the handler.
				base.log.Error(ex);
			}
			finally
			{
                // Restored here because the start call above may have turned these settings off.
                base.g_xlApp.ScreenUpdating = true;
                base.g_xlApp.EnableEvents = true;
                base.g_xlApp.DisplayAlerts = true;
                base.g_xlApp.EnableCancelKey = XlEnableCancelKey.xlInterrupt;
                lstWorksheet.SelectedIndexChanged += new EventHandler(lstWorksheet_SelectedIndexChanged);
			}
		}
	}
}
