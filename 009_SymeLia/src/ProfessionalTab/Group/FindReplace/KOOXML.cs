/*
 * Searches and optionally rewrites text in .xlsx workbooks through the Open XML SDK DOM, and
 * builds one WorkbookFindReplaceResult per file. FindFiles and ReplaceFiles share one pipeline in
 * which each file passes through SingleFindReplaceContent and ReadWriteExcelFileDOM. That method
 * opens the package for editing and scans either the comments parts or every cell, recording
 * matches in Find mode and rewriting them otherwise. Files run one after another or on a pool of
 * worker threads, and inside a workbook the sheets, rows and cells may also be scanned in
 * parallel. The current workbook's shared string part is held in an instance field, so cell
 * scanning is serialized across files by a lock.
 */
namespace SymeLia.ProfessionalTab.Group.FindReplace
{
    using DocumentFormat.OpenXml;
    using DocumentFormat.OpenXml.Packaging;
    using DocumentFormat.OpenXml.Spreadsheet;
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Threading.Tasks;

    public class KOOXML : FindReplaceBase, IFindReplace4File, IFindReplaceOption
    {
        /// <summary>
        /// Logger shared by the worker threads, the per-file actions and the replace path for data
        /// types that are not rewritten.
        /// </summary>
        private readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Rebuilt on every SetFindReplaceOption call; its cell attribute handler is chosen from
        /// the LookIn setting.
        /// </summary>
        private FindReplaceHanlder m_findReplaceHanlder;
        /// <summary>
        /// Sets both the number of worker threads and the bound of the task queue in
        /// MultithreadingFindReplace. For example, 4 logical processors give 8 threads and a queue
        /// that holds at most 8 pending actions.
        /// </summary>
        private int m_ProcessorCount = Environment.ProcessorCount * 2;
        /// <summary>
        /// Result list returned by FindFiles; InitResult empties and replaces it at the start of
        /// each call.
        /// </summary>
        private List<WorkbookFindReplaceResult> m_result;
        /// <summary>
        /// Shared string part of the workbook being scanned. InitSharedString sets it under
        /// m_fileLock, and GetCellValue, DoReplaceContent and ReplaceCellContent read it. It is
        /// null when the workbook has no shared string part.
        /// </summary>
        private SharedStringTablePart m_stringTable;
        /// <summary>
        /// Held by ReadWriteExcelFileDOM for the whole cell scan of a file, so one worker cannot
        /// swap m_stringTable while another is still resolving indexes against it.
        /// </summary>
        private readonly object m_fileLock = new object();

        public KOOXML()
        {
        }

        #region public function

        /// <summary>
        /// Returns false without building a handler when the base class rejects the option.
        /// Otherwise it creates a fresh handler and picks the attribute reader from LookIn. If
        /// LookIn is none of the three values checked, the handler keeps no reader.
        /// </summary>
        public bool SetFindReplaceOption(FindReplaceOption findReplaceOption)
        {
            if (!SetOption(findReplaceOption, true))
            {
                return false;
            }
            m_findReplaceHanlder = new FindReplaceHanlder();
            if (FindReplaceOption.LookIn == LookInOption.xlFormulas)
            {
                m_findReplaceHanlder.FindCellAttributeHandler = new FindCellAttributeHandler(GetFormula);
            }
            if (FindReplaceOption.LookIn == LookInOption.xlComments)
            {
                m_findReplaceHanlder.FindCellAttributeHandler = new FindCellAttributeHandler(GetComment);
            }
            if (FindReplaceOption.LookIn == LookInOption.xlValues)
            {
                m_findReplaceHanlder.FindCellAttributeHandler = new FindCellAttributeHandler(GetValue);
            }
            return true;
        }

        /// <summary>
        /// Always throws. When LookIn is xlComments, ReadWriteExcelFileDOM searches comments
        /// through FindReplaceComments instead of reading them per cell.
        /// </summary>
        private string GetComment(Object oCell)
        {
            throw new Exception("因为ooxml的特性，用其他函数来实现，这里不需要处理");
        }

        /// <summary>
        /// Returns the raw stored value text of the cell, so a shared string cell yields its table
        /// index and not its text.
        /// </summary>
        private string GetValue(Object oCell)
        {
            Cell cell = (Cell)oCell;
            return cell.CellValue.InnerText;
        }

        /// <summary>
        /// Returns only the formula text of the cell.
        /// </summary>
        private string GetFormula2(Object oCell)
        {
            Cell cell = (Cell)oCell;
            return cell.CellFormula.InnerText;
        }

        /// <summary>
        /// Produces the text the cell shows. An empty cell gives null. A cell without a data type
        /// gives its combined inner text. Shared strings are looked up by index, booleans map "0"
        /// to FALSE and anything else to TRUE, and every other typed cell returns its stored value
        /// text.
        /// </summary>
        private string GetFormula(Object oCell)
        {
            Cell cell = (Cell)oCell;
            string cellContent = null;
            if (cell.InnerText.Length > 0)
            {
                cellContent = cell.InnerText;
                if (cell.DataType != null)
                {
                    var dataType = cell.DataType.Value;
                    switch (dataType)
                    {
                        case CellValues.SharedString:
                            if (m_stringTable != null)
                            {
                                if (CurrentFindReplaceOption.IsMultithreading)
                                {
                                    // Parallel cell scans read the same shared string table, so
                                    // the lookup is serialized on this instance. The same lock
                                    // guards replacement in the parallel scan.
                                    lock (this)
                                    {
                                        // The cell text is the zero-based index into the table;
                                        // for example "3" selects the fourth item, whose inner
                                        // text becomes the content.
                                        cellContent = m_stringTable.SharedStringTable.ElementAt(int.Parse(cellContent)).InnerText;
                                    }
                                }
                                else
                                {
                                    cellContent = m_stringTable.SharedStringTable.ElementAt(int.Parse(cellContent)).InnerText;
                                }
                            }
                            break;

                        case CellValues.Boolean:
                            if (cellContent == "0")
                            {
                                cellContent = "FALSE";
                            }
                            else
                            {
                                cellContent = "TRUE";
                            }
                            break;

                        default:
                            return cell.CellValue.InnerText;
                    }
                }
            }

            return cellContent;
        }

        /// <summary>
        /// Resets the result list, then handles each file. Files with an .xls extension get an
        /// empty placeholder result instead of being opened. In sequential mode results keep the
        /// input order.
        /// </summary>
        public List<WorkbookFindReplaceResult> FindFiles(List<string> files)
        {
            InitResult();

            if (!CurrentFindReplaceOption.IsMultithreading)
            {
                foreach (string file in files)
                {
                    // The multithreading path applies the same skip check before its files are
                    // queued.
                    if (IsSkipFile(file, true))
                    {
                        continue;
                    }

                    m_result.Add(SingleFindReplaceContent(file));
                }
            }
            else
            {
                // The filter runs before any worker starts, so every .xls placeholder is already
                // in m_result and the workbook results are appended after it. The appended results
                // come in completion order, not input order.
                var result = MultithreadingFindReplace(files.Where(file => !IsSkipFile(file, true)).ToList());
                m_result.AddRange(result);
            }

            return m_result;
        }

        /// <summary>
        /// Runs the same pipeline as FindFiles; whether cells are recorded or rewritten depends on
        /// FindOrReplaceType in the current options. It returns the sum of ReplaceCount over all
        /// results, so files with 3 and 5 matching cells give 8.
        /// </summary>
        public long ReplaceFiles(List<string> files)
        {
            List<WorkbookFindReplaceResult> workbookFindReplaceResults = FindFiles(files);
            long sum = 0;

            foreach (WorkbookFindReplaceResult rst in workbookFindReplaceResults)
            {
                sum += rst.ReplaceCount;
            }
            return sum;
        }

        #endregion public function

        #region Multithreading

        /// <summary>
        /// Hands each file to a pool of m_ProcessorCount background threads through a bounded queue
        /// and blocks until every file has finished. Adding to the queue blocks while it is full,
        /// so at most m_ProcessorCount actions wait at once. Files that throw are logged and left
        /// out, so the returned collection can hold fewer results than there are files.
        /// </summary>
        private BlockingCollection<WorkbookFindReplaceResult> MultithreadingFindReplace(List<string> files)
        {
            BlockingCollection<Action> tasks =
                 new BlockingCollection<Action>(new ConcurrentQueue<Action>(), m_ProcessorCount);

            // create threads
            for (int i = 0; i < m_ProcessorCount; i++)
            {
                // an anonymous method
                new Thread(() =>
                {
                    // get tasks
                    foreach (var item in tasks.GetConsumingEnumerable())
                    {
                        // The hash code of the action's target object serves only as a label
                        // pairing the start and end log lines.
                        log.InfoFormat("Task {0} started.", item.Target.GetHashCode());
                        // do work
                        item();

                        log.InfoFormat("Task {0} completed.", item.Target.GetHashCode());
                    }
                })
                {
                    // Background threads do not keep the process alive once the foreground threads
                    // have ended.
                    IsBackground = true,
                    Name = "WorkerThread" + i
                }.Start();
            }

            var temp_Result = new BlockingCollection<WorkbookFindReplaceResult>();
            // Counts one signal per file. With an empty list the count starts at zero and Wait
            // returns at once.
            var done = new CountdownEvent(files.Count);
            // put your tasks
            for (int i = 0; i < files.Count; i++)
            {
                // Copies the loop index so each queued action keeps its own file index instead of
                // the loop's final value.
                int id = i;
                tasks.Add(() =>
                {
                    log.InfoFormat("Task {0} running...", id);
                    try
                    {
                        // BlockingCollection.Add is thread-safe, so several workers can add
                        // results at the same time.
                        temp_Result.Add(SingleFindReplaceContent(files[id]));
                    }
                    catch (Exception ex)
                    {
                        // The exception is logged with the file path and swallowed; the finally
                        // block still signals, so Wait cannot hang on a failing file.
                        log.Error(files[id], ex);
                    }
                    finally
                    {
                        done.Signal();
                    }
                });
            }
            // Without CompleteAdding, GetConsumingEnumerable never ends and the workers never
            // exit.
            tasks.CompleteAdding();

            // Blocks the calling thread until every queued action has added its result.
            done.Wait();

            return temp_Result;
        }

        #endregion Multithreading

        /// <summary>
        /// The old list is cleared before being replaced, so a list returned by an earlier
        /// FindFiles call is emptied as well.
        /// </summary>
        private void InitResult()
        {
            if (m_result != null)
            {
                m_result.Clear();
            }
            m_result = new List<WorkbookFindReplaceResult>();
        }

        /// <summary>
        /// Skips files whose extension is .xls in any letter case; "Book.XLS" is skipped while
        /// "Book.xlsx" is not, since its extension is ".xlsx". When isFind is true, a placeholder
        /// result is also recorded for the skipped file.
        /// </summary>
        private bool IsSkipFile(string file, bool isFind)
        {
            FileInfo fileInfo = new FileInfo(file);

            if (fileInfo.Extension.Equals(".xls", StringComparison.OrdinalIgnoreCase))
            {
                if (isFind)
                {
                    WriteXlsFileResult(file, fileInfo);
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// The placeholder holds the path, file name and options but no worksheet results, so the
        /// file still shows in the output.
        /// </summary>
        private void WriteXlsFileResult(string file, FileInfo fileInfo)
        {
            var workbookFindReplaceResult = new WorkbookFindReplaceResult(file, fileInfo.Name, CurrentFindReplaceOption);
            m_result.Add(workbookFindReplaceResult);
        }

        /// <summary>
        /// Only the OOXML_DOM find mode is handled here. Any other mode leaves the result null and
        /// throws, which the multithreaded path logs as a per-file failure.
        /// </summary>
        private WorkbookFindReplaceResult SingleFindReplaceContent(string fileName)
        {
            var workbookFindReplaceResult = default(WorkbookFindReplaceResult);

            if (CurrentFindReplaceOption.WorkbookFindMode == WorkbookFindModel.OOXML_DOM)
            {
                workbookFindReplaceResult = ReadWriteExcelFileDOM(fileName);
            }

            if (workbookFindReplaceResult == null)
            {
                throw new Exception(string.Format("CurrentFindReplaceOption.WorkbookFindMode: {0} 不支持", CurrentFindReplaceOption.WorkbookFindMode));
            }
            return workbookFindReplaceResult;
        }

        /// <summary>
        /// Opens the package for editing, so DOM changes made during a replace are written back
        /// when the document is disposed at the end of the using block. The comments path runs
        /// without m_fileLock because it never reads m_stringTable. The cell path holds the lock
        /// across InitSharedString and the whole scan, so cell scans of different files never
        /// overlap even when the files are on different workers.
        /// </summary>
        private WorkbookFindReplaceResult ReadWriteExcelFileDOM(string fileName)
        {
            var workbookFindReplaceResult = new WorkbookFindReplaceResult(fileName, new FileInfo(fileName).Name, CurrentFindReplaceOption);
            long replaceCount;

            using (SpreadsheetDocument spreadsheetdDocument = SpreadsheetDocument.Open(fileName, true))
            {
                WorkbookPart workbookPart = spreadsheetdDocument.WorkbookPart;
                // Styles part used by IsDate to recognize date-formatted cells.
                WorkbookStylesPart workbookStylesPart = workbookPart.WorkbookStylesPart;
                if (FindReplaceOption.LookIn == LookInOption.xlComments)
                {
                    replaceCount = FindReplaceComments(workbookFindReplaceResult, workbookPart);
                }
                else
                {
                    lock (m_fileLock)
                    {
                        InitSharedString(workbookPart);
                        if (CurrentFindReplaceOption.IsMultithreading)
                        {
                            replaceCount = DoReadExcelFileDOM4Multithreading(workbookStylesPart, workbookPart, workbookFindReplaceResult);
                        }
                        else
                        {
                            replaceCount = DoReadExcelFileDOM(workbookStylesPart, workbookPart, workbookFindReplaceResult);
                        }
                    }
                }
                // Holds the number of matching cells or comments, not the number of replaced
                // occurrences inside them.
                workbookFindReplaceResult.ReplaceCount = replaceCount;
            }
            return workbookFindReplaceResult;
        }

        /// <summary>
        /// Creates one WorksheetResult for each comments part and counts matching comments, one per
        /// comment however many times the text occurs in it. In Find mode matches are recorded,
        /// otherwise they are rewritten in place.
        /// </summary>
        private long FindReplaceComments(WorkbookFindReplaceResult workbookFindReplaceResult, WorkbookPart workbookPart)
        {
            long replaceCount = 0;
            foreach (var wsPart in workbookPart.WorksheetParts)
            {
                foreach (WorksheetCommentsPart commentsPart in wsPart.GetPartsOfType<WorksheetCommentsPart>())
                {
                    // The sheet name is resolved from the URI of the worksheet part that owns the
                    // comments part.
                    string sheetName = GetSheetInfo(workbookPart, wsPart.Uri.OriginalString);
                    WorksheetResult worksheetResult = new WorksheetResult(CurrentFindReplaceOption, sheetName);
                    foreach (OpenXmlElement OXE in commentsPart.Comments.CommentList)
                    {
                        Comment comment = (Comment)OXE;
                        if (DoFindReplaceComment(comment, worksheetResult))
                        {
                            replaceCount++;
                        }
                    }

                    workbookFindReplaceResult.Add(worksheetResult);
                }
            }
            return replaceCount;
        }

        /// <summary>
        /// Matches against the combined text of the comment. In Find mode it records the comment's
        /// reference and text. A whole-cell replacement replaces the comment text with a single
        /// plain text element, which drops any run formatting. Otherwise each text element is
        /// rewritten on its own, so the replacement happens only inside single text elements. The
        /// method returns true for every matching comment.
        /// </summary>
        private bool DoFindReplaceComment(Comment comment, WorksheetResult sheetResult)
        {
            // The text of all runs of the comment is examined.
            if (DoExistsContent(comment.CommentText.InnerText).IsMatch)
            {
                if (CurrentFindReplaceOption.FindOrReplaceType == FindOrReplaceType.Find)
                {
                    DetailLineResult detailLineResult = new DetailLineResult("", comment.Reference.Value, comment.CommentText.InnerText, "");
                    sheetResult.DetailLineResultTable.Add(detailLineResult);
                }
                else
                {
                    if (CurrentFindReplaceOption.ReplacementWhat.IsReplaceWholeCell)
                    {
                        comment.CommentText = new CommentText(new Text(CurrentFindReplaceOption.ReplacementWhat.What));
                    }
                    else
                    {
                        // Replaces every occurrence of the find text inside each text element of
                        // the comment.
                        foreach (Text text in comment.CommentText.Descendants<Text>())
                        {
                            text.Text = text.Text.Replace(CurrentFindReplaceOption.FindWhat.What, CurrentFindReplaceOption.ReplacementWhat.What);
                        }
                    }
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Walks every SheetData, Row and Cell of each worksheet and counts the cells whose shown
        /// text matches. Only in Find mode are the sheet name resolved and a WorksheetResult
        /// created. In replace mode sheetName stays empty and sheetResult null, which is fine
        /// because only the replace branch then runs.
        /// </summary>
        private long DoReadExcelFileDOM(WorkbookStylesPart workbookStylesPart, WorkbookPart workbookPart, WorkbookFindReplaceResult workbookFindReplaceResult)
        {
            long replaceCount = 0;
            var definedNames = GetDefinedNames(workbookPart);
            foreach (var worksheetPart in workbookPart.WorksheetParts)
            {
                WorksheetResult sheetResult = null;

                string sheetName = "";
                if (CurrentFindReplaceOption.FindOrReplaceType == FindOrReplaceType.Find)
                {
                    sheetName = GetSheetInfo(workbookPart, worksheetPart.Uri.OriginalString);
                    sheetResult = new WorksheetResult(workbookFindReplaceResult.FindReplaceOption, sheetName);
                    workbookFindReplaceResult.Add(sheetResult);
                }
                foreach (SheetData sheetData in worksheetPart.Worksheet.Elements<SheetData>())
                {
                    foreach (var row in sheetData.Elements<Row>())
                    {
                        foreach (var cell in row.Elements<Cell>())
                        {
                            if (DoExistsContent(workbookStylesPart, cell, false).IsMatch)
                            {
                                replaceCount++;
                                if (CurrentFindReplaceOption.FindOrReplaceType == FindOrReplaceType.Find)
                                {
                                    // Records the defined name for the cell if one exists, the
                                    // cell reference, the shown value, and the formula text or ""
                                    // when there is none.
                                    DetailLineResult detailLineResult = new DetailLineResult(ShowDefinedName(definedNames, sheetName, cell.CellReference.InnerText), cell.CellReference.InnerText, GetCellValue(workbookStylesPart, cell, false), cell.CellFormula == null ? "" : cell.CellFormula.InnerText);
                                    sheetResult.DetailLineResultTable.Add(detailLineResult);
                                }
                                else
                                {
                                    // Rewrites the cell in place; the file is written when the
                                    // document is disposed in ReadWriteExcelFileDOM.
                                    DoReplaceContent(cell);
                                }
                            }
                        }
                    }
                }
            }
            return replaceCount;
        }

        /// <summary>
        /// Works like DoReadExcelFileDOM but scans worksheets, rows and cells with nested PLINQ
        /// queries. Interlocked keeps the match count exact across threads. Shared string reads are
        /// locked because isLock is passed as true. Replacements run under lock on this instance,
        /// since they change the DOM and may append to the shared string table.
        /// </summary>
        private long DoReadExcelFileDOM4Multithreading(WorkbookStylesPart workbookStylesPart, WorkbookPart workbookPart, WorkbookFindReplaceResult workbookFindReplaceResult)
        {
            long sum = 0;
            var definedNames = GetDefinedNames(workbookPart);

            workbookPart.WorksheetParts.AsParallel().ForAll(worksheetPart =>
            {
                WorksheetResult sheetResult = null;
                string sheetName = "";

                if (CurrentFindReplaceOption.FindOrReplaceType == FindOrReplaceType.Find)
                {
                    sheetName = GetSheetInfo(workbookPart, worksheetPart.Uri.OriginalString);
                    // This result is named after the sheet name resolved from the workbook, as on
                    // the sequential path.
                    sheetResult = new WorksheetResult(workbookFindReplaceResult.FindReplaceOption, sheetName);
                    workbookFindReplaceResult.Add(sheetResult);
                }

                // Iterates every child element of the worksheet, not only SheetData.
                // Elements<Row>() yields nothing for the other children, so only the sheet data
                // contributes cells.
                worksheetPart.Worksheet.AsParallel().ForAll(sheetData =>
                {
                    sheetData.Elements<Row>().AsParallel().ForAll(row =>
                    {
                        row.Elements<Cell>().AsParallel().ForAll(cell =>
                        {
                            if (DoExistsContent(workbookStylesPart, cell, true).IsMatch)
                            {
                                Interlocked.Increment(ref sum);
                                if (CurrentFindReplaceOption.FindOrReplaceType == FindOrReplaceType.Find)
                                {
                                    DetailLineResult detailLineResult = new DetailLineResult(ShowDefinedName(definedNames, sheetName, cell.CellReference.InnerText), cell.CellReference.InnerText, GetCellValue(workbookStylesPart, cell, true), cell.CellFormula == null ? "" : cell.CellFormula.InnerText);
                                    sheetResult.DetailLineResultTable.Add(detailLineResult);
                                }
                                else
                                {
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
        /// Builds the key as sheet name, "!" and cell reference, for example "Sheet1!A1", and
        /// returns the defined name stored for it, or "" when there is none.
        /// </summary>
        private static string ShowDefinedName(Dictionary<string, string> definedNames, string sheetName, string cellReference_text)
        {
            string key = sheetName + "!" + cellReference_text;
            if (!definedNames.ContainsKey(key))
            {
                return "";
            }
            return definedNames[key];
        }

        /// <summary>
        /// Maps each defined name's reference text, with "$" removed, to the name. Only names whose
        /// reference is a single cell written as sheet name, "!" and reference can match a key from
        /// ShowDefinedName; a range such as "Sheet1!$A$1:$B$2" becomes "Sheet1!A1:B2", which no
        /// single-cell key equals. A workbook without defined names gives an empty map.
        /// </summary>
        private static Dictionary<string, string> GetDefinedNames(WorkbookPart workbookPart)
        {
            var definedNames = new Dictionary<string, string>();
            if (workbookPart.Workbook.DefinedNames != null)
            {
                foreach (OpenXmlElement OXE in workbookPart.Workbook.DefinedNames)
                {
                    string name = OXE.GetAttribute("name", "").Value;
                    string refers = OXE.InnerText;

                    // The key is the reference text with "$" removed. For example, "Sheet1!$A$1"
                    // becomes "Sheet1!A1", which is the form ShowDefinedName builds. When two names
                    // refer to the same reference, the first one is kept.
                    string key = refers.Replace("$", "");
                    if (!definedNames.ContainsKey(key))
                    {
                        definedNames.Add(key, name);
                    }
                }
            }
            return definedNames;
        }

        /// <summary>
        /// Resolves the sheet name of a worksheet part from its URI.
        /// </summary>
        /// <param name="workbookPart"></param>
        /// <param name="uri_OriginalString"></param>
        /// <returns></returns>
        public static string GetSheetInfo(WorkbookPart workbookPart, string uri_OriginalString)
        {
            //worksheetPart.Worksheet.LocalName != worksheetPart.Uri.OriginalString
            //WorksheetPart worksheetPart is sheetxx.xml
            //This element represents a defined name: that is, a user-defined name for 
            //a cell, a range, a constant, or a formula.
            //Defined names found under the "definedNames" element within the workbook are 
            //"Defined Names". A defined name is a customized name that represents a cell, a range of 
            //cells, a formula or a constant value.

            //1.First you need to find workbook.xml final rId from sheets
            string relationshipId = "";

            // Each pair joins a relationship id of the workbook part to a child part; the one
            // whose URI equals the worksheet's URI gives the id, for example
            // "/xl/worksheets/sheet2.xml" gives "rId2".
            foreach (IdPartPair idPartPair in workbookPart.Parts)
            {
                if (idPartPair.OpenXmlPart.Uri.OriginalString.Equals(uri_OriginalString))
                {
                    relationshipId = idPartPair.RelationshipId;
                    break;
                }
            }

            //2.Now find in workbook.xml all sheet elements' attribute rId, in that 
            //case its is contained that we found at 1. and select value sheet@name
            foreach (OpenXmlElement OXE in workbookPart.Workbook.Sheets)
            {
                // Compares every attribute with local name "id" against the relationship id; for
                // each other attribute value_attribute stays "", so it cannot match a non-empty
                // id.
                foreach (OpenXmlAttribute attribute in OXE.GetAttributes())
                {
                    string value_attribute = "";
                    if (attribute.LocalName == "id")
                    {
                        value_attribute = attribute.Value;
                    }

                    if (value_attribute == relationshipId)
                    {
                        // Returns the name attribute of the matching sheet element, which is the
                        // name the user sees on the sheet tab.
                        OpenXmlAttribute attributeName = OXE.GetAttribute("name", "");
                        return attributeName.Value;
                    }
                }
            }

            // Reached when no sheet element refers to the worksheet part's relationship id.
            throw new Exception("文件格式不对！，无法解释 relationshipId/worksheetname之间的关系！");
        }

        /// <summary>
        /// Rewrites one matching cell, following the same data-type branches GetCellValue uses to
        /// build the text that matched. Formula cells have their formula text changed, and the
        /// cached value is left as it is. Shared string and boolean cells are turned into text
        /// first and written back through ReplaceCellContent. Inline strings are changed inside
        /// each text element. An empty cell is left untouched.
        /// </summary>
        private void DoReplaceContent(Cell cell)
        {
            if (cell.InnerText.Length > 0)
            {
                if (cell.DataType == null)
                {
                    // A cell with no data type but a formula has the replacement applied to its
                    // formula text.
                    if (cell.CellFormula != null)
                    {
                        // A cell with no data type holds a number or a formula result, so the
                        // formula is edited when present and the stored value otherwise.
                        cell.CellFormula.Text = cell.CellFormula.Text.Replace(CurrentFindReplaceOption.FindWhat.What, CurrentFindReplaceOption.ReplacementWhat.What);
                    }
                    else
                    {
                        ReplaceCellContent(cell, cell.CellValue.InnerText);
                    }
                    return;
                }

                string cellContent = cell.InnerText;
                switch (cell.DataType.Value)
                {
                    case CellValues.SharedString:

                        // For shared strings, look up the value in the shared strings table.
                        // If this instance of the file does not have a shared strings part, skip this cell.
                        // It should not happen, but if the file has been modified using some
                        // external tool, and that tool produced an invalid file, it could happen.
                        if (m_stringTable != null)
                        {
                            if (CurrentFindReplaceOption.IsMultithreading)
                            {
                                lock (this)
                                {
                                    cellContent = m_stringTable.SharedStringTable.ElementAt(int.Parse(cellContent)).InnerText;
                                }
                            }
                            else
                            {
                                cellContent = m_stringTable.SharedStringTable.ElementAt(int.Parse(cellContent)).InnerText;
                            }
                            // ReplaceCellContent points the cell at a shared string item holding
                            // the new text; the old item stays in the table.
                            ReplaceCellContent(cell, cellContent);
                        }
                        return;

                    // The boolean text is computed and written back through ReplaceCellContent.
                    case CellValues.Boolean:
                        if (cellContent == "0")
                        {
                            cellContent = "FALSE";
                        }
                        else
                        {
                            cellContent = "TRUE";
                        }
                        ReplaceCellContent(cell, cellContent);
                        return;

                    // Numbers and plain strings follow the same rule as a cell with no data type:
                    // formula text first, stored value otherwise.
                    case CellValues.Number:
                    case CellValues.String:
                        if (cell.CellFormula != null)
                        {
                            cell.CellFormula.Text = cell.CellFormula.Text.Replace(CurrentFindReplaceOption.FindWhat.What, CurrentFindReplaceOption.ReplacementWhat.What);
                        }
                        else
                        {
                            ReplaceCellContent(cell, cell.CellValue.InnerText);
                        }
                        return;

                    case CellValues.InlineString:
                        // Each text element is rewritten separately, so the match is replaced only
                        // where it lies inside one element.
                        foreach (Text text in cell.InlineString.Descendants<Text>())
                        {
                            text.Text = text.Text.Replace(CurrentFindReplaceOption.FindWhat.What, CurrentFindReplaceOption.ReplacementWhat.What);
                        }
                        return;
                }
                // Reached for the remaining data types, which are only logged and not replaced.
                log.Info(cellContent);
            }
        }

        /// <summary>
        /// Replaces every occurrence of the find text with string.Replace, which is ordinal and
        /// case-sensitive, and then stores the result in a form that fits the cell's type. A shared
        /// string cell gets the index of an existing or newly appended item with the new text. A
        /// boolean cell whose text no longer parses as a boolean becomes a plain string; for
        /// example "TRUE" with "TRUE" replaced by "YES" is stored as the string "YES".
        /// </summary>
        private void ReplaceCellContent(Cell cell, string cellContent)
        {
            cellContent = cellContent.Replace(CurrentFindReplaceOption.FindWhat.What, CurrentFindReplaceOption.ReplacementWhat.What);
            bool isBool;
            // If the replaced text parses as "true" or "false", the cell becomes a boolean stored
            // as "1" or "0". This sets the data type whether or not the cell already had one.
            if (bool.TryParse(cellContent, out isBool))
            {
                cell.DataType = CellValues.Boolean;
                cell.CellValue = new CellValue(isBool ? "1" : "0");
                return;
            }

            if (cell.DataType == null)
            {
                cell.CellValue = new CellValue(cellContent);
            }
            else if (cell.DataType.Value == CellValues.SharedString)
            {
                // For example, if the table holds three items and none equals the new text, the
                // text is appended and the cell value becomes "2"... the new index returned, which
                // is 3.
                var stringIndex = InsertSharedStringItem(cellContent, m_stringTable);
                cell.CellValue = new CellValue(stringIndex.ToString());
            }
            else if (cell.DataType.Value == CellValues.Boolean)
            {
                cell.DataType = CellValues.String;
                cell.CellValue = new CellValue(cellContent);
            }
            else
            {
                cell.CellValue = new CellValue(cellContent);
            }
        }

        /// <summary>
        /// Returns a new FindResultContext without matching when the cell has no text. Otherwise it
        /// matches the shown value from GetCellValue, so dates are matched in their short-date form
        /// and booleans as TRUE or FALSE.
        /// </summary>
        private FindResultContext DoExistsContent(WorkbookStylesPart workbookStylesPart, Cell cell, bool isLock)
        {
            FindResultContext findResult = new FindResultContext();

            if (cell.InnerText.Length <= 0)
            {
                return findResult;
            }

            string cellValue = GetCellValue(workbookStylesPart, cell, isLock);

            return DoExistsContent(cellValue);
        }

        /// <summary>
        /// Finds the cell format at position StyleIndex in the stylesheet's cell format list and
        /// reports whether its number format id is 14, the built-in short date format. For example,
        /// StyleIndex 2 selects the third format. A cell without a style, or whose index lies
        /// beyond the list, keeps the initial id and is not a date. Custom date formats have other
        /// ids and are not detected.
        /// </summary>
        private static bool IsDate(WorkbookStylesPart workbookStylesPart, Cell cell)
        {
            if (cell.StyleIndex == null)
            {
                return false;
            }

            int i = 0;
            UInt32Value numberFormatId = 1000;

            foreach (OpenXmlElement OXE in workbookStylesPart.Stylesheet.CellFormats)
            {
                CellFormat cellFormat = (CellFormat)OXE;

                if (i == cell.StyleIndex)
                {
                    numberFormatId = cellFormat.NumberFormatId;
                    break;
                }

                i++;
            }

            return numberFormatId == 14;
        }

        /// <summary>
        /// Produces the text a cell is searched by. An empty cell gives "". For a cell without a
        /// data type, date-formatted values are converted from their OLE Automation serial number
        /// and shown in the current culture's short date pattern. Other cells without a data type
        /// give the formula text when there is a formula, otherwise the stored value.
        /// </summary>
        private string GetCellValue(WorkbookStylesPart workbookStylesPart, Cell cell, bool isLock)
        {
            string cellValue = "";

            if (cell.InnerText.Length <= 0)
            {
                return cellValue;
            }

            bool isDate = IsDate(workbookStylesPart, cell);

            if (cell.DataType == null)
            {
                if (cell.CellFormula != null)
                {
                    if (isDate)
                    {
                        // The cached result of a date formula is shown as a date instead of the
                        // formula text.
                        return DateTime.FromOADate(double.Parse(cell.CellValue.InnerText)).ToShortDateString();
                    }
                    // Non-date formula cells are searched by their formula, not by their computed
                    // value.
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

            switch (cell.DataType.Value)
            {
                case CellValues.SharedString:

                    // For shared strings, look up the value in the shared strings table.
                    // If this instance of the file does not have a shared strings part, skip this cell.
                    // It should not happen, but if the file has been modified using some
                    // external tool, and that tool produced an invalid file, it could happen.
                    if (m_stringTable != null)
                    {
                        if (isLock)
                        {
                            lock (this)
                            {
                                // The cell text is the index of the item in the shared string
                                // table; isLock is true on the parallel path, where the table is
                                // read by several threads.
                                cellValue = m_stringTable.SharedStringTable.ElementAt(int.Parse(cell.InnerText)).InnerText;
                            }
                        }
                        else
                        {
                            cellValue = m_stringTable.SharedStringTable.ElementAt(int.Parse(cell.InnerText)).InnerText;
                        }
                    }
                    break;

                case CellValues.Boolean:
                    if (cell.InnerText == "0")
                    {
                        cellValue = "FALSE";
                    }
                    else
                    {
                        cellValue = "TRUE";
                    }
                    break;

                case CellValues.Error:
                    // Error cells return their stored error text directly.
                    return cell.CellValue.InnerText;

                case CellValues.Number:
                case CellValues.String:
                case CellValues.InlineString:
                case CellValues.Date:
                    // InnerText joins the text of all descendants, so a typed cell that also has a
                    // formula yields the formula text followed by the value.
                    cellValue = cell.InnerText;
                    break;
            }

            return cellValue;
        }

        /// <summary>
        /// Same branches as GetCellValue but without the empty-cell check or date formatting;
        /// string and number cells return their inner text unchanged.
        /// </summary>
        private string GetCellValue_old(Cell cell, bool isLock)
        {
            string cellValue;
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
            switch (cell.DataType.Value)
            {
                case CellValues.SharedString:

                    // For shared strings, look up the value in the shared strings table.
                    // If this instance of the file does not have a shared strings part, skip this cell.
                    // It should not happen, but if the file has been modified using some
                    // external tool, and that tool produced an invalid file, it could happen.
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
                        {
                            cellValue = m_stringTable.SharedStringTable.ElementAt(int.Parse(cellValue)).InnerText;
                        }
                    }
                    break;

                case CellValues.Boolean:
                    if (cellValue == "0")
                    {
                        cellValue = "FALSE";
                    }
                    else
                    {
                        cellValue = "TRUE";
                    }
                    break;
            }

            return cellValue;
        }

        /// <summary>
        /// FirstOrDefault leaves the field null when the workbook has no shared string part, and
        /// every reader checks for null before using it.
        /// </summary>
        private void InitSharedString(WorkbookPart workbookPart)
        {
            m_stringTable = workbookPart.GetPartsOfType<SharedStringTablePart>().FirstOrDefault();
        }

        /// <summary>
        /// Streams the cells of the first worksheet part through SheetDataSaxHandler with the find
        /// and replacement texts, then saves that worksheet. It then reopens the file and logs
        /// every value and formula text of all worksheets. It always returns null, so no result is
        /// produced.
        /// </summary>
        private WorkbookFindReplaceResult ReadWriteExcelFileSAX(string fileName)
        {
            using (var document = SpreadsheetDocument.Open(fileName, true))
            {
                // Get the first worksheet. This examples assumes the document has at least one sheet.
                // To get another sheet, modify the index.
                // Typically sheet1.xml
                WorksheetPart worksheetPart = document.WorkbookPart.WorksheetParts.First();

                // Reference to the sheetData object
                var sst = new SheetDataSaxHandler(worksheetPart.Worksheet);

                // OpenXmlReader reads the part's XML forward-only; LoadCurrentElement builds a DOM
                // element only for the current cell.
                OpenXmlReader reader = OpenXmlReader.Create(worksheetPart);

                while (reader.Read())
                {
                    if (reader.ElementType == typeof(Cell))
                    {
                        sst.ProcessElement(reader.LoadCurrentElement(), CurrentFindReplaceOption.FindWhat.What, CurrentFindReplaceOption.ReplacementWhat.What);
                    }
                }
                // save the changes
                worksheetPart.Worksheet.Save();
            }
            // The second open reads the saved file, so the logged texts reflect the changes just
            // written.
            using (var openXmlObject = SpreadsheetDocument.Open(fileName, true))
            {
                var workbookPart = openXmlObject.WorkbookPart;

                foreach (WorksheetPart worksheetPart in workbookPart.WorksheetParts)
                {
                    OpenXmlReader reader = OpenXmlReader.Create(worksheetPart);
                    while (reader.Read())
                    {
                        if (reader.ElementType == typeof(CellValue))
                        {
                            string str = reader.GetText();
                            log.Info(str + " ");
                        }
                        if (reader.ElementType == typeof(CellFormula))
                        {
                            string str = reader.GetText();
                            log.Info(str + " ");
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the index of the first item whose inner text equals the given text, or appends a
        /// new item and returns its index. The appended index equals the number of items already
        /// present, so a table with 3 items and no match returns 3. The table is saved after an
        /// append.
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
                if (item.InnerText == text)
                {
                    return i;
                }

                i++;
            }

            // The text does not exist in the part. Create the SharedStringItem and return its index.
            shareStringPart.SharedStringTable.AppendChild(new SharedStringItem(new Text(text)));
            shareStringPart.SharedStringTable.Save();

            return i;
        }

        /// <summary>
        /// Header and footer search and replace are not supported by this class; all four members
        /// throw NotSupportedException.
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
    }
}
