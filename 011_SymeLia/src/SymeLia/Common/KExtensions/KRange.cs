using Microsoft.Office.Interop.Excel;

namespace SymeLia.Common.KExtensions
{
    /// <summary>
    /// 区域相关的判断
    /// </summary>
    public class KRange
    {
        /// <summary>
        /// 宿主当前选中的是单元格区域（而不是图形、图表等）
        /// </summary>
        public static bool SelectionIsRange()
        {
            return Connect.ExcelApp != null && Connect.ExcelApp.Selection is Range;
        }
    }
}
