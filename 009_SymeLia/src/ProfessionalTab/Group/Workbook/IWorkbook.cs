namespace SymeLia.ProfessionalTab.Group.Workbook
{
    /// <summary>
    /// Each value names a source and target format pair for a conversion job.
    /// </summary>
    public enum ConvertType
    {
        Xls2XlsmOrXlsx = 0,
        Xlsm2Xls = 1,
        File2Pdf = 2
    }

    /// <summary>
    /// 相同文件替换规则
    /// </summary>
    public enum SameFileReplaceRule
    {
        /// <summary>
        /// 强制替换
        /// </summary>
        ForceReplace = 0,
        /// <summary>
        /// 替换并保留文件
        /// </summary>
        ReplaceAndKeepDstFile = 1,
        /// <summary>
        /// 取消替换, 跳过
        /// </summary>
        Skip = 2,
    };

    /// <summary>
    /// Unkown is 0, so a result that is never set reads as unknown.
    /// </summary>
    public enum OutputResultType
    {
        Unkown = 0,
        Pass = 1,
        Fail = 2,
        Skip = 3
    }
}
