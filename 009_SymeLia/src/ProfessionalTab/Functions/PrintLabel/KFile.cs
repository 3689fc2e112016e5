/*
 * Builds a random path in the temp folder from 32 hex digits (a GUID without hyphens) plus
 * extName, which must include its leading dot.
 */
using System;
using System.IO;

namespace SymeLia.ProfessionalTab.Functions.PrintLabel
{
    /// <summary>
    /// 临时文件
    /// </summary>
    public static class KFile
    {
        /// <summary>
        /// 临时目录下一个随机的、扩展名为 extName（如 ".png"）的文件名（文件不创建）
        /// </summary>
        public static string GetTempPathRandomFile(string extName)
        {
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + extName);
        }
    }
}
