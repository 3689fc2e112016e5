/*
 * Hides every sheet except the active one in the workbook picked in lstWorkbook, then marks each
 * hidden sheet's entry in lstWorksheet with a "* " prefix. Sheets recorded in mdicVeryHidden for
 * their workbook become very hidden instead of plain hidden. Excel interaction is suspended and
 * the list's SelectedIndexChanged handler is detached for the whole run. Both are restored in
 * finally, even on the early return or after an error, which is only logged.
 */
using System;
using System.Windows.Forms;
using SymeLia.Common;
using LANLAVAN.Dlg;
using Microsoft.Office.Interop.Excel;
using SymeLia.Common.Units;
using SymeLia.Common.KExtensions;
using static SymeLia.Common.KExtensions.KWindow;
using static SymeLia.Common.KExtensions.KApplication;
using LANLAVAN.Units;
using LANLAVAN.Melretro.KLocalhost;

namespace LANLAVAN.Dlg.View
{
    public partial class FrmWorkbookSheetShowHide : FrmBase
    {
        private void btnNoCurrentSheet_Click(System.Object sender, System.EventArgs e)
        {
            // Detached so that rewriting list items below does not fire the selection handler; it
            // is reattached in finally.
            lstWorksheet.SelectedIndexChanged -= lstWorksheet_SelectedIndexChanged;
            try
            {
                // 为了响应速度,临时取消交互操作
                RunExcelApiActionsStart(EnableCancelKey: XlEnableCancelKey.xlErrorHandler);

                string sActiveSheetName = string.Empty;
                // VB-style Mid is 1-based, so this drops the first two characters of the list
                // text, e.g. "* Book1.xlsx" gives "Book1.xlsx".
                string sWindowName = VBString.Mid(lstWorkbook.Text, 3);

                // The || short-circuits, so the window is looked up by name only when some window
                // is visible.
                if (!HasVisibleWindow() || !gxlApp.Windows[sWindowName].Visible)
                {
                    MessageBoxExt.Show("this_function_only_active_workbook_effective", this);
                    return;
                }
                // 如果是当前工作簿
                if (GetWorkbookFromWindow(gxlApp.Windows[sWindowName]).Name == gxlApp.ActiveWorkbook.Name)
                {
                    sActiveSheetName = Connect.ExcelApp.GetActiveSheet().Name;
                    // 2021-2-7 如果遍历所有工作表判断是否是当前工作表字符串有瑕疵。当出现几个工作表名称相似时，如有工作表 JcdTy 和 JcdTy1,还有透视表 jcdTytable就不行。因此采用索引来处理
                    foreach (object oItem in gxlApp.Sheets)
                    {
                        // The as cast yields null for chart sheets, which are then skipped.
                        Worksheet oSheet = oItem as Worksheet;
                        // 不隐藏图表工作表
                        // If the Sheets collection is used, the objects returned can be either Worksheet or Chart objects.
                        if (oSheet == null)
                        {
                            continue;
                        }
                        if (oSheet.Name == sActiveSheetName)
                        {
                            continue;
                        }
                        // 不隐藏原来就要隐藏的工作表
                        if (mdicVeryHidden[oSheet.GetWorkbookFromWorksheet().Name].ContainsKey(oSheet.Name))
                        {
                            // Sheets listed in mdicVeryHidden, keyed by workbook name then sheet
                            // name, keep the very hidden state.
                            oSheet.Visible = XlSheetVisibility.xlSheetVeryHidden;
                        }
                        else
                        {
                            oSheet.Visible = XlSheetVisibility.xlSheetHidden;
                        }
                        // Sheet Index is 1-based, so Index - 1 is the list position; the first two
                        // characters are replaced, e.g. "  Sheet2" becomes "* Sheet2".
                        lstWorksheet.Items[oSheet.Index - 1] = "* " + VBString.Mid(lstWorksheet.Items[oSheet.Index - 1].ToString(), 3);
                    }
                }
                // 不是当前工作簿
                else
                {
                    sActiveSheetName = KCommFunc.GetWorkSheetFromActiveSheet(gxlApp.Windows[sWindowName].ActiveSheet).Name;
                    // Sheets are enumerated as dynamic here, with no skip for non-worksheet
                    // sheets.
                    foreach (dynamic oSheet in GetWorkbookFromWindow(gxlApp.Windows[sWindowName]).Sheets)
                    {
                        //  不隐藏激活工作表
                        if (oSheet.Name == sActiveSheetName)
                        {
                            continue;
                        }
                        // 不隐藏原来就要隐藏的工作表
                        if (mdicVeryHidden[oSheet.Parent.Name].ContainsKey(oSheet.Name))
                        {
                            oSheet.Visible = XlSheetVisibility.xlSheetVeryHidden;
                        }
                        else
                        {
                            oSheet.Visible = XlSheetVisibility.xlSheetHidden;
                        }
                        lstWorksheet.Items[oSheet.Index - 1] = "* " + VBString.Mid(lstWorksheet.Items[oSheet.Index - 1].ToString(), 3);
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
            finally
            {
                // 交互操作
                RunExcelApiActionsEnd(true, true, true, null);
                lstWorksheet.SelectedIndexChanged += lstWorksheet_SelectedIndexChanged;
            }
        }
    }
}
