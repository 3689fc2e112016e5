/*
 * Keeps one restore action per command key in a dictionary. Each Save* method reads the current
 * Excel state, captures it in a closure and stores it under its key, replacing any earlier one, so
 * Save must run before the operation changes anything. Attach* passes OnUndo a macro name built
 * from the helper template name and Undo plus the key. Run removes the action before invoking it
 * and logs exceptions instead of rethrowing them.
 */
using System;
using System.Collections.Generic;
using log4net;
using Microsoft.Office.Interop.Excel;
using SymeLia.Common.KRegistry;

namespace SymeLia.Common.Units
{
    /// <summary>
    /// 插件操作的撤销：操作前保存状态（Save*），操作后向宿主登记撤销（Attach*，Application.OnUndo 指向
    /// 辅助宏工作簿中回调插件 Undo(cmd) 的宏）。Undo* 恢复对应命令保存的状态，恢复一次后即作废；
    /// 没有保存过状态的命令不做任何事。
    /// </summary>
    public class UndoUtilities
    {
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// 命令名（ComConnectBase.Undo 的 cmd）→ 恢复动作
        /// </summary>
        private readonly Dictionary<string, Action> m_undoSteps = new Dictionary<string, Action>();

        /// <summary>
        /// Each Undo* method only passes its command key to Run, so calling one a second time, or
        /// before any Save, is a no-op.
        /// </summary>
        public void UndoActiveCellInfo() { Run("ActiveCellInfo"); }
        public void UndoCurrentPosition() { Run("CurrentPosition"); }
        public void UndoWorkbooksStatus() { Run("WorkbooksStatus"); }
        public void UndoRangeInfo() { Run("RangeInfo"); }
        public void UndoCurrentWorkbook() { Run("CurrentWorkbook"); }
        public void UndoSelectSheets() { Run("SelectSheets"); }
        public void UndoSheetsVisibleInfo() { Run("SheetsVisibleInfo"); }
        public void UndoSortSheetsInfo() { Run("SortSheetsInfo"); }
        public void UndoBatRenameSheetsInfo() { Run("BatRenameSheetsInfo"); }

        /// <summary>
        /// 保存当前窗口的滚动位置和选区，供 UndoCurrentPosition 恢复
        /// </summary>
        public void SaveCurrentPosition()
        {
            // The scroll position is written back to this captured window object, not to whatever
            // window is active when the undo runs.
            Window window = Connect.ExcelApp.ActiveWindow;
            int scrollRow = window.ScrollRow;
            int scrollColumn = window.ScrollColumn;
            // Selection is null when something other than cells is selected, such as a shape, and
            // then only scrolling is restored.
            Range selection = Connect.ExcelApp.Selection as Range;
            m_undoSteps["CurrentPosition"] = () =>
            {
                window.ScrollRow = scrollRow;
                window.ScrollColumn = scrollColumn;
                if (selection != null)
                {
                    selection.Select();
                }
            };
        }

        public void AttachUndoCurrentPosition(object undoText)
        {
            AttachUndo(undoText, "CurrentPosition");
        }

        /// <summary>
        /// 保存区域（未给出时为 sheet 或活动工作表的已用区域）各单元格的内容（公式或值），供 UndoRangeInfo 恢复
        /// </summary>
        public void SaveRangeInfo(object range = null, object sheet = null)
        {
            Range target = range as Range;
            if (target == null)
            {
                _Worksheet worksheet = (sheet ?? Connect.ExcelApp.ActiveSheet) as _Worksheet;
                // A target that is not a worksheet, such as a chart sheet, drops any older
                // RangeInfo step, so a later UndoRangeInfo does nothing instead of restoring cells
                // saved earlier.
                if (worksheet == null)
                {
                    m_undoSteps.Remove("RangeInfo");
                    return;
                }
                target = worksheet.UsedRange;
            }
            m_undoSteps["RangeInfo"] = SaveCells(target);
        }

        public void AttachUndoRangeInfo(object undoText)
        {
            AttachUndo(undoText, "RangeInfo");
        }

        /// <summary>
        /// 保存活动工作簿每张工作表已用区域的内容，供 UndoCurrentWorkbook 恢复
        /// </summary>
        public void SaveCurrentWorkbook()
        {
            List<Action> sheets = new List<Action>();
            // Only _Worksheet items are saved; each sheet's UsedRange is snapshotted now, and the
            // undo replays the sheets in workbook order.
            foreach (object sheet in Connect.ExcelApp.ActiveWorkbook.Worksheets)
            {
                _Worksheet worksheet = sheet as _Worksheet;
                if (worksheet != null)
                {
                    sheets.Add(SaveCells(worksheet.UsedRange));
                }
            }
            m_undoSteps["CurrentWorkbook"] = () => sheets.ForEach(restore => restore());
        }

        public void AttachUndoCurrentWorkbook(object undoText)
        {
            AttachUndo(undoText, "CurrentWorkbook");
        }

        /// <summary>
        /// 保存活动窗口中选定的工作表（工作组）和活动表，供 UndoSelectSheets 恢复
        /// </summary>
        public void SaveSelectSheets()
        {
            List<object> sheets = new List<object>();
            foreach (object sheet in Connect.ExcelApp.ActiveWindow.SelectedSheets)
            {
                sheets.Add(sheet);
            }
            object active = Connect.ExcelApp.ActiveSheet;
            m_undoSteps["SelectSheets"] = () =>
            {
                // The first Select(true) replaces the selection and each later Select(false)
                // extends it, rebuilding the group; the sheet that was active is activated last.
                bool replace = true;
                foreach (dynamic sheet in sheets)
                {
                    sheet.Select(replace);
                    replace = false;
                }
                ((dynamic)active).Activate();
            };
        }

        public void AttachUndoSelectSheets(object undoText)
        {
            AttachUndo(undoText, "SelectSheets");
        }

        /// <summary>
        /// 保存活动工作簿各表的名称，供 UndoBatRenameSheetsInfo 恢复
        /// </summary>
        public void SaveBatRenameSheetsInfo()
        {
            List<Tuple<object, string>> names = new List<Tuple<object, string>>();
            foreach (dynamic sheet in Connect.ExcelApp.ActiveWorkbook.Sheets)
            {
                names.Add(Tuple.Create((object)sheet, (string)sheet.Name));
            }
            // Two passes are needed for a swap: if A and B were renamed to B and A, setting the
            // first back to A would clash with the second, which is still called A. The temporary
            // name is a 32-hex-digit GUID cut to 30 characters, within Excel's 31-character limit
            // for sheet names.
            m_undoSteps["BatRenameSheetsInfo"] = () =>
            {
                // 先改为临时名，避免恢复时与其他表的新名重名
                foreach (Tuple<object, string> name in names)
                {
                    ((dynamic)name.Item1).Name = Guid.NewGuid().ToString("N").Substring(0, 30);
                }
                foreach (Tuple<object, string> name in names)
                {
                    ((dynamic)name.Item1).Name = name.Item2;
                }
            };
        }

        public void AttachUndoBatRenameSheetsInfo(object undoText)
        {
            AttachUndo(undoText, "BatRenameSheetsInfo");
        }

        /// <summary>
        /// 保存工作簿中工作表的顺序，供 UndoSortSheetsInfo 恢复
        /// </summary>
        public void SaveSortSheetsInfo(object workbook)
        {
            dynamic book = workbook;
            List<object> sheets = new List<object>();
            foreach (object sheet in book.Sheets)
            {
                sheets.Add(sheet);
            }
            // Moving sheets from last to first, each in front of the current first sheet, rebuilds
            // the saved order. For saved X, Y, Z, Z goes first, then Y before Z, then X before Y.
            // book.Sheets[1] is read again on every pass.
            m_undoSteps["SortSheetsInfo"] = () =>
            {
                for (int i = sheets.Count - 1; i >= 0; i--)
                {
                    ((dynamic)sheets[i]).Move(book.Sheets[1], Type.Missing);
                }
            };
        }

        public void AttachUndoSortSheetsInfo(object undoText)
        {
            AttachUndo(undoText, "SortSheetsInfo");
        }

        /// <summary>
        /// 显示设置应用到活动工作簿的所有工作表（撤销时恢复活动工作簿的窗口）
        /// </summary>
        public static bool IsApplyAllSheets { get; set; }

        /// <summary>
        /// 显示设置应用到所有打开的工作簿（撤销时恢复每个工作簿的窗口）
        /// </summary>
        public static bool IsApplyAllBooks { get; set; }

        /// <summary>
        /// 保存 Excel 的显示设置（程序级设置、各工作簿的对象显示和第一个窗口的显示项），供撤销“ViewSetInfo”恢复
        /// </summary>
        public void SaveViewSetInfo()
        {
            // The application-level flags are read once here; for each workbook, only the settings
            // of its first window are captured.
            Application app = Connect.ExcelApp;
            bool statusBar = app.DisplayStatusBar, formulaBar = app.DisplayFormulaBar, fullScreen = app.DisplayFullScreen;
            XlCommentDisplayMode commentIndicator = app.DisplayCommentIndicator;
            Workbook activeBook = app.ActiveWorkbook;
            List<Action> books = new List<Action>();
            foreach (Workbook book in app.Workbooks)
            {
                Workbook current = book;
                Window w = book.Windows[1];
                XlDisplayDrawingObjects drawingObjects = book.DisplayDrawingObjects;
                bool gridlines = w.DisplayGridlines, headings = w.DisplayHeadings, formulas = w.DisplayFormulas, zeros = w.DisplayZeros,
                    hScroll = w.DisplayHorizontalScrollBar, vScroll = w.DisplayVerticalScrollBar, tabs = w.DisplayWorkbookTabs;
                books.Add(() =>
                {
                    // IsApplyAllBooks is read when the undo runs, not when the state is saved;
                    // unless it is set, only the workbook that was active at save time gets its
                    // settings back.
                    if (!IsApplyAllBooks && current != activeBook)
                    {
                        return;
                    }
                    current.DisplayDrawingObjects = drawingObjects;
                    w.DisplayGridlines = gridlines;
                    w.DisplayHeadings = headings;
                    w.DisplayFormulas = formulas;
                    w.DisplayZeros = zeros;
                    w.DisplayHorizontalScrollBar = hScroll;
                    w.DisplayVerticalScrollBar = vScroll;
                    w.DisplayWorkbookTabs = tabs;
                });
            }
            // The step is stored under the ActiveCellInfo key, which is the key UndoActiveCellInfo
            // passes to Run.
            m_undoSteps["ActiveCellInfo"] = () =>
            {
                app.DisplayStatusBar = statusBar;
                app.DisplayFormulaBar = formulaBar;
                app.DisplayFullScreen = fullScreen;
                app.DisplayCommentIndicator = commentIndicator;
                books.ForEach(restore => restore());
            };
        }

        /// <summary>
        /// 登记显示设置的撤销（宏命令 ViewSetInfo，由 UndoActiveCellInfo 恢复）
        /// </summary>
        public void AttachUndoViewSetInfo(object undoText)
        {
            AttachUndo(undoText, "ViewSetInfo");
        }

        /// <summary>
        /// 保存各工作簿窗口和工作表的可见状态，供 UndoWorkbooksStatus 恢复
        /// </summary>
        public void SaveWorkbooksStatus()
        {
            List<Action> states = new List<Action>();
            foreach (Window window in Connect.ExcelApp.Windows)
            {
                Window w = window;
                bool visible = window.Visible;
                states.Add(() => w.Visible = visible);
            }
            foreach (Workbook book in Connect.ExcelApp.Workbooks)
            {
                foreach (object sheet in book.Sheets)
                {
                    dynamic s = sheet;
                    // Visible sheets are inserted at the front and all other states are appended.
                    // For window W, visible S1 and hidden S2, the list runs S1, W, S2. Visible
                    // sheets end up in reverse of the order they were found.
                    int visible = (int)s.Visible;
                    // 先恢复可见的表，避免隐藏时工作簿里没有可见表
                    states.Insert(visible == (int)XlSheetVisibility.xlSheetVisible ? 0 : states.Count,
                        () => s.Visible = (XlSheetVisibility)visible);
                }
            }
            m_undoSteps["WorkbooksStatus"] = () => states.ForEach(restore => restore());
        }

        public void AttachUndoWorkbooksStatus(object undoText)
        {
            AttachUndo(undoText, "WorkbooksStatus");
        }

        /// <summary>
        /// 记下区域各单元格的数字格式和公式（有公式时）或值，返回先写回格式、再写回它们的动作（文本仍写成文本）
        /// </summary>
        private static Action SaveCells(Range range)
        {
            List<Tuple<Range, bool, object, object>> cells = new List<Tuple<Range, bool, object, object>>();
            foreach (Range cell in range.Cells)
            {
                // The type test keeps a HasFormula result that is not a bool from being unboxed;
                // such a result counts as no formula.
                bool hasFormula = cell.HasFormula is bool && (bool)cell.HasFormula;
                object value = cell.Value2, format = cell.NumberFormat;
                // Text in a cell not formatted as "@" is saved with a leading apostrophe so Excel
                // keeps it as text when it is restored: "001" goes back as '001 instead of
                // becoming the number 1.
                cells.Add(Tuple.Create(cell, hasFormula, hasFormula ? (object)cell.Formula : value is string && !"@".Equals(format) ? "'" + value : value, format));
            }
            return () =>
            {
                foreach (Tuple<Range, bool, object, object> cell in cells)
                {
                    // The number format is written before the content so the restored value is
                    // interpreted under the original format.
                    cell.Item1.NumberFormat = cell.Item4;
                    if (cell.Item2)
                    {
                        cell.Item1.Formula = cell.Item3;
                    }
                    else
                    {
                        cell.Item1.Value2 = cell.Item3;
                    }
                }
            };
        }

        /// <summary>
        /// 清除所有未用的撤销步骤
        /// </summary>
        public void Clear()
        {
            m_undoSteps.Clear();
        }

        private void Run(string cmd)
        {
            Action undo;
            if (!m_undoSteps.TryGetValue(cmd, out undo))
            {
                return;
            }
            // The step is removed before it runs, so even one that throws is used up; its
            // exception only reaches the log.
            m_undoSteps.Remove(cmd);
            try
            {
                undo();
            }
            catch (Exception err)
            {
                log.Error(err);
            }
        }

        /// <summary>
        /// 在宿主的“撤销”中登记本次操作；宿主不支持时只能通过 Undo(cmd) 撤销
        /// </summary>
        private static void AttachUndo(object undoText, string cmd)
        {
            // For example, command RangeInfo becomes the macro UndoRangeInfo in the quoted
            // template workbook. The call goes through dynamic, so a host without OnUndo fails at
            // run time and that failure is only logged.
            try
            {
                ((dynamic)Connect.ExcelApp).OnUndo(LANLAVAN.Language.CommonHelper.GetValue(undoText.ToString()), "'" + KRegistryConfig.SYMELIA_TEMPLATE + "'!Undo" + cmd);
            }
            catch (Exception err)
            {
                log.Error(err);
            }
        }
    }
}
