/*
 * Stores the shared tool directory once InitConfigFilePath runs; before that
 * SymeLiaCommonDocumentDir is null, so the call must come before any reader.
 */
using SymeLia.Common.KAssemblyInfo;

namespace LANLAVAN.Units
{
    /// <summary>
    /// 配置文件所在目录
    /// </summary>
    public static class ConfigFilePath
    {
        /// <summary>
        /// 工具公共文档目录（动态菜单脚本等）
        /// </summary>
        public static string SymeLiaCommonDocumentDir { get; private set; }

        public static void InitConfigFilePath()
        {
            SymeLiaCommonDocumentDir = KDllHelper.GetToolCommonDir();
        }
    }
}
