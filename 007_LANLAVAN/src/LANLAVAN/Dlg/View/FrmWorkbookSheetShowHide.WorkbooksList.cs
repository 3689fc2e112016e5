/*
 * Fills the workbook list of a sheet show/hide dialog from Excel's open windows, and activates the
 * chosen window and sheet when the activate option is ticked. FillWorkbooksList walks every Excel
 * window. It stores each new workbook's very hidden worksheets in mdicVeryHidden, lists each
 * window caption behind a two-character prefix, and, when a visible window exists, records each
 * window's active sheet in mdicActiveSht. chkActivateModel_CheckedChanged strips that prefix off
 * again to find the window and sheet. Screen updating is switched off during the fill, and
 * RunExcelApiActionsEnd runs in finally.
 */
using LANLAVAN;
using LANLAVAN.Dlg;
using LANLAVAN.Language;
using SymeLia.Common;
using SymeLia.Common.ApiDiff;
using SymeLia.Common.KExtensions;
using SymeLia.Common.Units;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using LANLAVAN.Units;
using LANLAVAN.Melretro.KLocalhost;
using KExtensions = SymeLia.Common.KExtensions;

namespace LANLAVAN.Dlg.View
{
    public partial class FrmWorkbookSheetShowHide : FrmBase
    {
        private void FillWorkbooksList()
        {
            // Caption of the window that is active before the loop, kept so the loop's own
            // activations can be undone at the end.
            string text = string.Empty;
            string text2 = string.Empty;

            try
            {
                KApiDiff.AdaptEnableCancelKey(XlEnableCancelKey.xlErrorHandler);
                gxlApp.ScreenUpdating = false;
                if (gxlApp.Windows.Count == 0)
                {
                    MessageBoxExt.Show("excel_is_open_workbook", this);
                    return;
                }

                lstWorkbook.Items.Clear();
                // Active sheets are collected only when a visible window exists; otherwise
                // ActiveWindow is never read and mdicActiveSht stays empty.
                bool flag = KExtensions.KApplication.HasVisibleWindow();
                if (flag)
                {
                    text = gxlApp.ActiveWindow.Caption.ToString();
                }

                mdicActiveSht.Clear();
                foreach (Window window in gxlApp.Windows)
                {
                    _Workbook workbook = window.Parent as _Workbook;
                    // mdicVeryHidden is not cleared here, so a workbook's very hidden sheets are
                    // captured the first time its name is seen and kept on later refills.
                    if (!this.mdicVeryHidden.ContainsKey(workbook.Name))
                    {
                        this.mdicVeryHidden.Add(workbook.Name, new Dictionary<string, string>());
                        foreach (object obj in workbook.Sheets)
                        {
                            var sheet = obj as Worksheet;
                            if (sheet != null && sheet.Visible == XlSheetVisibility.xlSheetVeryHidden)
                            {
                                this.mdicVeryHidden[workbook.Name][sheet.Name] = string.Empty;
                            }
                        }
                    }
                    // The prefix is always two characters so the caption can be recovered with
                    // Mid(text, 3); for example, "* Book1.xlsx" gives "Book1.xlsx". "*" marks a
                    // hidden window.
                    if (window.Visible)
                    {
                        lstWorkbook.Items.Add("  " + window.Caption);
                    }
                    else
                    {
                        lstWorkbook.Items.Add("* " + window.Caption);
                    }
                    if (flag)
                    {
                        if (window.Visible)
                        {
                            // The loop activates each visible window so that
                            // Application.ActiveSheet reports that window's sheet; hidden windows
                            // record an empty sheet name.
                            window.Activate();
                            Microsoft.Office.Interop.Excel.Application application = window.Application;
                            if (application != null)
                            {
                                Worksheet worksheet = application.ActiveSheet as Worksheet;
                                if (worksheet != null)
                                {
                                    text2 = worksheet.Name;
                                }
                            }
                        }
                        else
                        {
                            text2 = string.Empty;
                        }
                        this.mdicActiveSht.Add(window.Caption.ToString(), text2);
                    }
                }
                if (flag)
                {
                    // Reactivates the window that was active before the loop.
                    gxlApp.Windows[text].Activate();
                }
                // The Windows.Count check above guarantees at least one entry. The prefix of the
                // first entry decides whether the button offers show (Tag true) or hide (Tag
                // false).
                lstWorkbook.SelectedIndex = 0;
                if (VBString.Left(lstWorkbook.Text, 1) == "*")
                {
                    btnHideWorkbook.Text = LanguageHelper.GetValue("show");
                    btnHideWorkbook.Tag = true;
                }
                else
                {
                    btnHideWorkbook.Text = LanguageHelper.GetValue("hide");
                    btnHideWorkbook.Tag = false;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, and the finally block still runs.
                log.Error(ex);
            }
            finally
            {
                KExtensions.KApplication.RunExcelApiActionsEnd(true, true, true, null);
            }
        }
        private void chkActivateModel_CheckedChanged(object sender, EventArgs e)
        {
            if (!chkActivateModel.Checked)
            {
                return;
            }
            // Starting at position 3 drops the two-character prefix added by FillWorkbooksList.
            string wbName = VBString.Mid(lstWorkbook.Text, 3);
            // A hidden window is not activated, so the sheet is left alone too.
            if (!gxlApp.Windows[wbName].Visible)
            {
                return;
            }
            gxlApp.Windows[wbName].Activate();
            string shtName = VBString.Mid(lstWorksheet.Text, 3);
            var ws = gxlApp.ActiveWorkbook.Sheets[shtName] as _Worksheet;
            if (ws == null)
            {
                return;
            }
            // A sheet that fails IsVisibleSheet is not activated.
            if (!KExtensions.KSheet.IsVisibleSheet(ws))
            {
                return;
            }
            ws.Activate();
        }
    }
}
