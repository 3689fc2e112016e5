/*
 * Refreshes the data connections and queries of workbooks, either every open one or every matching
 * file in a folder, and logs any exceptions. In folder mode a file that is already open is
 * refreshed where it is. Any other file is opened with links updated, refreshed, then saved and
 * closed. The outcome for each file is written as one row of a new workbook. The folder run sits
 * between RunExcelApiActionsStart and RunExcelApiActionsEnd.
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
using Microsoft.VisualBasic.ApplicationServices;

namespace SymeLia.MainTab.Logic
{
    /// <summary>
    /// 刷新 PQ 查询
    /// </summary>
    public class RefreshPQQueryLogic
    {
        private static readonly ILog s_log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// 刷新文件夹中所有文件的 PQ 查询
        /// </summary>
        public void DofreshDirFiles(string dir, string[] suffixNames, SearchOption searchOption)
        {
            IEnumerable<string> files = KIO.GetFiles(dir, suffixNames, searchOption);
            // Only a null file list shows the message; an empty list goes on and produces a
            // results sheet that has just the header row.
            if (files == null)
            {
                MessageBoxExt.Show("选中的文件夹中没有满足要求的文件！", (IWin32Window)null);
                return;
            }

            KApplication.RunExcelApiActionsStart(XlEnableCancelKey.xlErrorHandler, false, false, false, null);

            // A file counts as already open only when its path equals a workbook's FullName
            // exactly, which is the dictionary key.
            Dictionary<string, Workbook> openWorkbooks = new Dictionary<string, Workbook>();
            foreach (Workbook workbook in Connect.ExcelApp.Workbooks)
            {
                openWorkbooks.Add(workbook.FullName, workbook);
            }

            List<RefreshPQQueryResult> results = new List<RefreshPQQueryResult>();
            foreach (string file in files)
            {
                RefreshPQQueryResult result = new RefreshPQQueryResult { FileName = file };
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

                    try
                    {
                        DoRefreshPQQuery(workbook);
                    }
                    finally
                    {
                        // Only workbooks this loop opened are saved and closed, also after a failed
                        // refresh; user-opened ones stay open and unsaved.
                        if (!isOpened)
                        {
                            workbook.Save();
                            ((_Workbook)workbook).Close();
                        }
                    }
                    // Success is set only when neither the refresh nor the save and close has
                    // thrown; otherwise the catch below logs the error and marks the file as
                    // failed.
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
        private void WriteResult(List<RefreshPQQueryResult> result)
        {
            Workbook workbook = Connect.ExcelApp.Workbooks.Add();
            Worksheet sheet = (Worksheet)workbook.Sheets[1];
            sheet.Cells[1, 1].Value = "文件名";
            sheet.Cells[1, 2].Value = "PQ 查询更新结果";

            // Data starts at row 2 under the header. Row is incremented only after column 2 is
            // written, so each file gets one row.
            int row = 2;
            foreach (RefreshPQQueryResult item in result)
            {
                sheet.Cells[row, 1] = item.FileName;
                sheet.Cells[row++, 2] = item.Success;
            }
            sheet.Cells.EntireColumn.AutoFit();
        }

        private void DoRefreshPQQuery(Workbook wk)
        {
            if (wk == null)
            {
                return;
            }

            try
            {
                // BackgroundQuery is turned off for each connection so that Refresh blocks until
                // the data arrives, and it is set back afterwards. An exception ends this loop and
                // is only logged, and RefreshAll still runs.
                foreach (WorkbookConnection connection in wk.Connections)
                {
                    bool backgroundQuery = connection.OLEDBConnection.BackgroundQuery;
                    connection.OLEDBConnection.BackgroundQuery = false;
                    connection.Refresh();
                    connection.OLEDBConnection.BackgroundQuery = backgroundQuery;
                }
            }
            catch (Exception ex)
            {
                s_log.Error(ex);
            }

            try
            {
                // A failed RefreshAll is logged and passed on to the caller.
                wk.RefreshAll();
                // DoEvents runs pending window messages after the refresh.
                new WindowsFormsApplicationBase().DoEvents();
            }
            catch (Exception ex)
            {
                s_log.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// 刷新所有打开的工作簿的 PQ 查询
        /// </summary>
        public void DoRefreashPQQuery4AllOpenWorkbooks()
        {
            foreach (Workbook workbook in Connect.ExcelApp.Workbooks)
            {
                try
                {
                    DoRefreshPQQuery(workbook);
                }
                catch (Exception)
                {
                    // Already logged; go on with the next workbook.
                }
            }
        }

        private class RefreshPQQueryResult
        {
            public string FileName { get; set; }

            public bool Success { get; set; }
        }
    }
}
