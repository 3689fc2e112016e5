namespace LANLAVAN.Dlg.CellAndRange
{
    /// <summary>
    /// 取位期舍位方式
    /// </summary>
    public enum RoundingMode
    {
        /// <summary>
        /// 向上舍去
        /// </summary>
        RoundUp,
        /// <summary>
        /// 向下舍去
        /// </summary>
        RoundDown,
        /// <summary>
        /// 四舍五入
        /// </summary>
        RoundHalfUp,
        /// <summary>
        /// 四舍六入五单双
        /// </summary>
        RoundHalfEven
    }
}
