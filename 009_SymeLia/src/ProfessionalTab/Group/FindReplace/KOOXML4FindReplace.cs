/*
 * Searches and replaces text in the cells or comments of .xlsx workbooks through the Open XML SDK
 * object model, working through files one at a time or on a pool of worker threads. FindFiles
 * sends each file through SingleFindReplaceContent to ReadWriteExcelFileDOM. That method opens the
 * package for editing and walks either the comment parts or every worksheet cell. On a match it
 * either records a detail line in the sheet's result (find) or rewrites the cell, formula, inline
 * string or shared string (replace). The workbook's shared string table sits in m_stringTable,
 * which every cell helper reads, so cell scans of different workbooks take turns on
 * m_stringTableLock. ReplaceFiles runs the same pass and adds up the match counts of the
 * workbooks.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.IO;
using System.Threading;

using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using XlCellType = DocumentFormat.OpenXml.Spreadsheet.CellValues;
using DocumentFormat.OpenXml.Spreadsheet;
using log4net;

namespace SymeLia.ProfessionalTab.Group.FindReplace
{
    /// <summary>
    /// KO的OOXML查找/替换
    /// </summary>
    public class KOOXML4FindReplace : FindReplaceBase, IFindReplace4File, IFindReplaceOption
    {
        private readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Built anew by each successful SetFindReplaceOption call, which stores in it the cell
        /// reader that matches the LookIn choice.
        /// </summary>
        private FindReplaceHanlder m_findReplaceHanlder = null;
        /// <summary>
        /// Results of the latest FindFiles call. InitResult clears the same list object before
        /// replacing it, so a list returned by an earlier call is emptied.
        /// </summary>
        private List<WorkbookFindReplaceResult> m_result;
        /// <summary>
        /// Twice the logical processor count. It serves both as the number of worker threads and as
        /// the bounded capacity of the task queue. For example, 4 processors give 8 threads and at
        /// most 8 waiting actions.
        /// </summary>
        private int m_ProcessorCount = Environment.ProcessorCount * 2;
        /// <summary>
        /// Shared string part of the workbook being scanned, set by InitSharedString. It is null
        /// when the workbook has none, and shared-string cells then read as empty text and are not
        /// replaced.
        /// </summary>
        private SharedStringTablePart m_stringTable;
        /// <summary>
        /// Held by ReadWriteExcelFileDOM for the whole cell scan of one workbook, so m_stringTable
        /// cannot be swapped for another workbook's table halfway through.
        /// </summary>
        private readonly object m_stringTableLock = new object();
		public KOOXML4FindReplace()
		{
		}

        #region IFindReplaceOption Members

        /// <summary>
        /// Returns false and leaves the previous handler in place when SetOption rejects the
        /// option. Otherwise it makes a new handler, and at most one of the three LookIn checks
        /// below sets its reader.
        /// </summary>
        public bool SetFindReplaceOption(FindReplaceOption findReplaceOption)
        {
            if (!SetOption(findReplaceOption, true))
                return false;
            m_findReplaceHanlder = new FindReplaceHanlder();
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
            return true;
        }

        /// <summary>
        /// Comment search runs through FindReplaceComments rather than a per-cell reader, so this
        /// reader only throws if it is ever invoked.
        /// </summary>
        private string GetComment(object oCell)
        {
            throw new Exception("因为ooxml的特性，用其他函数来实现，这里不需要处理");
        }

        /// <summary>
        /// Returns the raw stored value text. For a shared-string cell this is the table index, not
        /// the string.
        /// </summary>
        private string GetValue(object oCell)
        {
            Cell cell = (Cell)oCell;
            return cell.CellValue.InnerText;
        }

        /// <summary>
        /// Resolves a cell to readable text. A shared-string index becomes the item's text, a
        /// boolean 0/1 becomes FALSE/TRUE, and any other typed cell returns its CellValue. An
        /// untyped cell returns its InnerText, which joins the text of all its child elements.
        /// </summary>
        private string GetFormula(object oCell)
        {
            Cell cell = (Cell)oCell;
            string result = null;
            // An empty cell skips every branch and the method returns null.
            if (cell.InnerText.Length > 0)
            {
                result = cell.InnerText;
                if (cell.DataType != null)
                {
                    var dt = CellValuesConstConvert.GetCellValues(
                        cell.DataType.Value);
                    switch (dt)
                    {
                        case CellValuesConst.SharedString:
                            if (m_stringTable != null)
                            {
                                if (CurrentFindReplaceOption.IsMultithreading)
                                {
                                    lock (this)
                                    {
                                        // The stored number is a zero-based position in the table,
                                        // so "2" gives the third item's text. int.Parse throws if
                                        // the value is not a whole number.
                                        result = m_stringTable.SharedStringTable.ElementAt(int.Parse(result)).InnerText;
                                    }
                                }
                                else
                                    result = m_stringTable.SharedStringTable.ElementAt(int.Parse(result)).InnerText;
                            }
                            break;
                        case CellValuesConst.Boolean:
                            // Only "0" reads as FALSE; any other stored text reads as TRUE.
                            if (result == "0")
                                result = "FALSE";
                            else
                                result = "TRUE";
                            break;
                        default:
                            return cell.CellValue.InnerText;
                    }
                }
            }

            return result;
        }
        #endregion

        #region IFindReplace4File Members

        /// <summary>
        /// In the sequential path, files are handled in input order and .xls files get a
        /// placeholder result. The threaded path hands every file to the workers without the .xls
        /// check. There, a file whose processing throws is logged and left out, and results come
        /// back in completion order.
        /// </summary>
        public List<WorkbookFindReplaceResult> FindFiles(List<string> files)
        {
            InitResult();
            if (!CurrentFindReplaceOption.IsMultithreading)
            {
                foreach (string file in files)
                {
                    if (IsSkipFile(file, true))
                        continue;
                    m_result.Add(SingleFindReplaceContent(file));
                }
            }
            else
            {
                BlockingCollection<WorkbookFindReplaceResult> temp_Result = MultithreadingFindReplace(files);

                // Runs only after every worker has joined, so the snapshot holds every successful
                // result. It replaces the list InitResult created.
                m_result = temp_Result.ToList();
            }
            return m_result;
        }

        /// <summary>
        /// Uses the same walk as FindFiles; with a replace option that walk rewrites the matched
        /// cells or comments. The return value is the sum of each workbook's ReplaceCount, which
        /// counts matched cells or comments, not individual occurrences.
        /// </summary>
        public long ReplaceFiles(List<string> files)
        {
            List<WorkbookFindReplaceResult> temp_result = FindFiles(files);
            long replaceCount = 0;
            foreach (var item in temp_result)
            {
                replaceCount += item.ReplaceCount;
            }
            return replaceCount;
        }
        #endregion

        private BlockingCollection<WorkbookFindReplaceResult> MultithreadingFindReplace(List<string> files)
        {
            // 构建 bolckingcollection 来处理 多线程reources
            BlockingCollection<Action> tasks = new BlockingCollection<Action>(new ConcurrentQueue<Action>(),m_ProcessorCount);
            // Because the queue is bounded by m_ProcessorCount, Add blocks once that many actions
            // are waiting. The producer loop below therefore stays only a little ahead of the
            // workers.
            List<Thread> workers = new List<Thread>();
            for (int i = 0; i < m_ProcessorCount; i++)
            {
                Thread t = new Thread(() =>
                {
                    // GetConsumingEnumerable waits for new actions and ends only after
                    // CompleteAdding has been called and the queue is empty. That is what lets
                    // each thread finish and Join return.
                    foreach (var task in tasks.GetConsumingEnumerable())
                    {
                        // The action is identified in the log by the hash code of its closure
                        // object.
                        log.InfoFormat("Task {0} started.", task.Target.GetHashCode());
                        task.Invoke();
                        log.InfoFormat("Task {0} completed.", task.Target.GetHashCode());
                    }
                });
                // Background threads do not keep the process alive if the caller exits while they
                // are still blocked.
                t.IsBackground = true;
                t.Name = "WorkerThread" + i;
                workers.Add(t);
                t.Start();
            }
            BlockingCollection<WorkbookFindReplaceResult> temp_Result = new BlockingCollection<WorkbookFindReplaceResult>();
            for (int i = 0; i < files.Count; i++)
            {
                // Copying i gives each action its own index. If the lambda captured the loop
                // variable, actions running later could read a value that had already moved on.
                int current = i;
                tasks.Add(() =>
                {
                    log.InfoFormat("Task {0} running...", current);
                    // Catching inside the action means one failing file neither ends its worker
                    // thread nor stops the other files. That file simply has no entry in the
                    // results.
                    try
                    {
                        temp_Result.Add(SingleFindReplaceContent(files[current]));
                    }
                    catch (Exception ex)
                    {
                        log.Error(files[current], ex);
                    }
                });
            }
            // Without this call the consuming loops would wait forever and the Join calls below
            // would never return.
            tasks.CompleteAdding();
            foreach (Thread worker in workers)
                worker.Join();
            return temp_Result;
        }

        /// <summary>
        /// Clears the old list object, so callers holding it see it emptied, then starts a fresh
        /// list for this run.
        /// </summary>
        private void InitResult()
        {
            if (m_result != null)
                m_result.Clear();
            m_result = new List<WorkbookFindReplaceResult>();
        }

        /// <summary>
        /// Only the .xls extension, matched case-insensitively, is skipped. When isFind is true, an
        /// empty result for the file is also added to m_result so it still appears in the output.
        /// </summary>
        private bool IsSkipFile(string file, bool isFind)
        {
            FileInfo fileInfo = new FileInfo(file);
            if (fileInfo.Extension.Equals(".xls", StringComparison.OrdinalIgnoreCase))
            {
                //不处理 
                if (isFind)
                    WriteXlsFileResult(file, fileInfo);
                return true;
            }
            return false;
        }

        private void WriteXlsFileResult(string file, FileInfo fileInfo)
        {
            WorkbookFindReplaceResult workbookFindReplace_result = new WorkbookFindReplaceResult(file, fileInfo.Name, CurrentFindReplaceOption);
            m_result.Add(workbookFindReplace_result);
        }

        /// <summary>
        /// Only OOXML_DOM mode produces a result; any other mode ends in an exception that names
        /// the mode.
        /// </summary>
        private WorkbookFindReplaceResult SingleFindReplaceContent(string fileName)
        {
            WorkbookFindReplaceResult workbookFindReplace_result = null;
            if (CurrentFindReplaceOption.WorkbookFindMode == WorkbookFindModel.OOXML_DOM)
            {
                workbookFindReplace_result = ReadWriteExcelFileDOM(fileName);
            }
            if (workbookFindReplace_result == null)
            {
                throw new Exception(string.Format("CurrentFindReplaceOption.WorkbookFindMode: {0} 不支持",CurrentFindReplaceOption.WorkbookFindMode));
            }
            return workbookFindReplace_result;
        }

        /// <summary>
        /// The package is opened for editing, so changes made to the object model are written back
        /// when the document is disposed at the end of the using block.
        /// </summary>
        private WorkbookFindReplaceResult ReadWriteExcelFileDOM(string fileName)
        {
            WorkbookFindReplaceResult workbookFindReplace_result = new WorkbookFindReplaceResult(fileName, new FileInfo(fileName).Name, CurrentFindReplaceOption);
            using (SpreadsheetDocument document = SpreadsheetDocument.Open(fileName, true))
            {
                WorkbookPart workbookPart = document.WorkbookPart;
                WorkbookStylesPart workbookStylesPart = workbookPart.WorkbookStylesPart;

                // Number of matched comments or cells, stored later as the workbook's ReplaceCount
                // in both find and replace modes.
                long shortCount;
                // The comment path never reads the shared string table, so it runs without taking
                // m_stringTableLock.
                if (FindReplaceOption.LookIn == LookInOption.xlComments)
                {
                    shortCount = FindReplaceComments(workbookFindReplace_result, workbookPart);
                }
                else
                {
                    // The table is kept in an instance field that all cell helpers read. It must
                    // be loaded before any cell of this workbook is read, and only one workbook
                    // holds the field at a time.
                    lock (m_stringTableLock)
                    {
                        InitSharedString(workbookPart);
                        if (CurrentFindReplaceOption.IsMultithreading)
                        {
                            shortCount = DoReadExcelFileDOM4Multithreading(workbookStylesPart, workbookPart, workbookFindReplace_result);
                        }
                        else
                        {
                            shortCount = DoReadExcelFileDOM(workbookStylesPart, workbookPart, workbookFindReplace_result);
                        }
                    }
                }
                // Set after the scan, while the document is still open; the result object itself
                // outlives the using block.
                workbookFindReplace_result.ReplaceCount = shortCount;
            }
            return workbookFindReplace_result;
        }

        /// <summary>
        /// Creates one WorksheetResult for each comments part, so sheets without comments get no
        /// entry. The count covers matching comments, not occurrences inside them.
        /// </summary>
        private long FindReplaceComments(WorkbookFindReplaceResult workbookFindReplaceResult, WorkbookPart workbookPart)
        {
            int count = 0;
            foreach (WorksheetPart worksheetPart in workbookPart.WorksheetParts)
            {
                foreach (var cpart in worksheetPart.GetPartsOfType<WorksheetCommentsPart>())
                {
                    // Resolves the display name of the sheet that owns this comments part, through
                    // the workbook relationship id.
                    string sheetName = GetSheetInfo(workbookPart, worksheetPart.Uri.OriginalString);
                    var sheetResult = new WorksheetResult(CurrentFindReplaceOption, sheetName);
                    foreach (var item in cpart.Comments.CommentList)
                    {
                        var comment = (DocumentFormat.OpenXml.Spreadsheet.Comment)item;
                        if (DoFindReplaceComment(comment, sheetResult))
                            count++;
                    }
                    workbookFindReplaceResult.Add(sheetResult);
                }
            }
            return count;
        }

        private bool DoFindReplaceComment(DocumentFormat.OpenXml.Spreadsheet.Comment comment, WorksheetResult sheetResult)
        {
            // The comment's whole text is matched, and replacing works on each of its text elements.
            if (DoExistsContent(comment.CommentText.InnerText).IsMatch)
            {
                if (CurrentFindReplaceOption.FindOrReplaceType == FindOrReplaceType.xlFind)
                {
                    // The name and formula columns stay empty for comments; the reference is the
                    // cell the comment is attached to.
                    DetailLineResult detailLine = new DetailLineResult("", comment.Reference.Value, comment.CommentText.InnerText, "");
                    sheetResult.DetailLineResultTable.Add(detailLine);
                }
                else
                {
                    // Whole-cell replacement removes every child of the comment text, including
                    // formatted runs, and leaves a single Text holding the replacement.
                    if (CurrentFindReplaceOption.ReplacementWhat.IsReplaceWholeCell)
                    {
                        comment.CommentText.RemoveAllChildren();
                        comment.CommentText.Text = new DocumentFormat.OpenXml.Spreadsheet.Text(CurrentFindReplaceOption.ReplacementWhat.What);
                    }
                    else
                        foreach (var text in comment.CommentText.Descendants<DocumentFormat.OpenXml.Spreadsheet.Text>())
                            text.Text = text.Text.Replace(CurrentFindReplaceOption.FindWhat.What, CurrentFindReplaceOption.ReplacementWhat.What);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Walks worksheet parts, then SheetData, rows and cells in document order. In replace mode
        /// no sheet result is created and sheetName stays "", because only find mode needs them.
        /// The count covers matching cells, not occurrences within a cell.
        /// </summary>
        private long DoReadExcelFileDOM(WorkbookStylesPart workbookStylesPart, WorkbookPart workbookPart, WorkbookFindReplaceResult workbookFindReplaceResult)
        {
            long count = 0;
            var definedNames = GetDefinedNames(workbookPart);
            foreach (WorksheetPart worksheetPart in workbookPart.WorksheetParts)
            {
                WorksheetResult sheetResult = null;
                string sheetName = "";
                if (CurrentFindReplaceOption.FindOrReplaceType == FindOrReplaceType.xlFind)
                {
                    sheetName = GetSheetInfo(workbookPart, worksheetPart.Uri.OriginalString);
                    sheetResult = new WorksheetResult(workbookFindReplaceResult.FindReplaceOption, sheetName);
                    workbookFindReplaceResult.Add(sheetResult);
                }

                foreach (SheetData sheetData in worksheetPart.Worksheet.Elements<SheetData>())
                {
                    foreach (Row row in sheetData.Elements<Row>())
                    {
                        foreach (Cell cell in row.Elements<Cell>())
                        {
                            // Matching is done on the display text from GetCellValue. Shared
                            // strings are therefore searched by their text, booleans as TRUE/FALSE
                            // and date-styled numbers as short dates.
                            FindResultContext findResult = DoExistsContent(workbookStylesPart, cell, false);
                            if (findResult.IsMatch)
                            {
                                count++;
                                if (CurrentFindReplaceOption.FindOrReplaceType == FindOrReplaceType.xlFind)
                                {
                                    // The name column shows a defined name that points exactly at
                                    // "Sheet!Cell", if there is one. The value column shows the
                                    // display text and the formula column the raw formula text.
                                    DetailLineResult detailLine = new DetailLineResult(ShowDefinedName(definedNames, sheetName, cell.CellReference.InnerText),
                                        cell.CellReference.InnerText,
                                        GetCellValue(workbookStylesPart, cell, false),
                                        cell.CellFormula == null ? "" : cell.CellFormula.InnerText);
                                    sheetResult.DetailLineResultTable.Add(detailLine);
                                }
                                else
                                {
                                    DoReplaceContent(cell);
                                }
                            }
                        }
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// Same walk as DoReadExcelFileDOM, but PLINQ spreads the work over sheets, the worksheet's
        /// child elements, rows and cells in parallel. Reads of shared strings take lock(this)
        /// through the isLock flag.
        /// </summary>
        private long DoReadExcelFileDOM4Multithreading(WorkbookStylesPart workbookStylesPart, WorkbookPart workbookPart, WorkbookFindReplaceResult workbookFindReplaceResult)
        {
            long sum = 0;
            var definedNames = GetDefinedNames(workbookPart);
            workbookPart.WorksheetParts.AsParallel().ForAll(worksheetPart =>
            {
                WorksheetResult sheetResult = null;
                string sheetName = "";
                if (CurrentFindReplaceOption.FindOrReplaceType == FindOrReplaceType.xlFind)
                {
                    sheetName = GetSheetInfo(workbookPart, worksheetPart.Uri.OriginalString);
                    sheetResult = new WorksheetResult(workbookFindReplaceResult.FindReplaceOption, sheetName);
                    workbookFindReplaceResult.Add(sheetResult);
                }
                // Runs over all child elements of the Worksheet. Elements<Row>() yields rows only
                // for the SheetData child and nothing for the others.
                worksheetPart.Worksheet
                 .AsParallel()
                 .ForAll(sheetData =>
                 {

                     sheetData.Elements<Row>().AsParallel()
                     .ForAll(row =>
                     {
                         row.Elements<Cell>()
                         .AsParallel()
                         .ForAll(cell =>
                         {
                             FindResultContext findResult = DoExistsContent(workbookStylesPart, cell, true);
                             if (findResult.IsMatch)
                             {
                                 // Many cells can match at once, so the increment must be atomic
                                 // or counts would be lost.
                                 Interlocked.Increment(ref sum);
                                 if (CurrentFindReplaceOption.FindOrReplaceType == FindOrReplaceType.xlFind)
                                 {
                                     DetailLineResult detailLine = new DetailLineResult(ShowDefinedName(definedNames, sheetName, cell.CellReference.InnerText),
                                         cell.CellReference.InnerText,
                                         GetCellValue(workbookStylesPart, cell, true),
                                         cell.CellFormula == null ? "" : cell.CellFormula.InnerText);
                                     sheetResult.DetailLineResultTable.Add(detailLine);
                                 }
                                 else
                                 {
                                     // Replacement writes, including appends to the shared string
                                     // table, are done one at a time under this lock.
                                     lock (this)
                                     {
                                         DoReplaceContent(cell);
                                     }
                                 }
                             }
                         });
                     });
                 });
            });
            return sum;
        }

        /// <summary>
        /// Builds the key "Sheet!Ref" the same way GetDefinedNames stores its keys. For example,
        /// sheet "Data" and cell "B2" give "Data!B2". A name whose reference is a range or differs
        /// in text does not match, and "" is returned.
        /// </summary>
        private static string ShowDefinedName(Dictionary<string, string> definedNames, string sheetName,string cellReference_text)
        {
            string full_Reference_text = sheetName+"!"+cellReference_text;
            if (!definedNames.ContainsKey(full_Reference_text))
                return "";
            return definedNames[full_Reference_text];
        }

        /// <summary>
        /// Maps each defined name's reference text to the name. The result is an empty map when the
        /// workbook has no defined names.
        /// </summary>
        private static Dictionary<string, string> GetDefinedNames(WorkbookPart workbookPart)
        {
            Dictionary<string, string> definedNames = new Dictionary<string, string>();
            if (workbookPart.Workbook.DefinedNames != null)
            {
                foreach (OpenXmlElement element in workbookPart.Workbook.DefinedNames)
                {
                    // Reads the name attribute that has no namespace from each definedName
                    // element; the element's text is its reference.
                    var name = element.GetAttribute("name","").Value;
                    var value = element.InnerText;
                    // Dollar signs are stripped, so "Sheet1!$A$1" becomes "Sheet1!A1". Of two names
                    // with the same reference, the last one is kept.
                    definedNames[value.Replace("$","")] = name;
                }
            }
            return definedNames;
        }

        /// <summary>
        /// 从 u/definedName/ReferenceSheet
        /// </summary>
        /// <param name="workbookPart"></param>
        /// <param name="uri_OriginalString"></param>
        /// <returns></returns>
        public static string GetSheetInfo(WorkbookPart workbookPart, string uri_OriginalString)
        {
            // Two steps. First, find the relationship id of the workbook child part whose URI
            // string equals the given one. Then return the name attribute of the first sheet
            // element whose id attribute, matched by local name, carries that relationship id.
            string relationshipId = "";
            foreach (var idpartpair in workbookPart.Parts)
            {
                if (idpartpair.OpenXmlPart.Uri.OriginalString.Equals(uri_OriginalString))
                {
                    relationshipId = idpartpair.RelationshipId;
                    break;
                }
            }
            foreach (OpenXmlElement item1 in workbookPart.Workbook.Sheets)
            {
                foreach (var item2 in item1.GetAttributes())
                {
                    string localName = "";
                    if (item2.LocalName=="id")
                    {
                        localName = item2.Value;
                    }
                    // localName is reset for every attribute, so only an attribute named id can
                    // hold a relationship id to compare.
                    if (localName==relationshipId)
                    {
                        //这个才是显示的sheet

                        var attribute_name= item1.GetAttribute("name", "");
                        return attribute_name.Value;
                    }
                }
            }

            // Reached when no sheet element refers to the part's relationship.
            throw new Exception("文件格式不对！，无法解释 relationshipId/worksheetname之间的关系！");
        }

        /// <summary>
        /// Cells with no text are left untouched. Every other branch passes FindWhat and
        /// ReplacementWhat to String.Replace, either directly or through ReplaceCellContent.
        /// </summary>
        private void DoReplaceContent(Cell cell)
        {
            if (cell.InnerText.Length <= 0)
                return;

            // A cell with no data type holds a number or a formula. The replaced text is written
            // into the formula, or for a number into the cell value.
            if (cell.DataType == null)
            {
                //数值
                if (cell.CellFormula != null)
                {
                    // Only the formula text changes; the cached value in CellValue keeps its old
                    // contents.
                    cell.CellFormula.Text = cell.CellFormula.Text.Replace(CurrentFindReplaceOption.FindWhat.What, CurrentFindReplaceOption.ReplacementWhat.What);
                }
                else
                {
                    ReplaceCellContent(cell, cell.CellValue.InnerText);
                }
                return;
            }
            // For a shared-string cell this is the table index, which the branch below turns into
            // the string's text.
            string cellContent = cell.InnerText;
            var dt = CellValuesConstConvert.GetCellValues(
                cell.DataType.Value);
            switch (dt)
            {
                case CellValuesConst.SharedString:
                    if (m_stringTable != null)
                    {
                        if (CurrentFindReplaceOption.IsMultithreading)
                        {
                            lock (this)
                            {
                                // Resolves the index to the current text so the replacement works
                                // on the visible string, not on the number.
                                cellContent = m_stringTable.SharedStringTable.ElementAt(int.Parse(cellContent)).InnerText;
                            }
                        }
                        else
                            cellContent = m_stringTable.SharedStringTable.ElementAt(int.Parse(cellContent)).InnerText;
                        // ReplaceCellContent stores the result as a reused or newly appended
                        // shared string item and points the cell at it. The previous item stays in
                        // the table.
                        ReplaceCellContent(cell, cellContent);
                    }
                    break;
                // The Boolean branch computes the display text and writes it back through
                // ReplaceCellContent.
                case CellValuesConst.Boolean:
                    if (cellContent == "0")
                        cellContent = "FALSE";
                    else
                        cellContent = "TRUE";
                    // Example: "TRUE" with find "TRUE" and replacement "FALSE" becomes "FALSE".
                    // That parses as a boolean, so ReplaceCellContent stores the cell as Boolean
                    // "0".
                    ReplaceCellContent(cell, cellContent);
                    break;
                case CellValuesConst.Number:
                case CellValuesConst.String:
                    // When such a cell holds a formula, only the formula text is rewritten;
                    // otherwise the stored value is.
                    if (cell.CellFormula != null)
                        cell.CellFormula.Text = cell.CellFormula.Text.Replace(CurrentFindReplaceOption.FindWhat.What, CurrentFindReplaceOption.ReplacementWhat.What);
                    else
                        ReplaceCellContent(cell, cell.CellValue.InnerText);
                    break;
                case CellValuesConst.InlineString:
                    // Each text run is replaced on its own, so the cell keeps its rich text
                    // structure.
                    foreach (var text in cell.InlineString.Descendants<DocumentFormat.OpenXml.Spreadsheet.Text>())
                        text.Text = text.Text.Replace(CurrentFindReplaceOption.FindWhat.What, CurrentFindReplaceOption.ReplacementWhat.What);
                    break;
                // Date cells are only logged, not rewritten.
                default:
                    // String/InlineString/Date
                    log.Info(cellContent);
                    break;
            }
        }

        /// <summary>
        /// After the replacement, text that bool.TryParse accepts (true or false in any letter
        /// case) turns the cell into a Boolean "1" or "0", whatever its previous type. For example,
        /// shared string "trueX" with find "X" and replacement "" becomes Boolean "1". Otherwise an
        /// untyped cell keeps no type, and a shared-string cell points to the item holding the new
        /// text. A Boolean cell becomes a String cell, and any other type keeps its type with the
        /// new value.
        /// </summary>
        private void ReplaceCellContent(Cell cell, String cellContent)
        {
            cellContent = cellContent.Replace(CurrentFindReplaceOption.FindWhat.What, CurrentFindReplaceOption.ReplacementWhat.What);
            bool parseBool = false;
            if (bool.TryParse(cellContent, out parseBool))
            {
                cell.DataType = CellValues.Boolean;
                cell.CellValue = new CellValue(parseBool ? "1" : "0");
                return;
            }
            if (cell.DataType == null)
            {
                cell.CellValue = new CellValue(cellContent);
                return;
            }
            if (cell.DataType.Value == CellValues.SharedString)
            {
                // Reached only from the shared-string branch of DoReplaceContent, which has
                // already checked that m_stringTable is set.
                int index = InsertSharedStringItem(cellContent, m_stringTable);
                cell.CellValue = new CellValue(index.ToString());
            }
            else
                if (cell.DataType.Value == CellValues.Boolean)
                {
                    cell.DataType = CellValues.String;
                    cell.CellValue = new CellValue(cellContent);
                }
                else
                    cell.CellValue = new CellValue(cellContent);
        }

        /// <summary>
        /// For a cell with no text, this returns a new, unfilled FindResultContext without reading
        /// the cell. Otherwise it passes the cell's display text to the base class matcher.
        /// </summary>
        private FindResultContext DoExistsContent(WorkbookStylesPart workbookStylesPart, Cell cell, bool isLock)
        {
            FindResultContext findResult = new FindResultContext();

            if (cell.InnerText.Length <= 0)
                return findResult;

            var cellValue = GetCellValue(workbookStylesPart, cell, isLock);
            return DoExistsContent(cellValue);
        }

        /// <summary>
        /// Finds the CellFormat at position StyleIndex by counting through the list. stNum starts
        /// at 1000, so a style index past the end of the list yields false. The cell counts as a
        /// date only when that format's NumberFormatId equals 14.
        /// </summary>
        private static bool IsDate(WorkbookStylesPart workbookStylesPart, Cell cell)
        {
            if (cell.StyleIndex == null)
                return false;
            int count = 0;
            UInt32Value stNum = 1000;
            foreach (CellFormat item in workbookStylesPart.Stylesheet.CellFormats)
            {
                if (count == cell.StyleIndex)
                {
                    stNum = item.NumberFormatId;
                    break;
                }
                count++;
            }
            return stNum == 14;
        }

        /// <summary>
        /// Produces the text a search is matched against. An untyped date-styled cell is converted
        /// with FromOADate and shown as a short date in the current culture. Otherwise an untyped
        /// cell gives its formula text if it has one, else its value. A shared string gives its
        /// text and a boolean gives FALSE/TRUE. Number, inline string, string and date types give
        /// their InnerText, and an error gives its CellValue. Any other type gives "".
        /// </summary>
        private string GetCellValue(WorkbookStylesPart workbookStylesPart, Cell cell, bool isLock)
        {
            string cellValue = "";

            if (cell.InnerText.Length <= 0)
                return cellValue;
            var isDate = IsDate(workbookStylesPart, cell);
            // 处理数值
            if (cell.DataType == null)
            {

                if (cell.CellFormula != null)
                {
                    if (isDate)
                    {
                        // The cached value must parse as a double for the conversion, or
                        // double.Parse throws.
                        return DateTime.FromOADate(double.Parse(cell.CellValue.InnerText)).ToShortDateString();
                    }
                    cellValue = cell.CellFormula.InnerText;
                }
                else
                {
                    if (isDate)
                    {
                        return DateTime.FromOADate(double.Parse(cell.CellValue.InnerText)).ToShortDateString();
                    }
                    cellValue = cell.CellValue.InnerText;
                }
                return cellValue;

            }

            var dt = CellValuesConstConvert.GetCellValues(cell.DataType.Value);
            switch (dt)
            {
                case CellValuesConst.SharedString:
                    if (m_stringTable != null)
                    {
                        if (isLock)
                        {
                            lock (this)
                            {
                                cellValue = m_stringTable.SharedStringTable.ElementAt(int.Parse(cell.InnerText)).InnerText;
                            }
                        }
                        else
                            cellValue = m_stringTable.SharedStringTable.ElementAt(int.Parse(cell.InnerText)).InnerText;
                    }
                    break;
                case CellValuesConst.Number:
                case CellValuesConst.InlineString:
                case CellValuesConst.String:
                case CellValuesConst.Date:
                    // String/InlineString/Date
                    cellValue = cell.InnerText;
                    break;
                case CellValuesConst.Boolean:
                    if (cell.InnerText == "0")
                        cellValue = "FALSE";
                    else cellValue = "TRUE";
                    break;
                case CellValuesConst.Error:
                    // error
                    return cell.CellValue.InnerText;
            }
            return cellValue;
        }

        /// <summary>
        /// 取得输入的cell中的内容，value或者formula
        /// </summary>
        /// <param name="cell"></param>
        /// <returns></returns>
        private string GetCellValue_old(Cell cell, bool isLock)
        {
            // Reads a cell without date formatting or an error case. An untyped cell gives its
            // formula text or its value, shared strings and booleans resolve as in GetCellValue,
            // and every other typed cell keeps its InnerText.
            string cellValue;

            // 处理数值
            if (cell.DataType == null)
            {
                if (cell.CellFormula != null)
                {
                    cellValue = cell.CellFormula.InnerText;
                }
                else
                {
                    cellValue = cell.CellValue.InnerText;
                }

                return cellValue;
            }

            cellValue = cell.InnerText;
            var dt = CellValuesConstConvert.GetCellValues(cell.DataType.Value);
            switch (dt)
            {
                case CellValuesConst.SharedString:
                    if (m_stringTable != null)
                    {
                        if (isLock)
                        {

                            lock (this)
                            {
                                cellValue = m_stringTable.SharedStringTable.ElementAt(int.Parse(cellValue)).InnerText;
                            }
                        }
                        else
                            cellValue = m_stringTable.SharedStringTable.ElementAt(int.Parse(cellValue)).InnerText;
                    }

                    break;
                case CellValuesConst.Boolean:
                    if (cellValue == "0")
                        cellValue = "FALSE";
                    else
                        cellValue = "TRUE";
                    break;


            }
            return cellValue;
        }

        /// <summary>
        /// Takes the first shared string part of the workbook, or null, and overwrites the previous
        /// workbook's table. This is why callers hold m_stringTableLock from here until the scan
        /// ends.
        /// </summary>
        private void InitSharedString(WorkbookPart workbookPart)
        {
            m_stringTable =
                workbookPart.GetPartsOfType<SharedStringTablePart>()
                .FirstOrDefault();
        }

        /// <summary>
        /// Streams only the first worksheet with OpenXmlReader and hands each loaded Cell, with the
        /// find and replacement text, to SheetDataSaxHandler.ProcessElement, then saves that
        /// worksheet. It then reopens the file, logs every cell value and formula text on all
        /// sheets, and returns null.
        /// </summary>
        private WorkbookFindReplaceResult ReadWriteExcelFileSAX(string fileName)
        {
            using (SpreadsheetDocument document = SpreadsheetDocument.Open(fileName, true))
            {
                WorksheetPart worksheetPart = document.WorkbookPart.WorksheetParts.First();
                SheetDataSaxHandler saxHandler = new SheetDataSaxHandler(worksheetPart.Worksheet);

                OpenXmlReader reader = OpenXmlReader.Create(worksheetPart);

                while (reader.Read())
                {
                    if (reader.ElementType == typeof(Cell))
                    {
                        saxHandler.ProcessElement(reader.LoadCurrentElement(), CurrentFindReplaceOption.FindWhat.What,
                            CurrentFindReplaceOption.ReplacementWhat.What);
                    }
                }
                // Writes the first sheet's Worksheet object model back into its part before the
                // document is closed.
                worksheetPart.Worksheet.Save();
            }

            // A second, separate open reads the file back as it was saved by the block above.
            using (SpreadsheetDocument document = SpreadsheetDocument.Open(fileName, true))
            {
                foreach (WorksheetPart worksheetPart in document.WorkbookPart.WorksheetParts)
                {
                    OpenXmlReader reader = OpenXmlReader.Create(worksheetPart);
                    while (reader.Read())
                    {
                        if (reader.ElementType == typeof(CellValue))
                        {
                            string text = reader.GetText();
                            log.Info(text + " ");
                        }

                        if (reader.ElementType == typeof(CellFormula))
                        {
                            string text = reader.GetText();
                            log.Info(text + " ");
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// insert word into sharestring
        /// </summary>
        private static int InsertSharedStringItem(string text, SharedStringTablePart shareStringPart)
        {
            // If the part does not contain a SharedStringTable, create one.
            if (shareStringPart.SharedStringTable == null)
            {
                shareStringPart.SharedStringTable = new SharedStringTable();
            }

            int i = 0;

            // Iterate through all the items in the SharedStringTable. If the text already exists, return its index.
            foreach (SharedStringItem item in shareStringPart.SharedStringTable.Elements<SharedStringItem>())
            {
                // Items are compared by their plain InnerText, so a formatted item with the same
                // text is reused.
                if (item.InnerText == text)
                {
                    return i;
                }

                i++;
            }

            // The text does not exist in the part. Create the SharedStringItem and return its index.
            shareStringPart.SharedStringTable.AppendChild(new SharedStringItem(new DocumentFormat.OpenXml.Spreadsheet.Text(text)));
            // The table part is saved at once. i equals the item count before the append, which is
            // the new item's zero-based position: a table of 5 non-matching items gives index 5.
            shareStringPart.SharedStringTable.Save();

            return i;
        }
        #region IReplaceOption
        /// <summary>
        /// Header and footer search and replace are not supported here; all four members throw
        /// NotSupportedException.
        /// </summary>
        public void FindHeader(object sheet, WorksheetResult worksheetResult)
        {
            throw new NotSupportedException();
        }

        public void FindFooter(object sheet, WorksheetResult worksheetResult)
        {
            throw new NotSupportedException();
        }

        public long ReplaceHeader(object sheet)
        {
            throw new NotSupportedException();
        }

        public long ReplaceFooter(object sheet)
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}
