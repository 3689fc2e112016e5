/*
 * Small checks and copies on Excel ranges: whether the host selection or an object is a cell
 * range, copying formats and/or values between ranges, testing for SpecialCells matches, and
 * measuring the first area of a range into a RangeInfo. The methods are independent of one
 * another, and SelectionIsRange reads the shared Connect.ExcelApp host object.
 */
using Microsoft.Office.Interop.Excel;

namespace SymeLia.Common.KExtensions
{
    /// <summary>
    /// 区域相关的判断
    /// </summary>
    public class KRange
    {
        /// <summary>
        /// 宿主当前选中的是单元格区域（而不是图形、图表等）
        /// </summary>
        public static bool SelectionIsRange()
        {
            return Connect.ExcelApp != null && Connect.ExcelApp.Selection is Range;
        }

        /// <summary>
        /// obj 是单元格区域（而不是图形、图表等）
        /// </summary>
        public static bool IsRange(object obj)
        {
            return obj is Range;
        }

        /// <summary>
        /// 把 source 复制到 target：isCopyFormat 复制格式（含单元格内的字符格式），isCopyValue 复制值
        /// </summary>
        public void CopyRange(Range source, Range target, bool isCopyFormat, bool isCopyValue)
        {
            if (isCopyFormat && isCopyValue)
            {
                source.Copy(target);
                return;
            }
            if (isCopyFormat)
            {
                // A format-only copy goes through the clipboard, so it replaces whatever the
                // clipboard held before.
                source.Copy();
                target.PasteSpecial(XlPasteType.xlPasteFormats, XlPasteSpecialOperation.xlPasteSpecialOperationNone);
            }
            if (isCopyValue)
            {
                // Value2 holds computed values, so formulas in source arrive in target as
                // constants. With neither flag set, nothing is copied.
                target.Value2 = source.Value2;
            }
        }

        /// <summary>
        /// 区域中有 cellType 类（及 value 值类型）的单元格；SpecialCells 找不到时宿主抛出异常
        /// </summary>
        public static bool HasCells(Range range, object cellType, object value)
        {
            try
            {
                // Any exception, including a failed cast of cellType, yields false, so a search
                // with no matches and a bad argument look the same to the caller.
                return range.SpecialCells((XlCellType)cellType, value) != null;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 区域（第一个子区域）的起止单元格和行列数
        /// </summary>
        public static RangeInfo GetRangeInfo(Range range)
        {
            // Areas is 1-based. For B3:D7 this gives Row 3, Column 2, 5 rows and 3 columns, so
            // EndCell becomes (7, 4).
            Range area = range.Areas[1];
            return new RangeInfo(area.Row, area.Column, area.Rows.Count, area.Columns.Count);
        }
    }
}
