/*
 * Finds and replaces text in Excel workbooks in two ways. KCOM drives a live Excel application
 * through Interop. It opens each file, or walks the workbooks already open, searches every
 * worksheet's used range with Find/FindNext, and gathers cell hits and header/footer hits into
 * WorkbookFindReplaceResult objects. To replace, it either rewrites each matched cell or calls
 * Range.Replace, then saves and closes any file it opened. KNPOI hands each file to
 * FindReplaceWorkbook, on one thread or on the thread pool, and reads replace counts from the
 * results. Both read CurrentFindReplaceOption, so SetFindReplaceOption must run before any find or
 * replace.
 */
using SymeLia.Common;
using SymeLia.Common.Units;
using SymeLia.ProfessionalTab.Group.FindReplace;
using log4net;
using Microsoft.Office.Interop.Excel;
using NPOI.SS.Formula;
using NPOI.SS.UserModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;

namespace SymeLia.ProfessionalTab.Group.FindReplace
{
    #region kcom
    /// <summary>
    /// Works against the Excel application object. Files are opened and closed through
    /// Connect.ExcelApp, while open-workbook and selection operations go through KCommFunc.gxlApp.
    /// </summary>
    public class KCOM : FindReplaceBase, IFindReplace4File, IFindReplaceOption, IFindReplaceOpenWorkbooks
    {
        private readonly ILog s_log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Set by FindContent(String) just before it calls the workbook overload, which writes it
        /// into the result. It is never cleared, so a search of open workbooks gets the path from
        /// the last file search, or null if there has been none.
        /// </summary>
        private String m_filePath;

        public KCOM()
        {

        }

        /// <summary>
        /// Passes false as SetOption's second argument and returns whatever SetOption reports.
        /// </summary>
        public bool SetFindReplaceOption(FindReplaceOption findReplaceOption)
        {
            return SetOption(findReplaceOption, false);
        }

        /// <summary>
        /// Gives one result per workbook, in the order of the Workbooks collection. The workbook
        /// overload of FindContent closes nothing, so every workbook stays open.
        /// </summary>
        public List<WorkbookFindReplaceResult> FindOpenWorkbooks()
        {
            List<WorkbookFindReplaceResult> results = new List<WorkbookFindReplaceResult>();

            foreach (Microsoft.Office.Interop.Excel.Workbook workbook in KCommFunc.gxlApp.Workbooks)
            {
                results.Add(FindContent(workbook));
            }

            return results;

        }

        /// <summary>
        /// 查找文件列表
        /// </summary>
        /// <param name="files"></param>
        /// <returns></returns>
        public List<WorkbookFindReplaceResult> FindFiles(List<String> files)
        {
            List<WorkbookFindReplaceResult> results = new List<WorkbookFindReplaceResult>();
            // Both settings are put back only after the loop ends normally.
            Connect.ExcelApp.ScreenUpdating = false;//不要让界面闪来闪去
            Connect.ExcelApp.DisplayAlerts = false; //不要弹出警告框

            // The progress bar is sized to the file count and advances once per file, whether or
            // not that file could be searched.
            KProgress.InitialProgressNotForm("查找/替换", "正在运行中, 请稍候...", files.Count);

            foreach (String file in files)
            {
                // Gives null if the search throws, and that null is still added. The list
                // therefore holds exactly one entry per file, in input order. A file that fails to
                // open gives a result with an empty workbook name instead.
                WorkbookFindReplaceResult result = FindContent(file);
                results.Add(result);

                ////画进度条
                KProgress.Update();
            }

            //关闭进度条
            KProgress.CloseNotFormProgess();
            Connect.ExcelApp.ScreenUpdating = true;
            Connect.ExcelApp.DisplayAlerts = true;

            return results;
        }

        /// <summary>
        /// Adds up the per-file counts. Quick replace always reports 0, so in quick mode the total
        /// is 0 even when cells changed.
        /// </summary>
        public long ReplaceFiles(List<string> files)
        {
            long replaceCount = 0;

            Connect.ExcelApp.ScreenUpdating = false;
            //遍历打开的文件列表
            foreach (String file in files)
            {
                //替换
                replaceCount += ReplaceContent(file);
            }

            Connect.ExcelApp.ScreenUpdating = true;

            return replaceCount;
        }

        /// <summary>
        /// Makes each workbook active before replacing in it, then makes the first active workbook
        /// active again. Any exception stops the loop and is logged, and the count so far is
        /// returned. In that case the first workbook may not be made active again.
        /// </summary>
        public long ReplaceOpenWorkbooks()
        {
            long replaceCount = 0;
            try
            {
                Microsoft.Office.Interop.Excel.Workbook currentWorkbook = KCommFunc.gxlApp.ActiveWorkbook;

                foreach (Microsoft.Office.Interop.Excel.Workbook workbook in KCommFunc.gxlApp.Workbooks)
                {
                    workbook.Activate();
                    replaceCount += DoReplace(workbook);
                }

                currentWorkbook.Activate();
            }
            catch (Exception ex)
            {
                s_log.Error(ex);
            }
            return replaceCount;
        }

        //替换
        private long ReplaceContent(String filePath)
        {
            // The file is opened writable and without updating links.
            Dictionary<Workbook_Open_Args_Type, Object> para = KOfficeFallibleApi.CreateDefaultWorkbooksOpenArgs();

            para[Workbook_Open_Args_Type.ReadOnly] = false;
            para[Workbook_Open_Args_Type.UpdateLinks] = false;

            // On a failed open, null comes back and the file counts as 0 replacements.
            Microsoft.Office.Interop.Excel.Workbook workbook = KOfficeFallibleApi.OpenNotThrowException(
                filePath, para, Connect.ExcelApp);

            if (workbook == null)
            {
                return 0;
            }

            try
            {
                // If this throws, 0 is returned, but any cells already rewritten are still saved
                // by the finally block.
                return DoReplace(workbook);

            }
            catch (Exception ex)
            {
                s_log.Error(ex);
                return 0;
            }
            finally
            {
                try
                {
                    // Runs after both success and failure. A save error is only logged, and the
                    // workbook is closed with SaveChanges false so Excel does not prompt.
                    workbook.Save();
                }
                catch (Exception ex)
                {
                    s_log.Error(ex);
                }
                workbook.Close(false);
            }
        }

        //是否是快速替换
        private long DoReplace(Microsoft.Office.Interop.Excel.Workbook workbook)
        {
            // The quick path uses Excel's own Range.Replace and counts nothing. The detail path
            // visits each match itself and counts it.
            if (CurrentFindReplaceOption.FindWhat.IsQuickReplace)
            {
                return ReplaceContent4Quick(workbook);
            }
            else
            {
                return ReplaceContent4Detail(workbook);
            }
        }

        //详细替换
        private long ReplaceContent4Detail(Microsoft.Office.Interop.Excel.Workbook workbook)
        {
            // Counts one per rewritten cell, plus the header/footer sections that were changed.
            long replaceCount = 0;
            foreach (Object obj in workbook.Worksheets)
            {
                // Sheets that are not worksheets, such as chart sheets, fail the cast and are
                // skipped.
                Worksheet worksheet = obj as Microsoft.Office.Interop.Excel.Worksheet;
                if (worksheet == null)
                {
                    continue;
                }

                Range range = worksheet.UsedRange;

                //从有内容的区域找,从第一个找到的开始循环查找替换
                Range find = range.Find(CurrentFindReplaceOption.FindWhat.What, Type.Missing, FindReplaceOption.LookIn,
                                      FindReplaceOption.LookAt, FindReplaceOption.SearchOrder,
                                      XlSearchDirection.xlNext, FindReplaceOption.MatchCase,
                                      FindReplaceOption.MatchByte, Type.Missing);
                if (find != null)
                {

                    // Both the first address and the visited set stop the loop once FindNext wraps
                    // around.
                    string firstaddress = find.get_AddressLocal(Type.Missing, Type.Missing,
                       XlReferenceStyle.xlA1, Type.Missing, Type.Missing);
                    HashSet<string> visited = new HashSet<string>();
                    do
                    {
                        visited.Add(find.get_AddressLocal(Type.Missing, Type.Missing,
                           XlReferenceStyle.xlA1, Type.Missing, Type.Missing));
                        // The cell's formula text is rewritten with every occurrence replaced, and each
                        // matched cell adds one to the count however many occurrences it held.
                        string cellText = find.Formula.ToString();
                        // With MatchCase true, an ordinal String.Replace is used. Otherwise the
                        // search text is escaped and replaced case-insensitively, and each "$" in
                        // the replacement is doubled so it stays literal. Example: find "ab",
                        // replace "$1", cell "AB1" gives the pattern "ab" with replacement "$$1",
                        // so the cell becomes "$11".
                        find.Formula = Equals(FindReplaceOption.MatchCase, true)
                            ? cellText.Replace(CurrentFindReplaceOption.FindWhat.What, CurrentFindReplaceOption.ReplacementWhat.What)
                            : Regex.Replace(cellText, Regex.Escape(CurrentFindReplaceOption.FindWhat.What),
                                CurrentFindReplaceOption.ReplacementWhat.What.Replace("$", "$$"), RegexOptions.IgnoreCase);
                        replaceCount++;
                        // FindNext continues from the cell just rewritten. If the new value still
                        // contains the search text, that cell can be found again, and the
                        // address check against the cells already visited ends the loop.
                        find = range.FindNext(find);
                    } while (find != null && (find.get_AddressLocal(Type.Missing, Type.Missing,
                       XlReferenceStyle.xlA1, Type.Missing, Type.Missing) != firstaddress)
                       && !visited.Contains(find.get_AddressLocal(Type.Missing, Type.Missing,
                       XlReferenceStyle.xlA1, Type.Missing, Type.Missing)));
                }

                //对页眉和页脚的替换
                replaceCount += ReplaceHeaderFooter(worksheet);
            }

            return replaceCount;
        }

        /// <summary>
        /// Each of the six header/footer sections counts at most once, so the result is 0 to 6. The
        /// checks use case-sensitive String.Contains and Replace whatever the MatchCase option
        /// says, and are gated by the Header and Footer flags.
        /// </summary>
        private long ReplaceHeaderFooter(Worksheet worksheet)
        {
            int replaceCount = 0;

            if (CurrentFindReplaceOption.Header)
            {
                if (worksheet.PageSetup.LeftHeader.Contains(CurrentFindReplaceOption.FindWhat.What))
                {
                    worksheet.PageSetup.LeftHeader = worksheet.PageSetup.LeftHeader.Replace(CurrentFindReplaceOption.FindWhat.What, CurrentFindReplaceOption.ReplacementWhat.What);
                    replaceCount++;
                }

                if (worksheet.PageSetup.CenterHeader.Contains(CurrentFindReplaceOption.FindWhat.What))
                {
                    worksheet.PageSetup.CenterHeader = worksheet.PageSetup.CenterHeader.Replace(CurrentFindReplaceOption.FindWhat.What, CurrentFindReplaceOption.ReplacementWhat.What);

                    replaceCount++;
                }

                if (worksheet.PageSetup.RightHeader.Contains(CurrentFindReplaceOption.FindWhat.What))
                {
                    worksheet.PageSetup.RightHeader = worksheet.PageSetup.RightHeader.Replace(CurrentFindReplaceOption.FindWhat.What, CurrentFindReplaceOption.ReplacementWhat.What);

                    replaceCount++;
                }

            }

            if (CurrentFindReplaceOption.Footer)
            {
                if (worksheet.PageSetup.LeftFooter.Contains(CurrentFindReplaceOption.FindWhat.What))
                {
                    worksheet.PageSetup.LeftFooter = worksheet.PageSetup.LeftFooter.Replace(CurrentFindReplaceOption.FindWhat.What, CurrentFindReplaceOption.ReplacementWhat.What);
                    replaceCount++;
                }

                if (worksheet.PageSetup.CenterFooter.Contains(CurrentFindReplaceOption.FindWhat.What))
                {
                    worksheet.PageSetup.CenterFooter = worksheet.PageSetup.CenterFooter.Replace(CurrentFindReplaceOption.FindWhat.What, CurrentFindReplaceOption.ReplacementWhat.What);

                    replaceCount++;
                }

                if (worksheet.PageSetup.RightFooter.Contains(CurrentFindReplaceOption.FindWhat.What))
                {
                    worksheet.PageSetup.RightFooter = worksheet.PageSetup.RightFooter.Replace(CurrentFindReplaceOption.FindWhat.What, CurrentFindReplaceOption.ReplacementWhat.What);

                    replaceCount++;
                }
            }

            return replaceCount;
        }

        private long ReplaceContent4Quick(Microsoft.Office.Interop.Excel.Workbook workbook)
        {
            // Alerts are switched off so Excel's replace runs without dialogs. They are set back
            // to true afterwards, whatever they were before, and only if nothing throws.
            Connect.ExcelApp.DisplayAlerts = false; //不要弹出警告框，使用所有的替换

            foreach (Object obj in workbook.Worksheets)
            {
                Worksheet worksheet = obj as Microsoft.Office.Interop.Excel.Worksheet;
                if (worksheet == null)
                {
                    continue;
                }

                Range range = worksheet.UsedRange;
                // Replaces across the sheet's used range with the LookAt, SearchOrder, MatchCase
                // and MatchByte options.
                range.Replace(CurrentFindReplaceOption.FindWhat.What, CurrentFindReplaceOption.ReplacementWhat.What, FindReplaceOption.LookAt,
                              FindReplaceOption.SearchOrder, FindReplaceOption.MatchCase, FindReplaceOption.MatchByte);

                //对页眉和页脚的替换
                ReplaceHeaderFooter(worksheet);
            }

            Connect.ExcelApp.DisplayAlerts = true;

            return 0;
        }

        //查找内容
        private WorkbookFindReplaceResult FindContent(String filePath)
        {
            // Unlike the replace path, the file is opened here with UpdateLinks true.
            Dictionary<Workbook_Open_Args_Type, Object> para = KOfficeFallibleApi.CreateDefaultWorkbooksOpenArgs();

            para[Workbook_Open_Args_Type.ReadOnly] = false;
            para[Workbook_Open_Args_Type.UpdateLinks] = true;

            Microsoft.Office.Interop.Excel.Workbook workbook = KOfficeFallibleApi.OpenNotThrowException(
                filePath, para, Connect.ExcelApp);

            try
            {
                // Must be set before the call below, which copies it into the result.
                m_filePath = filePath;
                return FindContent(workbook);
            }
            catch (Exception ex)
            {
                // Any search failure becomes a null result for this file.
                s_log.Error(ex);
                return null;
            }
            finally
            {
                if (workbook != null)
                {
                    // A workbook that was opened is always closed without saving. A failed open
                    // (null) is passed on, and the overload turns it into an empty result.
                    workbook.Close(false);
                }
            }
        }

        //查找内容
        private WorkbookFindReplaceResult FindContent(Microsoft.Office.Interop.Excel.Workbook workbook)
        {
            // Comes from a failed open. The result has an empty workbook name and no worksheets.
            if (workbook == null)
            {
                return new WorkbookFindReplaceResult(m_filePath, "", CurrentFindReplaceOption);
            }

            //存储一个文件查找替换的结果
            WorkbookFindReplaceResult workbookFindReplaceResult = new WorkbookFindReplaceResult(m_filePath, workbook.Name, CurrentFindReplaceOption);

            // Every worksheet gets a WorksheetResult, even one with no hits.
            foreach (Object obj in workbook.Worksheets)
            {
                Worksheet worksheet = obj as Microsoft.Office.Interop.Excel.Worksheet;
                if (worksheet == null)
                {
                    continue;
                }
                WorksheetResult worksResult = new WorksheetResult(CurrentFindReplaceOption, worksheet.Name);

                string firstaddress;
                Range range = worksheet.UsedRange;  //从有内容的区域找
                Range find = range.Find(CurrentFindReplaceOption.FindWhat.What, Type.Missing, FindReplaceOption.LookIn,
                                      FindReplaceOption.LookAt, FindReplaceOption.SearchOrder,
                                      XlSearchDirection.xlNext, FindReplaceOption.MatchCase,
                                      FindReplaceOption.MatchByte, Type.Missing);
                if (find != null)
                {
                    // The first hit is recorded here. The loop then follows FindNext until it
                    // returns null or wraps back to this address. Example: hits at A1 and C3;
                    // FindNext from C3 returns A1, so the loop stops with two entries.
                    firstaddress = find.get_AddressLocal(Type.Missing, Type.Missing,
                          XlReferenceStyle.xlA1, Type.Missing, Type.Missing);

                    DetailLineResult detailResult = GetRangeInfo(find);
                    worksResult.DetailLineResultTable.Add(detailResult);

                    // Cells are not changed while finding, so comparing to the first address is
                    // enough to stop the wrap-around. No visited set is needed, unlike the replace
                    // loop.
                    while (true)
                    {
                        find = range.FindNext(find);

                        if (find == null || find.get_AddressLocal(Type.Missing, Type.Missing,
                           XlReferenceStyle.xlA1, Type.Missing, Type.Missing).Equals(firstaddress))
                        {
                            break;
                        }

                        DetailLineResult detailResult3 = GetRangeInfo(find);
                        worksResult.DetailLineResultTable.Add(detailResult3);
                    }
                }

                //查找页眉和页脚
                FindHeaderFooter(worksheet, worksResult);

                workbookFindReplaceResult.Add(worksResult);
            }

            return workbookFindReplaceResult;
        }

        /// <summary>
        /// Adds one entry per header/footer section that contains the search text, using
        /// case-sensitive Contains. The address field holds the section label rather than a cell
        /// reference.
        /// </summary>
        private void FindHeaderFooter(Microsoft.Office.Interop.Excel.Worksheet worksheet, WorksheetResult worksResult)
        {
            if (CurrentFindReplaceOption.Header)
            {
                //页眉
                if (worksheet.PageSetup.LeftHeader.Contains(CurrentFindReplaceOption.FindWhat.What)) //左页眉
                {
                    DetailLineResult detailResult2 = new DetailLineResult() { CellAbsAddress = "页眉: 左", CellValue = worksheet.PageSetup.LeftHeader };
                    worksResult.DetailLineResultTable.Add(detailResult2);
                }
                if (worksheet.PageSetup.CenterHeader.Contains(CurrentFindReplaceOption.FindWhat.What))  //中页眉
                {
                    DetailLineResult detailResult2 = new DetailLineResult() { CellAbsAddress = "页眉: 中", CellValue = worksheet.PageSetup.CenterHeader };
                    worksResult.DetailLineResultTable.Add(detailResult2);
                }
                if (worksheet.PageSetup.RightHeader.Contains(CurrentFindReplaceOption.FindWhat.What))   //右页眉
                {
                    DetailLineResult detailResult2 = new DetailLineResult() { CellAbsAddress = "页眉: 右", CellValue = worksheet.PageSetup.RightHeader };
                    worksResult.DetailLineResultTable.Add(detailResult2);
                }

            }

            if (CurrentFindReplaceOption.Footer)
            {
                //页脚
                if (worksheet.PageSetup.LeftFooter.Contains(CurrentFindReplaceOption.FindWhat.What)) //左页脚
                {
                    DetailLineResult detailResult2 = new DetailLineResult() { CellAbsAddress = "页脚: 左", CellValue = worksheet.PageSetup.LeftFooter };
                    worksResult.DetailLineResultTable.Add(detailResult2);
                }
                if (worksheet.PageSetup.CenterFooter.Contains(CurrentFindReplaceOption.FindWhat.What)) //中页脚
                {
                    DetailLineResult detailResult2 = new DetailLineResult() { CellAbsAddress = "页脚: 中", CellValue = worksheet.PageSetup.CenterFooter };
                    worksResult.DetailLineResultTable.Add(detailResult2);
                }
                if (worksheet.PageSetup.RightFooter.Contains(CurrentFindReplaceOption.FindWhat.What)) //右页脚
                {
                    DetailLineResult detailResult2 = new DetailLineResult() { CellAbsAddress = "页脚: 右", CellValue = worksheet.PageSetup.RightFooter };
                    worksResult.DetailLineResultTable.Add(detailResult2);
                }
            }
        }

        private DetailLineResult GetRangeInfo(Range rangeFind)
        {
            DetailLineResult result = new DetailLineResult();
            // Without row and column arguments, get_AddressLocal gives the absolute A1 form, such
            // as "$A$1".
            result.CellAbsAddress = rangeFind.get_AddressLocal(Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing);
            // Read outside the try, so an exception here reaches FindContent(String), and the
            // whole file's result becomes null.
            result.CellFormat = rangeFind.Formula;
            try
            {
                if (rangeFind.Value2 != null)
                {
                    // Value2 holds the raw value. Empty cells leave CellValue unset.
                    result.CellValue = rangeFind.Value2.ToString();
                }
                try
                {
                    // Errors reading the range name are ignored, and Name stays unset.
                    result.Name = rangeFind.Name;
                }
                catch (Exception)
                {
                }
            }
            catch (Exception ex)
            {
                s_log.Error(ex);
            }
            return result;
        }
        #endregion

        /// <summary>
        /// Works only on the current selection. If the selection is not a Range, for example a
        /// shape, nothing happens.
        /// </summary>
        public void Replace()
        {
            Range range = KCommFunc.gxlApp.Selection as Range;
            if (range == null)
            {
                return;
            }

            range.Replace(CurrentFindReplaceOption.FindWhat.What, CurrentFindReplaceOption.ReplacementWhat.What, FindReplaceOption.LookAt,
                                                  FindReplaceOption.SearchOrder, FindReplaceOption.MatchCase,
                                                  FindReplaceOption.MatchByte);
        }

        public void FindNext()
        {
            Range range = KCommFunc.gxlApp.Selection as Range;
            if (range == null)
            {
                return;
            }

            // The Range returned by FindNext is not used, so the selection does not move.
            range.FindNext(Type.Missing);
        }
    }

    /// <summary>
    /// Handles files only, with no open-workbook interface. Each file goes to FindReplaceWorkbook,
    /// which does the work and returns its result.
    /// </summary>
    public class KNPOI : FindReplaceBase, IFindReplace4File, IFindReplaceOption
    {
        private readonly ILog s_log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The list returned by the latest FindFiles. Callers get this same list object, not a
        /// copy.
        /// </summary>
        private List<WorkbookFindReplaceResult> m_result;

        public KNPOI()
        {

        }

        public bool SetFindReplaceOption(FindReplaceOption findReplaceOption)
        {
            // Passes true as SetOption's second argument, where KCOM passes false.
            return SetOption(findReplaceOption, true);
        }

        /// <summary>
        /// 查找文件列表
        /// </summary>
        /// <param name="files"></param>
        /// <returns></returns>
        public List<WorkbookFindReplaceResult> FindFiles(List<String> files)
        {
            // Must run first, because both handlers add to m_result.
            InitResult();
            if (CurrentFindReplaceOption.IsMultithreading)
            {
                return m_result = MutliThreadHandler(files);
            }
            else
            {
                return m_result = SingleThreadHandler(files);
            }

        }

        private void InitResult()
        {
            // Clearing the old list also empties any list that an earlier FindFiles call returned,
            // since that list is this same object.
            if (m_result != null)
            {
                m_result.Clear();
            }
            m_result = new List<WorkbookFindReplaceResult>();
        }

        public long ReplaceFiles(List<string> files)
        {
            // No separate replace pass runs here. The total is the sum of ReplaceCount over the
            // results that FindFiles produced.
            List<WorkbookFindReplaceResult> lists = FindFiles(files);

            long replaceCount = 0;
            foreach (WorkbookFindReplaceResult result in lists)
            {
                // In the multithreaded path a file whose worker failed has no entry in the list.
                replaceCount += result.ReplaceCount;
            }

            return replaceCount;
        }

        #region private function

        //多线程的处理模式
        private List<WorkbookFindReplaceResult> MutliThreadHandler(List<string> files)
        {
            //设置线程个数 CPU个数*2
            int totalThread = Environment.ProcessorCount * 2;
            // These limits apply to the whole process's thread pool, not just this search.
            // Example: on 4 processors the maximum becomes 8 worker and 8 I/O threads.
            ThreadPool.SetMinThreads(1, 1);
            ThreadPool.SetMaxThreads(totalThread, totalThread);

            //每个线程的执行完成状态
            ManualResetEvent[] doEvents = new ManualResetEvent[files.Count];
            //每个线程的中间变量
            FindReplaceWorkbook[] fileTransfer = new FindReplaceWorkbook[files.Count];

            int i = 0;
            foreach (String file in files)
            {
                //记录状态
                doEvents[i] = new ManualResetEvent(false);
                // Each worker gets the shared options and its own event, and receives its file
                // path as the callback state.
                FindReplaceWorkbook tFile = new FindReplaceWorkbook(CurrentFindReplaceOption, doEvents[i]);
                fileTransfer[i] = tFile;
                ThreadPool.QueueUserWorkItem(tFile.ThreadPoolCallback, file);

                i++;
            }

            //等待处理完毕
            foreach (ManualResetEvent doEvent in doEvents)
            {
                // Waits for the events in file order. It returns only after every event has been
                // set, so a worker that never sets its event blocks this call for good.
                doEvent.WaitOne();
            }

            //  汇总结果
            for (int j = 0; j < files.Count; j++)
            {
                FindReplaceWorkbook fileWorkBook = fileTransfer[j];
                // Results are gathered in input order, and workers with a null result are skipped.
                // The list can therefore be shorter than the file list.
                if (fileWorkBook.FindReplaceContentResult != null)
                {
                    m_result.Add(fileWorkBook.FindReplaceContentResult);
                }
            }

            return m_result;
        }

        //单线程的处理模式
        private List<WorkbookFindReplaceResult> SingleThreadHandler(List<String> files)
        {
            foreach (String file in files)
            {
                // Without an event, the work runs synchronously on the calling thread.
                FindReplaceWorkbook fileWorkBook = new FindReplaceWorkbook(CurrentFindReplaceOption, null);

                WorkbookFindReplaceResult resultFindRelaceContent = fileWorkBook.FindReplaceContent(file);
                // Results keep input order, and a null result is added as it is.
                m_result.Add(resultFindRelaceContent);
            }

            return m_result;
        }
        #endregion
    }
}
