using System.IO;
using SymeLia.Common.KAssemblyInfo;

namespace SymeLia.Common.I18N
{
    /// <summary>
    /// 功能区 XML 文件的位置（插件 dll 目录下的 Ribbon 目录）。标签、提示按语言由 getLabel 等回调取得，
    /// 所以 XML 不分语言。customUI 2006/01 的写法 Excel 2007、Excel 2010 以上和 WPS 都接受，三者用同一个文件。
    /// </summary>
    public static class I18Config
    {
        private const string RibbonDir = "Ribbon";
        private const string RibbonFile = "Ribbon.xml";

        /// <summary>
        /// Excel 2010 及以上
        /// </summary>
        public static string GetRibbonFile()
        {
            return Path.Combine(KDllHelper.GetDllPath(), RibbonDir, RibbonFile);
        }

        /// <summary>
        /// Excel 2007
        /// </summary>
        public static string GetRibbon2007File()
        {
            return GetRibbonFile();
        }

        /// <summary>
        /// WPS 表格
        /// </summary>
        public static string GetWpsRibbonFile()
        {
            return GetRibbonFile();
        }
    }
}
