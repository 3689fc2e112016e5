namespace LANLAVAN.Dlg.FormulaAndCalc
{
    /// <summary>
    /// 运算类型
    /// </summary>
    public enum OptType
    {
        /// <summary>
        /// 无运算
        /// </summary>
        None,
        /// <summary>
        /// 加
        /// </summary>
        Add,
        /// <summary>
        /// 减
        /// </summary>
        Subtract,
        /// <summary>
        /// 乘
        /// </summary>
        Multiply,
        /// <summary>
        /// 除
        /// </summary>
        Divide,
        /// <summary>
        /// 平方
        /// </summary>
        Sqr,
        /// <summary>
        /// 开平方
        /// </summary>
        SquareRoot,
    }
}
