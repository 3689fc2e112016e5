/*
 * Holds the split dialog's choices as plain auto-properties with no checks, so readers must
 * validate them. For example, WaitSplitItems is null until assigned, and TargetDataSource holds a
 * live Excel Range.
 */
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;

namespace SymeLia.MainTab.Dlg.WorkbookAndSheets.Model
{
    /// <summary>
    /// 拆分工作表对话框的当前设置：数据区域、表头行数、待拆分项（拆分字段的值，双字段时为“主值-次值”）、拆分方式、结果文件夹
    /// </summary>
    public class SplitSheetDataModel
    {
        public Range TargetDataSource { get; set; }
        public bool IsContainsHeaderLine { get; set; }
        public int HeaderLineCount { get; set; }
        public List<string> WaitSplitItems { get; set; }
        public SplitOption SplitOption { get; set; }
        public bool FormulaConvertValue { get; set; }
        public bool IgnoreFormat { get; set; }
        public string SelectDirPath { get; set; }
    }
}
