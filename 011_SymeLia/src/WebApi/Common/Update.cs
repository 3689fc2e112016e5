/*
 * Reports this assembly's version string, preferring the file version stored in the DLL.
 */
using System.Diagnostics;

namespace WebApi.Common
{
    /// <summary>
    /// 客户端程序版本信息。
    /// </summary>
    public static class Update
    {
        /// <summary>
        /// 本程序集的文件版本，没有文件版本时用程序集版本。
        /// </summary>
        public static string GetDllVersion()
        {
            var assembly = typeof(Update).Assembly;
            string fileVersion = FileVersionInfo.GetVersionInfo(assembly.Location).FileVersion;
            return string.IsNullOrEmpty(fileVersion) ? assembly.GetName().Version.ToString() : fileVersion;
        }
    }
}
