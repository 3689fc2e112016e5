/*
 * Reads the first area of a range into a zero-based 2-D array and writes such an array back. This
 * hides the difference between Excel's scalar value for a single cell and its array for several
 * cells.
 */
using Microsoft.Office.Interop.Excel;

namespace SymeLia.Common.Units
{
    /// <summary>
    /// 一次读写整个区域的值（只取第一个子区域）
    /// </summary>
    public static class ExcelAutoOpt
    {
        /// <summary>
        /// 区域的值，下标从 0 开始的二维数组（单个单元格也是 1×1 数组）
        /// </summary>
        public static object[,] GetRangeValueEx(Range range)
        {
            Range area = range.Areas[1];
            int rows = area.Rows.Count;
            int columns = area.Columns.Count;
            object value = area.Value2;
            object[,] result = new object[rows, columns];
            object[,] values = value as object[,];
            if (values == null)
            {
                // For a single-cell area Value2 returns a scalar, not an array, so it becomes
                // element [0, 0] of a 1×1 result.
                result[0, 0] = value;
                return result;
            }
            // Reading the lower bounds instead of assuming a base maps the first element to
            // result[0, 0] whatever the base is. For A1:B2 with base 1, values[2, 1] lands in
            // result[1, 0].
            int rowBase = values.GetLowerBound(0);
            int columnBase = values.GetLowerBound(1);
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < columns; j++)
                {
                    result[i, j] = values[i + rowBase, j + columnBase];
                }
            }
            return result;
        }

        /// <summary>
        /// 把二维数组写回区域（数组大小同 GetRangeValueEx 的结果）
        /// </summary>
        public static void SetRangeValue(Range range, object[,] values)
        {
            Range area = range.Areas[1];
            if (values.Length == 1)
            {
                // A 1×1 array is written as a scalar, which fills every cell of the area if the
                // area has more than one cell.
                area.Value2 = values[0, 0];
                return;
            }
            area.Value2 = values;
        }
    }
}
