/*
 * Copies every workbook listed in listBox_ToMergeFiles into wbMerge, either as whole sheets
 * (MergeAllSheets) or as the stacked used ranges of the non-empty sheets (MergeSheetData). Both
 * loops open each file through OpenMergeFile, close it without saving, and report progress through
 * ShowMergeProgress. The SHEETNAMES dictionary is passed in by the caller and shared by every name
 * chosen in the run, so a name that comes up again anywhere gets a numbered suffix from
 * GetMergeSheetName. The counters, progress value and lastDataWb are ref parameters, so the caller
 * sees their final values; lastDataWb is the most recent OpenMergeFile result and may be null.
 */
using System.Collections.Generic;
using SymeLia.Common;
using SymeLia.Common.Units;
using Excel = Microsoft.Office.Interop.Excel;

namespace LANLAVAN.Dlg.WorkbookAndSheets
{
    /// <summary>
    /// 合并工作簿：把所选各工作簿的分页复制到新工作簿
    /// </summary>
    public partial class FrmMergeWorkbook
    {
        /// <summary>
        /// 复制各工作簿的全部分页，重名分页加序号
        /// </summary>
        private void MergeAllSheets(ref int i, ref double dblProcess, bool isExcuteProcess, Dictionary<string, int> SHEETNAMES, Excel.WorksheetFunction wsFun, Excel.Workbook wbMerge, ref Excel._Workbook lastDataWb)
        {
            // i is the caller's ref variable, so after a full run it equals the item count.
            for (i = 0; i < this.listBox_ToMergeFiles.Items.Count; i++)
            {
                lastDataWb = OpenMergeFile(i);
                // An unopenable file is skipped without a progress update, so the bar jumps at the
                // next item, whose fraction comes from its own index.
                if (lastDataWb == null)
                {
                    continue;
                }
                foreach (Excel.Worksheet sheet in lastDataWb.Worksheets)
                {
                    string name = sheet.Name;
                    // The copy goes after the current last sheet, so it becomes Sheets[Count],
                    // which is the sheet the next line renames.
                    sheet.Copy(After: wbMerge.Sheets[wbMerge.Sheets.Count]);
                    ((Excel.Worksheet)wbMerge.Sheets[wbMerge.Sheets.Count]).Name = GetMergeSheetName(SHEETNAMES, name);
                }
                // Close(false) discards any changes to the source without prompting.
                lastDataWb.Close(false);
                ShowMergeProgress(i, ref dblProcess, isExcuteProcess);
            }
        }

        /// <summary>
        /// 各工作簿各分页的数据依次（按行）接到结果表下方，结果表满 lastRow 行时另起一表
        /// </summary>
        private void MergeSheetData(ref int i, int lastRow, ref int numEachCount, ref int eachCount, ref int iNumEachRow, ref string cellIndex, ref double dblProcess, ref bool bRow, bool isExcuteProcess, Dictionary<string, int> SHEETNAMES, Excel.WorksheetFunction wsFun, Excel.Workbook wbMerge, ref Excel._Workbook lastDataWb)
        {
            // target stays null until the first non-empty sheet, which forces a new result sheet;
            // after that it carries over between workbooks, so data from different files continues
            // in the same result sheet.
            Excel.Worksheet target = null;
            for (i = 0; i < this.listBox_ToMergeFiles.Items.Count; i++)
            {
                lastDataWb = OpenMergeFile(i);
                if (lastDataWb == null)
                {
                    continue;
                }
                foreach (Excel.Worksheet sheet in lastDataWb.Worksheets)
                {
                    // 空表不合并
                    Excel.Range used = sheet.UsedRange;
                    // CountA counts non-empty cells; an all-blank sheet adds no rows and never
                    // creates a result sheet.
                    if (wsFun.CountA(used) == 0)
                    {
                        continue;
                    }
                    numEachCount = used.Rows.Count;
                    // Example with lastRow 100: eachCount 80 plus a 30-row sheet gives 110 > 100,
                    // so a new sheet starts. A single sheet taller than lastRow still lands whole
                    // at the top of a fresh sheet.
                    bRow = target == null || eachCount + numEachCount > lastRow;
                    if (bRow)
                    {
                        target = (Excel.Worksheet)wbMerge.Sheets.Add(After: wbMerge.Sheets[wbMerge.Sheets.Count]);
                        // Result sheets are named after the dialog title, so the second one
                        // becomes "Title(1)", counted in the same dictionary as the copied names.
                        target.Name = GetMergeSheetName(SHEETNAMES, this.Text);
                        eachCount = 0;
                        iNumEachRow++;
                    }
                    // Next free row in column A: eachCount 0 gives A1, and after a 30-row block it
                    // gives A31.
                    cellIndex = "A" + (eachCount + 1);
                    used.Copy(target.Range[cellIndex]);
                    eachCount += numEachCount;
                }
                lastDataWb.Close(false);
                ShowMergeProgress(i, ref dblProcess, isExcuteProcess);
            }
        }

        /// <summary>
        /// 打开列表第 index 项对应的文件（不更新链接），打不开时记日志并返回 null
        /// </summary>
        private Excel._Workbook OpenMergeFile(int index)
        {
            Dictionary<Workbook_Open_Args_Type, object> args = KOfficeFallibleApi.CreateDefaultWorkbooksOpenArgs();
            // 0 opens the file without updating its external links.
            args[Workbook_Open_Args_Type.UpdateLinks] = 0;
            Excel.Workbook wb = KOfficeFallibleApi.OpenNotThrowException(this.wbFileNameTofilePath[this.listBox_ToMergeFiles.Items[index].ToString()], args, g_xlApp);
            // A null result means the open failed; callers skip that item.
            if (wb == null)
            {
                logger.Error("open workbook error!");
            }
            return wb;
        }

        /// <summary>
        /// 重名分页加序号：第二个“Data”为“Data(1)”，第三个为“Data(2)”
        /// </summary>
        private static string GetMergeSheetName(Dictionary<string, int> sheetNames, string name)
        {
            // The first use of a name stores 1 and returns the name unchanged.
            if (!sheetNames.ContainsKey(name))
            {
                sheetNames.Add(name, 1);
                return name;
            }
            // Third "Data": the stored count is 2, so this returns "Data(2)" and the count becomes
            // 3.
            string newName = name + "(" + sheetNames[name] + ")";
            sheetNames[name] += 1;
            return newName;
        }

        private void ShowMergeProgress(int i, ref double dblProcess, bool isExcuteProcess)
        {
            // Fraction of items done, updated even when no bar is shown: item index 1 of 3 gives
            // 0.667, shown as 66% because the cast truncates.
            dblProcess = (i + 1.0) / this.listBox_ToMergeFiles.Items.Count;
            if (isExcuteProcess)
            {
                changeProcessBarValue(dblProcess);
                this.lblProcessPercentage.Text = (int)(100 * dblProcess) + "%";
            }
        }
    }
}
