/*
 * Converts a batch of text files from their source encoding to a target encoding, placing each
 * output at the same relative path under a destination directory. Converter walks the files in
 * order and adds one result per file before any check, so skipped files still show up in the
 * returned list. For each file it checks that it exists, picks the source encoding (detected or
 * supplied), prepares the destination through GetDstFile, then calls ConvertEncode. A failure at
 * any step writes a message to that file's Note and moves on to the next file, so one bad file
 * does not stop the batch.
 */
using SymeLia.Common.Units;
using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DetectedEncoding = SymeLia.Common.Units.TextEncodingDetect.Encoding;

namespace SymeLia.ProfessionalTab.Functions.TextFileFormatConvert
{
    public class TextFileEncodeConvertManager
    {
        /// <summary>
        /// One logger shared by all instances; each caught exception below is logged here and its
        /// message is also copied into the result's Note.
        /// </summary>
        static readonly log4net.ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Texts stored in Note: the first when the source file is missing, the second when the
        /// detected encoding has no mapping.
        /// </summary>
        static readonly string File_NoExists = "文件不存在！";
        static readonly string Encoding_Unknown = "源文件编码格式未知！";

        public TextFileEncodeConvertManager()
        {

        }

        /// <summary>
        /// scrEncoding is used only when autoDetectEnCoding is false. With dstFileExistDelete
        /// false, an existing destination is overwritten by the re-encode path, but File.Copy
        /// throws on it and the message lands in Note.
        /// </summary>
        public List<TextFileEncodeConvertResult> Converter(string scrDir, List<string> scrfiles, string dstDir, Encoding dstEncoding, Encoding scrEncoding = null,bool autoDetectEnCoding = true, bool dstFileExistDelete = true)
        {
            List<TextFileEncodeConvertResult> results = new List<TextFileEncodeConvertResult>();
            foreach (string scrFile in scrfiles)
            {
                TextFileEncodeConvertResult textFileEncodeConvertResult = new TextFileEncodeConvertResult();
                textFileEncodeConvertResult.ScrFilePath = scrFile;
                // Starts as failure so that every early continue leaves it false; only
                // ConvertEncode sets it true.
                textFileEncodeConvertResult.Result = false;
                results.Add(textFileEncodeConvertResult);

                if (!File.Exists(scrFile))
                {
                    textFileEncodeConvertResult.Note = File_NoExists;
                    continue;
                }
                Encoding innerScrEncoding;
                if (autoDetectEnCoding)
                {
                    // Any detected value that InnerEnCoding2Encoding does not map becomes null and
                    // is reported as unknown.
                    DetectedEncoding encoding = TextFileEncoding.GetFileEncoding(scrFile);
                    innerScrEncoding = InnerEnCoding2Encoding(encoding);
                    if (innerScrEncoding == null)
                    {
                        textFileEncodeConvertResult.Note = Encoding_Unknown;
                        continue;
                    }
                }
                else
                {
                    innerScrEncoding = scrEncoding;
                }

                // GetDstFile fills in Note itself when it fails, so the null check here only needs
                // to skip the file.
                string dstFile = GetDstFile(textFileEncodeConvertResult, scrDir, scrFile, dstDir, dstFileExistDelete);
                if (dstFile == null)
                {
                    continue;
                }

                ConvertEncode(textFileEncodeConvertResult, scrFile, dstFile, innerScrEncoding, dstEncoding);
            }
            return results;
        }

        /// <summary>
        /// The BOM and no-BOM variants of each family map to the same Encoding object, and any
        /// unlisted value returns null.
        /// </summary>
        private Encoding InnerEnCoding2Encoding(DetectedEncoding encoding)
        {
            switch (encoding)
            {
                case DetectedEncoding.ANSI:// 各国语言（中国默认GB2312） 
                    // The result depends on the default encoding of the machine that runs the
                    // code.
                    return System.Text.Encoding.Default;
                case DetectedEncoding.ASCII:// 无BOM的ASCII码 
                    return System.Text.Encoding.ASCII;
                case DetectedEncoding.UTF8WithBOM:
                case DetectedEncoding.UTF8:// 无BOM的UTF-8码 
                    return System.Text.Encoding.UTF8;
                case DetectedEncoding.UNICODE_LITTLE:
                case DetectedEncoding.UNICODE_LITTLE_BOM:
                    return System.Text.Encoding.Unicode;
                case DetectedEncoding.UNICODE_BIG_BOM:
                case DetectedEncoding.UNICODE_BIG:
                    return System.Text.Encoding.BigEndianUnicode;
                default:
                    return null;
            }
        }

        private string GetDstFile(TextFileEncodeConvertResult textFileEncodeConvertResult, string scrDir, string scrFile, string dstDir, bool dstFileExistDelete)
        {
            // Precondition: scrFile lies under scrDir. For example, "C:\in" or "C:\in\" and
            // "C:\in\a\b.txt" give "a\b.txt". A path shorter than scrDir is reported for this file only.
            string scrFileSub;
            try
            {
                scrFileSub = scrFile.Substring(scrDir.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar).Length)
                    .TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            }
            catch (Exception ex)
            {
                textFileEncodeConvertResult.Result = false;
                textFileEncodeConvertResult.Note = ex.Message;

                log.Error(ex);
                return null;
            }
            // Continuing the example, dstDir "D:\out" gives "D:\out\a\b.txt".
            string dstFile = Path.Combine(dstDir, scrFileSub);

            // Deleting first lets the later File.Copy succeed, because that call does not
            // overwrite.
            if (dstFileExistDelete)
            {
                if (File.Exists(dstFile))
                {
                    try
                    {
                        File.Delete(dstFile);
                    }
                    catch (Exception ex)
                    {
                        textFileEncodeConvertResult.Result = false;
                        textFileEncodeConvertResult.Note = ex.Message;

                        log.Error(ex);
                        return null;
                    }
                }
            }

            // CreateDirectory makes every missing level, so the source folder tree is rebuilt
            // under dstDir.
            string dstFileDir = Path.GetDirectoryName(dstFile);
            if (!Directory.Exists(dstFileDir))
            {
                try
                {
                    Directory.CreateDirectory(dstFileDir);
                }
                catch (Exception ex)
                {
                    textFileEncodeConvertResult.Result = false;
                    textFileEncodeConvertResult.Note = ex.Message;

                    log.Error(ex);
                    return null;
                }
            }

            return dstFile;
        }

        private void ConvertEncode(TextFileEncodeConvertResult textFileEncodeConvertResult, string scrFile, string dstFile, Encoding scrEncoding, Encoding dstEncoding)
        {
            // Recorded before the attempt, so a failed result still shows what was tried.
            textFileEncodeConvertResult.DstFilePath = dstFile;
            textFileEncodeConvertResult.ScrEncoding = scrEncoding;
            textFileEncodeConvertResult.DstEncoding = dstEncoding;

            try
            {
                // Encoding does not overload ==, so this compares references. Only the very same
                // instance takes the plain copy branch.
                if(scrEncoding != dstEncoding)
                {
                    using (StreamReader sr = new StreamReader(scrFile, scrEncoding))
                    {
                        // Encoding.UTF8 writes a BOM, and swapping in UTF8Encoding(false) drops
                        // it. The result's DstEncoding still holds the original object.
                        if (dstEncoding == System.Text.Encoding.UTF8)
                        {
                            dstEncoding = new UTF8Encoding(false);
                        }

                        using (StreamWriter sw = new StreamWriter(dstFile,  false, dstEncoding))
                        {
                            string line;
                            // ReadLine strips line endings and WriteLine adds the writer's own
                            // newline, so line endings are rewritten and the last line always gets
                            // one.
                            while ((line = sr.ReadLine()) != null)
                            {
                                sw.WriteLine(line);
                            }
                        }
                    }
                }
                else
                {
                    // Copies the bytes unchanged, including any BOM.
                    File.Copy(scrFile, dstFile);
                }

                // Reached only when reading, writing or copying threw nothing.
                textFileEncodeConvertResult.Result = true;

            }
            catch (Exception ex)
            {
                textFileEncodeConvertResult.Result = false;
                textFileEncodeConvertResult.Note = ex.Message;

                log.Error(ex);
            }
        }
    }

    /// <summary>
    /// One instance per input file; Result is true only after a successful write, otherwise Note
    /// holds the reason.
    /// </summary>
    public class TextFileEncodeConvertResult
    {
        public string ScrFilePath { set; get; }

        public string DstFilePath { set; get; }

        public Encoding ScrEncoding { set; get; }

        public Encoding DstEncoding { set; get; }

        public bool Result { set; get; }

        public string Note { set; get; }
    }
}
