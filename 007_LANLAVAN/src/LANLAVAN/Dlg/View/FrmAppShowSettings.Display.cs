/*
 * Shows Excel's current view settings in the dialog on load and writes the dialog's choices back
 * through SetDisplay. Gridlines, headings, formulas, zeros and page breaks belong to the sheet
 * shown in the active window. So when all sheets are chosen, SetDisplay activates each visible
 * worksheet in turn, calls SetSheetDisplay for it, and then returns to the sheet that was active.
 * Scroll bars, sheet tabs and drawing-object display are set once afterwards. Page breaks go
 * through a late-bound call because a chart sheet lacks the property; failures are logged and read
 * as off.
 */
using System;
using Microsoft.Office.Interop.Excel;
using SymeLia.Common;
using SymeLia.Common.Units;

namespace LANLAVAN.Dlg.View
{
    public partial class FrmAppShowSettings
    {
        /// <summary>
        /// 载入：保存当前显示设置（供撤销），勾选框和批注下拉框显示 Excel 当前的设置
        /// </summary>
        private void FrmAppShowSettings_Load(object sender, EventArgs e)
        {
            // Saved before any checkbox is set, because setting cbkMarkShow.Checked below can
            // raise its CheckedChanged handler, which writes to the sheet.
            m_UndoUtilities.SaveViewSetInfo();

            Window window = Connect.ExcelApp.ActiveWindow;
            cbkGirdLines.Checked = window.DisplayGridlines;
            cbkColAndRowHeading.Checked = window.DisplayHeadings;
            cbkFormulaInCell.Checked = window.DisplayFormulas;
            cbkZeroValues.Checked = window.DisplayZeros;
            cbkHorizontalScrollBar.Checked = window.DisplayHorizontalScrollBar;
            cbkVerticalScrollbar.Checked = window.DisplayVerticalScrollBar;
            cbkSheetTabs.Checked = window.DisplayWorkbookTabs;
            // If this changes the checkbox, cbkMarkShow_CheckedChanged runs and writes the same
            // value back to the active sheet.
            cbkMarkShow.Checked = GetDisplayPageBreaks();

            cbkStatusBar.Checked = Connect.ExcelApp.DisplayStatusBar;
            cbkEditBar.Checked = Connect.ExcelApp.DisplayFormulaBar;
            cbkFullScreen.Checked = Connect.ExcelApp.DisplayFullScreen;
            chkshowWindowInTaskbar.Checked = Connect.ExcelApp.ShowWindowsInTaskbar;
            // The box means "hide objects": only xlHide checks it, and SetDisplay writes an
            // unchecked box as xlDisplayShapes, so a workbook showing placeholders is written back
            // as shapes.
            cbkObjectShow.Checked = Connect.ExcelApp.ActiveWorkbook.DisplayDrawingObjects == XlDisplayDrawingObjects.xlHide;
            // Index 0 is indicator only and 1 is comment and indicator; every other mode,
            // including no indicator, selects 2.
            switch (g_xlApp.DisplayCommentIndicator)
            {
                case XlCommentDisplayMode.xlCommentIndicatorOnly:
                    cboMarkShow.SelectedIndex = 0;
                    break;
                case XlCommentDisplayMode.xlCommentAndIndicator:
                    cboMarkShow.SelectedIndex = 1;
                    break;
                default:
                    cboMarkShow.SelectedIndex = 2;
                    break;
            }
        }

        /// <summary>
        /// 分页符（活动工作表）
        /// </summary>
        private void cbkMarkShow_CheckedChanged(object sender, EventArgs e)
        {
            // Also called from SetSheetDisplay with null arguments, which are not used; it writes
            // to whatever sheet is active at that moment.
            try
            {
                ((dynamic)Connect.ExcelApp.ActiveSheet).DisplayPageBreaks = cbkMarkShow.Checked;
            }
            catch (Exception ex)
            {
                // 图表工作表没有分页符
                log.Error(ex);
            }
        }

        private static bool GetDisplayPageBreaks()
        {
            try
            {
                return (bool)((dynamic)Connect.ExcelApp.ActiveSheet).DisplayPageBreaks;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                // A chart sheet or any failed call shows as unchecked.
                return false;
            }
        }

        /// <summary>
        /// 把对话框中窗口一组的设置应用到工作簿：IsApplyAllSheets 时每张工作表（网格线、标题、公式、零值、分页符按工作表保存），
        /// 再设窗口的滚动条、工作表标签和工作簿的对象显示；结束时回到原来的活动工作表
        /// </summary>
        private void SetDisplay(Workbook workbook)
        {
            // Activating the workbook makes Connect.ExcelApp.ActiveWindow, which SetSheetDisplay
            // and the lines below use, refer to this workbook's window.
            workbook.Activate();
            // Kept as object because the active sheet may be a chart sheet; the loop uses it to
            // return to the starting sheet.
            object activeSheet = workbook.ActiveSheet;
            if (UndoUtilities.IsApplyAllSheets)
            {
                foreach (object sheet in workbook.Worksheets)
                {
                    // Only visible worksheets are activated; Worksheets holds no chart sheets, and
                    // hidden or very hidden ones are skipped.
                    if (sheet is _Worksheet worksheet && worksheet.Visible == XlSheetVisibility.xlSheetVisible)
                    {
                        worksheet.Activate();
                        SetSheetDisplay();
                    }
                }
                ((dynamic)activeSheet).Activate();
            }
            else
            {
                SetSheetDisplay();
            }
            // The original sheet is active again here, so these settings go to the workbook's
            // window.
            Window window = Connect.ExcelApp.ActiveWindow;
            window.DisplayHorizontalScrollBar = cbkHorizontalScrollBar.Checked;
            window.DisplayVerticalScrollBar = cbkVerticalScrollbar.Checked;
            window.DisplayWorkbookTabs = cbkSheetTabs.Checked;
            workbook.DisplayDrawingObjects = cbkObjectShow.Checked ? XlDisplayDrawingObjects.xlHide : XlDisplayDrawingObjects.xlDisplayShapes;
        }

        /// <summary>
        /// Acts on the sheet active in the active window, so the caller must activate that sheet
        /// first.
        /// </summary>
        private void SetSheetDisplay()
        {
            Window window = Connect.ExcelApp.ActiveWindow;
            window.DisplayGridlines = cbkGirdLines.Checked;
            window.DisplayHeadings = cbkColAndRowHeading.Checked;
            window.DisplayFormulas = cbkFormulaInCell.Checked;
            window.DisplayZeros = cbkZeroValues.Checked;
            // Reuses the handler so the page-break setting goes to the same active sheet; a
            // chart-sheet failure is logged there.
            cbkMarkShow_CheckedChanged(null, null);
        }
    }
}
