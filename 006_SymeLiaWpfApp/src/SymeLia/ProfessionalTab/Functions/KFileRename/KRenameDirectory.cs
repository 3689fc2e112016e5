/*
 * Collects the full paths of the folders below a root folder. The private overload lists either
 * the immediate children or every level beneath them. The public overload stops after a set depth.
 * Each call lists a folder's immediate children first, then appends each child's own result in
 * turn. Each call catches and logs its own exceptions, so a folder that cannot be read contributes
 * nothing while its siblings are still collected.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace SymeLia.ProfessionalTab.Functions.KFileRename
{
    /// <summary>
    /// 文件夹重命名类
    /// </summary>
    public class KRenameDirectory
    {
        private static ILog s_log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// 获取指定路径下的所有文件夹（包含子文件夹）的完整路径
        /// </summary>
        /// <param name="path">指定的路径</param>
        /// <returns>包含所有文件夹路径的列表</returns>
        private static List<string> GetDirectories(string path, bool includeSubdirectories)
        {
            List<string> allDirectories = new List<string>();

            try
            {
                // 获取当前目录下的所有文件夹
                allDirectories.AddRange(Directory.GetDirectories(path));

                // When false, only the immediate children of path are returned.
                if (includeSubdirectories)
                {
                    // 递归获取每个子文件夹中的文件夹
                    foreach (string directory in Directory.GetDirectories(path))
                    {
                        // Recursion has no depth limit here. A failure inside a child only empties
                        // that child's part of the list.
                        allDirectories.AddRange(GetDirectories(directory, true));
                    }
                }
            }
            catch (UnauthorizedAccessException ex)
            {
                // Only the exception message is logged, not the stack trace.
                s_log.Error($"Access denied to {path}: {ex.Message}");
            }
            catch (Exception ex)
            {
                s_log.Error($"Error accessing {path}: {ex.Message}");
            }

            return allDirectories;
        }

        /// <summary>
        /// 获取指定路径下的文件夹，指定遍历深度
        /// </summary>
        /// <param name="path"></param>
        /// <param name="maxDepth"></param>
        /// <param name="currentDepth"></param>
        /// <returns></returns>
        public static List<string> GetDirectories(string path, int maxDepth, int currentDepth = 0)
        {
            List<string> directories = new List<string>();

            try
            {
                // 获取当前目录下的文件夹
                string[] subDirectories = Directory.GetDirectories(path);
                directories.AddRange(subDirectories);

                // 如果还未达到最大深度，则继续递归
                if (currentDepth < maxDepth)
                {
                    foreach (string subDir in subDirectories)
                    {
                        directories.AddRange(GetDirectories(subDir, maxDepth, currentDepth + 1));
                    }
                }
            }
            catch (UnauthorizedAccessException ex)
            {
                s_log.Error($"Access denied to {path}: {ex.Message}");
            }
            catch (Exception ex)
            {
                s_log.Error($"Error accessing {path}: {ex.Message}");
            }

            return directories;
        }
    }
}
