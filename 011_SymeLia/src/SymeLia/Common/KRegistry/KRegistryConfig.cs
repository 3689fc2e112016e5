namespace SymeLia.Common.KRegistry
{
    /// <summary>
    /// 插件在宿主中使用的固定名称
    /// </summary>
    public static class KRegistryConfig
    {
        /// <summary>
        /// 辅助宏工作簿（插件 dll 同目录），按此名称在宿主已打开的工作簿中查找
        /// </summary>
        public const string SYMELIA_TEMPLATE = "SymeLia.xlam";
    }
}
