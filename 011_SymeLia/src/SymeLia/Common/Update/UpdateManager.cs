/*
 * Stores and reads string flags under a per-user registry key: a write creates the key when it is
 * missing, and a read of a missing key or value gives an empty string.
 */
using Microsoft.Win32;

namespace SymeLia.Common.Update
{
    /// <summary>
    /// 插件与升级程序（SymeLiaUpdate）共用的标记：当前用户注册表 Software\SymeLia\Update 下的字符串值。
    /// </summary>
    public static class UpdateManager
    {
        private const string KeyPath = @"Software\SymeLia\Update";

        public static void Writer(string name, string value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyPath))
            {
                // A null value is stored as an empty string, so Read cannot tell it apart from an
                // absent flag.
                key.SetValue(name, value ?? string.Empty);
            }
        }

        /// <summary>
        /// 没有该标记时返回空字符串
        /// </summary>
        public static string Read(string name)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KeyPath))
            {
                object value = key == null ? null : key.GetValue(name);
                return value == null ? string.Empty : value.ToString();
            }
        }
    }
}
