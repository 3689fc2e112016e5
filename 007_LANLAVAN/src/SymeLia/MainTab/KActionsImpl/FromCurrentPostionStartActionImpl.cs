/*
 * Scrolls the active window so that the top-left corner of the current selection sits at the
 * top-left of the view, and records the old position so the scroll can be undone. Any exception is
 * logged and the method returns false.
 */
using System;
using LANLAVAN.Language;
using SymeLia.Common;
using SymeLia.Common.KExtensions;
using SymeLia.Common.Units;
using log4net;
using Microsoft.Office.Interop.Excel;
using System.Reflection;
using Range = Microsoft.Office.Interop.Excel.Range;

namespace SymeLia.MainTab.KActionsImpl
{
    /// <inheritdoc />
    public class FromCurrentPostionStartActionImpl : KCommFunc
    {
        private static ILog LocalLogger;

        static FromCurrentPostionStartActionImpl()
        {
            LocalLogger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool DoFormCurrentPositionStart()
        {
            try
            {
                // With xlErrorHandler, pressing Esc or Ctrl+Break while this runs raises an error
                // in the code, which the catch below handles.
                Connect.ExcelApp.EnableCancelKey = XlEnableCancelKey.xlErrorHandler;

                // 检测是否满足条件
                if (
                    !KApplication.CurrentSatisfyCondition(KTrue, KTrue, KTrue, KFalse, KFalse, KFalse, KTrue))
                {
                    return false;
                }

                // The active cell is the starting point, and the loop below lowers it to the
                // smallest row and column of any area.
                var startRow = Connect.ExcelApp.ActiveCell.Row;
                var startCol = Connect.ExcelApp.ActiveCell.Column;

                // The row and the column may come from different areas. For the areas B5:C6 and D2
                // with active cell C6, the result is row 2 and column 2.
                foreach (Range range in ((Range)Connect.ExcelApp.Selection).Areas)
                {
                    if (range.Row < startRow)
                    {
                        startRow = range.Row;
                    }
                    if (range.Column < startCol)
                    {
                        startCol = range.Column;
                    }
                }

                Connect.ExcelApp.ScreenUpdating = false;
                // The position is saved before scrolling and the undo entry is attached after it,
                // so an undo goes back to the view from before the scroll.
                KCommFunc.m_UndoUtilities.SaveCurrentPosition();
                Connect.ExcelApp.ActiveWindow.ScrollRow = startRow;
                Connect.ExcelApp.ActiveWindow.ScrollColumn = startCol;
                KCommFunc.m_UndoUtilities.AttachUndoCurrentPosition(UndoAction.ScrollWindow);
            }
            catch (Exception err)
            {
                LocalLogger.Error(err);
                return false;
            }
            finally
            {
                // Screen updating is always turned back on here, including after the early false
                // return and after a caught error.
                Connect.ExcelApp.ScreenUpdating = true;
            }

            return true;
        }
    }
}
