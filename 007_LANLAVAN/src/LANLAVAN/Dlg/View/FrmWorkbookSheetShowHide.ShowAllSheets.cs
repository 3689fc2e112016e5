/*
 * Handles the show-all-sheets button. After checks on the current workbook, it walks every sheet
 * of the workbook picked in the list. Hidden sheets are shown at once, very hidden sheets only
 * after the user confirms, and each sheet that is shown gets its list entry's two-character prefix
 * reset to spaces. The list's selection handler is detached for the work and reattached in
 * finally, where screen updating is also switched back on.
 */
using LANLAVAN.Language;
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
    /// <summary>
    /// 显示隐藏工作簿工作表窗体
    /// </summary>
    public partial class FrmWorkbookSheetShowHide : FrmBase
    {
        #region 显示所有工作表
        private void btnShowAllSheets_Click(object sender, EventArgs e)
        {
            try
            {
                // Detaching the handler stops the item rewrites below from firing the selection
                // handler; finally reattaches it on every exit path.
                this.lstWorksheet.SelectedIndexChanged -= new System.EventHandler(this.lstWorksheet_SelectedIndexChanged);

                if (!new KCondition().
                    CheckCurrentWorkbook(true).
                    CheckActiveWorkbookProtect(false).
                    CheckVisibleWindow(true).
                    Build()) { return; }
                // Mid from position 3 drops the two-character prefix of each list entry, e.g. "
                // Book1" gives "Book1".
                string WBName = VBString.Mid(this.lstWorkbook.Text, 3);
                string strSHTName = VBString.Mid(this.lstWorksheet.Text, 3);
                // The workbook is reached through its window, looked up by the name taken from the
                // list.
                Workbook curWorkBook = gxlApp.Windows.get_Item(WBName).Parent as Workbook;

                object shtTMP = curWorkBook.Sheets.get_Item(strSHTName);

                KApplication.RunExcelApiActionsStart(); try
                {
                    foreach (dynamic sht in curWorkBook.Sheets)
                    {
                        // Visible is cast to int so it can be matched against the
                        // XlSheetVisibility values.
                        switch ((int)sht.Visible)
                        {
                            case (int)XlSheetVisibility.xlSheetVisible:
                                //继续循环
                                break;
                            case (int)XlSheetVisibility.xlSheetHidden:
                                //隐藏的工作表，直接显示
                                sht.Visible = KSheet.GetSheetVisible;
                                // Sheet Index is 1-based and the list is 0-based, so sheet 3
                                // updates item 2; this relies on list items following sheet order.
                                this.lstWorksheet.Items[sht.Index - 1] = "  " + VBString.Mid(this.lstWorksheet.Items[sht.Index - 1].ToString(), 3);
                                break;
                            case (int)XlSheetVisibility.xlSheetVeryHidden:
                                //深度隐藏的工作表，确认后再显示
                                var warning = LanguageHelper.GetValue("sheet_deep_hide_noticfy_select_warning", sht.Name);
                                // Each very hidden sheet asks separately; Cancel leaves that sheet
                                // and its list entry unchanged.
                                if (MessageBoxExt.Show(warning, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, this) == DialogResult.OK)
                                {
                                    sht.Visible = KSheet.GetSheetVisible;
                                    this.lstWorksheet.Items[sht.Index - 1] = "  " + VBString.Mid(this.lstWorksheet.Items[sht.Index - 1].ToString(), 3);
                                }
                                break;
                        }
                    }
                    KApplication.RunExcelApiActionsEnd();
                    return;
                }
                catch (Exception ex)
                {
                    // Errors are logged and the method returns, but finally still runs.
                    log.Error(ex);
                    return;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return;
            }
            finally
            {
                // Screen updating is turned back on however the method exits.
                this.g_xlApp.ScreenUpdating = true;
                this.lstWorksheet.SelectedIndexChanged += new System.EventHandler(this.lstWorksheet_SelectedIndexChanged);
            }
        }
        #endregion
    }
}
