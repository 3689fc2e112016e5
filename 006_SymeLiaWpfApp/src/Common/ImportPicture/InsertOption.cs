namespace SymeLia.WpfApp.Common.ImportPicture
{
    /// <summary>
    /// 选中的类型
    /// </summary>
    public enum PictureSizeType
    {
        /// <summary>
        /// 原始大小
        /// </summary>
        OriginalSize,

        /// <summary>
        /// 单元格大小
        /// </summary>
        CellSize,

        /// <summary>
        /// 单元格优先，适合宽度优先
        /// </summary>
        CellHighPrioritySize,

        /// <summary>
        /// 单元格优先，适合高度优先
        /// </summary>
        CellWidthPrioritySize,

        /// <summary>
        /// 自定义大小
        /// </summary>
        CustomSize
    }

    /// <summary>
    /// Which form of the picture's file name is written as the label.
    /// </summary>
    public enum MarkContentType
    {
        FullPath,
        PicNameAndExtName,
        OnlyPicName
    }
    /// <summary>
    /// Where the label is placed relative to the picture's cell.
    /// </summary>
    public enum MarkPositionType
    {
        Up,
        Bottom,
        Left,
        Right,
        CurrentCell
    }

    /// <summary>
    /// Whether results are written into the source range or a separate target range.
    /// </summary>
    public enum OutputType
    {
        SouceRegion,
        TargetRegion
    }
}
