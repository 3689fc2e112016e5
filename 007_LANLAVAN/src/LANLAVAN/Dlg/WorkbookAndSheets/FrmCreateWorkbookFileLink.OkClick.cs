/*
 * Collects files or subfolders from one or more semicolon-separated folders and writes a column of
 * hyperlinks to them. btnOK_Click first resets the shared count, files and filePaths. It then
 * calls LookForFile for each folder with the type filter from s_fileTypeFilters. Finally it picks
 * a start cell and writes one link per row below an optional header.
 */
using System;
using System.Collections.Generic;
using System.IO;
using LANLAVAN.Melretro.KLocalhost;
using Microsoft.Office.Interop.Excel;
using SymeLia.Common;

namespace LANLAVAN.Dlg.WorkbookAndSheets
{
    public partial class FrmCreateWorkbookFileLink
    {
        /// <summary>
        /// 文件类型列表（foreSheetType）各项对应的扩展名（VB Like 模式）
        /// </summary>
        private static readonly string[][] s_fileTypeFilters =
        {
            new[] { "*" },
            new[] { ".xls", ".xlsx", ".xlsm", ".xlsb", ".csv" },
            new[] { ".doc", ".docx" },
            new[] { ".ppt", ".pptx" },
            new[] { ".pdf" },
            new[] { ".txt" },
        };

        /// <summary>
        /// 确定：在所选目录（cbOption1 含子目录）中找出所选类型的文件（cbForSelF 时为子目录），
        /// 按所选位置（当前表的活动单元格起 / 新工作表 / 新工作簿）逐行写入指向它们的超链接，cbOption2 时首行为标题
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            count = 0;
            files.Clear();
            filePaths.Clear();
            // No filter is used when folders are wanted; with no type selected, index -1 becomes
            // 0, the "*" entry.
            List<string> filter = cbForSelF.Checked ? null : new List<string>(s_fileTypeFilters[Math.Max(foreSheetType.SelectedIndex, 0)]);
            // Empty entries are dropped and each path is trimmed; folders that do not exist are
            // skipped silently.
            foreach (string dir in ktreeSelectPath.TextBox.Text.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (Directory.Exists(dir.Trim()))
                {
                    LookForFile(cbOption1.Checked, dir.Trim(), filter);
                }
            }
            if (count == 0)
            {
                MessageBoxExt.Show("没有找到符合条件的文件。", this);
                return;
            }

            Application app = Connect.ExcelApp;
            Range start;
            if (cbTreeInSheet.Checked)
            {
                start = app.ActiveCell;
            }
            else if (cbTreeInTab.Checked)
            {
                start = ((_Worksheet)app.ActiveWorkbook.Worksheets.Add()).Range["A1"];
            }
            else
            {
                start = ((_Worksheet)app.Workbooks.Add().ActiveSheet).Range["A1"];
            }
            _Worksheet sheet = start.Worksheet;
            int row = 0;
            // With a header, links start one row below it.
            if (cbOption2.Checked)
            {
                start.Value2 = cbForSelF.Checked ? "文件夹" : "文件";
                row++;
            }
            for (int i = 0; i < count; i++)
            {
                // Example with a header: i = 0 goes to start.Offset[1, 0]; the tooltip is the full
                // path and the shown text is files[i].
                sheet.Hyperlinks.Add(start.Offset[row + i, 0], filePaths[i], Type.Missing, filePaths[i], files[i]);
            }
            Close();
        }
    }
}
