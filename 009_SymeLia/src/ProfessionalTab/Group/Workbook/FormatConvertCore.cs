/*
 * Converts a batch of workbook files through the running Excel instance: .xls to .xlsx or .xlsm,
 * macro workbooks back to .xls, or workbooks to PDF. It then lists each outcome in a new workbook.
 * Invoke turns off screen updating and alerts, may open a progress window, and hands each file to
 * ConvertFormat. ConvertFormat builds the target path with DoDstFile, opens the source, saves or
 * exports it through the DoSaveAs family and records Pass, Fail or Skip in an OutputDetail.
 * Results collect in m_formatConvertOutPut, which both the normal end of DoInvoke and the cancel
 * or error path pass to WriteResult.
 */
using LANLAVAN.Dlg;
using LANLAVAN.Melretro.KLocalhost;
using SymeLia.Common;
using SymeLia.Common.KExtensions;
using SymeLia.Common.Units;
using log4net;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using static SymeLia.Common.Connect;
namespace SymeLia.ProfessionalTab.Group.Workbook
{
    /// <summary>
    /// Per-run state lives in m_formatConvertOutPut, so Invoke must set it before any conversion or
    /// WriteResult, and one instance handles one batch at a time.
    /// </summary>
    public class FormatConvertCore
    {
        private readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly string functionName = "转化格式";
        /// <summary>
        /// Passed to the progress window with the file count; its three placeholders are left for
        /// the progress display to fill.
        /// </summary>
        private readonly string hintText = "正在处理第【{0}】个， 共【{1}】个。进度:【{2}】";

        /// <summary>
        /// Excel SaveAs format codes: the two Open XML ones serve the upgrade from .xls, and
        /// xlWorkbookNormal serves the conversion back to .xls.
        /// </summary>
        private int xlsmFormat = (int)XlFileFormat.xlOpenXMLWorkbookMacroEnabled;
        private int xlsxFormat = (int)XlFileFormat.xlOpenXMLWorkbook;
        private int xlsFormat = (int)XlFileFormat.xlWorkbookNormal;
        private string pdfExtName = ".pdf";
        private string xlsExtName = ".xls";

        /// <summary>
        /// Returns false once the user has cancelled in the progress window.
        /// </summary>
        private delegate bool UpdateProgress();

        private string success = "成功";
        private string fail = "失败";
        private string skip = "跳过";

        /// <summary>
        /// CancelFunLogic is called by the progress window without arguments, so the results must
        /// sit in a field rather than a local.
        /// </summary>
        private FormatConvertResult m_formatConvertOutPut;
       
        /// <summary>
        /// 执行
        /// </summary>
        public void Invoke(FormatConvertOption input, bool showProgress = true)
        {
            //禁止刷新
            SymeLia.Common.Connect.ExcelApp.ScreenUpdating = false;
            // Keeps Excel from prompting about overwrites or lost features during SaveAs; the
            // finally block restores both settings even after an error.
            SymeLia.Common.Connect.ExcelApp.DisplayAlerts = false;
            try
            {
                UpdateProgress updateProgress = null;
                // The chosen options (conversion type, delete-source flag) are reported with the
                // per-file rows, so the results are gathered in the input's own output object.
                m_formatConvertOutPut = input.FormatConvertOutPut;
                if (showProgress)
                {
                    FrmProgress.CancelFun cancelFun = new FrmProgress.CancelFun(CancelFunLogic);
                    // updateProgress is called once per file in DoInvoke, matching this total.
                    KProgress.InitialProgressNotForm(functionName, hintText, GetFilesCount(input), cancelFun, null);
                    updateProgress = KProgress.Update;
                }
                // Without progress, updateProgress stays null and DoInvoke never checks for
                // cancel.
                DoInvoke(input, updateProgress);
                if (showProgress)
                {
                    // DoInvoke has already written the results by now, so the result workbook
                    // appears before the progress window closes.
                    KProgress.CloseProgess();
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                // As on cancel, the progress window closes and the results so far are written.
                CancelFunLogic();
                // Errors that reach here stop the remaining files, for example an unsupported type
                // or a File.Delete that throws. Errors inside SaveAs or export are caught lower
                // down and only mark that file Fail.
                MessageBoxExt.Show(ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                SymeLia.Common.Connect.ExcelApp.ScreenUpdating = true;
                SymeLia.Common.Connect.ExcelApp.DisplayAlerts = true;
            }
        }

        private void DoInvoke(FormatConvertOption input, UpdateProgress updateProgress)
        {
            // Files are handled in list order, with one result row per file, failures included.
            foreach (var item in input.ConvertFormatFiles)
            {
                m_formatConvertOutPut.OutputDetail.Add(ConvertFormat(item.SrcRootpath, item.FullName, input));
                // false means the user cancelled; the cancel has already written the results.
                if (null != updateProgress && !updateProgress())
                {
                    return;
                }
            }
            // Reached only when every file was processed without a cancel.
            WriteResult(m_formatConvertOutPut);
        }

        private void CancelFunLogic()
        {
            // Called by the progress window on cancel and by Invoke on error; either way the rows
            // gathered so far are written, which may be fewer than the file count.
            KProgress.CloseProgess();
            WriteResult(m_formatConvertOutPut);
        }

        private int GetFilesCount(FormatConvertOption inputOption)
        {
            return inputOption.ConvertFormatFiles.Count;
        }

        /// <summary>
        /// The two conversion branches exclude each other, because ConvertType holds a single
        /// value.
        /// </summary>
        private OutputDetail ConvertFormat(string scrRootpath, string scrFile, FormatConvertOption inputOption)
        {
            // The Result starts as Unkown and is set to Skip, Fail or Pass by the conversion
            // step.
            OutputDetail outputDetail = new OutputDetail(){ SrcFullName = scrFile  };
            if (inputOption.FormatConvertOutPut.ConvertType == ConvertType.Xls2XlsmOrXlsx)
            {
                if (!DoConvertFormat_xls2XlsxOrXlsm(scrRootpath, scrFile, inputOption, outputDetail))
                {
                    // On failure the source is left in place.
                    return outputDetail;
                }
            }

            if (inputOption.FormatConvertOutPut.ConvertType == ConvertType.Xlsm2Xls ||
                inputOption.FormatConvertOutPut.ConvertType== ConvertType.File2Pdf)
            {
                if (!DoConvertFormat_Xlsm2XlsOrPdf(scrRootpath, scrFile, inputOption, outputDetail))
                {
                    return outputDetail;
                }
            }

            // Only a false return (a failed open or save) keeps the source; files reported as Skip
            // and as Pass both reach this step. It runs after ModifyDatime has already read the
            // source times.
            if (inputOption.FormatConvertOutPut.DeleteScrFile)
            {
                File.Delete(scrFile);
            }
            return outputDetail;
        }

        private Microsoft.Office.Interop.Excel.Workbook DoOpenWorkbook(string scrFile)
        {
            // Opens the file writable, updates external links and ignores the read-only
            // recommendation, so no prompt stops the batch; a null return is treated as a failed
            // open.
            Dictionary<Workbook_Open_Args_Type, object> openArgsDict = KOfficeFallibleApi.CreateDefaultWorkbooksOpenArgs();
            openArgsDict[Workbook_Open_Args_Type.ReadOnly] = false;
            openArgsDict[Workbook_Open_Args_Type.UpdateLinks] = true;
            openArgsDict[Workbook_Open_Args_Type.Password] = false;
            openArgsDict[Workbook_Open_Args_Type.IgnoreReadOnlyRecommended] = true;
            return KOfficeFallibleApi.OpenNotThrowException(scrFile, openArgsDict, null);
        }

        private bool DoConvertFormat_Xlsm2XlsOrPdf(string scrRootpath, string scrFile, FormatConvertOption inputOption, OutputDetail outputDetail)
        {
            // For example, destination "D:\out", source "C:\in\a.xlsm" and type Xlsm2Xls give
            // "D:\out\a.xls", and File2Pdf gives "D:\out\a.pdf".
            string dstFile = DoDstFile(scrRootpath, scrFile, inputOption);
            bool dstExist = File.Exists(dstFile);
            // Checked before opening, so a skipped file costs no Excel open.
            if (dstExist && inputOption.FormatConvertOutPut.SameFileReplaceRule == SameFileReplaceRule.Skip)
            {
                outputDetail.Result = OutputResultType.Skip;
                return true;
            }
            Microsoft.Office.Interop.Excel.Workbook workbook = DoOpenWorkbook(scrFile);
            if (workbook == null)
            {
                outputDetail.Result = OutputResultType.Fail;
                return false;
            }
            // The rename comes after the open, so the GUID name is used both for the save and for
            // the timestamps.
            if (dstExist && inputOption.FormatConvertOutPut.SameFileReplaceRule == SameFileReplaceRule.ReplaceAndKeepDstFile)
            {
                string guid=Guid.NewGuid().ToString("N");
                // Same keep-both naming as GetXlsxOrXlsmDstFile: "a.pdf" becomes "a_" plus 32
                // hex digits plus ".pdf", so the existing file is kept.
                dstFile = string.Format("{0}_{1}{2}", Path.ChangeExtension(dstFile, null), guid, Path.GetExtension(dstFile));
            }
            // Only these three rules lead to a save; any other rule value goes straight to Close.
            if (inputOption.FormatConvertOutPut.SameFileReplaceRule == SameFileReplaceRule.ForceReplace
                || inputOption.FormatConvertOutPut.SameFileReplaceRule == SameFileReplaceRule.ReplaceAndKeepDstFile
                || inputOption.FormatConvertOutPut.SameFileReplaceRule == SameFileReplaceRule.Skip
                )
            {
                if (!DoSaveAs(dstFile, workbook, inputOption, outputDetail))
                {
                    // Close(false) discards any change held in memory, so the source file is never
                    // resaved.
                    workbook.Close(false);
                    outputDetail.Result = OutputResultType.Fail;
                    return false;
                }
            }
            workbook.Close(false);
            // The workbook is closed before the timestamps are set, and the source still exists,
            // because deletion happens later in ConvertFormat.
            ModifyDatime(scrFile, inputOption, dstFile);
            // DoSaveAs may already have set Skip; only a result that is still untouched becomes
            // Pass.
            if (outputDetail.Result == OutputResultType.Unkown)
            {
                outputDetail.Result = OutputResultType.Pass;
            }
            return true;
        }

        private bool DoConvertFormat_xls2XlsxOrXlsm(string scrRootpath, string scrFile, FormatConvertOption inputOption, OutputDetail outputDetail)
        {
            // Here dstFile ends in .xls, and DoSaveAs_Xls2XlsmOrXlsx appends x or m, so
            // "D:\out\a.xls" becomes "D:\out\a.xlsx".
            string dstFile = DoDstFile(scrRootpath, scrFile, inputOption);
            // Unlike the other path, the workbook is opened before any skip check, because whether
            // .xlsx or .xlsm is the target depends on the workbook.
            Microsoft.Office.Interop.Excel.Workbook workbook = DoOpenWorkbook(scrFile);
            if (workbook == null)
            {
                outputDetail.Result = OutputResultType.Fail;
                return false;
            }
            if (!DoSaveAs(dstFile, workbook, inputOption, outputDetail))
            {
                workbook.Close(false);
                outputDetail.Result = OutputResultType.Fail;
                return false;
            }
            workbook.Close(false);
            // The times go to the file written (.xlsx or .xlsm); a skipped target is left as it is.
            if (outputDetail.Result != OutputResultType.Skip)
            {
                ModifyDatime(scrFile, inputOption, outputDetail.DestFullName);
            }
            if (outputDetail.Result == OutputResultType.Unkown)
            {
                outputDetail.Result = OutputResultType.Pass;
            }
            return true;
        }

        /// <summary>
        /// Routes by ConvertType. Each handler sets DestFullName or Skip and returns false only
        /// when a save or export throws.
        /// </summary>
        private bool DoSaveAs(string dstFile, Microsoft.Office.Interop.Excel.Workbook workbook, FormatConvertOption inputOption, OutputDetail outputDetail)
        {
            if (inputOption.FormatConvertOutPut.ConvertType == ConvertType.Xls2XlsmOrXlsx)
            {
                return DoSaveAs_Xls2XlsmOrXlsx(dstFile, workbook, inputOption, outputDetail);
            }
            else if (inputOption.FormatConvertOutPut.ConvertType == ConvertType.Xlsm2Xls)
            {
                return DoSaveAs_Xlsm2Xls(dstFile, workbook, inputOption, outputDetail);
            }
            else if (inputOption.FormatConvertOutPut.ConvertType == ConvertType.File2Pdf)
            {
                return DoSaveAs_PdfFile(dstFile, workbook, inputOption, outputDetail);
            }
            else
            {
                // Thrown only for a type with no handler; it propagates to Invoke, which stops the
                // batch and writes the rows gathered so far.
                throw new Exception("不支持的类型");
            }
        }

        private bool DoSaveAs_Xlsm2Xls(string dstFile, Microsoft.Office.Interop.Excel.Workbook workbook, FormatConvertOption inputOption, OutputDetail outputDetail)
        {
            // Set before the skip check, so a skipped row still names the existing target.
            outputDetail.DestFullName = dstFile;
            if (inputOption.FormatConvertOutPut.SameFileReplaceRule == SameFileReplaceRule.Skip &&
                File.Exists(dstFile))
            {
                outputDetail.Result = OutputResultType.Skip;
                return true;
            }
            // Under ForceReplace this removes the old target first; under ReplaceAndKeepDstFile
            // the GUID name is new, so nothing is removed.
            DeleteOldFile(dstFile);
            return DoSaveAs(workbook, dstFile, xlsFormat);
        }

        private bool DoSaveAs_PdfFile(string dstFile, Microsoft.Office.Interop.Excel.Workbook workbook, FormatConvertOption inputOption, OutputDetail outputDetail)
        {
            outputDetail.DestFullName = dstFile;
            if (inputOption.FormatConvertOutPut.SameFileReplaceRule == SameFileReplaceRule.Skip &&
                File.Exists(dstFile))
            {
                outputDetail.Result = OutputResultType.Skip;
                return true;
            }
            DeleteOldFile(dstFile);
            // Export writes only the PDF; the workbook itself is not saved.
            return ExportPdfFile(dstFile, workbook);
        }

        private bool DoSaveAs_Xls2XlsmOrXlsx(string dstFile, Microsoft.Office.Interop.Excel.Workbook workbook, FormatConvertOption inputOption, OutputDetail outputDetail)
        {
            //先尝试使用.xlsx
            string xdstFile = GetDstFile(dstFile, "x");
            // For example, "D:\out\a.xlsx" is kept as it is, unless it exists and the rule asks to
            // keep it, in which case it gets a GUID suffix.
            xdstFile = GetXlsxOrXlsmDstFile(inputOption, xdstFile);
            if (inputOption.FormatConvertOutPut.SameFileReplaceRule == SameFileReplaceRule.Skip &&
                File.Exists(xdstFile))
            {
                outputDetail.Result = OutputResultType.Skip;
                // Returning here leaves DestFullName unset for this file.
                return true;
            }
            DeleteOldFile(xdstFile);

            // With alerts off Excel saves a workbook with macros as .xlsx without them, so such a
            // workbook goes to .xlsm at once.
            if (workbook.HasVBProject || !DoSaveAs(workbook, xdstFile, xlsxFormat))
            {
                //转.xlsx失败，说明含有vba
                string mdstFile = GetDstFile(dstFile, "m");
                // The .xlsm name gets its own existence check and keep-both renaming, independent
                // of the .xlsx one.
                mdstFile = GetXlsxOrXlsmDstFile(inputOption, mdstFile);
                if (inputOption.FormatConvertOutPut.SameFileReplaceRule == SameFileReplaceRule.Skip &&
                    File.Exists(mdstFile))
                {
                    outputDetail.Result = OutputResultType.Skip;
                    return true;
                }
                DeleteOldFile(mdstFile);
                if (!DoSaveAs(workbook, mdstFile, xlsmFormat))
                {
                    return false;
                }
                // DestFullName then names the file that was actually written.
                xdstFile = mdstFile;
            }
            outputDetail.DestFullName = xdstFile;
            return true;
        }

        private void ModifyDatime(string scrFile, FormatConvertOption inputOption, string dstFile)
        {
            // Copies creation, last-write and last-access times from source to target; with the
            // option off, the target keeps the times of its own writing.
            if (inputOption.FormatConvertOutPut.KeepScrFileModfiyDateime)
            {
                var creationDatetime = File.GetCreationTime(scrFile);
                var lastWriteDatetime = File.GetLastWriteTime(scrFile);
                var lastAccessDatetime = File.GetLastAccessTime(scrFile);
                File.SetCreationTime(dstFile, creationDatetime);
                File.SetLastWriteTime(dstFile, lastWriteDatetime);
                File.SetLastAccessTime(dstFile, lastAccessDatetime);
            }
        }

        private string GetXlsxOrXlsmDstFile(FormatConvertOption inputOption, string saveasFileName)
        {
            // Under other rules the name comes back unchanged, so ForceReplace relies on
            // DeleteOldFile and Skip relies on the caller's check.
            if (File.Exists(saveasFileName) &&
                inputOption.FormatConvertOutPut.SameFileReplaceRule == SameFileReplaceRule.ReplaceAndKeepDstFile)
            {
                //替换并保留 目标文件
                string guid = Guid.NewGuid().ToString("N");
                // The GUID goes before the extension, so "a.xlsx" becomes "a_" followed by 32
                // hex digits and ".xlsx", and the existing target stays untouched.
                return string.Format("{0}_{1}{2}", Path.ChangeExtension(saveasFileName, null), guid, Path.GetExtension(saveasFileName));
            }
            return saveasFileName;
        }

        private bool ExportPdfFile(string dstFile, Microsoft.Office.Interop.Excel.Workbook workbook)
        {
            try
            {
                // The target folder, which may be new when the source directory structure is kept,
                // is created first.
                CreateDir(dstFile);
                // Only the type and file name are given; the other export options take Excel's
                // defaults.
                workbook.ExportAsFixedFormat(XlFixedFormatType.xlTypePDF,
                dstFile,
                Type.Missing,
                Type.Missing,
                Type.Missing,
                Type.Missing,
                Type.Missing,
                Type.Missing,
                Type.Missing);
                return true;
            }
            catch (Exception ex)
            {
                // Errors are logged and turned into false, so one bad file marks only its own row
                // Fail.
                log.Error(ex);
                return false;
            }
        }

        private bool DoSaveAs(Microsoft.Office.Interop.Excel.Workbook workbook, string saveasFileName, int format)
        {
            try
            {
                CreateDir(saveasFileName);
                // After SaveAs the open workbook refers to the new file, which the caller then
                // closes without saving.
                workbook.SaveAs(saveasFileName,
                format,
                Type.Missing,
                Type.Missing,
                Type.Missing,
                Type.Missing,
                XlSaveAsAccessMode.xlNoChange,
                Type.Missing,
                Type.Missing,
                Type.Missing,
                Type.Missing,
                Type.Missing);
                return true;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return false;
            }
        }

        private void CreateDir(string file)
        {
            // Creates every missing folder on the path and does nothing when the folder already
            // exists.
            Directory.CreateDirectory(Path.GetDirectoryName(file));
        }

        private string GetDstFile(string dstFile, string extName)
        {
            // Appends without a separator: "a.xls" and "x" give "a.xlsx".
            return string.Format("{0}{1}", dstFile, extName);
        }

        /// <summary>
        /// 删除文件
        /// </summary>
        /// <param name="filename"></param>
        private void DeleteOldFile(string filename)
        {
            if (File.Exists(filename))
            {
                File.Delete(filename);
            }
        }

        private string DoDstFile(string scrRootpath, string file, FormatConvertOption input)
        {
            // Every target lies under this folder; the file name and any relative folders come
            // from the source.
            var destDir = input.FormatConvertOutPut.DestDir;
            string fullName;
            //保留源文件目录
            if (input.FormatConvertOutPut.KeepScrFile4DirStructure)
            {
                // The separator after the root is skipped, so file must lie under scrRootpath.
                // For example, root "C:\in" or "C:\" and file "C:\in\sub\a.xls" give "sub\a.xls" or "in\sub\a.xls".
                string pathSegment = file.Substring(scrRootpath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar).Length)
                    .TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                fullName = Path.Combine(destDir, pathSegment);
            }
            else
            {
                // Without the structure, same-named files from different folders map to one target
                // name and meet the same-name rule.
                fullName = Path.Combine(destDir, Path.GetFileName(file));
            }

            // The text after the last dot is replaced, so "D:\out\sub\a.b.xlsm" becomes
            // "D:\out\sub\a.b.xls".
            int indexOPoint = fullName.LastIndexOf(".");
            string fileExtName = GetFileExtName(input.FormatConvertOutPut.ConvertType);

            return fullName.Substring(0, indexOPoint) + fileExtName;
        }

        /// <summary>
        /// 获取文件扩展名
        /// </summary>
        /// <param name="convertType"></param>
        /// <returns></returns>
        private string GetFileExtName(ConvertType convertType)
        {
            switch (convertType)
            {
                case ConvertType.File2Pdf:
                    return pdfExtName;
                // Maps to .xls because the final x or m is added later by GetDstFile.
                case ConvertType.Xls2XlsmOrXlsx:
                    return xlsExtName;
                case ConvertType.Xlsm2Xls:
                    return xlsExtName;
                default://不应该会走到这里
                    throw new Exception("不支持的扩展名");
            }

        }

       

        private void WriteResult(FormatConvertResult formatConvertOutPut)
        {
            // Paired with RunExcelApiActionsEnd, which sits after the catch and so runs even when
            // writing the sheet fails.
            SymeLia.Common.KExtensions.KApplication.RunExcelApiActionsStart();

            try
            {
                // Results go to a new, unsaved workbook in the running Excel, with one header row
                // plus one row per processed file.
                Microsoft.Office.Interop.Excel.Workbook newWorkbook = SymeLia.Common.Connect.ExcelApp.Workbooks.Add(System.Reflection.Missing.Value);
                Microsoft.Office.Interop.Excel.Worksheet worksheet = newWorkbook.ActiveSheet;
                worksheet.Name = "格式转化";
                int rowIndex = 1;
                int colIndex = 1;

                worksheet.Cells[rowIndex, colIndex++].Value = "转换类型";
                worksheet.Cells[rowIndex, colIndex++].Value = "删除源文件";
                worksheet.Cells[rowIndex, colIndex++].Value = "源文件";
                worksheet.Cells[rowIndex, colIndex++].Value = "生成文件";
                worksheet.Cells[rowIndex, colIndex].Value = "转换结果";

                foreach (var outputDetail in formatConvertOutPut.OutputDetail)
                {
                    rowIndex++;
                    colIndex = 1;
                    worksheet.Cells[rowIndex, colIndex++].Value = ConvertTypeString(formatConvertOutPut.ConvertType);
                    // Conversion type and delete flag repeat on every row, taken from the run's
                    // options.
                    worksheet.Cells[rowIndex, colIndex++].Value = formatConvertOutPut.DeleteScrFile;
                    worksheet.Cells[rowIndex, colIndex++].Value = outputDetail.SrcFullName;
                    worksheet.Cells[rowIndex, colIndex++].Value = outputDetail.DestFullName;
                    worksheet.Cells[rowIndex, colIndex].Value = OutputResultTypeString(outputDetail.Result);
                }
                colIndex = 1;
                // Fits the five columns written above.
                for (int i = 1; i <= 5; i++)
                {
                    worksheet.Columns[i].AutoFit();
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }

            SymeLia.Common.KExtensions.KApplication.RunExcelApiActionsEnd();
        }

        private string ConvertTypeString(ConvertType convertType)
        {
            // Labels come from FrmFormatConverter; any type other than the first two is labelled
            // Excel2007To2003.
            if (convertType == ConvertType.File2Pdf)
            {
                return FrmFormatConverter.Excel2Pdf;
            }
            else if (convertType == ConvertType.Xls2XlsmOrXlsx)
            {
                return FrmFormatConverter.Excel2003To2007;
            }
            else
            {
                return FrmFormatConverter.Excel2007To2003;
            }
        }

        private string OutputResultTypeString(OutputResultType outputResultType)
        {
            if (outputResultType == OutputResultType.Pass)
            {
                return success;
            }
            else if (outputResultType == OutputResultType.Fail)
            {
                return fail;
            }
            else
            {
                // Every result that is not Pass or Fail, including Unkown, is shown as
                // skipped.
                return skip;
            }
        }
    }
}
