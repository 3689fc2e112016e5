/*
 * Holds fixed thresholds as compile-time constants that features read directly.
 */
namespace SymeLia.WpfApp.Common
{
    /// <summary>
    /// 功能使用的固定限值
    /// </summary>
    public static class KConfig
    {
        /// <summary>
        /// Limits that concern workbook contents, such as sheet counts.
        /// </summary>
        public static class ExcelLimit
        {
            /// <summary>
            /// 一次新建的工作表达到这个数量时先提示（处理会很耗时）
            /// </summary>
            public const int Warn_Worksheet_Count = 100;
        }
    }
}
