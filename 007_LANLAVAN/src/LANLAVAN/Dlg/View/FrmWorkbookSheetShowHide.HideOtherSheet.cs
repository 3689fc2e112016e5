/*
 * Hides every sheet of the chosen workbook except the one selected in the sheet list, and updates
 * that list to match. The workbook and sheet names are read from the two list boxes and looked up
 * in the Excel application. The selection handler on the sheet list is detached while items are
 * rewritten and reattached in the finally block. Excel API actions are bracketed by start and end
 * calls on KApplication.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using SymeLia.Common;
using SymeLia.Common.KExtensions;
using SymeLia.Common.Units;
using log4net;
using Microsoft.Office.Interop;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic;
using LANLAVAN.Units;
using LANLAVAN.Melretro.KLocalhost;

namespace LANLAVAN.Dlg.View
{
    public partial class FrmWorkbookSheetShowHide : FrmBase
    {
        
        #region 隐藏其它所有工作表
        private void btnHideOtherSheet_Click(object sender, EventArgs e)
        {
            try
            {
                // Detached so that rewriting list items below does not fire the selection handler;
                // the finally block reattaches it, including after the early return.
                lstWorksheet.SelectedIndexChanged -= lstWorksheet_SelectedIndexChanged;
                if (!new KCondition().CheckCurrentWorkbook(true).CheckActiveWorkbookProtect(false).CheckVisibleWindow(true).Build())
                {
                    return;
                }
                // List entries carry a two-character prefix ("* " for hidden, two spaces for
                // visible), so Mid from position 3 strips it; for example, "* Sheet2" gives
                // "Sheet2".
                string windowText = VBString.Mid(lstWorkbook.Text , 3);
                string sheetText = VBString.Mid(lstWorksheet.Text, 3);
                Microsoft.Office.Interop.Excel.Workbook workbook = gxlApp.Windows[windowText].GetWorkbookFromWindow();
                    KApplication.RunExcelApiActionsStart(Microsoft.Office.Interop.Excel.XlEnableCancelKey.xlErrorHandler , false , false , false);
                    Microsoft.Office.Interop.Excel.Worksheet sheet = workbook.Sheets[sheetText] as Microsoft.Office.Interop.Excel.Worksheet;
                    bool is_cancelOper = false;

                    // Showing a very hidden sheet needs confirmation; answering No leaves every
                    // sheet unchanged.
                    if (sheet.Visible == Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVeryHidden)
                    {
                        if (MessageBoxExt.Show("select_sheet_is_deep_hide_is_cancel", MessageBoxButtons.YesNo, MessageBoxIcon.Question, this) == DialogResult.No)
                        {
                            is_cancelOper = true;
                        }

                    }
                    if (!is_cancelOper)
                    {
                        sheet.Visible = KSheet.GetSheetVisible;
                        lstWorksheet.Items[lstWorksheet.SelectedIndex] = "  " + sheetText;
                        foreach (dynamic currentSht in workbook.Sheets)
                        {
                            if (currentSht.Name != sheetText)
                            {
                                if (KSheet.IsVisibleSheet(currentSht))
                                {
                                    // Sheets recorded in mdicVeryHidden under their workbook's
                                    // name become very hidden instead of plain hidden.
                                    if (mdicVeryHidden[currentSht.Parent.Name].ContainsKey(currentSht.Name))
                                    {
                                        currentSht.Visible = Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVeryHidden;
                                    }
                                    else
                                    {
                                        currentSht.Visible = Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetHidden;
                                    }

                                    // Sheet Index is 1-based and list items are 0-based, so sheet
                                    // 3 updates item 2; this relies on the list holding sheets in
                                    // workbook order.
                                    lstWorksheet.Items[currentSht.Index - 1] = "* " + VBString.Mid(lstWorksheet.Items[currentSht.Index - 1].ToString() , 3);
                                }
                            }
                        }
                    }
            }
            catch (Exception ex)
            {
                // Failures are only logged, and the finally block still runs.
                log.Error(ex);
            }
            finally
            {
                    KApplication.RunExcelApiActionsEnd(true, true, true);
                lstWorksheet.SelectedIndexChanged += lstWorksheet_SelectedIndexChanged;
            }
        }
        #endregion
    }
}
