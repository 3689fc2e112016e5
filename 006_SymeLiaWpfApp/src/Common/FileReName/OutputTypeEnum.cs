namespace SymeLia.WpfApp.Common.FileReName
{
    /// <summary>
    /// How file information is written to the sheet: separate fields, or one full path.
    /// </summary>
    public enum OutputType
    {
        /// <summary>
        /// 分字段
        /// </summary>
        SplitField,

        /// <summary>
        /// 完整路径
        /// </summary>
        FullPath,
    }

    /// <summary>
    /// Whether rename text omits the extension or keeps it.
    /// </summary>
    public enum OutputRenameType
    {
        /// <summary>
        /// 详细信息，不包含扩展名
        /// </summary>
        DetailInfo,

        /// <summary>
        /// 完整信息
        /// </summary>
        FullInfo,
    }
}
