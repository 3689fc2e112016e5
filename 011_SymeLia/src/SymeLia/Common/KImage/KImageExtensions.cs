/*
 * Resizes a cell, or its merge area, to a target size in points: height is split evenly across the
 * rows, and width is split evenly across the columns and converted to character units for each
 * column.
 */
using Microsoft.Office.Interop.Excel;

namespace SymeLia.Common.KImage
{
    /// <summary>
    /// 按图片大小调整单元格的行高和列宽
    /// </summary>
    public static class KImageExtensions
    {
        /// <summary>
        /// 把单元格调到 height×width 磅（小于 0 的一项不调）。isMergeArea 为 true 时按合并区域调整，大小平均分到其中各行各列。
        /// 列宽以字符为单位，按该列现有的“字符/磅”比例换算。
        /// </summary>
        public static void AdjustCellSize(this Range cell, int height, int width, bool isMergeArea)
        {
            Range area = isMergeArea ? cell.MergeArea : cell;
            if (height >= 0)
            {
                int rows = area.Rows.Count;
                // Setting RowHeight on a multi-row area gives every row the same height; 60 points
                // over a 3-row merge area makes each row 20 points.
                area.RowHeight = (double)height / rows;
            }
            if (width >= 0)
            {
                int columns = area.Columns.Count;
                foreach (Range column in area.Columns)
                {
                    double points = (double)column.Width;
                    double chars = (double)column.ColumnWidth;
                    // 列宽为 0（隐藏列）时没有比例可用，按默认字体约 7.5 磅一个字符
                    double charsPerPoint = points > 0 ? chars / points : 1 / 7.5;
                    // Each column gets an equal share, converted with that column's own ratio. A
                    // 64-point column showing 8.43 characters gives about 0.132 characters per
                    // point, so 120 points over 2 columns sets each to about 7.9 characters.
                    column.ColumnWidth = (double)width / columns * charsPerPoint;
                }
            }
        }
    }
}
