namespace LANLAVAN.Dlg.WorkbookAndSheets
{
    /// <summary>
    /// 工作表命名规则
    /// </summary>
    internal enum WorksheetNamingRule
    {
        /// <summary>
        /// 各个工作表的命名和被拆分的工作表相同
        /// </summary>
        SourceWorksheetName,
        /// <summary>
        /// 工作表的名称使用被拆分的工作簿和被拆分的工作表命名
        /// </summary>
        SourceWorkbook_WorkeheetName,
        /// <summary>
        /// 工作表的名称就是被拆分的工作簿的名称
        /// </summary>
        SourceWorkbookName,
    }
}
