/*
 * Runs a find or a replace pass over one Excel workbook file with NPOI, opening ".xls" files as
 * HSSF and every other extension as XSSF. The constructor builds a handler object whose delegates
 * read a cell's formula, comment or value according to LookIn, match text, replace substrings and
 * write the new text back into the cell. FindReplaceContent walks each sheet's rows and then its
 * header and footer parts, either adding match lines to a WorksheetResult or replacing text and
 * counting replacements. In replace mode the changed workbook is then written over the same file.
 * ThreadPoolCallback is the thread-pool entry point: it stores the result, logs any exception and
 * then signals the done event.
 */
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using NPOI.SS.Formula.Eval;
using NPOI.SS.Util;
using log4net;

namespace SymeLia.ProfessionalTab.Group.FindReplace
{
    internal class FindReplaceWorkbook : FindReplaceBase, IFindReplaceSheet
    {
        private readonly ILog s_log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Set at the end of ThreadPoolCallback whether the pass succeeded or threw, so a caller
        /// waiting on it is released in both cases.
        /// </summary>
        private ManualResetEvent m_doneEvent;

        private FindReplaceHanlder m_findReplaceHanlder;
        /// <summary>
        /// Assigned in GetWorkbook to match the opened workbook's format; GetValue needs it for
        /// formula cells, so it is only usable once FindReplaceContent has opened a workbook.
        /// </summary>
        private IFormulaEvaluator m_formulaEvaluator;

        public FindReplaceWorkbook(FindReplaceOption findReplaceOption, ManualResetEvent doneEvent)
        {
            InitHandler();
            m_doneEvent = doneEvent;
            SetOption(findReplaceOption, true);
        }

        private void InitHandler()
        {
            m_findReplaceHanlder = new FindReplaceHanlder();
            // The cell reader is picked from LookIn: formula text, comment text or displayed
            // value. No branch assigns it for any other LookIn value.
            if (FindReplaceOption.LookIn == LookInOption.xlFormulas)
            {
                m_findReplaceHanlder.FindCellAttributeHandler = GetFormula;
            }
            if (FindReplaceOption.LookIn == LookInOption.xlComments)
            {
                m_findReplaceHanlder.FindCellAttributeHandler = GetComment;
            }
            if (FindReplaceOption.LookIn == LookInOption.xlValues)
            {
                m_findReplaceHanlder.FindCellAttributeHandler = GetValue;
            }
            // Matching, substring replacement and write-back are wired the same way whatever
            // LookIn is.
            m_findReplaceHanlder.MatchContentHandler = MatchContent;
            m_findReplaceHanlder.ReplaceContentHandler = ReplaceContent;
            m_findReplaceHanlder.ReplaceCellAttributeHandler = ReplaceCell;
        }


        private string ReplaceContent(string sourceContent, string findContent, string replaceContent)
        {
            // string.Replace is ordinal and case-sensitive and replaces every occurrence, so
            // replacing "a" with "b" in "a-a" gives "b-b". It throws if findContent is null or
            // empty.
            return sourceContent.Replace(findContent, replaceContent);
        }

        /// <summary>
        /// The replacement goes where the text was read: a comment's text, or a formula cell's
        /// formula. Otherwise it keeps a typed cell value where it can: with the bool option it must
        /// parse as true or false, or bool.Parse throws; otherwise text that parses as a double is
        /// stored as a number, for example "12.5" becomes 12.5, and anything else is stored as a
        /// string.
        /// </summary>
        private void ReplaceCell(object oCell, string newValue)
        {
            ICell cell = (ICell)oCell;
            if (FindReplaceOption.LookIn == LookInOption.xlComments)
            {
                cell.CellComment.String = cell.Sheet.Workbook.GetCreationHelper().CreateRichTextString(newValue);
                return;
            }
            // A formula cell read under any other LookIn falls through to the value branches, so
            // its replaced text is stored as a constant in place of the formula.
            if (FindReplaceOption.LookIn == LookInOption.xlFormulas && cell.CellType == CellType.Formula)
            {
                cell.SetCellFormula(newValue);
                return;
            }
            if (CurrentFindReplaceOption.IsReplaceBoolValue)
            {
                cell.SetCellValue(bool.Parse(newValue));
                return;
            }
            double oValue;
            if (double.TryParse(newValue, out oValue))
            {
                cell.SetCellValue(oValue);
                return;
            }
            cell.SetCellValue(newValue);
        }

        private FindResultContext MatchContent(string sourceContent, string findContent)
        {
            // Matching rules live in DoMatchCellContent; callers here use only the IsMatch flag
            // and the Text of the returned context.
            return DoMatchCellContent(sourceContent, findContent);
        }

        public WorkbookFindReplaceResult FindReplaceContentResult { get; private set; }

        public void ThreadPoolCallback(object threadContext)
        {
            // The thread-pool state object is the workbook's file path; ToString turns it back
            // into the path string.
            string workbookFilePath = threadContext.ToString();

            try
            {
                FindReplaceContentResult = FindReplaceContent(workbookFilePath);
            }
            catch (Exception ex)
            {
                // On failure the exception is logged and FindReplaceContentResult is not assigned,
                // so it keeps whatever value it held before.
                s_log.Error(ex);
            }
            m_doneEvent.Set();
        }

        public WorkbookFindReplaceResult FindReplaceContent(string filePath)
        {
            FileInfo fi = new FileInfo(filePath);
            WorkbookFindReplaceResult workbookResult = new WorkbookFindReplaceResult(filePath, fi.Name, CurrentFindReplaceOption);
            IWorkbook workbook = null;
            // The file is opened for read and write and is disposed when this block ends, before
            // any rewrite below opens it again.
            using (FileStream file = new FileStream(filePath, FileMode.Open, FileAccess.ReadWrite))
            {
                workbook = GetWorkbook(filePath, file);
                // Defined names are fetched once per workbook and handed to every FindBodyCell
                // call, where GetName uses them to label matches.
                IList<IName> wobooknames = workbook.GetAllNames();
                for (int i = 0; i < workbook.NumberOfSheets; i++)
                {
                    ISheet sheet = workbook.GetSheetAt(i);
                    WorksheetResult findReplaceResult = new WorksheetResult(CurrentFindReplaceOption, sheet.SheetName);
                    // The sheet result is added before scanning, so every sheet appears in the
                    // workbook result even when it has no matches.
                    workbookResult.Add(findReplaceResult);
                    //查找内容
                    var enumerator = sheet.GetRowEnumerator();
                    while (enumerator.MoveNext())
                    {
                        IRow row = (IRow)enumerator.Current;
                        if (CurrentFindReplaceOption.FindOrReplaceType == FindOrReplace.Find)
                        {
                            FindContent(findReplaceResult, wobooknames, row);
                        }
                        else
                        {
                            // In replace mode each row returns the number of cells it changed, and
                            // this adds it to the sheet's running count.
                            findReplaceResult.ReplaceCount += ReplaceContent(row);
                        }
                    }
                    //查找页眉页脚
                    if (CurrentFindReplaceOption.FindOrReplaceType == FindOrReplace.Find)
                    {
                        FindHeader(sheet, findReplaceResult);
                        FindFooter(sheet, findReplaceResult);
                    }
                    else
                    {
                        findReplaceResult.ReplaceCount += ReplaceHeader(sheet);
                        findReplaceResult.ReplaceCount += ReplaceFooter(sheet);
                    }
                }
                // Runs once, after every sheet is done, so each sheet's count is added to the
                // workbook total exactly once.
                UpdateWorkbookFindReplaceResultInfo(workbookResult);
            }
            //替换
            if (CurrentFindReplaceOption.FindOrReplaceType == FindOrReplace.Replace)
            {
                // FileMode.Create truncates the file, and the in-memory workbook, fully loaded
                // while the first stream was open, is then written as its whole new content.
                using (FileStream file = new FileStream(filePath, FileMode.Create, FileAccess.ReadWrite))
                {
                    workbook.Write(file);
                }
            }
            if (workbook != null)
            {
                workbook.Close();
            }
            return workbookResult;
        }


        private void UpdateWorkbookFindReplaceResultInfo(WorkbookFindReplaceResult workbookResult)
        {
            foreach (WorksheetResult worksheetResult in workbookResult.GetWorksheetResult())
            {
                workbookResult.ReplaceCount += worksheetResult.ReplaceCount;
            }
        }

        private void FindContent(WorksheetResult findReplaceResult, IList<IName> wobooknames, IRow row)
        {
            if (CurrentFindReplaceOption.IsMultithreading)
            {
                // Cells of the row are handed to PLINQ, so the order in which match lines are
                // added is not the column order; FindBodyCell locks the sheet result while it
                // adds.
                row.AsParallel().ForAll(cell =>
                {
                    if (cell != null)
                    {
                        FindBodyCell(cell, wobooknames, findReplaceResult);
                    }
                });
            }
            else
            {
                // LastCellNum is one past the last cell index, so the strict bound still reaches
                // the last cell; missing cells inside the range come back null and are skipped.
                for (int i = row.FirstCellNum; i < row.LastCellNum; i++)
                {
                    ICell cell = row.GetCell(i);
                    if (cell != null)
                    {
                        FindBodyCell(cell, wobooknames, findReplaceResult);
                    }
                }
            }
        }

        private IWorkbook GetWorkbook(string filePath, FileStream file)
        {
            IWorkbook workbook;
            // Only a ".xls" extension, in any letter case, selects the binary HSSF format;
            // ".xlsx", ".xlsm" and any other extension are opened as XSSF.
            if (Path.GetExtension(filePath).ToLower().Equals(".xls"))
            {
                workbook = new HSSFWorkbook(file);
                m_formulaEvaluator = new HSSFFormulaEvaluator((HSSFWorkbook)workbook);
            }
            else
            {
                workbook = new XSSFWorkbook(file);
                m_formulaEvaluator = new XSSFFormulaEvaluator((XSSFWorkbook)workbook);
            }
            return workbook;
        }

        private string GetFormula(object oCell)
        {
            return GetFormulaOrValue(oCell, true);
        }

        private string GetValue(object oCell)
        {
            return GetFormulaOrValue(oCell, false);
        }

        private string GetFormulaOrValue(object oCell, bool isGetFormula)
        {
            ICell cell = (ICell)oCell;
            switch (cell.CellType)
            {
                //单元格为数值型
                case CellType.Numeric:
                    // Date-formatted numbers are OLE Automation serial days, so 1.0 becomes
                    // 1899-12-31, shown with the current culture's date format.
                    if (DateUtil.IsCellDateFormatted(cell) ||
                         DateUtil.IsCellInternalDateFormatted(cell))
                    {
                        return DateTime.FromOADate(cell.NumericCellValue).ToString();
                    }
                    // Uses the current culture, so 12.5 may read "12.5" or "12,5"; ReplaceCell's
                    // double.TryParse uses the same culture when it writes the text back.
                    return cell.NumericCellValue.ToString();
                //单元格为公式型
                case CellType.Formula:
                    if (isGetFormula)
                    {
                        return cell.CellFormula;
                    }
                    else
                    {
                        // With the values option a formula cell is matched on its evaluated
                        // result, not on its formula text.
                        return m_formulaEvaluator.Evaluate(cell).FormatAsString();
                    }
                //单元格为字符串型
                case CellType.String:
                    return cell.StringCellValue;
                //单元格为空白型
                case CellType.Blank:
                    return "";
                //单元格为布尔型
                case CellType.Boolean:
                    return cell.BooleanCellValue.ToString();
                //单元格为错误型
                case CellType.Error:
                    // Turns the stored error code into its display text, such as "#DIV/0!".
                    return ErrorEval.GetText(cell.ErrorCellValue);
                //单元格为其它类型
                default:
                    return cell.ToString();
            }
        }

        private string GetComment(object oCell)
        {
            IComment comment = ((ICell)oCell).CellComment;
            // A missing comment, or one without text, reads as an empty string, so the cell is
            // still matched as empty text instead of being skipped.
            if (comment == null || comment.String == null)
            {
                return "";
            }
            return comment.String.String;
        }

        /// <summary>
        /// Position labels in the order Left, Center, Right; the header and footer code indexes
        /// this list with the same idx it uses for its array of parts.
        /// </summary>
        private static readonly List<string> pos = new List<string> { "左",  "中", "右"};

        public void FindHeader(object oSheet, WorksheetResult findReplaceResult)
        {
            if (!CurrentFindReplaceOption.Header)
            {
                return;
            }
            ISheet sheet = (ISheet)oSheet;
            int idx = 0;
            // The order Left, Center, Right must match both the pos labels and the idx-to-part
            // mapping in ReplaceHeader.
            string[] headers = new string[] { sheet.Header.Left, sheet.Header.Center, sheet.Header.Right };
            foreach (string header in headers)
            {
                // Header text goes straight to the matcher; the LookIn cell reader does not apply
                // to headers or footers.
                var findResult = m_findReplaceHanlder.MatchContentHandler.Invoke(header,
                    CurrentFindReplaceOption.FindWhat.What);
                if (findResult.IsMatch)
                {
                    DetailLineResult detailLineResult = new DetailLineResult()
                    {
                        CellAbsAddress = "页眉: " + pos[idx],
                        CellValue = findResult.Text
                    };
                    AddResult(findReplaceResult, detailLineResult);
                }
                idx++;
            }
        }
        
        public long ReplaceHeader(object oSheet)
        {
            if (!CurrentFindReplaceOption.Header)
            {
                return 0;
            }
            ISheet sheet = (ISheet)oSheet;
            long  cnt= 0;
            int idx = 0;
            string[] headers = new string[] {sheet.Header.Left, sheet.Header.Center, sheet.Header.Right};
            foreach (string header in headers)
            {
                if (
                    m_findReplaceHanlder.MatchContentHandler.Invoke(header,
                        CurrentFindReplaceOption.FindWhat.What).IsMatch)
                {
                    string newStr = m_findReplaceHanlder.ReplaceContentHandler.Invoke(header,
                    CurrentFindReplaceOption.FindWhat.What,
                    CurrentFindReplaceOption.ReplacementWhat.What);
                    // idx identifies which of the three parts is being scanned, so the new text is
                    // written back to the part it came from.
                    if (idx == 0)
                    {
                        sheet.Header.Left = newStr;
                    }
                    if (idx == 1)
                    {
                        sheet.Header.Center = newStr;
                    }
                    if (idx == 2)
                    {
                        sheet.Header.Right = newStr;
                    }
                    // Counts changed header parts, not occurrences: "ab ab" with "ab" replaced
                    // counts as one.
                    cnt++;
                }
                idx++;
            }
            return cnt;
        }
        public void FindFooter(object oSheet, WorksheetResult findReplaceResult)
        {
            if (!CurrentFindReplaceOption.Footer)
            {
                return;
            }
            ISheet sheet = (ISheet)oSheet;
            int idx = 0;
            // Follows the same Left, Center, Right order as FindHeader, so pos gives each footer
            // match its position label.
            string[] footers = new string[] {sheet.Footer.Left, sheet.Footer.Center, sheet.Footer.Right};
            foreach (string footer in footers)
            {
                var findResult = m_findReplaceHanlder.MatchContentHandler.Invoke(footer,
                CurrentFindReplaceOption.FindWhat.What);
                if (findResult.IsMatch)
                {
                    DetailLineResult detailLineResult = new DetailLineResult()
                    {
                        CellAbsAddress = "页脚: " + pos[idx],
                        CellValue = findResult.Text
                    };
                    AddResult(findReplaceResult, detailLineResult);
                }
                idx++;
            }
        }

        public long ReplaceFooter(object oSheet)
        {
            if (!CurrentFindReplaceOption.Footer)
            {
                return 0;
            }
            ISheet sheet = (ISheet)oSheet;
            long cnt = 0;
            int idx = 0;
            // As in ReplaceHeader, the array order decides which footer part each idx value writes
            // back to.
            string[] footers = new string[] {sheet.Footer.Left, sheet.Footer.Center, sheet.Footer.Right};
            foreach (string footer in footers)
            {
                if (
                    m_findReplaceHanlder.MatchContentHandler.Invoke(footer,
                        CurrentFindReplaceOption.FindWhat.What).IsMatch)
                {
                    string newStr = m_findReplaceHanlder.ReplaceContentHandler.Invoke(footer,
                    CurrentFindReplaceOption.FindWhat.What,
                    CurrentFindReplaceOption.ReplacementWhat.What);
                    if (idx == 0)
                    {
                        sheet.Footer.Left = newStr;
                    }
                    if (idx == 1)
                    {
                        sheet.Footer.Center = newStr;
                    }
                    if (idx == 2)
                    {
                        sheet.Footer.Right = newStr;
                    }
                    // One per changed footer part, however many occurrences it held.
                    cnt++;
                }
                idx++;
            }
            return cnt;
        }

        private void FindBodyCell(ICell cell, IList<IName> names, WorksheetResult worksheetResult)
        {
            // Reads the cell through the LookIn reader chosen in InitHandler.
            string content = m_findReplaceHanlder.FindCellAttributeHandler.Invoke(cell);
            FindResultContext findResult = m_findReplaceHanlder.MatchContentHandler.Invoke(content,
                CurrentFindReplaceOption.FindWhat.What);
            if (findResult.IsMatch)
            {
                DetailLineResult detailLineResult = new DetailLineResult()
                {
                    Name = GetName(names, cell.Address),
                    CellAbsAddress = cell.Address.FormatAsString(),
                    CellValue = findResult.Text
                };
                if (cell.CellType == CellType.Formula)
                {
                    // Formula text is recorded for any formula cell, even when the match was made
                    // on its evaluated value.
                    detailLineResult.CellFormat = cell.CellFormula;
                }
                // Cells of a row are matched on several threads in multithreaded mode.
                lock (worksheetResult)
                {
                    // In find mode this counts matching cells; UpdateWorkbookFindReplaceResultInfo
                    // later adds the count to the workbook total.
                    worksheetResult.ReplaceCount++;
                    AddResult(worksheetResult, detailLineResult);
                }
            }
        }

        private void AddResult(WorksheetResult findReplaceResult, DetailLineResult detailLineResult)
        {
            findReplaceResult.DetailLineResultTable.Add(detailLineResult);
        }

        private string GetName(IList<IName> names, CellAddress cellAddress)
        {
            foreach (var name in names)
            {
                // Compared as plain strings, so only a name whose formula text is exactly the
                // address text, such as "B2", matches.
                if (name.RefersToFormula == cellAddress.FormatAsString())
                {
                    return name.NameName;
                }
            }
            return null;
        }

        private long ReplaceContent(IRow row)
        {
            if (CurrentFindReplaceOption.IsMultithreading)
            {
                long sum = 0;
                // Cells run on several threads, so the shared count is raised with
                // Interlocked.Increment; each matching cell adds one, however many occurrences it
                // holds.
                row.AsParallel().ForAll(cell =>
                {
                    if (cell != null)
                    {
                        string content = m_findReplaceHanlder.FindCellAttributeHandler.Invoke(cell);
                        if (m_findReplaceHanlder.MatchContentHandler.Invoke(content,
                        CurrentFindReplaceOption.FindWhat.What).IsMatch)
                        {
                            Interlocked.Increment(ref sum);
                            string newContent = m_findReplaceHanlder.ReplaceContentHandler.Invoke(content,
                                CurrentFindReplaceOption.FindWhat.What,
                                CurrentFindReplaceOption.ReplacementWhat.What);
                            m_findReplaceHanlder.ReplaceCellAttributeHandler.Invoke(cell, newContent);
                        }
                    }
                });
                return sum;
            }
            else
            {
                long cnt = 0;
                // Starts at column 0 rather than FirstCellNum; GetCell returns null for columns
                // with no cell, and those are skipped.
                for (int i = 0; i < row.LastCellNum; i++)
                {
                    ICell cell = row.GetCell(i);
                    if (cell != null)
                    {
                        string content = m_findReplaceHanlder.FindCellAttributeHandler.Invoke(cell);
                        if (m_findReplaceHanlder.MatchContentHandler.Invoke(content,
                        CurrentFindReplaceOption.FindWhat.What).IsMatch)
                        {
                            // Each matching cell adds one here, however many occurrences it holds,
                            // matching the count the parallel branch returns.
                            cnt++;
                            string newContent = m_findReplaceHanlder.ReplaceContentHandler.Invoke(content,
                                CurrentFindReplaceOption.FindWhat.What,
                                CurrentFindReplaceOption.ReplacementWhat.What);
                            m_findReplaceHanlder.ReplaceCellAttributeHandler.Invoke(cell, newContent);
                        }
                    }
                }
                return cnt;
            }
        }
    }
}
