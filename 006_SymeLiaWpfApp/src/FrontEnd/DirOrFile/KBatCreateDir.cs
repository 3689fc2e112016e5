/*
 * Creates a directory for each path in the list and records one result per path, in input order,
 * without stopping at a failing path. Result holds a Chinese status message. Known error kinds are
 * logged, and only unexpected errors fill Note.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Reflection;


namespace SymeLia.WpfApp.FrontEnd.DirOrFile
{
    public class KBatCreateDir
    {


        private static ILog s_log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        public static List<KBatCreatDirResult> CreateDirs(List<string> dirs)
        {
            List<KBatCreatDirResult> results = new List<KBatCreatDirResult>();
            foreach (string path in dirs)
            {
                KBatCreatDirResult kBatCreatDirResult = new KBatCreatDirResult()
                {
                    DirPath = path,
                };
                // Added before the try, so an empty or failing path still gets its entry.
                results.Add(kBatCreatDirResult); 
                try
                {
                    // Null or empty paths are reported and skipped.
                    if(string.IsNullOrEmpty(path))
                    {
                        kBatCreatDirResult.Result = "要创建的文件夹为空！";
                        continue;
                    }

                    if (!System.IO.Directory.Exists(path))
                    {
                        System.IO.Directory.CreateDirectory(path);
                        kBatCreatDirResult.Result = "成功";
                    }
                    else
                    {
                        kBatCreatDirResult.Result = "文件夹已存在";
                    }
                }
                catch (System.UnauthorizedAccessException ex)
                {
                    s_log.Error(ex);
                    kBatCreatDirResult.Result = "权限不足";
                }
                catch (System.IO.PathTooLongException ex)
                {
                    s_log.Error(ex);
                    kBatCreatDirResult.Result = "路径太长";
                }
                catch (System.IO.IOException ex)
                {
                    s_log.Error(ex);
                    kBatCreatDirResult.Result = "I/O 错误";
                }
                catch (Exception ex)
                {
                    kBatCreatDirResult.Result = "发生错误";
                    kBatCreatDirResult.Note = ex.Message;
                }
            }

            return results;
        }

    }

    /// <summary>
    /// Note is set only when an unexpected exception was caught.
    /// </summary>
    public class KBatCreatDirResult
    {
        public string DirPath { get; set; }
        public string Result { get; set; }
        public string Note { get; set; }
    }
}
