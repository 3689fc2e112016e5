/*
 * Refreshes pivot tables, either in every open workbook or in every matching file in a folder. In
 * folder mode a file that is already open is refreshed where it is. Any other file is opened with
 * links updated, refreshed, then saved and closed. The outcome for each file is written as one row
 * of a new workbook, between RunExcelApiActionsStart and RunExcelApiActionsEnd.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using SymeLia.Common;
using LANLAVAN.Melretro.KLocalhost;
using SymeLia.Common.KExtensions;
using SymeLia.Common.Units;
using log4net;
using Microsoft.Office.Interop.Excel;

namespace SymeLia.MainTab.Logic
{
    /// <summary>
    /// 刷新数据透视表
    /// </summary>
    public class RefreshPivotTableLogic
    {
        private static readonly ILog s_log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// 刷新所有打开的工作簿的数据透视表
        /// </summary>
        public void DoFreshOpenWorkbooks()
        {
            // Nothing is caught here, so an exception in one workbook stops the loop and reaches
            // the caller.
            foreach (Workbook workbook in Connect.ExcelApp.Workbooks)
            {
                DoFreshPivotTable(workbook);
            }
        }

        private void DoFreshPivotTable(Workbook wk)
        {
            if (wk == null)
            {
                return;
            }

            // Every pivot cache in the workbook is refreshed first; then each table's own cache is
            // refreshed again, sheet by sheet.
            foreach (PivotCache pivotCache in wk.PivotCaches())
            {
                pivotCache.Refresh();
            }

            foreach (Worksheet sheet in wk.Worksheets)
            {
                // Chart sheets are not in Worksheets, so the Worksheet cast holds.
                foreach (PivotTable pivotTable in sheet.PivotTables())
                {
                    pivotTable.PivotCache().Refresh();
                }
            }
        }

        /// <summary>
        /// 刷新文件夹中所有文件的数据透视表
        /// </summary>
        public void DofreshDirFiles(string dirPath, string[] suffixNames, SearchOption searchOption)
        {
            IEnumerable<string> files = KIO.GetFiles(dirPath, suffixNames, searchOption);
            if (files == null)
            {
                MessageBoxExt.Show("选中的文件夹中没有满足要求的文件！", (IWin32Window)null);
                return;
            }

            KApplication.RunExcelApiActionsStart(XlEnableCancelKey.xlErrorHandler, false, false, false, null);

            // Keyed by FullName, so a file path matches an open workbook only on exact equality.
            Dictionary<string, Workbook> openWorkbooks = new Dictionary<string, Workbook>();
            foreach (Workbook workbook in Connect.ExcelApp.Workbooks)
            {
                openWorkbooks.Add(workbook.FullName, workbook);
            }

            List<RefreshPivotTableResult> results = new List<RefreshPivotTableResult>();
            foreach (string file in files)
            {
                RefreshPivotTableResult result = new RefreshPivotTableResult { FileName = file };
                try
                {
                    Workbook workbook;
                    bool isOpened = openWorkbooks.ContainsKey(file);
                    if (isOpened)
                    {
                        workbook = openWorkbooks[file];
                    }
                    else
                    {
                        Dictionary<Workbook_Open_Args_Type, object> openArgs = KOfficeFallibleApi.CreateDefaultWorkbooksOpenArgs();
                        openArgs[Workbook_Open_Args_Type.UpdateLinks] = true;
                        workbook = KOfficeFallibleApi.OpenNotThrowException(file, openArgs, null);
                    }
                    // When the open fails, a null workbook is recorded with Success still at its
                    // default of false.
                    if (workbook == null)
                    {
                        results.Add(result);
                        continue;
                    }

                    // If this refresh throws, the save and close below are skipped, and the catch
                    // marks the file as failed.
                    DoFreshPivotTable(workbook);

                    if (!isOpened)
                    {
                        workbook.Save();
                        ((_Workbook)workbook).Close();
                    }
                    result.Success = true;
                }
                catch (Exception ex)
                {
                    result.Success = false;
                    s_log.Error(ex);
                }
                results.Add(result);
            }

            WriteResult(results);
            KApplication.RunExcelApiActionsEnd(true, true, true, null);
        }

        /// <summary>
        /// 把刷新结果写到新工作簿
        /// </summary>
        private void WriteResult(List<RefreshPivotTableResult> result)
        {
            Workbook workbook = Connect.ExcelApp.Workbooks.Add();
            Worksheet sheet = (Worksheet)workbook.Sheets[1];
            sheet.Cells[1, 1].Value = "文件名";
            sheet.Cells[1, 2].Value = "数据透视表更新结果";

            // Rows start at 2 below the header; row advances after column 2 so each file fills one
            // row.
            int row = 2;
            foreach (RefreshPivotTableResult item in result)
            {
                sheet.Cells[row, 1] = item.FileName;
                sheet.Cells[row++, 2] = item.Success;
            }
            sheet.Cells.EntireColumn.AutoFit();
        }

        private class RefreshPivotTableResult
        {
            public string FileName { get; set; }

            public bool Success { get; set; }
        }
    }
}
