using Microsoft.Office.Interop.Excel;
using SymeLia.Common.KAssemblyInfo;

namespace SymeLia.Common
{
    /// <summary>
    /// 插件辅助工具的信息：工具目录（xll、KWrapper 等与插件 dll 同目录）、已打开的辅助宏工作簿。
    /// </summary>
    public class ExcelToolsInfo
    {
        /// <summary>
        /// 辅助宏工作簿（KRegistryConfig.SYMELIA_TEMPLATE）
        /// </summary>
        public Workbook AddinMarcoWorkbook { get; set; }

        /// <summary>
        /// 是否保存窗体的输入信息
        /// </summary>
        public bool IsSaveWinformInfo { get; set; } = true;

        public static string GetToolPath()
        {
            return KDllHelper.GetDllPath();
        }
    }
}
