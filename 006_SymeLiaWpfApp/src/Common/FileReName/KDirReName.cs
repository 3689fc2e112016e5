/*
 * Renames folders listed in a two-column Excel selection, and builds such a list from a directory
 * scan. Invoke reads source and destination paths row by row, moves each folder through
 * RenameFolder, and writes a status per row into the column just right of the selection.
 * InvokeImportDirList lists subdirectories, optionally drops those whose path has a dot-prefixed
 * segment, and writes them under the same two headers into a new sheet. The second column is left
 * empty to be filled in.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using SymeLia.Common;
using static SymeLia.Common.Connect;
using log4net;
using Microsoft.Office.Interop.Excel;

namespace SymeLia.WpfApp.Common.FileReName
{
    public class KDirReName
    {

        static ILog s_log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public static void Invoke(Range range)
        {
            List<string> result = new List<string>();
            // Only a selection of exactly two columns is processed; any other width shows a
            // message and changes nothing.
            if (range.Columns.Count == 2)
            {
                // Index 0 holds the header, so result[k] lines up with the k-th cell of the output
                // column.
                result.Add(Table_Field_Style2_3);
                dynamic values = range.Value;
                // range.Value is a 1-based 2D array, and row 1 is skipped as the header row, so a
                // 5-row selection yields 1 header plus 4 statuses.
                for (int i = 1; i <= values.GetLength(0); i++)
                {
                    if (i == 1)
                        continue;
                    dynamic source = values[i, 1];
                    dynamic destination = values[i, 2];
                    // The checks run in order and the first one that fails sets the row's message;
                    // only a row that passes every check reaches the move.
                    if (source == null || string.IsNullOrEmpty(source.ToString()))
                        result.Add("源文件路径是空字符串！");
                    else if (!Directory.Exists(source.ToString()))
                        result.Add("源文件路径不存在！");
                    else if (destination == null || string.IsNullOrEmpty(destination.ToString()))
                        result.Add("新文件路径是空字符串！");
                    else if (!Directory.Exists(source.ToString()))
                        result.Add("新文件夹不存在！");
                    else if (RenameFolder(source.ToString(), destination.ToString()))
                        result.Add("成功！");
                    else
                        result.Add("失败！");
                }
                // Takes the first column of the selection; offsetting it by the column count (2)
                // gives the column just right of the selection, on the same rows.
                Range outputAddress = null;
                foreach (Range item in range.Columns)
                {
                    outputAddress = item;
                    break;
                }
                var range2 = outputAddress.Offset[0, range.Columns.Count];

                int k = 0;
                // k = 0 表示运行结果标题, k>=1运行结果数据
                foreach (Range item in range2.Cells)
                {
                    if (k == 0)
                        item.Font.Bold = true;
                    // The output column has as many cells as the selection has rows, which is also
                    // the number of entries in result.
                    item.Value = result[k++];
                }
            }
            else
            {
                MessageBoxExt.Show("只能选择2列的数据");
            }
        }

        /// <summary>
        /// Returns false instead of throwing, so one failed row doesn't stop the batch; the
        /// exception is logged.
        /// </summary>
        private static bool RenameFolder(string sourceFolderPath,string destinationFolderPath)
        {
            try
            {
                Directory.Move(sourceFolderPath, destinationFolderPath);
                return true;
            }
            catch (Exception ex)
            {
                s_log.Error(ex);
                return false;
            }

        }

        static string Table_Field_Style2_1 = "源文件夹完整信息";
        static string Table_Field_Style2_2 = "新文件夹完整信息";
        static string Table_Field_Style2_3 = "运行结果";


        public static void InvokeImportDirList(OutputDirListInfo outputDirListInfo)
        {
            var _array = Directory.GetDirectories(outputDirListInfo.Path, "*",
                outputDirListInfo.IsContainSubDir ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);

            if (!outputDirListInfo.IsContainHideDir)
            {
                List<string> itemInfoList = new List<string>();
                foreach (var item in _array)
                {
                    // The split covers every segment, including the chosen root, so if the root
                    // path itself has a dot-prefixed folder, every entry is dropped.
                    string[] itemSplits = item.Split('\\');
                    bool hasHideDir = false;
                    foreach (var item2 in itemSplits)
                    {
                        if (item2.StartsWith("."))
                        {
                            hasHideDir = true;
                            break;
                        }
                    }
                    if(hasHideDir == false)
                        itemInfoList.Add(item);
                }
                _array = itemInfoList.ToArray();
            }
            Workbook workbook;
            Worksheet activeSheet;
            // With no open workbook, a new one is created and its default sheet used; otherwise a
            // new sheet is added to the active workbook.
            if (ExcelApp.ActiveWorkbook == null)
            {//没有活动的工作簿
                workbook = ExcelApp.Workbooks.Add();
                activeSheet = workbook.ActiveSheet;
            }
            else
            {//有活动的工作簿
                workbook = ExcelApp.ActiveWorkbook;
                activeSheet = workbook.Worksheets.Add();
            }

            var sheetObj = activeSheet;
            sheetObj.Cells[1, 1].Value = Table_Field_Style2_1;
            sheetObj.Cells[1, 1].Font.Bold = true;
            sheetObj.Cells[1, 2].Value = Table_Field_Style2_2;
            sheetObj.Cells[1, 2].Font.Bold = true;

            // Covers the header plus one row per directory in both columns, formatted as text so
            // paths aren't reinterpreted as numbers or dates.
            var rangeObj = sheetObj.Range[sheetObj.Cells[1, 1], sheetObj.Cells[_array.Length + 1,2]];
            rangeObj.NumberFormatLocal = "@";

            var rowIndex = 1;

            sheetObj.Rows[1].RowHeight = sheetObj.Rows[1].RowHeight * 1.5;
            foreach (var item in _array)
            {
                rowIndex++;
                sheetObj.Cells[rowIndex, 1].Value = item;
                // Each data row gets 1.5 times its height, the same as the header row.
                sheetObj.Rows[rowIndex].RowHeight = sheetObj.Rows[rowIndex].RowHeight * 1.5;
            }

            rangeObj.EntireColumn.AutoFit();
        }
    }
}
