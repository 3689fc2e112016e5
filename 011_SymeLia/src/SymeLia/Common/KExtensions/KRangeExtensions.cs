/*
 * Guards and clean-up that run before a feature acts on a range: IsStop tells the user to select
 * cells and signals the caller to quit, SingleRange and HasFormula2 classify the range, and
 * DeleteBlank removes empty rows using the host's COUNTA.
 */
using LANLAVAN.Melretro.KLocalhost;
using Microsoft.Office.Interop.Excel;

namespace SymeLia.Common.KExtensions
{
    /// <summary>
    /// 功能执行前对区域的判断
    /// </summary>
    public static class KRangeExtensions
    {
        /// <summary>
        /// 没有有效的区域时提示并返回 true（调用方停止）
        /// </summary>
        public static bool IsStop(Range range)
        {
            if (range.IsRange())
            {
                return false;
            }
            MessageBoxExt.Show("请选择单元格区域。");
            return true;
        }

        /// <summary>
        /// 区域只有一个单元格
        /// </summary>
        public static bool SingleRange(Range range)
        {
            return range.Count == 1;
        }

        /// <summary>
        /// 区域中有公式（全部或部分单元格）
        /// </summary>
        public static bool HasFormula2(this Range range)
        {
            object hasFormula = range.HasFormula;
            // Null or a boxed true counts as having formulas; false or any other value counts as
            // none.
            return hasFormula == null || (hasFormula is bool && (bool)hasFormula);
        }

        /// <summary>
        /// 删除区域内的空行（行内没有任何内容），从下往上删，下方单元格上移
        /// </summary>
        public static void DeleteBlank(this Range range)
        {
            // Walking from the last row up keeps the indices of the rows not yet checked valid,
            // because each Delete shifts only the rows below it. For example, with rows 2 and 3
            // blank in a 5-row range, row 3 is deleted first and row 2 is still row 2.
            for (int i = range.Rows.Count; i >= 1; i--)
            {
                Range row = (Range)range.Rows[i];
                if (Connect.ExcelApp.WorksheetFunction.CountA(row) == 0)
                {
                    row.Delete(XlDirection.xlUp);
                }
            }
        }
    }
}
