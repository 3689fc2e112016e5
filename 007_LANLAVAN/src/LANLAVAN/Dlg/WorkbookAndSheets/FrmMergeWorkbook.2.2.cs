/*
 * Copies worksheets from each workbook listed in lstMergeWorkbooks into addActiveWorkbook, placing
 * each copy after its last sheet. The name counters in sheetDict are shared across all source
 * workbooks, so a repeated name gets a "(n)" suffix. Hidden sheets are copied only when the
 * display or retain option is checked, and the retain option re-applies their original visibility.
 * Progress is reported after each source workbook is closed.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using LANLAVAN.Dlg;
using SymeLia.Common;
using SymeLia.Common.Units;
using Microsoft.Office.Interop.Excel;
using _Excel = Microsoft.Office.Interop.Excel;

namespace LANLAVAN.Dlg.WorkbookAndSheets
{
    /// <summary>
    /// 合并工作簿
    /// </summary>
    public partial class FrmMergeWorkbook : FrmBase
    {


        /// <summary>
        /// 复制各工作簿的分页，重名分页加序号
        /// </summary>
        private void RenameAction(ref int lVisible, ref double sngProgress, bool bProgress, Dictionary<string, int> sheetDict, WorksheetFunction worksheetFunction, _Excel.Workbook addActiveWorkbook, ref _Excel._Workbook openTempWorkbook)
        {
            // Each list item's text is the key used to look up the full path in
            // m_filesFullNameDict.
            for (int i = 0; i <= lstMergeWorkbooks.Items.Count - 1; i++)
            {

                var dicEntries = new Dictionary<Workbook_Open_Args_Type, object>();

                dicEntries = KOfficeFallibleApi.CreateDefaultWorkbooksOpenArgs();
                // UpdateLinks set to 0 stops Excel from updating external links while the file
                // opens.
                dicEntries[Workbook_Open_Args_Type.UpdateLinks] = 0;

                //开合并工作簿
                openTempWorkbook = KOfficeFallibleApi.OpenNotThrowException(m_filesFullNameDict[lstMergeWorkbooks.Items[i].ToString()], dicEntries);
                // A file that fails to open is logged and skipped, and the continue also skips its
                // progress update.
                if (openTempWorkbook == null)
                {
                    log.Error("open workbook error!");
                    continue;
                }
                // A workbook with protected structure adds no sheets, but it is still closed and
                // counted in progress.
                if (!openTempWorkbook.ProtectStructure)
                {
                    foreach (var var in openTempWorkbook.Worksheets)
                    {
                        // -1 is xlSheetVisible, so any other value means the sheet is hidden or
                        // very hidden.
                        if (((dynamic)var).Visible == -1)
                        {
                            // CountA over all cells leaves out sheets with no non-empty cells
                            // unless optRetainEmptyWorksheet is checked. Hidden sheets skip this
                            // check.
                            if (((dynamic)worksheetFunction).CountA(((dynamic)var).Cells) > 0 || optRetainEmptyWorksheet.Checked)
                            {
                                //有数据的分页
                                ((dynamic)var).Copy(After: addActiveWorkbook.Sheets[addActiveWorkbook.Sheets.Count]);
                                // The first sheet with a given name keeps that name. For example,
                                // three sheets named "Data" end up as "Data", "Data(1)" and
                                // "Data(2)", and the counter is left at 3.
                                if (!sheetDict.ContainsKey(((dynamic)var).Name))
                                {
                                    sheetDict.Add(((dynamic)var).Name, 1);
                                }
                                else
                                {
                                    _Excel.Worksheet newSh = (_Excel.Worksheet)addActiveWorkbook.Sheets[addActiveWorkbook.Sheets.Count];
                                    newSh.Name = ((dynamic)var).Name + "(" + sheetDict[((dynamic)var).Name] + ")";
                                    sheetDict[((dynamic)var).Name] = sheetDict[((dynamic)var).Name] + 1;
                                }
                            }
                        }
                        else
                        {
                            if (optDisplayHiddenSheet.Checked || optRetainHiddenSheet.Checked)
                            {
                                // The sheet's original visibility is saved in lVisible before the
                                // sheet is made visible for copying.
                                lVisible = ((dynamic)var).Visible;
                                //行可见 --就是别藏起来！！

                                ((dynamic)var).Visible = -1;

                                ((dynamic)var).Copy(After: addActiveWorkbook.Sheets[addActiveWorkbook.Sheets.Count]);
                                if (!sheetDict.ContainsKey(((dynamic)var).Name))
                                {
                                    sheetDict.Add(((dynamic)var).Name, 1);
                                }
                                else
                                {
                                    var sName = ((dynamic)var).Name;
                                    _Excel.Worksheet newSh = KCommFunc.GetWorkSheetFromWorkbook(addActiveWorkbook);
                                    newSh.Name = ((dynamic)var).Name + "(" + sheetDict[((dynamic)var).Name] + ")";
                                    sheetDict[sName] += 1;
                                }
                                //恢复隐藏
                            }
                            // The copy just appended is set back to the visibility saved from its
                            // source sheet.
                            if (optRetainHiddenSheet.Checked)
                            {
                                KCommFunc.GetWorkSheetFromWorkbook(addActiveWorkbook).Visible = (XlSheetVisibility)lVisible;
                            }
                        }
                    }
                }
                // The workbook is closed without saving, so the visibility change made to its
                // hidden sheets is not written back to the file.
                openTempWorkbook.Close(false);

                // This is the fraction of listed files processed so far; for example, after the
                // 2nd of 4 files it is 0.5.
                sngProgress = (i + 1.0) / lstMergeWorkbooks.Items.Count;
                if (bProgress)
                {
                    UpdateProgress(sngProgress);
                }
            }



        }

    }
}
