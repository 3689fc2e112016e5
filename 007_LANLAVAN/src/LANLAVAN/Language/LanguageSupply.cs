/*
 * Fixed Chinese prompts for the merge dialogs: no workbook selected, merge finished, and a request
 * to choose a folder.
 */
namespace LANLAVAN.Language
{
    /// <summary>
    /// 合并工作簿对话框的提示文字
    /// </summary>
    public static class LanguageSupply
    {
        public const string NoBookWasSelected = "没有选择要合并的工作簿！";
        public const string MergeSuccess = "合并完成！";
    }

    public static class Langu64
    {
        public const string TipSelectPath = "请选择文件夹！";
    }
}
