/*
 * Renames files listed in worksheet cells and writes a per-file report back to the sheet. The
 * Range overload reads old and new names from two selections, the list overload pairs them into
 * ReNameInfo items, and the private overload checks each pair, moves the file by copy-then-delete
 * and collects a ReNameItemInfo. Each public overload stores the anchor cell first, and
 * WriteResult later writes relative to it. A failing file does not stop the loop; its reason goes
 * into FailNote.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using SymeLia.Common;
using SymeLia.Common.Units;
using log4net;
using Microsoft.Office.Interop.Excel;
 
namespace SymeLia.WpfApp.Common.FileReName
{
    public class KFileRename
    {
        private static readonly ILog s_log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Anchor for the report; set at the start of each public Rename call and read by
        /// WriteResult.
        /// </summary>
        private Range m_RightTopRange;

        private static string s_scrFileNoExists = "源文件不存在！";
        private static string s_dstFileExists = "目标文件已存在！";
        private static string s_deleteFileError = "删除旧文件出错！";
        private static string s_dst_fileInvalid = "目标文件名非法！";

        private static string s_file_taken_up = "文件被占用";
        private static string s_file_sameas = "文件名相同 或 新文件名为空！";


        /// <summary>
        /// If either selection is null or their cell counts differ, a message is shown and nothing
        /// is renamed.
        /// </summary>
        public void Rename(Range range,OutputRenameType outputRenameType,
            Range sourceRange, Range targetRange,
            bool newFileExistDelete)
        {
            m_RightTopRange = range;
            if (sourceRange == null)
            {
            
                MessageBoxExt.Show("请选择好要重命名的文件列表", null);
                return;
            }
            if (targetRange == null)
            {
              
                MessageBoxExt.Show("请选择好重命名后的文件列表", null);
                return;
            }

            if (sourceRange.Cells.Count != targetRange.Cells.Count)
            {
              
                MessageBoxExt.Show("请保证重命名前后的选中的区域内单元格数相同", null);
                return;
            }

            List<string> oldFiles = new List<string>();
            var isTitle = true;
            // The first cell of each selection is skipped as a header, and the k-th old name pairs
            // with the k-th new name; with A1:A4 and B1:B4, A1 and B1 are dropped and three pairs
            // remain.
            foreach (Range range_ in sourceRange.Cells)
            {
                if (isTitle)
                {
                    isTitle = false;
                    continue;
                }
                oldFiles.Add(range_.Value);
            }


            List<string> newFiles = new List<string>();
            isTitle = true;
            int i = 0;
            foreach (Range range_ in targetRange.Cells)
            {
                if (isTitle)
                {
                    isTitle = false;
                    continue;
                }
                var value = range_.Value;
                // An empty target cell falls back to the matching old name, which the private
                // Rename then reports as the same-name failure instead of renaming.
                if (string.IsNullOrEmpty(value))
                {
                    value = oldFiles[i];
                }
                newFiles.Add(value);
                
                i++;
            }

            Rename(m_RightTopRange, outputRenameType, oldFiles, newFiles, newFileExistDelete);
        }
        /// <summary>
        /// Pairs names by position; newFiles must hold at least as many entries as oldFiles, and
        /// extra new names are ignored.
        /// </summary>
        public void Rename(Range range,OutputRenameType outputRenameType,List<string> oldFiles, List<string> newFiles, bool newFileExistDelete)
        {
            m_RightTopRange = range;
            var i = 0;
            List<ReNameInfo> reNames_= new List<ReNameInfo>();
            foreach (var file in oldFiles)
            {
                var reNameInfo = new ReNameInfo()
                {
                    OldName = file,
                    NewName = newFiles[i++]
                };
                reNames_.Add(reNameInfo);
            }
            Rename(outputRenameType, reNames_, newFileExistDelete);
        }

        /// <summary>
        /// Checks each pair in order and stops at the first failure: identical names, missing
        /// source, existing target, invalid target path, locked source, directory creation. Result
        /// starts false from the ReNameItemInfo constructor, so only a finished copy and delete
        /// makes it true.
        /// </summary>
        private void Rename(OutputRenameType outputRenameType, List<ReNameInfo> files, bool newFileExistDelete)
        {
            var results = new List<ReNameItemInfo>();
            foreach (var file in files)
            {
                var reNameItem = new ReNameItemInfo(file);
                results.Add(reNameItem);
                if (string.Equals(file.OldName, file.NewName))
                {
                    reNameItem.Result = false;
                    reNameItem.FailNote = s_file_sameas;
                    continue;
                }
                if (!File.Exists(file.OldName))
                {
                    reNameItem.FailNote = s_scrFileNoExists;
                    continue;
                }
                // The case-insensitive comparison keeps a case-only rename such as a.txt to A.txt
                // from treating the source itself as an existing target and deleting it.
                if (File.Exists(file.NewName) && !string.Equals(file.OldName, file.NewName, StringComparison.OrdinalIgnoreCase))
                {
                    if (newFileExistDelete)
                    {
                        try
                        {
                            File.Delete(file.NewName);
                        }
                        catch (Exception ex)
                        {
                            s_log.Error(ex);
                            reNameItem.FailNote = s_deleteFileError;
                            continue;
                        }
                    }
                    else
                    {
                        reNameItem.FailNote = s_dstFileExists;
                        continue;
                    }

                }
                if (!KIO.IsValidFilePath(file.NewName))
                {
                    reNameItem.Result = false;
                    reNameItem.FailNote = s_dst_fileInvalid;
                    continue;
                }

                // Opening the source exclusively fails while another process holds it, so a file
                // in use is reported rather than moved.
                if (!IsFileCanRename(file.OldName))
                {
                    reNameItem.Result = false;
                    reNameItem.FailNote = file.OldName + s_file_taken_up;
                    continue;
                }

                // 反正自动创建文件夹
                try
                {
                    CreateDir(file.NewName);
                }
                catch (Exception createDirEx)
                {
                    s_log.Error(createDirEx);
                    reNameItem.Result = false;
                    reNameItem.FailNote = "创建文件夹出错！" + createDirEx.Message;
                    continue;
                }

                try
                {
                    // The source is deleted only after the copy succeeded, so a failed copy leaves
                    // the original in place.
                    File.Copy(file.OldName, file.NewName, newFileExistDelete);
                    File.Delete(file.OldName);
                    reNameItem.Result = true;
                }
                catch (Exception moveEx)
                {
                    s_log.Error(moveEx);
                    reNameItem.Result = false;
                    reNameItem.FailNote = moveEx.Message;
                }
                
            }


            // 输出到Range对应的Sheet里。
            WriteResult(results, outputRenameType);
        }

        /// <summary>
        /// Writes a header row in the four columns right of the anchor, then one row per item
        /// below; with anchor B2, headers fill C2:F2 and the first item C3:F3.
        /// </summary>
        private void WriteResult(List<ReNameItemInfo> results, OutputRenameType outputRenameType)
        {
            #region

            m_RightTopRange.Offset[0, 1].Value = "源文件";
            m_RightTopRange.Offset[0, 2].Value = "目标文件";
            m_RightTopRange.Offset[0, 3].Value = "结果";
            m_RightTopRange.Offset[0, 4].Value = "备注";

            int i = 1;
            foreach (var result in results)
            {
                m_RightTopRange.Offset[i, 1].Value = result.OldName;
                m_RightTopRange.Offset[i, 2].Value = result.NewName;
                m_RightTopRange.Offset[i, 3].Value = result.Result;
                m_RightTopRange.Offset[i, 4].Value = result.FailNote;
                i++;
            }
            #endregion
        }

        /// <summary>
        /// Creates the target's parent folder when missing, so names pointing into new folders can
        /// still be moved.
        /// </summary>
        private void CreateDir(string newName)
        {
            FileInfo fi_ = new FileInfo(newName);
            if (!Directory.Exists(fi_.DirectoryName))
            {
                Directory.CreateDirectory(fi_.DirectoryName);
            }
        }
        /// <summary>
        /// True when the file opens for reading with no sharing; false when that open throws
        /// IOException.
        /// </summary>
        public bool IsFileCanRename(string filePath)
        {
            try
            {
                //如果打开失败，则异常，提示被占用
                using (File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.None))
                {
                    return true;
                }
            }
            catch (IOException)
            {
                return false;
            }
        }

    }
}
