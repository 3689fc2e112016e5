/*
 * Forwards host-level helpers to KApplication and KCommFunc and adds a few checks over the active
 * workbook's sheets. The property wrappers expose the shared KCommFunc objects, so the undo object
 * returned here is the same instance that KCommFunc holds. Checks that find a problem show a
 * message and return a flag, and the caller decides whether to stop.
 */
using System;
using Microsoft.Office.Interop.Excel;
using SymeLia.Common;
using SymeLia.Common.KExtensions;
using SymeLia.Common.Units;
using LANLAVAN.Melretro.KLocalhost;

namespace LANLAVAN.Units
{
    /// <summary>
    /// 013 功能逻辑共用的宿主操作（多数转给 SymeLia.Common 的 KApplication / KCommFunc）
    /// </summary>
    public static partial class CommFunc
    {
        /// <summary>
        /// CurrentSatisfyCondition 的参数：检查该项
        /// </summary>
        public static object True
        {
            get { return KCommFunc.KTrue; }
        }

        /// <summary>
        /// CurrentSatisfyCondition 的参数：检查该项（调用方用于保护状态等项）
        /// </summary>
        public static object True_True
        {
            // True and True_True both return the same KCommFunc.KTrue object, so they differ only
            // in name.
            get { return KCommFunc.KTrue; }
        }

        /// <summary>
        /// 与 ComConnectBase 共用的撤销对象
        /// </summary>
        public static UndoUtilities m_UndoUtilities
        {
            get { return KCommFunc.m_UndoUtilities; }
        }

        /// <summary>
        /// Arguments are forwarded unchanged; RunExcelApiActionsEnd takes the same three flags
        /// without EnableCancelKey.
        /// </summary>
        public static void RunExcelApiActionsStart(object EnableCancelKey, bool ScreenUpdating, bool EnableEvents, bool DisplayAlerts)
        {
            KApplication.RunExcelApiActionsStart(EnableCancelKey, ScreenUpdating, EnableEvents, DisplayAlerts);
        }

        public static void RunExcelApiActionsEnd(bool ScreenUpdating, bool EnableEvents, bool DisplayAlerts)
        {
            KApplication.RunExcelApiActionsEnd(ScreenUpdating, EnableEvents, DisplayAlerts);
        }

        public static bool CurrentSatisfyCondition(object isCurrentWorkbook, object isActiveSheet, object isSelectRange, object isReserved,
            object isActiveSheetProtect, object isActiveWorkbookProtect, object isVisibleWindow, object isShowMsg)
        {
            return KApplication.CurrentSatisfyCondition(isCurrentWorkbook, isActiveSheet, isSelectRange, isReserved,
                isActiveSheetProtect, isActiveWorkbookProtect, isVisibleWindow, isShowMsg);
        }

        /// <summary>
        /// 地址（可带工作表名，如 Sheet1!$A$1:$B$3）能在活动工作簿中取到区域
        /// </summary>
        public static bool IsRange(string address)
        {
            // Validity is decided only by whether KCommFunc.GetRangeFormStr returns a range.
            return GetRangeFormStr(address) != null;
        }

        /// <summary>
        /// 由地址取区域（不带工作表名时为活动工作表上的区域）；地址无效时为 null
        /// </summary>
        public static Range GetRangeFormStr(string address)
        {
            return KCommFunc.GetRangeFormStr(address);
        }

        public static Worksheet GetWorksheetFromRange(Range range)
        {
            // A null range gives null instead of throwing.
            return range == null ? null : range.Worksheet;
        }

        /// <summary>
        /// 活动工作簿中有处于筛选状态的工作表时提示 msg 并返回 true（调用方停止操作）
        /// </summary>
        public static bool Stop4FilterModeSheet(object msg, object owner)
        {
            // Iterates Sheets, so chart sheets are reached but skipped by the _Worksheet test.
            // Only the first filtered worksheet shows the message, and an owner that is not an
            // IWin32Window is passed as null.
            foreach (object sheet in Connect.ExcelApp.ActiveWorkbook.Sheets)
            {
                _Worksheet worksheet = sheet as _Worksheet;
                if (worksheet != null && worksheet.FilterMode)
                {
                    MessageBoxExt.Show(Convert.ToString(msg), owner as System.Windows.Forms.IWin32Window);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 工作表可以直接处理：是工作表且可见（隐藏、深度隐藏的表不处理）
        /// </summary>
        public static bool CheckErr(object sheet)
        {
            _Worksheet worksheet = sheet as _Worksheet;
            // Chart sheets and other non-worksheets return false, as do sheets set to hidden or
            // very hidden.
            return worksheet != null && worksheet.Visible == XlSheetVisibility.xlSheetVisible;
        }
    }
}
