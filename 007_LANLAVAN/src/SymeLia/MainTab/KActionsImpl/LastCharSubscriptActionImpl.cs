/*
 * Sets the last character of each non-empty, non-formula text cell in the used part of the
 * selection to subscript, with undo. The method checks an application condition and saves the
 * target range for undo. It then wraps the Excel calls in a start/end pair and attaches the undo
 * record only after every cell has been processed.
 */
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using Microsoft.Office.Interop.Excel;
using SymeLia.Common;
using SymeLia.Common.KExtensions;
using SymeLia.Common.Units;
using LANLAVAN.Language;
using log4net;

namespace SymeLia.MainTab.KActionsImpl
{
	/// <summary>
	/// 把选区中各文字单元格的最后一个字符设为下标（如 H2 → H₂），可撤销
	/// </summary>
	public class LastCharSubscriptActionImpl : KCommFunc
	{
		#region constructor
		[MethodImpl(MethodImplOptions.NoInlining)]
        public LastCharSubscriptActionImpl()
        {
        }
		#endregion

        private static readonly ILog m_Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// 选区（已用部分）中非公式、非空的单元格，把最后一个字符设为下标；返回处理的个数，失败时为 -1
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int LastCharSubscript()
        {
            if (!KApplication.CurrentSatisfyCondition(KTrue, KTrue, KTrue, KFalse, KTrue, KFalse, KTrue))
            {
                return -1;
            }
            int count = 0;
            try
            {
                Range selection = (Range)Connect.ExcelApp.Selection;
                // Intersecting with UsedRange stops a whole-column selection from walking empty
                // cells; the result is null when the selection lies entirely outside the used
                // range.
                Range cells = Connect.ExcelApp.Intersect(selection, selection.Worksheet.UsedRange);
                if (cells == null)
                {
                    return 0;
                }
                m_UndoUtilities.SaveRangeInfo(cells);
                KApplication.RunExcelApiActionsStart(XlEnableCancelKey.xlErrorHandler);
                foreach (Range cell in cells.Cells)
                {
                    // Value2 as string is null for numbers, dates and booleans, so only text cells
                    // qualify; HasFormula is typed as object, which is why it is tested with
                    // true.Equals.
                    string text = cell.Value2 as string;
                    if (string.IsNullOrEmpty(text) || true.Equals(cell.HasFormula))
                    {
                        continue;
                    }
                    // Characters is 1-based, so starting at text.Length picks the final character:
                    // for "H2", Characters[2, 1] is the "2".
                    cell.Characters[text.Length, 1].Font.Subscript = true;
                    count++;
                }
                m_UndoUtilities.AttachUndoRangeInfo(UndoAction.Undo_btnLastCharSubscript);
            }
            catch (System.Exception err)
            {
                m_Logger.Error(err);
                // Cells already changed stay changed, but no undo record is attached and the
                // running count is discarded.
                return -1;
            }
            finally
            {
                // Runs on every exit from the try block, including the early return 0 path.
                KApplication.RunExcelApiActionsEnd();
            }
            return count;
        }
	}
}
