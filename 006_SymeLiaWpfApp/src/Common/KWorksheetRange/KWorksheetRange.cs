/*
 * Trims a worksheet to a selected block. Everything in the used range outside the selection's
 * bounding rectangle is cleared and its whole rows and columns deleted, and rows and columns past
 * the used range are cleared as well. ClearSelectRangeOutside drives the work. It calls
 * UnionMultipleAreas once, then GetDifferenceRange once per side with a single Side flag, so each
 * strip it gets back is one rectangle. GetEntireColumnRange and GetEntireRowRange widen a strip to
 * whole columns or rows before deletion, and all changes go straight to the live sheet through
 * Excel interop.
 */
using SymeLia.Common;
using SymeLia.Common.KExtensions;
using SymeLia.Common.Units;
using Microsoft.Office.Interop.Excel;
using System;
using System.Linq;
using System.Reflection;

namespace SymeLia.WpfApp.Common.KWorksheetRange
{
    /// <summary>
    /// Static helpers that work on Excel interop Range objects; they keep no state between calls.
    /// </summary>
    public class KWorksheetRange
    {
        /// <summary>
        /// log4net logger named after the declaring type.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);


        /// <summary>
        /// 数据外选择相关操作
        /// </summary>
        public static bool ClearSelectRangeOutside(Range range)
        {
            // Returns false, changing nothing, when the range's parent is not a Worksheet.
            Worksheet ws = range.Parent as Worksheet;
            if (ws == null) return false;

            Range originRange = ws.UsedRange;
            // A selection of several areas becomes one bounding rectangle, so cells lying between
            // the areas are kept.
            Range selectedRange = UnionMultipleAreas(range);

            // The right strip spans only the selection's rows, but it is later widened to entire
            // columns, so cells above and below it in those columns are removed too.
            Range rangeRight = GetDifferenceRange(originRange, selectedRange, Side.Right);
            if (rangeRight != null)
            {
                // First column past the strip. For example, used A1:F10 with selection B3:D5 gives
                // strip E3:F5, so 5 + 2 = 7.
                int columnExcentBoundary = rangeRight.Column + rangeRight.Columns.Count;
                // Parent is untyped, so dynamic is used; a worksheet's Columns.Count is the
                // sheet's total column count.
                dynamic cntColumnNextBoundary = rangeRight.Parent.Columns.Count;
                // The boundary passes the sheet only when the strip ends at the last column; the
                // cleared span then starts at the strip itself.
                if (columnExcentBoundary > cntColumnNextBoundary)
                {
                    // Both column numbers go through KCommFuncBase.NumberToColumnName and are
                    // joined with a colon to index Columns.
                    rangeRight.Parent.Columns[
                        KCommFuncBase.NumberToColumnName((long)rangeRight.Column) + ":" +
                        KCommFuncBase.NumberToColumnName((long)cntColumnNextBoundary)].Clear();
                }
                else
                {
                    rangeRight.Parent.Columns[
                        KCommFuncBase.NumberToColumnName(columnExcentBoundary) + ":" +
                        KCommFuncBase.NumberToColumnName((long)cntColumnNextBoundary)].Clear();
                }
                // Deleting whole columns takes out the strip's columns over every row of the
                // sheet.
                GetEntireColumnRange(rangeRight).Delete(XlDirection.xlToLeft);
            }
            else
            {
                // With nothing to the right of the selection, the columns past the used range are
                // still cleared.
                int columnExcentBoundary = originRange.Column + originRange.Columns.Count;
                dynamic cntColumnNextBoundary = originRange.Parent.Columns.Count;
                originRange.Parent.Columns[
                    KCommFuncBase.NumberToColumnName(columnExcentBoundary) + ":" +
                    KCommFuncBase.NumberToColumnName((long)cntColumnNextBoundary)].Clear();
            }

            Range rangeBottom = GetDifferenceRange(originRange, selectedRange, Side.Bottom);
            if (rangeBottom != null)
            {
                // Row just past the bottom strip. In the example above, the strip A6:F10 gives 6 +
                // 5 = 11, so rows 11 to the sheet's last row are cleared.
                int rowExcentBoundary = rangeBottom.Row + rangeBottom.Rows.Count;
                dynamic cntRowNextBoundary = rangeBottom.Parent.Rows.Count;
                if (rowExcentBoundary > cntRowNextBoundary)
                {
                    // The same edge case as for columns: a strip ending at the sheet's last row
                    // clears from its own first row.
                    rangeBottom.Parent.Rows[rangeBottom.Row + ":" + cntRowNextBoundary].Clear();
                }
                else
                {
                    rangeBottom.Parent.Rows[rowExcentBoundary + ":" + cntRowNextBoundary].Clear();
                }
                GetEntireRowRange(rangeBottom).Delete(XlDirection.xlUp);
            }
            else
            {
                int rowExcentBoundary = originRange.Row + originRange.Rows.Count;
                dynamic cntRowNextBoundary = originRange.Parent.Rows.Count;
                originRange.Parent.Rows[rowExcentBoundary + ":" + cntRowNextBoundary].Clear();
            }

            // The left strip is handled after the right and bottom ones. Deleting columns to the
            // right or rows below the selection leaves its start column and row in place.
            Range rangeLeft = GetDifferenceRange(originRange, selectedRange, Side.Left);
            if (rangeLeft != null)
            {
                // Unlike the right and bottom branches, the left strip's own cells are cleared
                // before their columns are deleted.
                rangeLeft.Clear();
                GetEntireColumnRange(rangeLeft).Delete(XlDirection.xlToRight);
            }

            Range rangeTop = GetDifferenceRange(originRange, selectedRange, Side.Top);
            if (rangeTop != null)
            {
                rangeTop.Clear();
                GetEntireRowRange(rangeTop).Delete(XlDirection.xlDown);
            }

            //性能优化
            Worksheet sheet = (Worksheet)Connect.ExcelApp.GetActiveSheet();
            Range oldRange = sheet.UsedRange;
            // SpecialCells with xlCellTypeLastCell yields the sheet's last used cell, which is
            // then selected.
            Range lastcell = Connect.ExcelApp.ActiveCell.SpecialCells(XlCellType.xlCellTypeLastCell);
            lastcell.Select();
            return true;
        }

        /// <summary>
        /// Unions EntireColumn for each column of the range. The caller always passes a single
        /// rectangle, so iterating Columns covers all of it.
        /// </summary>
        static Range GetEntireColumnRange(Range range)
        {
            Worksheet sheet = range.Worksheet;
            Range entireColumns = null;

            foreach (Range column in range.Columns)
            {
                Range entireColumn = column.EntireColumn;
                if (entireColumns == null)
                {
                    entireColumns = entireColumn;
                }
                else
                {
                    entireColumns = sheet.Application.Union(entireColumns, entireColumn);
                }
            }

            return entireColumns;
        }

        /// <summary>
        /// Row counterpart of GetEntireColumnRange: unions EntireRow for each row of the range.
        /// </summary>
        static Range GetEntireRowRange(Range range)
        {
            Worksheet sheet = range.Worksheet;
            Range entireRows = null;

            foreach (Range row in range.Rows)
            {
                Range entireRow = row.EntireRow;
                if (entireRows == null)
                {
                    entireRows = entireRow;
                }
                else
                {
                    entireRows = sheet.Application.Union(entireRows, entireRow);
                }
            }

            return entireRows;
        }

        // 合并两个区域为其外接矩形区域
        static Range UnionRange(Range rng1, Range rng2)
        {
            Worksheet sheet = rng1.Worksheet;
            int minRow = Math.Min(rng1.Row, rng2.Row);
            int minCol = Math.Min(rng1.Column, rng2.Column);
            int maxRow = Math.Max(rng1.Row + rng1.Rows.Count - 1, rng2.Row + rng2.Rows.Count - 1);
            int maxCol = Math.Max(rng1.Column + rng1.Columns.Count - 1, rng2.Column + rng2.Columns.Count - 1);

            Range topLeft = sheet.Cells[minRow, minCol];
            Range bottomRight = sheet.Cells[maxRow, maxCol];
            return sheet.Range[topLeft, bottomRight];
        }

        // 方法1：遍历计算边界
        static Range UnionMultipleAreas(Range multiAreaRange)
        {
            Worksheet sheet = multiAreaRange.Worksheet;
            int minRow = int.MaxValue;
            int minCol = int.MaxValue;
            int maxRow = int.MinValue;
            int maxCol = int.MinValue;

            // 遍历所有分区，计算整体边界
            foreach (Range area in multiAreaRange.Areas)
            {
                minRow = Math.Min(minRow, area.Row);
                minCol = Math.Min(minCol, area.Column);
                maxRow = Math.Max(maxRow, area.Row + area.Rows.Count - 1);
                maxCol = Math.Max(maxCol, area.Column + area.Columns.Count - 1);
            }

            // 基于起始/结束单元格生成新区域
            Range topLeft = sheet.Cells[minRow, minCol];
            Range bottomRight = sheet.Cells[maxRow, maxCol];
            return sheet.Range[topLeft, bottomRight];
        }

        // 核心方法：获取 bigRange 中不属于 smallRange 的区域
        static Range GetDifferenceRange(Range bigRange, Range smallRange, Side sides)
        {
            Worksheet sheet = bigRange.Worksheet;
            Range differenceRange = null;

            int bigStartRow = bigRange.Row;
            int bigEndRow = bigRange.Row + bigRange.Rows.Count - 1;

            int bigStartCol = bigRange.Column;
            int bigEndCol = bigRange.Column + bigRange.Columns.Count - 1;


            int smallStartRow = smallRange.Row;
            int smallEndRow = smallRange.Row + smallRange.Rows.Count - 1;
            int smallStartCol = smallRange.Column;
            int smallEndCol = smallRange.Column + smallRange.Columns.Count - 1;

            // 1. 判断上方是否有差异
            if (sides.HasFlag(Side.Top) && smallStartRow > bigStartRow)
            { // 如果小范围的起始行大于大范围的起始行
                // Used A1:F10 with selection B3:D5 gives A1:F2 here.
                AddToDifferenceRange(ref differenceRange, sheet.Range[sheet.Cells[bigStartRow, bigStartCol], sheet.Cells[smallStartRow - 1, bigEndCol]]);
            }

            //2. 判断下方是否有差异
            if (sides.HasFlag(Side.Bottom) && smallEndRow < bigEndRow)
            { // 如果小范围的结束行小于大范围的结束行
                AddToDifferenceRange(ref differenceRange, sheet.Range[sheet.Cells[smallEndRow + 1, bigStartCol], sheet.Cells[bigEndRow, bigEndCol]]);
            }

            // 3. 判断左侧是否有差异
            if (sides.HasFlag(Side.Left) && smallStartCol > bigStartCol)
            { // 如果小范围的起始列大于大范围的起始列
                // The same example gives A3:A5 for the left strip.
                AddToDifferenceRange(ref differenceRange, sheet.Range[sheet.Cells[smallStartRow, bigStartCol], sheet.Cells[smallEndRow, smallStartCol - 1]]);
            }

            // 4. 判断右侧是否有差异
            if (sides.HasFlag(Side.Right) && smallEndCol < bigEndCol)
            { // 如果小范围的结束列小于大范围的结束列
                AddToDifferenceRange(ref differenceRange, sheet.Range[sheet.Cells[smallStartRow, smallEndCol + 1], sheet.Cells[smallEndRow, bigEndCol]]);
            }

            return differenceRange;
        }

        // 辅助方法：将新区域添加到差异区域中
        static void AddToDifferenceRange(ref Range differenceRange, Range newRange)
        {
            // The first piece is kept as it is; later pieces are merged with Application.Union
            // into a multi-area range.
            if (differenceRange == null)
            {
                differenceRange = newRange; // 如果是第一个区域，直接赋值
            }
            else
            {
                differenceRange = differenceRange.Application.Union(differenceRange, newRange); // 使用 Union 方法合并区域
            }
        }

        // 枚举，表示边
        [Flags]
        enum Side
        {
            None = 0,
            Top = 1,
            Bottom = 2,
            Left = 4,
            Right = 8
        }
    }
}
