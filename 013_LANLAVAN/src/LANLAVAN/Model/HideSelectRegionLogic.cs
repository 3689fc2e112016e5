/*
 * Hides or reveals rows and columns of the active Excel worksheet, based on the current selection.
 * Each of the three actions runs its Excel calls after RunExcelApiActionsStart and calls
 * RunExcelApiActionsEnd in a finally block, so the end call also runs after an exception or an
 * early return. The first two actions first check CurrentSatisfyCondition and return false when it
 * fails. Only Action records undo data, by saving range info before the change and attaching an
 * undo entry after it. Any exception is swallowed and reported as a false result.
 */
using LANLAVAN.Melretro.KLocalhost;
using Microsoft.Office.Interop.Excel;
using SymeLia.Common;
using SymeLia.Common.KExtensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace LANLAVAN.Model
{
    /// <summary>
    /// 隐藏所选区域
    /// </summary>
    public class HideSelectRegionLogic : DataModelBase, IDataModelBase
    {
        #region 行为

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool Action()
        {
            try
            {
                // If the selection is not a Range, this is null, and the later range.Areas call
                // throws; the catch then returns false.
                var range = Connect.ExcelApp.Selection as Range;
                // The sheet's total row and column counts let the loop tell a whole-column or
                // whole-row selection apart from a partial block.
                int maxRow = Connect.ExcelApp.GetActiveSheet().Cells.Rows.Count;
                int maxCol = Connect.ExcelApp.GetActiveSheet().Cells.Columns.Count;
                List<string> columnSltlist = new List<string>();
                List<string> rowSltlist = new List<string>();
                if (!Units.CommFunc.CurrentSatisfyCondition(Units.CommFunc.True, Units.CommFunc.True, Units.CommFunc.True, null, null, null, Units.CommFunc.True, null))
                    return false;
                Units.CommFunc.RunExcelApiActionsStart(XlEnableCancelKey.xlErrorHandler, false, false, false);

                //备份
                Units.CommFunc.m_UndoUtilities.SaveRangeInfo();

                // Each area of a multi-area selection is handled on its own. Selecting all of
                // column C hides only column C. Selecting all of row 5 hides only row 5. Selecting
                // B2:C3 hides both rows 2:3 and columns B:C.
                foreach (Range srange in range.Areas)
                {
                    if (srange.Rows.Count == maxRow)
                    {
                        // The entire-column address is built with a relative column part, and the
                        // addresses are only collected here. All of them are hidden later in one
                        // call.
                        columnSltlist.Add(srange.EntireColumn.Address[Type.Missing, false]);
                        continue;
                    }
                    else if (srange.Columns.Count == maxCol)
                    {
                        rowSltlist.Add(srange.EntireRow.Address[false]);
                        continue;
                    }
                    rowSltlist.Add(srange.EntireRow.Address[false]);
                    columnSltlist.Add(srange.EntireColumn.Address[Type.Missing, false]);
                }
                // The collected addresses are joined into one multi-area reference, such as
                // "B:C,E:E". The count check avoids building a range from an empty string.
                if (columnSltlist.Count > 0)
                    Connect.ExcelApp.GetActiveSheet().Range[String.Join(",", columnSltlist.ToArray())].EntireColumn.Hidden = true;
                if (rowSltlist.Count > 0)
                    Connect.ExcelApp.GetActiveSheet().Range[String.Join(",", rowSltlist.ToArray())].EntireRow.Hidden = true;

                //附加回退方法
                Units.CommFunc.m_UndoUtilities.AttachUndoRangeInfo(Language.UndoAction.Undo_HideSelectRegion);
            }
            catch
            {
                // A COM or null-reference failure ends the action with false. The finally block
                // still runs.
                return false;
            }
            finally
            {
                Units.CommFunc.RunExcelApiActionsEnd(true, true, true);
            }
            return true;
        }
        /// <summary>
        /// 隐藏未选区域
        /// </summary>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool Action_HideUnSelectRegion()
        {
            try
            {
                if (!Units.CommFunc.CurrentSatisfyCondition(Units.CommFunc.True, Units.CommFunc.True, Units.CommFunc.True, null, null, null, Units.CommFunc.True, null))
                    return false;
                Units.CommFunc.RunExcelApiActionsStart(XlEnableCancelKey.xlErrorHandler, false, false, false);

                var range = Connect.ExcelApp.Selection as Range;
                var shapes = Connect.ExcelApp.GetActiveSheet().Shapes;

                //判断是否存在非移动和调整大小属性的控件
                bool isExistsMoveOrSizeControls = false;
                // Looks for any shape whose placement is not move-and-size. The loop stops at the
                // first one found.
                if (shapes.Count > 0)
                {
                    foreach (Shape shape in shapes)
                    {
                        if (shape.Placement != XlPlacement.xlMoveAndSize)
                        {
                            isExistsMoveOrSizeControls = true;
                            break;
                        }
                    }
                }
                //如果存在则消息提示
                if (isExistsMoveOrSizeControls)
                {
                    // The user confirms before every shape on the sheet is switched to
                    // move-and-size placement.
                    var rst = MessageBoxExt.Show("当前表格中存在移动和调整大小属的控件，此操作会使控件变为移动和调整大小属性。\r\n点解“确定”后按指示操作即可。", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
                    if (rst == DialogResult.OK)
                    {
                        foreach (Shape shape in shapes)
                        {
                            shape.Placement = XlPlacement.xlMoveAndSize;
                        }
                    }
                    else
                    {
                        // Cancelling leaves the sheet unchanged, but the method still reports
                        // true.
                        return true;
                    }
                }

                // The row and column addresses of every selected area are collected before
                // anything is hidden, so they can be unhidden afterwards.
                List<string> rowNames = new List<string>();
                List<string> columnNames = new List<string>();
                //隐藏其他行和列
                foreach (Range row in range.Areas)
                {
                    rowNames.Add(row.EntireRow.Address[false]);
                    columnNames.Add(row.EntireColumn.Address[Type.Missing, false]);
                }
                // The version string is converted to a number. The selection's own rows and
                // columns are hidden first only when the value is 12 or more.
                if (System.Convert.ToDouble(Connect.ExcelApp.Version) >= 12)
                {
                    range.EntireRow.Hidden = true;
                    range.EntireColumn.Hidden = true;
                }
                // Hides every row, then sets the selected rows hidden again and finally unhides
                // them. For a selection of B2:D4, only rows 2 to 4 stay visible.
                Connect.ExcelApp.GetActiveSheet().Cells.EntireRow.Hidden = true;
                string rowNamesTxt = string.Join(",", rowNames);
                Connect.ExcelApp.GetActiveSheet().Range[rowNamesTxt].EntireRow.Hidden = true;
                Connect.ExcelApp.GetActiveSheet().Range[rowNamesTxt].EntireRow.Hidden = false;

                // Columns follow the same pattern: all are hidden, then only the selected columns
                // are shown. B2:D4 leaves columns B to D visible.
                Connect.ExcelApp.GetActiveSheet().Cells.EntireColumn.Hidden = true;
                Connect.ExcelApp.GetActiveSheet().Range[String.Join(",", columnNames)].EntireColumn.Hidden = false;

                // Scrolling the window back to the first row and column brings the remaining
                // visible cells into view at the top left.
                Connect.ExcelApp.ActiveWindow.ScrollColumn = 1;
                Connect.ExcelApp.ActiveWindow.ScrollRow = 1;
            }
            catch
            {
                return false;
            }
            finally
            {
                Units.CommFunc.RunExcelApiActionsEnd(true, true, true);
            }
            return true;
        }
        /// <summary>
        /// 取消隐藏所有行和列
        /// </summary>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool Action_CancelHideAllCells()
        {
            try
            {
                // Unhides every row and column on the sheet. Unlike the other actions, this one
                // skips the condition check and records no undo data.
                Units.CommFunc.RunExcelApiActionsStart(XlEnableCancelKey.xlErrorHandler, false, false, false);
                Connect.ExcelApp.GetActiveSheet().Cells.EntireRow.Hidden = false;
                Connect.ExcelApp.GetActiveSheet().Cells.EntireColumn.Hidden = false;
            }
            catch
            {
                return false;
            }
            finally
            {
                Units.CommFunc.RunExcelApiActionsEnd(true, true, true);
            }
            return true;
        }
        #endregion
    }
}
