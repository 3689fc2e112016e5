/*
 * RangeInfo records the position of a rectangular block as 1-based start and end cells plus its
 * size, and CellIndex holds one row/column pair. KRange.GetRangeInfo fills a RangeInfo from a
 * range's first area.
 */
namespace SymeLia.Common.KExtensions
{
    /// <summary>
    /// 区域的位置：左上角、右下角单元格的行列号（从 1 开始）及行数、列数（只看第一个子区域）
    /// </summary>
    public class RangeInfo
    {
        /// <summary>
        /// 位置待填（StartCell、EndCell 为 0 行 0 列）
        /// </summary>
        public RangeInfo()
        {
            StartCell = new CellIndex(0, 0);
            EndCell = new CellIndex(0, 0);
        }

        public RangeInfo(int startRow, int startColumn, int rowCount, int columnCount)
        {
            StartCell = new CellIndex(startRow, startColumn);
            // End = start + count - 1, so a block starting at row 3 with 5 rows ends at row 7. The
            // counts are taken as given and are not checked.
            EndCell = new CellIndex(startRow + rowCount - 1, startColumn + columnCount - 1);
            RowCount = rowCount;
            ColumnCount = columnCount;
        }

        /// <summary>
        /// The setter is private, but the properties of CellIndex are writable, so editing
        /// StartCell or EndCell afterwards does not update RowCount or ColumnCount.
        /// </summary>
        public CellIndex StartCell { get; private set; }

        public CellIndex EndCell { get; private set; }

        public int RowCount { get; private set; }

        public int ColumnCount { get; private set; }
    }

    /// <summary>
    /// 单元格的行号、列号
    /// </summary>
    public class CellIndex
    {
        public CellIndex(int rowIndex, int colIndex)
        {
            RowIndex = rowIndex;
            ColIndex = colIndex;
        }

        public int RowIndex { get; set; }

        public int ColIndex { get; set; }
    }
}
