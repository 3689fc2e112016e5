using System;
using System.IO;

namespace SymeLia.Common.KAssemblyInfo
{
    public static class KDllHelper
    {
        /// <summary>
        /// 获取插件 dll 所在目录（SymeLia.Common.dll 与插件各 dll 同目录；按 CodeBase 取原始位置，不取影子复制目录）
        /// </summary>
        public static string GetDllPath()
        {
            return Path.GetDirectoryName(new Uri(typeof(KDllHelper).Assembly.CodeBase).LocalPath);
        }

        /// <summary>
        /// 工具公共目录（用户应用数据目录下的 SymeLia，日志等放在这里），不存在时创建
        /// </summary>
        public static string GetToolCommonDir()
        {
            string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SymeLia");
            Directory.CreateDirectory(dir);
            return dir;
        }
    }
}
