/*
 * Constant lookup keys for the merge result table and the merge-sheets dialog; each key is already
 * the Chinese display text, so it still reads correctly when no translation exists.
 */
namespace LANLAVAN.Lib
{
    /// <summary>
    /// 合并结果表（WinForm.xml）的键
    /// </summary>
    public static class TableKeys
    {
        public const string MergeInfo = "合并信息";
        public const string Workbook = "工作簿";
        public const string Result = "结果";
        public const string Worksheet = "工作表";
    }

    /// <summary>
    /// 合并工作表对话框（Common.xml）的键；没有该键时 GetValue 返回键本身
    /// </summary>
    public static class LocalKeys
    {
        public const string SelectSourceFolder = "选择源文件夹";
        public const string Workbook = "工作簿";
        public const string Fail = "失败";
        public const string NotApplicable = "不适用";
    }
}
