namespace SymeLia.MainTab.Dlg.WorkbookAndSheets.Model
{
    /// <summary>
    /// 拆分方式
    /// </summary>
    public enum SplitOption
    {
        /// <summary>
        /// 以当前工作宾为拆分依据将拆分出的各个子工作簿另存为当前工作簿所在的文件夹
        /// </summary>
        AllSplitItemSaveasCurrentWorkbook,
        /// <summary>
        /// 以当前工作宾为拆分依据将拆分出的各个子工作簿均另存为新工作簿
        /// </summary>
        AllSplitItemSaveasNewWorkbook,
        /// <summary>
        /// 将主字段值相同的放到一个工作簿中将次字段的值相同的放到一个工作表中
        /// 例如：指定“部门”为主字段、指定“职位”为次字段，为各个“部门”创建的工作簿中，“职位”相同的人员都会位于同一个工作表中。
        /// </summary>
        ParimaryField2NewWorkbook_MinorField2Worksheet
    }
}
