/*
 * Writes find/replace results to a new .xlsx file in the user's Personal folder, then opens and
 * selects that file. The results are walked as a tree of workbook, then worksheet, then detail
 * line. Each detail line becomes one row under a fixed six-column header.
 */
using SymeLia.Common.KIO;
using OfficeOpenXml;
using System;
using System.Collections.Generic;
using System.IO;

namespace SymeLia.ProfessionalTab.Group.FindReplace
{
    public class ExportResult
    {
        public static void WriteResult2File(List<WorkbookFindReplaceResult> result)
        {
            // A fresh GUID name means each export creates a new file instead of overwriting an
            // earlier one.
            string filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), Guid.NewGuid().ToString()) + ".xlsx";
            using (var package = new ExcelPackage(new FileInfo(filePath)))
            {
                var sheet = package.Workbook.Worksheets.Add("result");
                int nowrow = 1;
                sheet.Cells[nowrow, 1].Value = "工作簿";
                sheet.Cells[nowrow, 2].Value = "工作表";
                sheet.Cells[nowrow, 3].Value = "名称";
                sheet.Cells[nowrow, 4].Value = "单元格";
                sheet.Cells[nowrow, 5].Value = "值";
                sheet.Cells[nowrow, 6].Value = "公式";
                // Data starts at row 2. Two workbooks with 3 and 2 detail lines fill rows 2 to 6,
                // and an empty list leaves only the header.
                nowrow++;
                foreach (var r in result)
                {
                    foreach (var item in r.GetWorksheetResult())
                    {
                        foreach (var p in item.DetailLineResultTable.GetDetailLineResult())
                        {
                            // A workbook with an empty path gets just its name in column 1.
                            if (!string.IsNullOrEmpty(r.WorkbookPath))
                            {
                                sheet.Cells[nowrow, 1].Value = Path.Combine(r.WorkbookPath, r.WorkbookName);
                            }
                            else
                            {
                                sheet.Cells[nowrow, 1].Value = r.WorkbookName;
                            }
                            sheet.Cells[nowrow, 2].Value = item.WorksheetName;
                            sheet.Cells[nowrow, 3].Value = p.Name;
                            sheet.Cells[nowrow, 4].Value = p.CellAbsAddress;
                            sheet.Cells[nowrow, 5].Value = p.CellValue;
                            sheet.Cells[nowrow, 6].Value = p.CellFormat;
                            nowrow++;
                        }
                    }
                }
                package.Save();
            }
            // This runs after the using block, so the file is already saved and the package
            // disposed before the file is opened.
            KDirManger.OpenAndSelectFile(filePath);
        }
    }
}
