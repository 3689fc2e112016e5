namespace LANLAVAN.Model
{
    /// <summary>
    /// 查找空白单元格的规则
    /// </summary>
    public enum SelectType
    {
        /// <summary>
        /// 空白单元格的左（右）侧有数据时向上填充（不合并单元格，适用于反加合并单元格）
        /// </summary>
        BlankCell_Up_NoNullValue,
        /// <summary>
        /// 空白单元格的上（下）侧有数据时向左填充
        /// </summary>
        BlankCell_Left_NoBlankValue,
        /// <summary>
        /// 空白单元格的上（下）侧有指定的字符（字符串）时向左填充
        /// </summary>
        Custom_Character
    }
}
