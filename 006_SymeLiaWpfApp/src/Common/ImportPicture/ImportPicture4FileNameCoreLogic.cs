/*
 * Inserts pictures into Excel cells, taking each picture's file name from the cells of a range.
 * Invoke turns each name cell into a full path, or null for a blank cell. It then picks the cells
 * to fill: either the name cells themselves or a block of the same size at the output range. Rows
 * and columns are sized before the pictures go in cell by cell, and the results are listed in a
 * new workbook when any insert failed. Files and target cells are paired only by enumeration
 * order, so both ranges must enumerate the same number of cells in matching order.
 */
using SymeLia.Common.KExtensions;
using Excel = Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.CSharp.RuntimeBinder;

namespace SymeLia.WpfApp.Common.ImportPicture {
    public class ImportPicture4FileNameCoreLogic {
        /// <summary>
        /// Logger named after this class; Invoke writes every caught exception to it.
        /// </summary>
        private static readonly log4net.ILog s_log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

         public static void Invoke(ImportPicture4FileNameInfo importPicture4FileNameInfo) {
             try {
                 // The Start call is paired with the End call in finally, so End runs even when
                 // reading cells or inserting pictures throws. Any exception is logged and not
                 // rethrown, so the caller sees no failure.
                 KApplication.RunExcelApiActionsStart(Excel.XlEnableCancelKey.xlErrorHandler, false, false,false);
                List<string> files = new List<string>();

                 foreach (Excel.Range range in importPicture4FileNameInfo.SourceRange) {
                     // A blank cell keeps its place as null, so files and cells stay paired.
                     if (string.IsNullOrEmpty(range.Text)) {
                         files.Add(null);
                     } else {
                         // Example: with IsAddDir on, RootDirPath C:\pics and ExtName ".jpg", the
                         // cell text a becomes C:\pics\a.jpg. The directory is joined before the
                         // extension is appended, and ExtName is appended verbatim, so it needs
                         // its own dot. A cell text that is already a rooted path is kept whole by
                         // Path.Combine.
                         string FileName = range.Text.ToString();

                         if (importPicture4FileNameInfo.IsAddDir)
                             FileName = Path.Combine(importPicture4FileNameInfo.RootDirPath, FileName);

                         if (importPicture4FileNameInfo.IsAddExtName)//增加扩展名
                             FileName += importPicture4FileNameInfo.ExtName;

                         files.Add(FileName);
                     }
                 }

                 // Files is overwritten here, whatever the caller put in it.
                 importPicture4FileNameInfo.Files = files; //确定导入文件

                List<ImportPicture4FileNameInfoResult> Results = new List<ImportPicture4FileNameInfoResult>();
                 if (importPicture4FileNameInfo.OutputType == OutputType.SouceRegion) {  //区域位置
                     Results = ImportRangePosition(importPicture4FileNameInfo.Files,
                                 importPicture4FileNameInfo.SourceRange,
                                 importPicture4FileNameInfo.PictureOption
                     ); 
                 } else {
                     // Any other output type fills a block shaped like SourceRange, anchored at
                     // the first cell of the output range.
                     Excel.Range targetRange = GetTargetRegion(importPicture4FileNameInfo);
                      Results = ImportRangePosition(importPicture4FileNameInfo.Files,
                                 targetRange,
                                 importPicture4FileNameInfo.PictureOption
                     ); 
                 }

                 WriteReuslt(Results);

             } catch (Exception ex) {
                 s_log.Error(ex);
             } finally {
                 KApplication.RunExcelApiActionsEnd(true, true, true);
             }
         }

        /// <summary>
        /// As the sibling jobs do, lists the results in a new workbook, one row per file from row
        /// 2; a run in which every picture was inserted lists nothing.
        /// </summary>
        private static void WriteReuslt(List<ImportPicture4FileNameInfoResult>  results) {
            // TrueForAll is also true for an empty list, so a run in which every name cell was
            // blank opens no workbook either.
            if (results.TrueForAll(r => r.Result))
                return;
            Excel.Worksheet sheet = SymeLia.Common.Connect.ExcelApp.Workbooks.Add().ActiveSheet;
            sheet.Cells[1, 1].Value2 = "文件名";
            sheet.Cells[1, 2].Value2 = "导入结果";
            sheet.Cells[1, 3].Value2 = "备注";
            int row = 2;
            foreach (var r in results) {
                sheet.Cells[row, 1].Value2 = r.FileName;
                // The Result column receives the bool value itself.
                sheet.Cells[row, 2].Value2 = r.Result;
                sheet.Cells[row++, 3].Value2 = r.Note;
            }
            sheet.UsedRange.EntireColumn.AutoFit();
        }

        #region 根据文件名批量导入图片

        //区域位置
        private static List<ImportPicture4FileNameInfoResult> ImportRangePosition(List<string> files,
                                                           Excel.Range sourceRange,
                                                           PictureOption pictureOption) {
            // One PictureCommon, built from the chosen options, serves both the sizing pass and
            // the insert pass.
            PictureCommon pictureCommon = new PictureCommon(pictureOption);

            //先确定行高列宽
            DoSetCellsRowHightColWidth(files, sourceRange, pictureCommon);
            // Receives the same range that was just sized, so each picture lands in a cell whose
            // row height and column width are already set.
            List<ImportPicture4FileNameInfoResult> Results = DoImportPictures(files, sourceRange, pictureCommon);
            return Results;
        }

        //插入图片
        private static List<ImportPicture4FileNameInfoResult> DoImportPictures(List<string> files,
                                                                           Excel.Range targetRange,
                                                                           PictureCommon pictureCommon) {
            List<ImportPicture4FileNameInfoResult> Results = new List<ImportPicture4FileNameInfoResult>();
            int index = -1;
            // Cells and files are paired by position; a blank name cell gets no picture.
            foreach (Excel.Range cellRange in targetRange) {
                // index follows the cell's position, so each cell is matched to the file at the
                // same position in files.
                index++;
                if (files[index] == null)
                    continue;

                // A missing file is recorded as failed without calling AddPicture.
                if (!File.Exists(files[index])) {
                    Results.Add(new ImportPicture4FileNameInfoResult() {  FileName = files[index], Result = false, Note = "文件存不在！" });
                    continue;
                }
                // The bool from AddPicture decides Result. Note is set only when it is false, so
                // successful entries carry a null Note.
                ImportPicture4FileNameInfoResult result = new ImportPicture4FileNameInfoResult() {
                    FileName = files[index],
                    Result = pictureCommon.AddPicture(cellRange, files[index]),
                };
                if (!result.Result)
                    result.Note = $"插入图片失败！";
                Results.Add(result);
            }
            return Results;
        }


        //设置行高列宽
        private static void DoSetCellsRowHightColWidth(List<string> files,
                                                    Excel.Range sourceRange,
                                                    PictureCommon pictureCommon) {
            List<Excel.Range> RangeCells = new List<Excel.Range>();
            // The cells are copied into a list so that the first cell and the whole set can be
            // handed over together.
            foreach (Excel.Range cellRange in sourceRange) {
                RangeCells.Add(cellRange);
            }

            //设置行高列宽
            pictureCommon.SetRowHeightColWidth(RangeCells[0], files, RangeCells);
        }



        private static Excel.Range GetTargetRegion(ImportPicture4FileNameInfo importPicture4FileNameInfo) {    
            // Only the first cell of OutputRange matters, because its start row and column anchor
            // the block. Example: an output starting at D5 (row 5, column 4) with a source of 3
            // rows by 2 columns gives rows 5 to 5+3-1=7 and columns 4 to 4+2-1=5, which is D5:E7.
            RangeInfo outputTargetRangeInfo = KRange.GetRangeInfo(importPicture4FileNameInfo.OutputRange.Cells[1]);

            RangeInfo sourceRangeInfo = KRange.GetRangeInfo(importPicture4FileNameInfo.SourceRange);

            // The block is built on the output range's own sheet, which may differ from the source
            // sheet.
            Excel.Worksheet outputWorksheet = importPicture4FileNameInfo.OutputRange.Parent;

            return outputWorksheet.Range[outputWorksheet.Cells[outputTargetRangeInfo.StartCell.RowIndex,
                                                               outputTargetRangeInfo.StartCell.ColIndex],
                                         outputWorksheet.Cells[outputTargetRangeInfo.StartCell.RowIndex + sourceRangeInfo.RowCount - 1,
                                                               outputTargetRangeInfo.StartCell.ColIndex + sourceRangeInfo.ColumnCount - 1]];
        }

        #endregion
    }

    /// <summary>
    /// One entry per non-blank name cell, in cell order; FileName holds the full path as Invoke
    /// built it.
    /// </summary>
    internal class ImportPicture4FileNameInfoResult {
        public string FileName { get; set; }
        public bool Result { get; set; }
        public string Note { get; set; }
    }

    public class ImportPicture4FileNameInfo {
        /// <summary>
        /// Filled by Invoke from SourceRange, with one entry per cell and null for a blank cell.
        /// </summary>
        public List<string> Files;
        public Excel.Range SourceRange { get; set; }

        //文件名后缀
        public bool IsAddDir { get; set; }
        /// <summary>
        /// Read only when IsAddDir is true.
        /// </summary>
        public string RootDirPath { get; set; }
        public bool IsAddExtName { get; set; }
        /// <summary>
        /// Read only when IsAddExtName is true, and appended to the name exactly as given.
        /// </summary>
        public string ExtName { get; set; }

        public PictureOption PictureOption { get; set; }
        public TypoRule CurrentTypoRule { get; set; }

        //输出
        public OutputType  OutputType { get; set; }
        /// <summary>
        /// Read only when OutputType is not SouceRegion.
        /// </summary>
        public Excel.Range OutputRange { get; set; }
    }
}
