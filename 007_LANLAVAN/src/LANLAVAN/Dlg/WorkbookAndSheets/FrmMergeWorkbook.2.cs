/*
 * Copies worksheets from every file listed in lstMergeWorkbooks into addActiveWorkbook and names
 * each copy. RenameAction walks the list in order and opens each file through m_filesFullNameDict.
 * It hands the open workbook to DoSingleWorkbook, then closes it and advances the progress bar.
 * DoSingleWorkbook appends visible sheets, and appends hidden sheets only when
 * optDisplayHiddenSheet or optRetainHiddenSheet is checked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using SymeLia.Common;
using SymeLia.Common.Units;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using Excel = Microsoft.Office.Interop.Excel;

namespace LANLAVAN.Dlg.WorkbookAndSheets
{
    public partial class FrmMergeWorkbook : FrmBase
    {
        private void RenameAction(ref int lVisible, bool bProgress, Dictionary<string, int> sheetNamesDict, Excel.WorksheetFunction worksheetFunction, Microsoft.Office.Interop.Excel.Workbook addActiveWorkbook, WorksheetNamingRule worksheetNamingRule)
        {
            lblProgress.Maximum = lstMergeWorkbooks.Items.Count; //显示进度条
            lblProgress.Minimum = 1;
            // Cleared at the start of each run.
            m_existSheetsDict = new Dictionary<string, bool>();//文档中已被重命名的名字的字典
            for (int i = 0; i <= this.lstMergeWorkbooks.Items.Count - 1; i++)
            {
                Dictionary<Workbook_Open_Args_Type, object> workbooksOpenArgsDict =
                    KOfficeFallibleApi.CreateDefaultWorkbooksOpenArgs();
                workbooksOpenArgsDict[Workbook_Open_Args_Type.ReadOnly] = 0;
                Microsoft.Office.Interop.Excel.Workbook  openTempWorkbook =
                    KOfficeFallibleApi.OpenNotThrowException(
                        this.m_filesFullNameDict[this.lstMergeWorkbooks.Items[i].ToString()], workbooksOpenArgsDict);
                // A file that fails to open is logged and skipped without a progress update, so
                // the bar jumps past that index on the next file.
                if (openTempWorkbook == null)
                {
                    this.log.Error("open workbook error!");
                    continue;
                }
                DoSingleWorkbook(ref lVisible, sheetNamesDict, worksheetFunction, addActiveWorkbook, worksheetNamingRule, openTempWorkbook);
                // SaveChanges is false, so unhiding sheets in the source is never written back to
                // its file.
                openTempWorkbook.Close(false, Missing.Value, Missing.Value);//关闭文档

                // 设置进度条
                if (bProgress)
                    UpdateProgress(i + 1);
            }
        }

        private void DoSingleWorkbook(ref int lVisible, Dictionary<string, int> sheetNamesDict,
            Excel.WorksheetFunction worksheetFunction, Microsoft.Office.Interop.Excel.Workbook addActiveWorkbook,
            WorksheetNamingRule worksheetNamingRule, Microsoft.Office.Interop.Excel.Workbook openTempWorkbook)
        {
            try
            {
                foreach (dynamic worksheet in openTempWorkbook.Worksheets)
                {
                    // -1 is xlSheetVisible, so every other value takes the hidden-sheet branch.
                    if (worksheet.Visible == -1)//如果sheet可见 
                    {
                        // CountA counts non-empty cells, so a sheet with none is skipped unless
                        // optRetainEmptyWorksheet is checked.
                        if (!(worksheetFunction.CountA(worksheet.Cells) > 0 || 
                            optRetainEmptyWorksheet.Checked))//或者不丢弃空sheet
                            continue;

                        // Each copy goes after the current last sheet, so copies keep source
                        // order: with 3 sheets the copy becomes sheet 4.
                        worksheet.Copy(After: addActiveWorkbook.Sheets[addActiveWorkbook.Sheets.Count]); //复制表格             
                        SetSheetName(sheetNamesDict, addActiveWorkbook, worksheet, openTempWorkbook, worksheetNamingRule);//设置表格的名称
                    }

                    //选择在多表处理中不包括隐藏的表方式
                    else if ((optDisplayHiddenSheet.Checked || optRetainHiddenSheet.Checked))
                    {
                        // The original visibility is saved before unhiding so it can be reapplied
                        // when hidden sheets are retained.
                        lVisible = worksheet.Visible;
                        worksheet.Visible = -1;//设置sheet为可见
                        worksheet.Copy(After: addActiveWorkbook.Sheets[addActiveWorkbook.Sheets.Count]); //复制表格 

                        SetSheetName(sheetNamesDict, addActiveWorkbook, worksheet, openTempWorkbook, worksheetNamingRule);//设置表格的名称
                        if (optRetainHiddenSheet.Checked)
                        {
                            // Reapplies the saved visibility to the sheet that
                            // KCommFunc.GetWorkSheetFromWorkbook returns from the target workbook.
                            KCommFunc.GetWorkSheetFromWorkbook((Microsoft.Office.Interop.Excel._Workbook)addActiveWorkbook).Visible = (Excel.XlSheetVisibility)lVisible;
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // An error stops the remaining sheets of this workbook, but RenameAction still
                // closes it and goes on to the next file.
                this.log.Error(ex);
            }
        }
    }
}
