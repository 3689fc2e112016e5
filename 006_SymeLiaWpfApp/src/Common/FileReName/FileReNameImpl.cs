/*
 * Exports the files matching a search into an Excel worksheet in one of two layouts, then reads an
 * edited selection of such a sheet back to rename those files. The first Invoke finds the files
 * and writes either split columns (directory, base name, empty new name, extension) or one
 * full-path column with an empty column beside it for the new path. The second Invoke works out
 * which layout the selection holds from its column count and its exact header text. It then hands
 * the source and destination names to KFileRename. The static header strings link the two methods:
 * renaming only goes ahead when the first selected row matches them exactly.
 */
using SymeLia.Common;
using SymeLia.Common.Units;
using Microsoft.Office.Interop.Excel;
using System.Collections.Generic;
using System.IO;

namespace SymeLia.WpfApp.Common.FileReName
{
    public class FileReNameImpl
    {
        /// <summary>
        /// Header texts written on export and compared cell by cell on rename, so both methods must
        /// keep using these same strings.
        /// </summary>
        private static string Table_Field_Style1_1 = "目录";
        private static string Table_Field_Style1_2 = "原文件名";
        private static string Table_Field_Style1_3 = "新文件名";
        private static string Table_Field_Style1_4 = "后缀名";
        private static string Table_Field_Style2_1 = "原文件完整信息";
        private static string Table_Field_Style2_2 = "新文件完整信息";
        /// <summary>
        /// 输出重命名列表
        /// </summary>
        /// <param name="outputFileReNameInfo"></param>
        public static Workbook Invoke(
              OutputFileListInfo outputFileReNameInfo)
        {
            // 获取所有匹配项文件
            var extName = outputFileReNameInfo.ExtName.Split('|');
            // The extension setting is split on '|' into several filters, and the two flags choose
            // recursion and hidden-file inclusion; the count found here sizes every range below.
            var fileNameList = KIO.GetFilesNoContainsTempOfficeFiles(outputFileReNameInfo.Path,
                extName, outputFileReNameInfo.IsContainSubDir ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly, outputFileReNameInfo.IsContainHideFile);

            Workbook workbook;
            Worksheet worksheet;
            // 没有打开的工作簿时，新建一个并使用其当前工作表
            if (Connect.ExcelApp.ActiveWorkbook == null)
            {
                workbook = Connect.ExcelApp.Workbooks.Add();
                worksheet = (Worksheet)workbook.ActiveSheet;
            }
            else
            {  // 存在，不管存在什么，添加一个新的Worksheet
                workbook = Connect.ExcelApp.ActiveWorkbook;
                // An open workbook gets a fresh sheet inserted, so no existing sheet contents are
                // overwritten.
                worksheet = (Worksheet)workbook.Worksheets.Add();
            }
            // 填写目录、输出源文件名、输出新文件名
            if (outputFileReNameInfo.OutputType == OutputType.SplitField)
            {
                // 填写表头信息
                worksheet.Cells[1, 1].Value = Table_Field_Style1_1;
                worksheet.Cells[1, 2].Value = Table_Field_Style1_2;
                worksheet.Cells[1, 3].Value = Table_Field_Style1_3;
                worksheet.Cells[1, 4].Value = Table_Field_Style1_4;
                // 设置该列的对应表格格式为文本格式，避免部分正整型的数据源被自动格式为整型
                worksheet.Range[worksheet.Cells[1, 1], worksheet.Cells[fileNameList.Count + 1, 2]].NumberFormatLocal = "@";
                worksheet.Range[worksheet.Cells[1, 4], worksheet.Cells[fileNameList.Count + 1, 4]].NumberFormatLocal = "@";
                // The counter starts at the header row and is incremented before each write, so
                // the first file lands on row 2.
                int i = 1;
                foreach (var fileSrcName in fileNameList)
                {
                    i = i + 1;
                    var f = new FileInfo(fileSrcName);

                    worksheet.Cells[i, 1].Value = f.DirectoryName;
                    // The base name is the name minus its last extension: "report.v2.xlsx" (14
                    // chars) minus ".xlsx" (5) gives "report.v2".
                    worksheet.Cells[i, 2].Value = f.Name.Substring(0, f.Name.Length - f.Extension.Length);
                    worksheet.Cells[i, 4].Value = f.Extension;
                }
                // 设置列宽根据内容
                worksheet.Range[worksheet.Cells[1, 1], worksheet.Cells[fileNameList.Count + 1, 4]].EntireColumn.AutoFit();
            }
            // 输出含所有信息列表
            else
            {
                worksheet.Cells[1, 1].Value = Table_Field_Style2_1;
                worksheet.Cells[1, 2].Value = Table_Field_Style2_2;
                // 设置该列的对应表格格式为文本格式，避免部分正整型的数据源被自动格式为整型
                worksheet.Range[worksheet.Cells[1, 1], worksheet.Cells[fileNameList.Count + 1, 2]].NumberFormatLocal = "@";
                int i = 1;
                foreach (var srcFileInfo in fileNameList)
                {
                    i = i + 1;
                    // Only the source path is filled in; column 2 stays empty for the user to
                    // enter the new full path.
                    worksheet.Cells[i, 1].Value = srcFileInfo;
                }
                // 设置列宽根据内容
                worksheet.Range[worksheet.Cells[1, 1], worksheet.Cells[fileNameList.Count + 1, 2]].EntireColumn.AutoFit();
            }
            // The returned workbook may be the one that was already active, not a new one.
            return workbook;
        }
        /// <summary>
        /// 重命名文件
        /// </summary>
        /// <param name="reNameRule"></param>
        public static void Invoke(ReNameRule reNameRule)
        {
            var fileReName = new KFileRename();
            var range = reNameRule.SelectRange;
            if (range == null)
            {
                MessageBoxExt.Show("重命名文件列表不能为空！");
                return;
            }
            // A selection of fewer than 4 cells is rejected before the layout is checked.
            if (range.Cells.Count < 4)
            {
                MessageBoxExt.Show("选中的单元格数不能小于4个");
                return;
            }
            // The layout is chosen by column count alone; any count other than 4 or 2 returns
            // without a message.
            if (range.Columns.Count == 4)
            {
                if (range.Cells[1, 1].Value == Table_Field_Style1_1
                    && range.Cells[1, 2].Value == Table_Field_Style1_2
                    && range.Cells[1, 3].Value == Table_Field_Style1_3
                    && range.Cells[1, 4].Value == Table_Field_Style1_4)
                {
                    var srcFileFullNameList = new List<string>(range.Count);
                    var dstFileFullNameList = new List<string>(range.Count);
                    var isTitleRow = true;
                    Range titleCell = null;

                    // The first row is the header and is skipped, but its column 4 cell is kept
                    // and passed to Rename.
                    foreach (Range row in range.Rows)
                    {
                        if (isTitleRow)
                        {
                            isTitleRow = false;
                            titleCell = row.Cells[1, 4];
                            continue;
                        }
                        // 动态构造
                        var srcName = row.Cells[1, 2].Value;
                        // Directory, base name and extension are joined again, e.g. "C:\a" + "x" +
                        // ".txt" gives "C:\a\x.txt".
                        string srcFileName = Path.Combine(row.Cells[1, 1].Value, srcName + row.Cells[1, 4].Value);

                        string dstName = row.Cells[1, 3].Value;
                        // A blank new name falls back to the source name, so that row's
                        // destination equals its source.
                        if (string.IsNullOrEmpty(dstName))
                        {
                            dstName = srcName;
                        }
                        string dstFileName = Path.Combine(row.Cells[1, 1].Value, dstName + row.Cells[1, 4].Value);

                        srcFileFullNameList.Add(srcFileName);
                        dstFileFullNameList.Add(dstFileName);
                    }
                    fileReName.Rename(titleCell, OutputRenameType.DetailInfo, srcFileFullNameList,
                        dstFileFullNameList, reNameRule.DeleteOldTargetFile);
                    return;
                }

                MessageBoxExt.Show("如果以第一种样式来重命名文件，需要选中带有标准的标题行！");
            }
            else if (range.Columns.Count == 2)
            {
                if (range.Cells[1, 1].Value == Table_Field_Style2_1
                    && range.Cells[1, 2].Value == Table_Field_Style2_2)
                {
                    Range srcColumn = null;
                    Range dstColumn = null;
                    var isFirstColumn = true;
                    Range titleCell = null;
                    // The first column is taken as sources and the second as destinations, and its
                    // top cell is the header passed along; the loop stops after the second column.
                    foreach (Range column in range.Columns)
                    {
                        if (isFirstColumn)
                        {
                            srcColumn = column;
                            isFirstColumn = false;
                        }
                        else
                        {
                            titleCell = column.Cells[1, 1];
                            dstColumn = column;
                            break;
                        }
                    }
                    // Both whole columns, header cells included, are passed in the full-path mode.
                    fileReName.Rename(titleCell, OutputRenameType.FullInfo, srcColumn, dstColumn,
                        reNameRule.DeleteOldTargetFile);
                    return;
                }
                MessageBoxExt.Show("如果以第二种样式来重命名文件，需要选中带有标准的标题行！");
            }
        }
    }
}
