/*
 * Copies values between the visible cells of two ranges. VisibleCells yields cells in row or
 * column order and skips any cell whose entire row or column is hidden. Copy2VisibleTrueCell reads
 * all source values first, then writes them to the target cells in the same order.
 */
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;

namespace SymeLia.MainTab.KActions.CellAndRange
{
    /// <summary>
    /// 粘贴值到筛选（可见）单元格：源区域的可见单元格的值依次写入目标区域的可见单元格，隐藏的行和列跳过。
    /// </summary>
    public static class Paste2FilterCellsValueAction
    {
        /// <summary>
        /// isVertical 为 true 时按列（自上而下）取值和写入，否则按行（自左向右）。
        /// 目标区域的可见单元格比源的少时，多出的值不写。
        /// </summary>
        public static void Copy2VisibleTrueCell(bool isVertical, Range source, Range target)
        {
            // Because everything is read before anything is written, an overlapping source and
            // target still copy the original values.
            List<object> values = new List<object>();
            foreach (Range cell in VisibleCells(isVertical, source))
            {
                values.Add(cell.Value2);
            }

            int index = 0;
            foreach (Range cell in VisibleCells(isVertical, target))
            {
                // For example, source A1:A3 holding 1, 2, 3 and target B5:B8 with row 6 hidden
                // give B5=1, B7=2, B8=3. Extra visible target cells stay untouched.
                if (index >= values.Count)
                {
                    break;
                }
                cell.Value2 = values[index++];
            }
        }

        private static IEnumerable<Range> VisibleCells(bool isVertical, Range range)
        {
            int rows = range.Rows.Count;
            int columns = range.Columns.Count;
            int outer = isVertical ? columns : rows;
            int inner = isVertical ? rows : columns;
            for (int i = 1; i <= outer; i++)
            {
                for (int j = 1; j <= inner; j++)
                {
                    Range cell = isVertical ? (Range)range.Cells[j, i] : (Range)range.Cells[i, j];
                    if (IsTrue(cell.EntireRow.Hidden) || IsTrue(cell.EntireColumn.Hidden))
                    {
                        continue;
                    }
                    yield return cell;
                }
            }
        }

        /// <summary>
        /// Any result that is not a bool counts as not hidden.
        /// </summary>
        private static bool IsTrue(object value)
        {
            return value is bool && (bool)value;
        }
    }
}
