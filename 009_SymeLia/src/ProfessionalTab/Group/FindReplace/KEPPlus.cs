/*
 * Runs find and replace over workbooks with the EPPlus library and collects results per workbook,
 * per worksheet and per cell. FindFiles and ReplaceFiles read the find text, replacement text and
 * mode from CurrentFindReplaceOption, inherited from FindReplaceBase. Each file not ending in .xls
 * is opened, every cell in each sheet's used range is tested, and in replace mode matching cells
 * without a formula are rewritten and the package is saved. The result classes pick a List or a
 * BlockingCollection when they are built, based on the option's IsMultithreading flag, and keep
 * using that choice.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using log4net;

using OfficeOpenXml;


namespace SymeLia.ProfessionalTab.Group.FindReplace
{
    public class KEPPlus : FindReplaceBase, IFindReplace4File, IFindReplaceOption
    {
        private readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public KEPPlus()
        {
        }

     
        public bool SetFindReplaceOption(FindReplaceOption findReplaceOption)
        {
            // Returns whatever the base class's SetOption reports for these options, with true
            // passed as its second argument.
            return SetOption(findReplaceOption,true);
        }

        /// <summary>
        /// Shared result list: FindFiles replaces it, ReplaceFiles appends to it, and
        /// WriteXlsFileResult adds to it, so it must exist before an .xls file is met in find mode.
        /// </summary>
        private List<WorkbookFindReplaceResult> m_workbooksResult;
        /// <summary>
        /// Returns one entry per input file, in input order. An .xls file gets an entry with no
        /// worksheets, every other file gets its full result, and an empty file list returns an
        /// empty list.
        /// </summary>
        public List<WorkbookFindReplaceResult> FindFiles(List<string> files)
        {
            InitResult();
           
            foreach (var file in files)
            {
                if (IsSkipFile(file,isFind:true))
                {
                    continue;
                }

                WorkbookFindReplaceResult workbookRresult = FindReplaceContent(file);
                m_workbooksResult.Add(workbookRresult);
            }

            return m_workbooksResult;
        }

        /// <summary>
        /// Adds to the list left by the last FindFiles call; if FindFiles has never run, a new list
        /// is started. Always returns 0, whatever was replaced.
        /// </summary>
        public long ReplaceFiles(List<string> files)
        {
            if (m_workbooksResult == null)
            {
                m_workbooksResult = new List<WorkbookFindReplaceResult>();
            }

            foreach (var file in files)
            {
                // Unlike in FindFiles, an .xls file here leaves no entry in the result list.
                if (IsSkipFile(file,false))
                {
                    continue;
                }

                WorkbookFindReplaceResult workbookRresult = FindReplaceContent(file);
                m_workbooksResult.Add(workbookRresult);
            }
            return 0;
        }

        private void InitResult()
        {
            // Clear runs on the old list before it is swapped out, so a list returned by an
            // earlier FindFiles call is emptied as well as dropped.
            if (m_workbooksResult != null)
            {
                m_workbooksResult.Clear();
            }

            m_workbooksResult = new List<WorkbookFindReplaceResult>();
        }


        /// <summary>
        /// Decides by extension alone and ignores case: "a.XLS" is skipped, while "a.xlsx" and
        /// "a.xlsm" are not. FileInfo only parses the path here, so the file need not exist.
        /// </summary>
        private bool IsSkipFile(string file,bool isFind)
        {
            FileInfo fileInfo = new FileInfo(file);
            //只跳过XLS格式文件
            if (fileInfo.Extension.Equals(".xls", StringComparison.OrdinalIgnoreCase))
            {
                if (isFind) WriteXlsFileResult(file, fileInfo);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Records a skipped .xls file as a workbook result with its name and directory but no
        /// worksheet results. It is only reached in find mode, after InitResult has created the
        /// list.
        /// </summary>
        private void WriteXlsFileResult(string file,FileInfo fileInfo)
        {
            WorkbookFindReplaceResult workbookRresult = new WorkbookFindReplaceResult(file, fileInfo.Name, CurrentFindReplaceOption);
            m_workbooksResult.Add(workbookRresult);
        }

        /// <summary>
        /// The handler delegates fix the behaviour: cells are read as displayed text, matched by
        /// ordinal, case-sensitive Contains, and written back as a number, date or string value.
        /// </summary>
        private WorkbookFindReplaceResult FindReplaceContent(string fileName)
        {
            var findReplaceHanlder = new FindReplaceHanlder()
            {
                FindCellAttributeHandler = GetCellAttribute4Text,
                MatchContentHandler = MatchContent4Contains,
                ReplaceContentHandler = ReplaceContent4StringReplace,
                ReplaceCellAttributeHandler = SetCellAttribute4Value
            };

            //3. 初始化输出结果
            var workbookRresult = new WorkbookFindReplaceResult(fileName, new FileInfo(fileName).Name, CurrentFindReplaceOption);

            //4. 按照文件执行替换并返回替换内容
            return FindReplace4File(fileName, CurrentFindReplaceOption.FindWhat.What, CurrentFindReplaceOption.ReplacementWhat.What, findReplaceHanlder, workbookRresult);
        }

        /// <summary>
        /// Walks the worksheets in workbook order and adds one WorksheetResult per sheet, even when
        /// nothing matches. In find mode nothing is written and nothing is saved, and the using
        /// block disposes the package in both modes.
        /// </summary>
        private WorkbookFindReplaceResult FindReplace4File(string dstFilePath, string oldText, string newText, FindReplaceHanlder findReplaceHanlder, WorkbookFindReplaceResult findReplaceResult)
        {
            using (var excelPackage = new ExcelPackage(new FileInfo(dstFilePath)))
            {    
                ReplaceNames(excelPackage.Workbook.Names, findReplaceHanlder);

                foreach (var dstSheet in excelPackage.Workbook.Worksheets)
                {
                    ReplaceNames(dstSheet.Names, findReplaceHanlder);

                    var sheetFindReplaceResult = new WorksheetResult(CurrentFindReplaceOption, dstSheet.Name);

                    // Dimension is null for a sheet with no cells, so that sheet is recorded with
                    // an empty detail table and the cell loop is skipped.
                    if (dstSheet.Dimension == null)
                    {
                        findReplaceResult.Add(sheetFindReplaceResult);
                        continue;
                    }

                    // Scans only the used range, from its top-left cell to its bottom-right cell
                    // inclusive: a used range of A1:C2 means rows 1 to 2 and columns 1 to 3, so
                    // six cells are read.
                    for (int rowPos = dstSheet.Dimension.Start.Row; rowPos <= dstSheet.Dimension.End.Row; rowPos++)
                    {
                        for (int colPos = dstSheet.Dimension.Start.Column; colPos <= dstSheet.Dimension.End.Column; colPos++)
                        {
                            //2. 获取单元格值
                            ExcelRange dstSheetCell = dstSheet.Cells[rowPos, colPos];
                            // Matching uses the displayed text rather than the raw value, so a
                            // cell holding 1.5 that is shown as 1.50 matches "1.50".
                            string dstSheetCellContent = findReplaceHanlder.FindCellAttributeHandler(dstSheet.Cells[rowPos, colPos]);

                            //3. 比较查找，如匹配值则替换
                            var matchContentResult = findReplaceHanlder.MatchContentHandler(dstSheetCellContent, oldText);
                            //只有替换时才出有单元格替换记录
                            // A formula cell's text is its result, so its formula is left alone.
                            if (matchContentResult.IsMatch && CurrentFindReplaceOption.FindOrReplaceType == FindOrReplace.Replace
                                && string.IsNullOrEmpty(dstSheetCell.Formula))
                            {
                                // CellValue records the value from before the replacement, because
                                // the write happens only after this entry is added.
                                sheetFindReplaceResult.DetailLineResultTable.Add(new DetailLineResult()
                                {
                                    CellAbsAddress = dstSheetCell.Address,
                                    CellFormat = dstSheetCell.Formula,
                                    CellValue = dstSheetCell.Value == null ? "" : dstSheetCell.Value.ToString(),
                                    Name = ""
                                });

                                // Every occurrence is replaced: the text "a-a" with find "a" and
                                // replacement "b" becomes "b-b".
                                string updateContent = findReplaceHanlder.ReplaceContentHandler(dstSheetCellContent, oldText, newText);

                                // The new text is stored as the displayed form with the
                                // replacement applied; a number or date stays typed where the
                                // new text still reads as one.
                                findReplaceHanlder.ReplaceCellAttributeHandler(dstSheet.Cells[rowPos, colPos], updateContent);
                            }
                        }
                    }

                    findReplaceResult.Add(sheetFindReplaceResult);
                }

                // Save writes back to the path the package was opened from, and in find mode the
                // file on disk is left untouched.
                if (CurrentFindReplaceOption.FindOrReplaceType == FindOrReplace.Replace)
                    excelPackage.Save();
            }

            //4. 替换成功
            log.Info("replace success file:" + dstFilePath);

            return findReplaceResult;
        }
        
    

        private void ReplaceNames(ExcelNamedRangeCollection names, FindReplaceHanlder findReplaceHanlder)
        {
            foreach (var name in names)
            {
            }
        }

        private string GetCellAttribute4Text(object cell)
        {
            // If the argument is not an ExcelRange, the as-cast yields null and reading Text
            // throws NullReferenceException.
            var value = (cell as ExcelRange).Text;
            return value;
        }

        private FindResultContext MatchContent4Contains(string sourceContent, string findContent)
        {
            // The test is ordinal and case-sensitive: "Total" contains "Tot" but not "tot". An
            // empty find text matches every cell, and a null one makes Contains throw
            // ArgumentNullException.
            var isMatch = sourceContent.Contains(findContent);
            return new FindResultContext() { IsMatch = isMatch };
        }

        private string ReplaceContent4StringReplace(string sourceContent, string findContent, string replaceContent)
        {
            return sourceContent.Replace(findContent, replaceContent);
        }

        /// <summary>
        /// A number parse is tried before a date parse, so the text cell "abc-1", with find "abc"
        /// and an empty replacement, becomes the double -1. The date test reads the cell's old
        /// value, which is still in place here. Both parses use the current culture.
        /// </summary>
        private void SetCellAttribute4Value(object cell, string updatedText)
        {
            double number;
            DateTime date;
            // As the POI engine's ReplaceCell does, text that reads as a number is stored as one;
            // a number (or date) cell's new text that reads as a date stays a date.
            if (double.TryParse(updatedText, out number))
                (cell as ExcelRange).Value = number;
            else if (!((cell as ExcelRange).Value is string) && DateTime.TryParse(updatedText, out date))
                (cell as ExcelRange).Value = date;
            else
                (cell as ExcelRange).Value = updatedText;
        }
    }


    /// <summary>
    /// Result for one workbook: it keeps the options it was built with and the worksheet results,
    /// in the order they were added.
    /// </summary>
    public class WorkbookFindReplaceResult
    {
        private readonly FindReplaceOption m_findReplaceOption;

        /// <summary>
        /// Only the directory of fullPath is kept: "dir/a.xlsx" gives WorkbookPath "dir", and an
        /// empty or null fullPath leaves WorkbookPath null. The IsMultithreading value read here
        /// picks which collection is created, and the other stays null.
        /// </summary>
        public WorkbookFindReplaceResult(string fullPath, string filename, FindReplaceOption findReplaceOption)
        {
            m_findReplaceOption = findReplaceOption;

            if (!m_findReplaceOption.IsMultithreading)
            {
                WorksheetsResult_Single = new List<WorksheetResult>();
            }
            else
            {
                WorksheetsResult_Multi = new BlockingCollection<WorksheetResult>();                
            }

            if (!string.IsNullOrEmpty(fullPath))
            {
                WorkbookPath = Path.GetDirectoryName(fullPath);
            }

            WorkbookName = filename;
        }
                
        public FindReplaceOption FindReplaceOption => m_findReplaceOption;

        public string WorkbookPath { get; }

        public string WorkbookName { get; }

        /// <summary>
        /// Exactly one of these two is non-null, as chosen in the constructor.
        /// </summary>
        private List<WorksheetResult> WorksheetsResult_Single { get; set; }
        private BlockingCollection<WorksheetResult> WorksheetsResult_Multi { get; set; }


        public void Add(WorksheetResult worksheetResult)
        {
            // IsMultithreading is checked again on each call, so changing that flag on the shared
            // options after construction sends the call to the collection that was never created,
            // and it throws NullReferenceException.
            if (m_findReplaceOption.IsMultithreading)
            {
                this.WorksheetsResult_Multi.Add(worksheetResult);
            }
            else
            {
                this.WorksheetsResult_Single.Add(worksheetResult);
            }
        }

        /// <summary>
        /// Returns the stored collection itself rather than a copy, so later Add calls show up
        /// through the same reference.
        /// </summary>
        public IEnumerable<WorksheetResult> GetWorksheetResult()
        {
            if (m_findReplaceOption.IsMultithreading)
            {
                return this.WorksheetsResult_Multi;
            }
            else
            {
                return WorksheetsResult_Single;
            }
        }

        public long ReplaceCount { get; set; }
        
    }

    /// <summary>
    /// Result for one worksheet. Its detail table follows the same List or BlockingCollection
    /// choice, made from the options passed in.
    /// </summary>
    public class WorksheetResult
    {
        public WorksheetResult(FindReplaceOption findReplaceOption, string shtName)
        {
            this.WorksheetName = shtName;
            this.DetailLineResultTable = new DetailLineResultTable(findReplaceOption);
        }

        public string WorksheetName { get; }

        public DetailLineResultTable DetailLineResultTable { get; }

        public long ReplaceCount { get; set; }

    }

    /// <summary>
    /// Per-cell records for one sheet: a List for single-threaded runs, or a BlockingCollection,
    /// whose Add is thread-safe, when IsMultithreading is set. Add and GetDetailLineResult re-read
    /// the flag, so it must not change after construction.
    /// </summary>
    public class DetailLineResultTable
    {
        private FindReplaceOption m_findReplaceOption;
        public DetailLineResultTable(FindReplaceOption findReplaceOption)
        {
            this.m_findReplaceOption = findReplaceOption;
            if (m_findReplaceOption.IsMultithreading)
            {
                this.DetailLineResult_Multi = new BlockingCollection<DetailLineResult>();
            }
            else
            {
                this.DetailLineResult_Single = new List<DetailLineResult>();
            }
        }

        private List<DetailLineResult> DetailLineResult_Single { get; set; }
        private BlockingCollection<DetailLineResult> DetailLineResult_Multi { get; set; }


        public void Add(DetailLineResult detailLineResult)
        {
            if (m_findReplaceOption.IsMultithreading)
            {
                this.DetailLineResult_Multi.Add(detailLineResult);
            }
            else
            {
                this.DetailLineResult_Single.Add(detailLineResult);
            }
        }

        public IEnumerable<DetailLineResult> GetDetailLineResult()
        {
            if (m_findReplaceOption.IsMultithreading)
            {
                return this.DetailLineResult_Multi;
            }
            else
            {
                return this.DetailLineResult_Single;
            }
        }

    }


    /// <summary>
    /// One replaced cell. KEPPlus fills it through the parameterless constructor and an object
    /// initializer, with Name set to an empty string.
    /// </summary>
    public class DetailLineResult
    {
        public DetailLineResult()
        {
        }

        public DetailLineResult(string name, string cellAbsAddress, string cellValue, string cellFormat)
        {
            this.Name = name;
            this.CellAbsAddress = cellAbsAddress;
            this.CellValue = cellValue;
            this.CellFormat = cellFormat;
        }

        public string Name { get; set; }

        public string CellAbsAddress { get; set; }

        public string CellValue { get; set; }

        public string CellFormat { get; set; }

    }

}
