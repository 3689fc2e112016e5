/*
 * Fluent builder for pre-run checks: each Check method records a setting and returns the same
 * instance for chaining, and Build evaluates them. Build tests in a fixed order, whatever order
 * the methods were called in, stops at the first failure, shows its message and returns false.
 * Protection checks are tri-state: unset, they are skipped; set, the actual state must equal the
 * requested one.
 */
using LANLAVAN.Melretro.KLocalhost;
using Microsoft.Office.Interop.Excel;

namespace SymeLia.Common.KExtensions
{
    /// <summary>
    /// 功能执行前的条件检查，逐项加入后由 Build 按加入顺序检查；第一个不满足的条件以消息框提示并返回 false。
    /// </summary>
    public class KCondition
    {
        private bool m_checkCurrentWorkbook;
        /// <summary>
        /// Null means not requested; a value is the required protection state.
        /// </summary>
        private bool? m_activeSheetProtect;
        private bool? m_activeWorkbookProtect;
        private bool m_checkVisibleWindow;
        private bool m_checkActiveSheet;
        private bool m_checkSelectRange;

        /// <summary>要有活动工作簿（check 为 false 时不检查）</summary>
        public KCondition CheckCurrentWorkbook(bool check = true)
        {
            m_checkCurrentWorkbook = check;
            return this;
        }

        /// <summary>活动工作表的保护状态要等于 isProtect（false：未保护）</summary>
        public KCondition CheckActiveSheetProtect(bool isProtect)
        {
            m_activeSheetProtect = isProtect;
            return this;
        }

        /// <summary>活动工作簿结构的保护状态要等于 isProtect（false：未保护）</summary>
        public KCondition CheckActiveWorkbookProtect(bool isProtect = false)
        {
            m_activeWorkbookProtect = isProtect;
            return this;
        }

        /// <summary>活动表要是工作表（check 为 false 时不检查）</summary>
        public KCondition CheckActiveSheet(bool check = true)
        {
            m_checkActiveSheet = check;
            return this;
        }

        /// <summary>选中的要是单元格区域（check 为 false 时不检查）</summary>
        public KCondition CheckSelectRange(bool check = true)
        {
            m_checkSelectRange = check;
            return this;
        }

        /// <summary>要有可见的工作簿窗口（check 为 false 时不检查）</summary>
        public KCondition CheckVisibleWindow(bool check = true)
        {
            m_checkVisibleWindow = check;
            return this;
        }

        public bool Build()
        {
            Application app = Connect.ExcelApp;
            // A missing application gives a null workbook, so the workbook check fails instead of
            // throwing.
            Workbook workbook = app == null ? null : app.ActiveWorkbook;
            string msg = null;
            if (m_checkCurrentWorkbook && workbook == null)
            {
                msg = "请先打开或新建一个工作簿。";
            }
            else if (m_checkActiveSheet && !KSheet.IsWorksheet(app.ActiveSheet))
            {
                msg = "当前活动表不是工作表。";
            }
            else if (m_checkSelectRange && !KRange.SelectionIsRange())
            {
                msg = "请先选中单元格区域。";
            }
            else if (m_activeSheetProtect.HasValue && workbook != null && app.GetActiveSheet() != null
                && app.GetActiveSheet().ProtectContents != m_activeSheetProtect.Value)
            {
                msg = m_activeSheetProtect.Value ? "当前工作表未受保护。" : "当前工作表受保护，请先撤销工作表保护。";
            }
            else if (m_activeWorkbookProtect.HasValue && workbook != null && workbook.ProtectStructure != m_activeWorkbookProtect.Value)
            {
                msg = m_activeWorkbookProtect.Value ? "当前工作簿结构未受保护。" : "当前工作簿结构受保护，请先撤销工作簿保护。";
            }
            else if (m_checkVisibleWindow && (app == null || app.ActiveWindow == null || !app.ActiveWindow.Visible))
            {
                msg = "没有可见的工作簿窗口。";
            }

            if (msg == null)
            {
                return true;
            }
            MessageBoxExt.Show(msg);
            return false;
        }
    }
}
