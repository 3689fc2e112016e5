/*
 * Renames each directory in a map of source path to target path and returns one result per map
 * entry, in the map's enumeration order. Every pair is handled on its own: a missing source, an
 * existing target or an exception sets that pair's status text and the loop moves on. Exceptions
 * are logged and never leave the method. Note is never set here.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace SymeLia.ProfessionalTab.Functions.KFileRename
{
    /// <summary>
    /// 批量重命名文件夹
    /// </summary>
    public class KBatRenameDir
    {
        private static ILog s_log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// 重命名 路径
        /// </summary>
        /// <param name="dirs">key 原路径 value 新路径</param>
        /// <returns></returns>
        public static List<KBatRenameDirResult> RenameDirs(Dictionary<string, string> dirs)
        {
            var list = new List<KBatRenameDirResult>();
            foreach (var kvp in dirs)
            {
                KBatRenameDirResult result = new KBatRenameDirResult { DirPath = kvp.Key };
                // The result is added before the try block, so a pair whose move throws still
                // appears in the list. Only Result is filled in later, by whichever branch or
                // catch runs.
                list.Add(result);
                try
                {
                    if (Directory.Exists(kvp.Key))
                    {
                        // An existing target is reported and left alone, so the source is never
                        // moved into or over it.
                        if (!Directory.Exists(kvp.Value))
                        {
                            Directory.Move(kvp.Key, kvp.Value);
                            result.Result = "成功";
                        }
                        else
                        {
                            result.Result = "目标文件夹已存在";
                        }
                    }
                    else
                    {
                        result.Result = "源文件夹不存在";
                    }
                }
                catch (UnauthorizedAccessException ex)
                {
                    s_log.Error(ex);
                    result.Result = "权限不足";
                }
                catch (IOException ex)
                {
                    s_log.Error(ex);
                    result.Result = "I/O 错误";
                }
                catch (Exception e)
                {
                    s_log.Error(e);
                    result.Result = "发生错误";
                }
            }
            return list;
        }
    }

    /// <summary>
    /// 用于记录批量重命名文件夹操作的结果
    /// </summary>
    public class KBatRenameDirResult
    {
        /// <summary>
        /// 文件夹路径
        /// </summary>
        public string DirPath { get; set; }
        /// <summary>
        /// 结果
        /// </summary>
        public string Result { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Note { get; set; }
    }
}
