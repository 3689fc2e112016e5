/*
 * Extracts a zip archive into a folder and packs a folder into a zip, both with SharpZipLib, and
 * each can delete its source when done. KOOXML4ClearCustomStyles uses them as a pair: it unzips a
 * workbook, edits parts on disk, and then zips the folder back to the same path. ZipFolder names
 * entries relative to the folder root, so an archive extracted and then rezipped keeps the same
 * file paths.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace SymeLia.Common.KIO
{
    public class KZipHelper
    {

        // 解压 ZIP 文件
        public static void UnzipFile(string zipFilePath, string outputDirectory, bool isDeleteScrFile)
        {
            if (!File.Exists(zipFilePath))
            {
                throw new FileNotFoundException("The specified zip file could not be found.", zipFilePath);
            }

            // The output directory is created even when the archive holds no files.
            Directory.CreateDirectory(outputDirectory);

            string outputRoot = Path.GetFullPath(outputDirectory);
            if (!outputRoot.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                outputRoot += Path.DirectorySeparatorChar;
            }

            ZipFile zf = null;
            try
            {
                zf = new ZipFile(File.OpenRead(zipFilePath));
                foreach (ZipEntry entry in zf)
                {
                    if (entry.IsFile)
                    {
                        string fileName = entry.Name;
                        string outputPath = Path.GetFullPath(Path.Combine(outputDirectory, fileName));
                        // 跳过解压目标位于输出目录之外的条目
                        if (!outputPath.StartsWith(outputRoot, StringComparison.OrdinalIgnoreCase))
                        {
                            continue;
                        }
                        // 创建必要的目录结构
                        string dirPath = Path.GetDirectoryName(outputPath);
                        if (!string.IsNullOrEmpty(dirPath))
                        {
                            Directory.CreateDirectory(dirPath);
                        }
                        byte[] buffer = new byte[4096];
                        using (Stream s = zf.GetInputStream(entry))
                        using (FileStream fs = File.Create(outputPath))
                        {
                            // 复制数据
                            ICSharpCode.SharpZipLib.Core.StreamUtils.Copy(s, fs, buffer);
                        }
                    }
                }
            }
            finally
            {
                // 确保资源释放
                if (zf != null)
                {
                    zf.IsStreamOwner = true;
                    zf.Close();
                }
            }
            if (isDeleteScrFile)
            {
                // The source is deleted only after every entry has been extracted without an
                // exception.
                File.Delete(zipFilePath);
            }
        }


        // 压缩文件夹到 ZIP 文件
        public static void ZipFolder(string folderPath, string outputZipPath, bool isDelectScrPath)
        {
            // Any exception after this check is written to the console and then rethrown, so
            // callers can tell whether the zip was written.
            if (!Directory.Exists(folderPath))
            {
                throw new DirectoryNotFoundException("The specified folder could not be found.");
            }

            try
            {
                using (FileStream fs = File.Create(outputZipPath))
                using (ZipOutputStream zipStream = new ZipOutputStream(fs))
                {
                    // SharpZipLib levels range from 0 to 9, and 3 trades some size for speed.
                    zipStream.SetLevel(3); // 设置压缩级别

                    // 计算文件夹的长度
                    int folderOffset = folderPath.Length + (folderPath.EndsWith("\\") ? 0 : 1);

                    // 递归压缩文件夹
                    CompressFolder(folderPath, zipStream, folderOffset);
                }
                if (isDelectScrPath)
                {
                    // This runs after the using blocks have closed the zip, so the folder is
                    // removed only once the archive is complete.
                    Directory.Delete(folderPath, true);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("An error occurred: " + ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Each folder's files are written before its subfolders are visited, and empty folders
        /// produce no entries.
        /// </summary>
        private static void CompressFolder(string path, ZipOutputStream zipStream, int folderOffset)
        {
            // 处理文件
            foreach (string filePath in Directory.GetFiles(path))
            {
                FileInfo fileInfo = new FileInfo(filePath);

                // 创建 ZipEntry
                ZipEntry entry = new ZipEntry(ZipEntry.CleanName(filePath.Substring(folderOffset)))
                {
                    DateTime = fileInfo.LastWriteTime
                };

                // 添加到 ZIP
                zipStream.PutNextEntry(entry);

                byte[] buffer = new byte[4096];

                // 打开文件并压缩
                using (FileStream fs = File.OpenRead(filePath))
                {
                    ICSharpCode.SharpZipLib.Core.StreamUtils.Copy(fs, zipStream, buffer);
                }
                // Each entry is closed before PutNextEntry starts the next one.
                zipStream.CloseEntry();
            }

            // 递归处理子文件夹
            foreach (string subFolder in Directory.GetDirectories(path))
            {
                CompressFolder(subFolder, zipStream, folderOffset);
            }
        }
    }
}
