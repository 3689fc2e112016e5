/*
 * Prefix_Suffix is the zero value, so it is the default rule.
 */
namespace SymeLia.WpfApp.Common.SplitWorksheet
{
    /// <summary>
    /// 名称重名重置规则
    /// </summary>
   public enum WorksheetSetNameRule
    {
        Prefix_Suffix,
        Col_Prefix_Suffix
    }
}
