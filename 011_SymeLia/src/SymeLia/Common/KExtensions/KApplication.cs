/*
 * Checks and adjusts the host Application's state around function runs. CurrentSatisfyCondition
 * tests up to six conditions in a fixed order and stops at the first failure, optionally showing
 * its message. The RunExcelApiActions pair turns screen updating, events and alerts off before
 * bulk work and back on after it. DoEventsAndClearClipboard flushes pending messages and ends copy
 * mode.
 */
using LANLAVAN.Melretro.KLocalhost;
using Microsoft.Office.Interop.Excel;
using SymeLia.Common.Units;

namespace SymeLia.Common.KExtensions
{
    /// <summary>
    /// 宿主 Application 的状态判断
    /// </summary>
    public static class KApplication
    {
        /// <summary>
        /// 活动窗口存在且可见
        /// </summary>
        public static bool HasVisibleWindow()
        {
            // Requires Connect.ExcelApp to be set; this method does not null-check the
            // application.
            Window window = Connect.ExcelApp.ActiveWindow;
            return window != null && window.Visible;
        }

        /// <summary>
        /// 宿主有活动工作簿
        /// </summary>
        public static bool HasOpenedWorkbook()
        {
            return Connect.ExcelApp != null && Connect.ExcelApp.ActiveWorkbook != null;
        }

        /// <summary>
        /// 功能执行前的条件检查。每项为 true（或 KCommFunc.KTrue）时检查，false/KFalse/null 时不检查：
        /// 有活动工作簿、活动表是工作表、选中的是单元格区域、（第 4 项）、活动工作表未保护、
        /// 活动工作簿结构未保护、活动窗口可见。isShowMsg 为 true 时，不满足的条件以消息框提示。
        /// 第 4 项的含义调用方没有给出，不做检查。
        /// </summary>
        public static bool CurrentSatisfyCondition(object isCurrentWorkbook, object isActiveSheet, object isSelectRange, object isReserved,
            object isActiveSheetProtect, object isActiveWorkbookProtect, object isVisibleWindow, object isShowMsg = null)
        {
            string msg = null;
            // Only the first failing check sets msg: with no workbook and the sheet check also on,
            // only the workbook message results. Parameters are typed object so callers can pass a
            // bool or null.
            if (IsOn(isCurrentWorkbook) && !HasOpenedWorkbook())
            {
                msg = "请先打开或新建一个工作簿。";
            }
            else if (IsOn(isActiveSheet) && !KSheet.IsWorksheet(Connect.ExcelApp.ActiveSheet))
            {
                msg = "当前活动表不是工作表。";
            }
            else if (IsOn(isSelectRange) && !KRange.SelectionIsRange())
            {
                msg = "请先选中单元格区域。";
            }
            else if (IsOn(isActiveSheetProtect) && Connect.ExcelApp.GetActiveSheet() != null && Connect.ExcelApp.GetActiveSheet().ProtectContents)
            {
                msg = "当前工作表受保护，请先撤销工作表保护。";
            }
            else if (IsOn(isActiveWorkbookProtect) && Connect.ExcelApp.ActiveWorkbook != null && Connect.ExcelApp.ActiveWorkbook.ProtectStructure)
            {
                msg = "当前工作簿结构受保护，请先撤销工作簿保护。";
            }
            else if (IsOn(isVisibleWindow) && (Connect.ExcelApp.ActiveWindow == null || !Connect.ExcelApp.ActiveWindow.Visible))
            {
                msg = "没有可见的工作簿窗口。";
            }

            if (msg == null)
            {
                return true;
            }
            // The failure is still reported through the return value when no message is shown.
            if (IsOn(isShowMsg))
            {
                MessageBoxExt.Show(msg);
            }
            return false;
        }

        /// <summary>
        /// 批量操作 Excel 前：设置 EnableCancelKey（给出时）、屏幕刷新、事件、警告提示，Calculation 给出时设置计算方式
        /// </summary>
        public static void RunExcelApiActionsStart(object EnableCancelKey = null, bool ScreenUpdating = false, bool EnableEvents = false,
            bool DisplayAlerts = false, object Calculation = null)
        {
            Application app = Connect.ExcelApp;
            // Only a real XlEnableCancelKey value is applied; null or any other type leaves the
            // setting unchanged, and the same holds for Calculation below.
            if (EnableCancelKey is XlEnableCancelKey)
            {
                app.EnableCancelKey = (XlEnableCancelKey)EnableCancelKey;
            }
            // The defaults turn screen updating, events and alerts off; EnableEvents is set
            // through a dynamic, late-bound call.
            app.ScreenUpdating = ScreenUpdating;
            ((dynamic)app).EnableEvents = EnableEvents;
            app.DisplayAlerts = DisplayAlerts;
            if (Calculation is XlCalculation)
            {
                app.Calculation = (XlCalculation)Calculation;
            }
        }

        /// <summary>
        /// 批量操作 Excel 后：恢复屏幕刷新、事件、警告提示和 Ctrl+Break 中断，Calculation 给出时设置计算方式
        /// </summary>
        public static void RunExcelApiActionsEnd(bool ScreenUpdating = true, bool EnableEvents = true, bool DisplayAlerts = true, object Calculation = null)
        {
            Application app = Connect.ExcelApp;
            app.ScreenUpdating = ScreenUpdating;
            ((dynamic)app).EnableEvents = EnableEvents;
            app.DisplayAlerts = DisplayAlerts;
            // Cancel-key handling is reset to interrupt here whatever the start call set, while
            // calculation changes only when a value is given.
            app.EnableCancelKey = (XlEnableCancelKey)1; // xlInterrupt
            if (Calculation is XlCalculation)
            {
                app.Calculation = (XlCalculation)Calculation;
            }
        }

        /// <summary>
        /// 让宿主处理完积压的消息（如行高设置），并取消宿主的复制状态；isClearSystemClipboard 为 true 时还清空系统剪贴板
        /// </summary>
        public static void DoEventsAndClearClipboard(bool isClearSystemClipboard)
        {
            // DoEvents runs first so queued host work completes before copy mode is cancelled;
            // setting CutCopyMode to 0 removes the marquee around copied cells.
            System.Windows.Forms.Application.DoEvents();
            Connect.ExcelApp.CutCopyMode = 0;
            if (isClearSystemClipboard)
            {
                System.Windows.Forms.Clipboard.Clear();
            }
        }

        private static bool IsOn(object value)
        {
            // Only a boxed true counts; null, false and values of other types all count as off.
            return value is bool && (bool)value;
        }
    }
}
