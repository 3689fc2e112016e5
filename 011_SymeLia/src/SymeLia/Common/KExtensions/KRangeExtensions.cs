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
            return hasFormula == null || (hasFormula is bool && (bool)hasFormula);
        }
    }
}
