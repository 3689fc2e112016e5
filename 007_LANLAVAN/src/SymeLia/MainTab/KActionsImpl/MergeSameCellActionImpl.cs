/*
 * Merges runs of vertically adjacent equal cells in each column of the used part of the selection,
 * and undoes such merges by refilling every cell of a merge area with its top-left content. Both
 * public methods pass a lambda to Run. Run checks the application condition, intersects the
 * selection with the used range and saves that range for undo. It then runs the lambda inside an
 * Excel start/end pair and attaches the undo record only if the lambda finishes without throwing.
 */
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using Microsoft.Office.Interop.Excel;
using SymeLia.Common;
using SymeLia.Common.KExtensions;
using SymeLia.Common.Units;
using LANLAVAN.Language;
using System;
using System.Reflection;
using log4net;

namespace SymeLia.MainTab.KActionsImpl
{
	/// <summary>
	/// 合并选区中每列上下相邻的相同单元格；取消合并时把合并区域拆开，各单元格都填上原来的值。都可撤销
	/// </summary>
	public class MergeSameCellActionImpl : KCommFunc
	{
		#region private field
        private static ILog m_Logger;
		
		#endregion
		#region constructor
		[MethodImpl(MethodImplOptions.NoInlining)]
        public MergeSameCellActionImpl()
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        static MergeSameCellActionImpl()
        {
            m_Logger = LogManager.GetLogger( System.Reflection.MethodBase.GetCurrentMethod().DeclaringType );
        }
				#endregion

        /// <summary>
        /// 逐列合并选区（已用部分）中上下相邻、值相同的非空单元格（只留第一个的值，垂直居中）
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool MergeSameCell()
        {
            return Run(UndoAction.Undo_btnMergeSameCell, cells =>
            {
                foreach (Range area in cells.Areas)
                {
                    // Values returns a 0-based copy, so index [r, c] maps to area.Cells[r + 1, c +
                    // 1]; each area is scanned on its own, so a run never crosses into another
                    // area.
                    object[,] values = Values(area);
                    int rows = values.GetLength(0);
                    for (int col = 0; col < values.GetLength(1); col++)
                    {
                        int start = 0;
                        // row goes one past the last index, so the row == rows pass fails the
                        // equality test and flushes the final run; e.g. A, A, B merges rows 1–2
                        // when row reaches 2, then leaves B alone when row reaches 3.
                        for (int row = 1; row <= rows; row++)
                        {
                            // A null cell never extends or starts a matching run, so blanks are
                            // never merged; values are compared as strings from
                            // KCommFunc.ExcelValueToString rather than by object equality.
                            if (row < rows && values[start, col] != null && values[row, col] != null
                                && KCommFunc.ExcelValueToString(values[row, col]) == KCommFunc.ExcelValueToString(values[start, col]))
                            {
                                continue;
                            }
                            if (row - start > 1)
                            {
                                Range run = area.Worksheet.Range[area.Cells[start + 1, col + 1], area.Cells[row, col + 1]];
                                // Clears every cell of the run except the first (start + 1 is the
                                // run's first 1-based row), so only the top value survives the
                                // merge.
                                area.Worksheet.Range[area.Cells[start + 2, col + 1], area.Cells[row, col + 1]].ClearContents();
                                run.MergeCells = true;
                                run.VerticalAlignment = XlVAlign.xlVAlignCenter;
                            }
                            // The mismatching row becomes the start of the next candidate run.
                            start = row;
                        }
                    }
                }
            });
        }

        /// <summary>
        /// 取消选区中的合并单元格，合并区域的每个单元格都填上原来左上角的值
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool UnMergeSameCell()
        {
            return Run(UndoAction.Undo_btnUnMergeSameCell, cells =>
            {
                foreach (Range cell in cells.Cells)
                {
                    // Once one cell of a merge area has unmerged it, the area's remaining cells
                    // read as not merged and are skipped, so each area is handled once.
                    if (!true.Equals(cell.MergeCells))
                    {
                        continue;
                    }
                    Range merged = cell.MergeArea;
                    // Formula of the top-left cell carries a formula as a formula and a constant
                    // as its entered value.
                    object value = ((Range)merged.Cells[1, 1]).Formula;
                    merged.MergeCells = false;
                    // Assigning one value to the whole former merge area writes it into each of
                    // its cells.
                    merged.Formula = value;
                }
            });
        }

        /// <summary>
        /// Value2 of a single cell is a scalar, so it is wrapped in a 1×1 array; a multi-cell
        /// result is copied using its own lower bounds so the returned array is always 0-based.
        /// </summary>
        private static object[,] Values(Range area)
        {
            object value = area.Value2;
            object[,] values = value as object[,];
            if (values == null)
            {
                return new object[,] { { value } };
            }
            object[,] result = new object[values.GetLength(0), values.GetLength(1)];
            for (int i = 0; i < values.GetLength(0); i++)
            {
                for (int j = 0; j < values.GetLength(1); j++)
                {
                    result[i, j] = values[values.GetLowerBound(0) + i, values.GetLowerBound(1) + j];
                }
            }
            return result;
        }

        /// <summary>
        /// Returns false when the condition check fails or the action throws, and true otherwise,
        /// including when the selection misses the used range and nothing is processed.
        /// </summary>
        private bool Run(UndoAction undo, Action<Range> action)
        {
            if (!KApplication.CurrentSatisfyCondition(KTrue, KTrue, KTrue, KFalse, KTrue, KFalse, KTrue))
            {
                return false;
            }
            try
            {
                Range selection = (Range)Connect.ExcelApp.Selection;
                Range cells = Connect.ExcelApp.Intersect(selection, selection.Worksheet.UsedRange);
                if (cells == null)
                {
                    return true;
                }
                m_UndoUtilities.SaveRangeInfo(cells);
                KApplication.RunExcelApiActionsStart(XlEnableCancelKey.xlErrorHandler);
                action(cells);
                m_UndoUtilities.AttachUndoRangeInfo(undo);
            }
            catch (Exception err)
            {
                m_Logger.Error(err);
                return false;
            }
            finally
            {
                KApplication.RunExcelApiActionsEnd();
            }
            return true;
        }
	}
}
