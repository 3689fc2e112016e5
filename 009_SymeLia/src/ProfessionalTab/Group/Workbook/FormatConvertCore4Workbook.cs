/*
 * Converts a batch of files named in a FormatConvertOption between Excel formats, or from Excel,
 * Word or PowerPoint to PDF, and lists each outcome in a new Excel sheet. Invoke turns off Excel
 * screen updating and alerts and can start a progress display. DoInvoke then runs ConvertFormat
 * for each file, which picks either the xls-to-xlsx/xlsm path or the xlsm-to-xls/PDF path. Both
 * paths build a target name with DoDstFile, apply the same-name rule and save through DoSaveAs.
 * Each file yields an OutputDetail kept in m_formatConvertOutPut, which WriteResult turns into
 * sheet rows at the end, on cancel or on error. Word and PowerPoint instances live in static
 * fields for the whole run and are quit in Invoke's finally block.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Packaging;
using LANLAVAN.Dlg;
using SymeLia.Common;
using SymeLia.Common.KExtensions;
using SymeLia.Common.Units;
using SymeLia.MainTab;
using SymeLia.MainTab.Dlg;
using SymeLia.ProfessionalTab.Group.WordAndPPT;
using log4net;
using Microsoft.Office.Interop.Excel;
using Application = Microsoft.Office.Interop.Excel.Application;
using Action = System.Action;
using Color = System.Drawing.Color;
using DataTable = System.Data.DataTable;
using FileFormat = Microsoft.Office.Interop.Excel.XlFileFormat;

namespace SymeLia.ProfessionalTab.Group.Workbook
{
    using Workbook = Microsoft.Office.Interop.Excel.Workbook;

    /// <summary>
    /// 工作簿格式转换
    /// </summary>
    public class FormatConvertCore4Workbook
    {
        /// <summary>
        /// Logger keyed to this class's type; each caught conversion error is written here and the
        /// batch goes on.
        /// </summary>
        readonly log4net.ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Format string handed to the progress display; its three slots are the current item, the
        /// total count and the progress.
        /// </summary>
        readonly string hintText = "正在处理第【{0}】个， 共【{1}】个。进度:【{2}】";
        /// <summary>
        /// Matches KProgress.Update; DoInvoke stops its loop when a call returns false.
        /// </summary>
        private delegate bool UpdateProgress();

        /// <summary> 输出结果 </summary>
        private FormatConvertResult m_formatConvertOutPut;

        /// <summary>
        /// 转换类型
        /// </summary>
        private FormatConvertOption m_input;

        /// <summary>
        /// Static, so all instances share it. It is created on the first Word file of a run, reused
        /// for the rest, then quit and cleared in Invoke's finally so the next run starts fresh.
        /// </summary>
        private static dynamic s_wordApp;

        /// <summary>
        /// Shared PowerPoint instance, handled like s_wordApp.
        /// </summary>
        private static dynamic s_pptApp;
        

        /// <summary>
        /// 开始转换
        /// </summary>
        /// <param name="showProgress">是否显示进度条</param>
        public void Invoke(FormatConvertOption input,bool showProgress = true)
        {
            // Both flags stay off for the whole batch so SaveAs and export calls run without Excel
            // prompts; the finally block turns them back on on every exit path.
            Connect.ExcelApp.ScreenUpdating = false;
            Connect.ExcelApp.DisplayAlerts = false;
            try
            {
                // Stored before any conversion because CancelFunLogic and WriteResult read them,
                // including when the user cancels partway.
                m_input = input;
                m_formatConvertOutPut = new FormatConvertResult();
                UpdateProgress c = null;
                if (showProgress)
                {
                    // When the user cancels from the progress display, this callback closes it and
                    // writes the results gathered so far.
                    FrmProgress.CancelFun cancelFun4Form = CancelFunLogic;
                    KProgress.InitialProgressNotForm(CommonDialogTitle.GetControlId(), hintText,
                        GetFilesCount(input), cancelFun4Form);
                    // c stays null when showProgress is false, so DoInvoke converts every file
                    // without checking for a cancel.
                    c = KProgress.Update;
                }

                // If DoInvoke throws, the catch closes the progress display as a cancel does; the
                // finally block still restores the Excel flags and quits Word and PowerPoint.
                DoInvoke(input, c);

                if (showProgress)
                    KProgress.CloseProgess();
            }
            catch (Exception e1)
            {
                log.Error(e1);
                // An exception not caught inside the per-file steps, such as DoSaveAs's
                // unsupported-type branch, ends the whole batch here. The rows already collected
                // are still written before the message box appears.
                CancelFunLogic();
                LANLAVAN.Melretro.KLocalhost.MessageBoxExt.Show(e1.Message, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            finally
            {
                Connect.ExcelApp.ScreenUpdating = true;
                Connect.ExcelApp.DisplayAlerts = true;

                if (s_wordApp != null)
                {
                    // Quit is called before the reference is cleared, so a later run cannot reuse
                    // a closed instance.
                    s_wordApp.Quit();
                    s_wordApp = null;
                }
                
                if (s_pptApp != null)
                {
                    // The window is hidden before Quit.
                    s_pptApp.Visible = false;
                    s_pptApp.Quit();
                    s_pptApp = null;
                }
            }
        }


        /// <summary>
        /// Excel SaveAs format codes passed to DoSaveAs(Workbook, string, int). xlsFormat comes
        /// from the interop enum.
        /// </summary>
        readonly int xlsmFormat = 52;
        readonly int xlsxFormat = 51;
        readonly int xlsFormat = (int)FileFormat.xlWorkbookNormal;


        /// <summary>
        /// Suffixes DoDstFile puts on target names. For Xls2XlsmOrXlsx, ".xls" later gets "x" or
        /// "m" appended by GetDstFile.
        /// </summary>
        readonly string pdfExtName = ".pdf";
        readonly string xlsExtName = ".xls";



        private void DoInvoke(FormatConvertOption input, UpdateProgress updateProgress)
        {
            foreach (var formatFile in input.ConvertFormatFiles)
            {
                // The detail is added before the progress check, so the result for the file being
                // processed is already in the list when a cancel writes the results.
                m_formatConvertOutPut.OutputDetail.Add(ConvertFormat(formatFile.SrcRootpath, formatFile.FullName, input));

                // false means the user cancelled; the cancel has already written the results.
                if (updateProgress != null && !updateProgress())
                    return;
            }

            // Reached only when every file has been processed. The cancel path writes through
            // CancelFunLogic instead, so results are written once.
            WriteResult(m_formatConvertOutPut);
        }

        private void CancelFunLogic()
        {
            KProgress.CloseProgess();
            WriteResult(m_formatConvertOutPut);
        }


        private int GetFilesCount(FormatConvertOption inputOption)
        {
            return inputOption.ConvertFormatFiles.Count;
        }



        /// <summary>
        /// Runs at most one of the two conversion paths for the option's type. When a path returns
        /// false, the detail (marked Fail) is returned at once and the source file is kept.
        /// </summary>
        private OutputDetail ConvertFormat(string scrRootpath, string scrFile, FormatConvertOption inputOption)
        {
            var outputDetail = new OutputDetail {SrcFullName = scrFile};
            if (inputOption.FormatConvertOutPut.ConvertType == ConvertType.Xls2XlsmOrXlsx)
            {
                bool b = DoConvertFormat_xls2XlsxOrXlsm(scrRootpath,scrFile, inputOption, outputDetail);
                if (!b) return outputDetail;
            }

            if (inputOption.FormatConvertOutPut.ConvertType == ConvertType.Xlsm2Xls
                || inputOption.FormatConvertOutPut.ConvertType == ConvertType.Excel2Pdf
                || inputOption.FormatConvertOutPut.ConvertType == ConvertType.Word2Pdf
                || inputOption.FormatConvertOutPut.ConvertType == ConvertType.Ppt2Pdf
                )
            {
                bool b = DoConvertFormat_Xlsm2XlsOrPdf(scrRootpath, scrFile, inputOption, outputDetail);
                if (!b) return outputDetail;
            }

            // Reached only when the chosen path returned true, which covers both Pass and Skip
            // outcomes.
            if (inputOption.FormatConvertOutPut.DeleteScrFile)
                File.Delete(scrFile);

            return outputDetail;
        }


        private Workbook DoOpenWorkbook(string scrFile)
        {
            // Starts from the default open arguments and opens the file writable with links
            // updated. Callers treat a null return as failure and mark the file Fail.
            var dict = KOfficeFallibleApi.CreateDefaultWorkbooksOpenArgs();
            dict[Workbook_Open_Args_Type.ReadOnly] = false;
            dict[Workbook_Open_Args_Type.UpdateLinks] = true;
            dict[Workbook_Open_Args_Type.Local] = false;
            dict[Workbook_Open_Args_Type.IsRepaire] = false;
            return KOfficeFallibleApi.OpenNotThrowException(scrFile, dict);
        }

        /// <summary>
        /// 转换格式
        /// </summary>
        /// <param name="file">原始文件名</param>
        /// <param name="inputOption"></param>
        private bool DoConvertFormat_Xlsm2XlsOrPdf(string scrRootpath, string file, FormatConvertOption inputOption, OutputDetail outputDetail)
        {
            // Target path ending in ".pdf" or ".xls", depending on the convert type.
            string filename = DoDstFile(scrRootpath, file, inputOption);

            // 如果目标文件存在，且规则是“跳过”，则忽略本次转换
            bool dstExists = File.Exists(filename);
            // Checked before opening, so a skipped file is never loaded into Excel.
            if (dstExists && inputOption.FormatConvertOutPut.SameFileReplaceRule == SameFileReplaceRule.Skip)
            {
                outputDetail.Result = OutputResultType.Skip;
                return true;
            }


            Workbook wb = null;
            // Word and PowerPoint sources are not opened in Excel. wb stays null and
            // DoSaveAsPdfFile converts from the source path instead.
            if (inputOption.FormatConvertOutPut.ConvertType != ConvertType.Word2Pdf &&
                inputOption.FormatConvertOutPut.ConvertType != ConvertType.Ppt2Pdf)
            {
                wb = DoOpenWorkbook(file);
                if (wb == null)
                {
                    outputDetail.Result = OutputResultType.Fail;
                    return false;
                }
            }


            // 如果目标文件存在，且规则是ReplaceAndKeepDstFile，则在目标文件名后追加_GUID
            if (dstExists && inputOption.FormatConvertOutPut.SameFileReplaceRule ==
                SameFileReplaceRule.ReplaceAndKeepDstFile)
                filename = Path.ChangeExtension(filename, null) + "_" + Guid.NewGuid().ToString("N") + Path.GetExtension(filename);


            // Every rule reaches DoSaveAs here; Skip only when the target did not exist before.
            if (inputOption.FormatConvertOutPut.SameFileReplaceRule == SameFileReplaceRule.Fallible ||
                inputOption.FormatConvertOutPut.SameFileReplaceRule == SameFileReplaceRule.ReplaceAndKeepDstFile ||
                inputOption.FormatConvertOutPut.SameFileReplaceRule == SameFileReplaceRule.Skip)
            {
                if (!DoSaveAs(file, filename, wb, inputOption, outputDetail))
                {
                    if (wb != null)
                    {
                        // Closed without saving so a failed file does not leave a workbook open in
                        // the user's Excel.
                        wb.Close(false);
                    }

                    outputDetail.Result = OutputResultType.Fail;
                    return false;
                }
            }

            if (wb != null)
            {
                // Close(false) discards in-memory changes; the converted copy is already on disk.
                wb.Close(false);
            }

            // Runs after the save and the close, so the times copied from the source are not
            // overwritten by the save.
            ModifyDatime(file, inputOption, filename);

            // Only NotSet becomes Pass; a Skip set inside the save methods is kept.
            if (outputDetail.Result == OutputResultType.NotSet)
                outputDetail.Result = OutputResultType.Pass;
            return true;
        }



        /// <summary>
        /// Unlike the other path, the Skip check happens after opening, inside
        /// DoSaveAs_Xls2XlsmOrXlsx, because only there is the final suffix (.xlsx or .xlsm) known.
        /// </summary>
        private bool DoConvertFormat_xls2XlsxOrXlsm(string scrRootpath, string file, FormatConvertOption inputOption, OutputDetail outputDetail)
        {
            // Example: "C:\in\book.xls" with destDir "D:\out" gives "D:\out\book.xls", which still
            // needs the "x" or "m".
            string dstFile = DoDstFile(scrRootpath, file, inputOption);
            var wb = DoOpenWorkbook(file);
            if (wb == null)
            {
                outputDetail.Result = OutputResultType.Fail;
                return false;
            }

            if (!DoSaveAs(file, dstFile, wb, inputOption, outputDetail))
            {
                wb.Close(false);

                outputDetail.Result = OutputResultType.Fail;
                return false;
            }


            wb.Close(false);

            // The times go to the file written (.xlsx or .xlsm); a skipped target is left as it is.
            if (outputDetail.Result != OutputResultType.Skip)
                ModifyDatime(file, inputOption, outputDetail.DestFullName);

            if (outputDetail.Result == OutputResultType.NotSet)
                outputDetail.Result = OutputResultType.Pass;

            return true;
        }


        private bool DoSaveAs(string scrFile, string dstFile, Workbook workbook, FormatConvertOption inputOption, OutputDetail outputDetail)
        {
            // Excel2Pdf, Word2Pdf and Ppt2Pdf all go to DoSaveAsPdfFile. Any other type throws,
            // which escapes to Invoke and ends the batch.
            if (inputOption.FormatConvertOutPut.ConvertType == ConvertType.Xls2XlsmOrXlsx)
            {
                return DoSaveAs_Xls2XlsmOrXlsx(dstFile, workbook, inputOption, outputDetail);
            }

            if (inputOption.FormatConvertOutPut.ConvertType == ConvertType.Xlsm2Xls)
            {
                return DoSaveAs_Xlsm2Xls(dstFile, workbook, inputOption, outputDetail);
            }

            if (inputOption.FormatConvertOutPut.ConvertType == ConvertType.Excel2Pdf)
            {
                return DoSaveAsPdfFile(scrFile, dstFile, workbook, inputOption, outputDetail);
            }

            if (inputOption.FormatConvertOutPut.ConvertType == ConvertType.Word2Pdf)
            {
                return DoSaveAsPdfFile(scrFile, dstFile, workbook, inputOption, outputDetail);
            }
            
            if (inputOption.FormatConvertOutPut.ConvertType == ConvertType.Ppt2Pdf)
            {
                return DoSaveAsPdfFile(scrFile, dstFile, workbook, inputOption, outputDetail);
            }

            throw new Exception("不支持的类型");
        }

        private bool DoSaveAs_Xlsm2Xls(string dstFile, Workbook workbook, FormatConvertOption inputOption, OutputDetail outputDetail)
        {
            // DestFullName is set before the Skip check, so the report shows the target even for a
            // skipped file.
            outputDetail.DestFullName = dstFile;

            if (inputOption.FormatConvertOutPut.SameFileReplaceRule == SameFileReplaceRule.Skip && File.Exists(dstFile))
            {
                outputDetail.Result = OutputResultType.Skip;
                return true;
            }

            // 删除旧文件
            DeleteOldFile(dstFile);

            return DoSaveAs(workbook, dstFile, xlsFormat);
        }

        private bool DoSaveAsPdfFile(string srcFile, string dstFile, Workbook workbook, FormatConvertOption inputOption, OutputDetail outputDetail)
        {
            outputDetail.DestFullName = dstFile;

            if (inputOption.FormatConvertOutPut.SameFileReplaceRule == SameFileReplaceRule.Skip && File.Exists(dstFile))
            {
                outputDetail.Result = OutputResultType.Skip;
                return true;
            }

            // 删除旧文件
            DeleteOldFile(dstFile);

            // A Word or PowerPoint file that fails to open or save is logged and counted as Fail,
            // as a failed Excel export is, and the batch goes on.
            if (workbook != null && inputOption.FormatConvertOutPut.ConvertType == ConvertType.Excel2Pdf)
            {
                // A false return from the export makes the caller close the workbook and mark the
                // file Fail.
                return ExportPdfFile(dstFile, workbook);
            }
            else if (inputOption.FormatConvertOutPut.ConvertType == ConvertType.Word2Pdf)
            {
                try { Word2Pdf(srcFile,dstFile); }
                catch (Exception e) { log.Error(e); return false; }
            }
            else if (inputOption.FormatConvertOutPut.ConvertType == ConvertType.Ppt2Pdf)
            {
                try { Ppt2Pdf(srcFile,dstFile); }
                catch (Exception e) { log.Error(e); return false; }
            }

            // Also reached after a successful Word or PowerPoint conversion.
            return true;
        }

        /// <summary>
        /// The ProgID depends on Connect.IsExcel(). Exceptions from creating the instance, opening
        /// or saving propagate to DoSaveAsPdfFile, which logs them and returns false.
        /// </summary>
        private void Ppt2Pdf(string filename, string pdfFilePath)
        {
            if (s_pptApp == null)
            {
                var progIdExcel = "PowerPoint.application";
                var progIdWps = "kwpp.application";
                s_pptApp = Activator.CreateInstance(Type.GetTypeFromProgID((Connect.IsExcel()? progIdExcel: progIdWps)));
            }
            // Opens the source through the shared instance, saves it to pdfFilePath with numeric
            // format code 32, then closes it.
            dynamic presentation = s_pptApp.Presentations.Open(filename, true);
            presentation.SaveAs(pdfFilePath, 32);
            presentation.Close();
        }

        /// <summary>
        /// Same pattern as Ppt2Pdf: the instance is created once per run by ProgID, and errors are
        /// handled by DoSaveAsPdfFile.
        /// </summary>
        private void Word2Pdf(string filename, string pdfFilePath)
        {
            if (s_wordApp == null)
            {
                var progIdExcel = "word.application";
                var progIdWps = "kwps.application";
                s_wordApp = Activator.CreateInstance(Type.GetTypeFromProgID(Connect.IsExcel() ? progIdExcel : progIdWps));
            }
            // Opens the source, writes pdfFilePath with SaveAs2 and format code 17, then closes
            // without saving changes to the source.
            dynamic doc = s_wordApp.Documents.Open(filename, true, true);
            doc.SaveAs2(pdfFilePath, FileFormat: 17);
            doc.Close(false);
        }

        private bool DoSaveAs_Xls2XlsmOrXlsx(string dstFile, Workbook workbook, FormatConvertOption inputOption, OutputDetail outputDetail)
        {
            string filename;
            // Tries ".xlsx" first; a workbook with macros, or one whose .xlsx save fails, goes to
            // ".xlsm", since with alerts off Excel saves macros to .xlsx by dropping them.
            filename = GetDstFile(dstFile, "x");
            filename = GetXlsxOrXlsmDstFile(inputOption, filename);

            if (inputOption.FormatConvertOutPut.SameFileReplaceRule == SameFileReplaceRule.Skip && File.Exists(filename))
            {
                outputDetail.Result = OutputResultType.Skip;
                return true;
            }

            // 删除旧文件
            DeleteOldFile(filename);

            // xlsx
            if (workbook.HasVBProject || !DoSaveAs(workbook, filename, xlsxFormat))
            {
                // The naming, Skip and delete steps are repeated for the ".xlsm" name, since its
                // existence is checked separately.
                filename = GetDstFile(dstFile, "m");
                filename = GetXlsxOrXlsmDstFile(inputOption, filename);

                if (inputOption.FormatConvertOutPut.SameFileReplaceRule == SameFileReplaceRule.Skip && File.Exists(filename))
                {
                    outputDetail.Result = OutputResultType.Skip;
                    return true;
                }

                // 删除旧文件
                DeleteOldFile(filename);

                // xlsm
                if (!DoSaveAs(workbook, filename, xlsmFormat))
                {
                    // DestFullName stays unset here; the caller closes the workbook and marks the
                    // file Fail.
                    return false;
                }
            }

            // Set only after a successful save, so it names whichever of the two files was
            // written; the caller later copies the source times onto it.
            outputDetail.DestFullName = filename;
            return true;
        }

        /// <summary>
        /// Does nothing unless KeepScrFileModfiyDateime is set. Otherwise it copies the source's
        /// creation, last-write and last-access times onto the target.
        /// </summary>
        private void ModifyDatime(string file, FormatConvertOption inputOption, string filename)
        {
            if (inputOption.FormatConvertOutPut.KeepScrFileModfiyDateime)
            {
                // file 文件的日期
                DateTime createTime = File.GetCreationTime(file);
                // All three times are read before any is set.
                DateTime writeTime = File.GetLastWriteTime(file);
                DateTime lastAccressTime = File.GetLastAccessTime(file);


                // filename
                File.SetCreationTime(filename, createTime);
                File.SetLastWriteTime(filename, writeTime);
                File.SetLastAccessTime(filename, lastAccressTime);
            }
        }

        private string GetXlsxOrXlsmDstFile(FormatConvertOption inputOption, string saveasFileName)
        {
            // 如果目标文件存在，且规则是ReplaceAndKeepDstFile，则在目标文件名后追加_GUID
            bool dstExists = File.Exists(saveasFileName);
            // Returns the name unchanged unless the file exists and the rule is
            // ReplaceAndKeepDstFile. In that case it inserts "_" and a 32-digit GUID before the
            // extension.
            if (dstExists && inputOption.FormatConvertOutPut.SameFileReplaceRule ==
                SameFileReplaceRule.ReplaceAndKeepDstFile)
                return Path.ChangeExtension(saveasFileName, null) + "_" + Guid.NewGuid().ToString("N") + Path.GetExtension(saveasFileName);

            return saveasFileName;
        }

        // PDF 导出
        private bool ExportPdfFile(string dstFile, Workbook workbook)
        {
            try
            {
                // Writes the whole workbook as PDF to dstFile. A failure is logged and reported as
                // false rather than thrown.
                workbook.ExportAsFixedFormat(XlFixedFormatType.xlTypePDF, dstFile);
                return true;
            }
            catch (Exception e)
            {
                log.Error(e);
                return false;
            }
        }
        
        private bool DoSaveAs(Workbook workbook, string saveasFileName, int format)
        {
            try
            {
                // The directory is created first because the target folder may not exist yet, for
                // example a mirrored subfolder built by DoDstFile.
                CreateDir(saveasFileName);
                

                // Only file name, format and access mode are given; the other optional arguments
                // are Type.Missing. After SaveAs the open workbook refers to the new file, and
                // callers then close it without saving.
                workbook.SaveAs(saveasFileName, format,
                    Type.Missing,
                    Type.Missing,
                    Type.Missing,
                    Type.Missing,
                    XlSaveAsAccessMode.xlNoChange);

                return true;
            }
            catch (Exception e)
            {
                log.Error(e);
                return false;
            }
        }

        private void CreateDir(string file)
        {
            // Directory.CreateDirectory does nothing if the folder already exists.
            Directory.CreateDirectory(Path.GetDirectoryName(file));
        }

        private string GetDstFile(string dstFile, string extName)
        {
            // Plain concatenation, e.g. "D:\out\book.xls" and "m" give "D:\out\book.xlsm".
            return $"{dstFile}{extName}";
        }

        private void DeleteOldFile(string filename)
        {
            // Removing the old file first lets SaveAs write without meeting an existing target.
            if (File.Exists(filename))
                File.Delete(filename);
        }

        /// <summary> 计算目标文件名 </summary>
        /// <param name="file">来源文件名</param>
        private string DoDstFile(string scrRootpath ,string file, FormatConvertOption input)
        {
            // Example: root "C:\in", file "C:\in\a\b.xlsm", destDir "D:\out". Keeping the
            // structure gives "D:\out\a\b.xls"; otherwise the result is "D:\out\b.xls".
            string destDir =input.FormatConvertOutPut.DestDir;
                
            string fileTmp;
            if (input.FormatConvertOutPut.KeepScrFile4DirStructure)
            {
                // The +1 skips the separator after the root. This requires file to start with
                // scrRootpath followed by one separator.
                string subPartPath = file.Substring(scrRootpath.Length +1);
                fileTmp = Path.Combine(destDir, subPartPath);
            }
            else
            {
                fileTmp = Path.Combine(destDir, Path.GetFileName(file));
            }

            //---------------去掉扩展名--------------------------
            int pos = fileTmp.LastIndexOf(".");

            string extName = GetFileExtName(input.FormatConvertOutPut.ConvertType);

            return fileTmp.Substring(0, pos) + extName;

        }


        private string GetFileExtName(ConvertType convertType)
        {
            switch (convertType)
            {
                case ConvertType.Excel2Pdf:
                case ConvertType.Word2Pdf:
                case ConvertType.Ppt2Pdf:
                    return pdfExtName;
                // Returns ".xls" for this type too; DoSaveAs_Xls2XlsmOrXlsx then appends "x" or
                // "m" to it.
                case ConvertType.Xls2XlsmOrXlsx:
                    return xlsExtName;
                case ConvertType.Xlsm2Xls:
                    return xlsExtName;
                default:
                    // Thrown for any type not listed; Invoke's catch ends the batch.
                    throw new Exception("不支持的扩展名");
            }
        }

        /// <summary>
        /// 结果输出
        /// </summary>
        private void WriteResult(FormatConvertResult formatConvertOutPut)
        {
            // The sheet-writing calls sit between the Start and End calls; End still runs after a
            // logged error because the catch does not rethrow.
            KApplication.RunExcelApiActionsStart(XlEnableCancelKey.xlErrorHandler);

            try
            {
                // The result sheet is a new unsaved workbook in the running Excel, left open for
                // the user.
                var wb = Connect.ExcelApp.Workbooks.Add(Type.Missing);
                var sheet = (Worksheet) wb.ActiveSheet;
                sheet.Name = "工作簿格式转换";
                int row = 1;
                int col = 1;
                // The five header cells; col stays at 5 after the last one, matching the five
                // cells written per row.
                sheet.Cells[row, col++].Value = "转换类型";
                sheet.Cells[row, col++].Value = "删除源文件";
                sheet.Cells[row, col++].Value = "源文件";
                sheet.Cells[row, col++].Value = "生成文件";
                sheet.Cells[row, col].Value = "转换结果";
                foreach (var oneFormat in formatConvertOutPut.OutputDetail)
                {
                    ++row;
                    col = 1;
                    // Every row shows the same type, taken from m_input, because a whole batch
                    // uses one ConvertType.
                    sheet.Cells[row, col++].Value = ConvertTypeString(m_input.FormatConvertOutPut.ConvertType);
                    sheet.Cells[row, col++].Value = formatConvertOutPut.DeleteScrFile ? "是" : "否";
                    sheet.Cells[row, col++].Value = oneFormat.SrcFullName;
                    sheet.Cells[row, col++].Value = oneFormat.DestFullName;
                    sheet.Cells[row, col].Value = OutputResultTypeString(oneFormat.Result);
                }

                // 自动列宽
                col = 1;
                // Fits exactly the five filled columns.
                for (int i = 1; i <= 5; i++)
                {
                    sheet.Columns[i, Type.Missing].AutoFit();
                }
            }
            catch (Exception e)
            {
                log.Error(e);
            }


            KApplication.RunExcelApiActionsEnd();
        }

        /// <summary>
        /// Any type not matched above, including Xlsm2Xls, shows the Excel2007To2003 text.
        /// </summary>
        private string ConvertTypeString(ConvertType convertType)
        {
            if (convertType == ConvertType.Excel2Pdf)
                return FrmFormatConverter.Excel2Pdf;
            
            if (convertType == ConvertType.Word2Pdf)
                return FrmFormatConverter.Word2Pdf;
            
            if (convertType == ConvertType.Ppt2Pdf)
                return FrmFormatConverter.Ppt2Pdf;
            
            if (convertType == ConvertType.Xls2XlsmOrXlsx)
                return FrmFormatConverter.Excel2003To2007;

            return FrmFormatConverter.Excel2007To2003;
        }

        readonly string success = "成功";

        readonly string fail = "失败";

        readonly string skip = "跳过";

        /// <summary>
        /// Any result other than Pass or Fail, including NotSet, is reported with the skip text.
        /// </summary>
        private string OutputResultTypeString(OutputResultType outputResultType)
        {
            if (outputResultType == OutputResultType.Pass)
                return success;
            if (outputResultType == OutputResultType.Fail)
                return fail;
            return skip;

        }
    }
}
