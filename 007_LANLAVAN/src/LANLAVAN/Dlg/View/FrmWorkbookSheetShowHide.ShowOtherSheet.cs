/*
 * Unhides every sheet in the workbook chosen in the dialog except the one picked in the sheet
 * list, and asks before each very hidden sheet. Each unhidden sheet's list entry gets its
 * two-character marker replaced by two spaces. The list's selection handler is detached for the
 * whole run and reattached in finally, and the Excel action bracket is closed only if it was
 * opened.
 */
using SymeLia.Common;
using SymeLia.Common.KExtensions;
using SymeLia.Common.Units;
using Microsoft.Office.Interop.Excel;
using System;
using System.Windows.Forms;
using LANLAVAN.Units;
using LANLAVAN.Melretro.KLocalhost;

namespace LANLAVAN.Dlg.View
{
    public partial class FrmWorkbookSheetShowHide : FrmBase 
    {
        private void btnShowOtherSheet_Click(object sender, EventArgs e)
        {
            var apiActionsStarted = false;
            try
            {
                // Detached so that rewriting list items below cannot fire the selection handler;
                // finally reattaches it, even after the early return.
                this.lstWorksheet.SelectedIndexChanged -= new System.EventHandler(this.lstWorksheet_SelectedIndexChanged);
                if (!new KCondition().CheckCurrentWorkbook()
                    .CheckActiveWorkbookProtect()
                    .CheckVisibleWindow().Build())
                {
                    return;
                }
                // Mid from position 3 drops the two-character prefix on each entry, so "  Data"
                // gives "Data".
                var workbookName = VBString.Mid(lstWorkbook.Text, 3);
                var sheetName = VBString.Mid(lstWorksheet.Text, 3);
                var wb = KWindow.GetWorkbookFromWindow(gxlApp.Windows[workbookName]);
                var thewb = wb.Sheets[sheetName];
                KApplication.RunExcelApiActionsStart();
                // Set only after the start call, so a return or a throw before this point skips
                // the matching end call in finally.
                apiActionsStarted = true;
                foreach (dynamic sht in wb.Sheets)
                {
                    if (sht.Name != sheetName)
                    {
                        switch ((int)sht.Visible)
                        {
                            case (int)XlSheetVisibility.xlSheetVisible:
                                continue;
                            case (int)XlSheetVisibility.xlSheetHidden:
                                sht.Visible = KSheet.GetSheetVisible;
                                // Sheet Index is 1-based while list items are 0-based, so sheet 4
                                // rewrites item 3.
                                this.lstWorksheet.Items[sht.Index - 1] = "  " + VBString.Mid(this.lstWorksheet.Items[sht.Index - 1].ToString(), 3);
                                continue;
                            case (int)XlSheetVisibility.xlSheetVeryHidden:
                                // Very hidden sheets are confirmed one at a time, and Cancel
                                // leaves that sheet as it is.
                                if (MessageBoxExt.Show("sheet_deep_hide_warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, this) == DialogResult.OK)
                                {
                                    sht.Visible = KSheet.GetSheetVisible;
                                    this.lstWorksheet.Items[sht.Index - 1] = "  " + VBString.Mid(this.lstWorksheet.Items[sht.Index - 1].ToString(), 3);
                                }
                                // This leaves only the switch, so the loop goes on to the next
                                // sheet.
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged and not shown to the user, and finally still restores the
                // dialog and Excel state.
                log.Error(ex);
            }
            finally
            {
                if (apiActionsStarted)
                {
                    KApplication.RunExcelApiActionsEnd();
                }
                gxlApp.ScreenUpdating = true;
                this.lstWorksheet.SelectedIndexChanged += new System.EventHandler(this.lstWorksheet_SelectedIndexChanged);
            }

        }
    }

}
