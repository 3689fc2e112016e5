/*
 * Extension helpers for reaching host objects from one another and for testing ranges. Several use
 * as-casts, so an object of another type comes back as null instead of throwing. IsRange and
 * HasSpecialCells catch exceptions from the host and report false.
 */
using Microsoft.Office.Interop.Excel;

namespace SymeLia.Common.KExtensions
{
    /// <summary>
    /// 宿主对象的常用取法
    /// </summary>
    public static class KExcelExtensions
    {
        /// <summary>
        /// 窗口所属的工作簿（同 KWindow.GetWorkbookFromWindow）
        /// </summary>
        public static Workbook GetWorkbookFromWindow(this Window window)
        {
            return KWindow.GetWorkbookFromWindow(window);
        }

        /// <summary>
        /// 活动工作表；活动表不是工作表（如图表）或没有打开的工作簿时为 null
        /// </summary>
        public static _Worksheet GetActiveSheet(this _Application application)
        {
            return application.ActiveSheet as _Worksheet;
        }

        /// <summary>
        /// 工作表所在的工作簿
        /// </summary>
        public static _Workbook GetWorkbookFromWorksheet(this _Worksheet sheet)
        {
            // Direct cast: throws if Parent is not a workbook.
            return (_Workbook)sheet.Parent;
        }

        /// <summary>
        /// 选中的单元格区域；选中的不是单元格时为 null
        /// </summary>
        public static Range GetSelectionRange(this _Application application)
        {
            return application.Selection as Range;
        }

        /// <summary>
        /// 选区所在的工作表；选中的不是单元格时为活动工作表
        /// </summary>
        public static _Worksheet GetWorksheetFromSelection(this _Application application)
        {
            Range selection = application.GetSelectionRange();
            // Falls back to the active worksheet, which is itself null when a chart sheet is
            // active.
            return selection == null ? application.GetActiveSheet() : selection.Worksheet;
        }

        /// <summary>
        /// 是有效的单元格区域（不为 null 且有单元格）
        /// </summary>
        public static bool IsRange(this Range range)
        {
            try
            {
                // Any exception raised while reading Count is reported as false rather than
                // thrown.
                return range != null && range.Count > 0;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 区域的绝对地址（不带工作表名）；区域为 null 时为空字符串
        /// </summary>
        public static string GetAddress(this Range range)
        {
            // The arguments ask for an absolute row and column in A1 style with no external
            // reference, so the cell at column B, row 3 gives $B$3.
            return range == null ? string.Empty : range.get_Address(true, true, XlReferenceStyle.xlA1, false, System.Type.Missing);
        }

        /// <summary>
        /// 地址（可带工作表名）能在活动工作簿中取到区域
        /// </summary>
        public static bool IsRange(this string address)
        {
            // How the address is resolved is left to KCommFunc.GetRangeFormStr; this only tests
            // its result for null.
            return SymeLia.Common.Units.KCommFunc.GetRangeFormStr(address) != null;
        }

        /// <summary>
        /// 区域中有 type（value 给出时再按值的种类）的单元格
        /// </summary>
        public static bool HasSpecialCells(this Range range, XlCellType type, object value = null)
        {
            // 没有符合的单元格时 SpecialCells 抛出异常
            try
            {
                // A missing value is replaced by Type.Missing so the COM call treats that argument
                // as omitted.
                return range.SpecialCells(type, value ?? System.Type.Missing) != null;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 单元格（区域左上角）没有内容
        /// </summary>
        public static bool IsEmpty(this Range range)
        {
            object value = ((Range)range.Cells[1, 1]).Value2;
            // Only the top-left cell is read; blank text counts as empty, but other values such as
            // 0 or false do not.
            return value == null || value as string == string.Empty;
        }

        /// <summary>
        /// 区域（单元格）在合并单元格中
        /// </summary>
        public static bool HasMergeCells(this Range range)
        {
            object merged = range.MergeCells;
            // MergeCells is null when the range mixes merged and unmerged cells, so a partial
            // merge counts as merged, as does true.
            return merged == null || (merged is bool && (bool)merged);
        }

        /// <summary>
        /// 区域所在的工作表
        /// </summary>
        public static Worksheet GetWorksheetFromRange(this Range range)
        {
            return range.Worksheet;
        }

        /// <summary>
        /// 区域所在的工作簿
        /// </summary>
        public static Workbook GetWorkbookFromRange(this Range range)
        {
            // Casts Parent to Workbook; throws InvalidCastException if it is not one.
            return (Workbook)range.Worksheet.Parent;
        }

        /// <summary>
        /// 区域（第一个子区域）的起止单元格和行列数
        /// </summary>
        public static RangeInfo GetRangeInfo(this Range range)
        {
            return KRange.GetRangeInfo(range);
        }

        /// <summary>
        /// 把剪贴板里复制的区域的列宽和格式粘贴到此处（不粘贴内容）
        /// </summary>
        public static void PasteFormat4Width(this Range range)
        {
            // Column widths are pasted first, then formats; both rely on a range having been
            // copied beforehand.
            range.PasteSpecial(XlPasteType.xlPasteColumnWidths, XlPasteSpecialOperation.xlPasteSpecialOperationNone);
            range.PasteSpecial(XlPasteType.xlPasteFormats, XlPasteSpecialOperation.xlPasteSpecialOperationNone);
        }
    }
}
