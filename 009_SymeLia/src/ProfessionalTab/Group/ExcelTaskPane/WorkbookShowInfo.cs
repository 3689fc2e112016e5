/*
 * Builds display summaries of the active Excel workbook through Connect.ExcelApp: each worksheet's
 * name and visibility and, per sheet, the names and A1 addresses of its tables, pivot tables and
 * embedded charts. Each public method returns an empty list when no workbook is active. The table
 * and chart methods otherwise add one entry per worksheet, even for a sheet that holds none of
 * those objects. The per-sheet loops call Pause, whose counter is shared by every method of the
 * instance.
 */
using System;
using System.Collections.Generic;

using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic.ApplicationServices;

using SymeLia.Common;

namespace SymeLia.ProfessionalTab.Group.ExcelTaskPane
{
  public class WorkbookShowInfo
  {
    public List<WorksheetShowInfo> GetSheetsInfo()
    {
      var activeWorkbook = Connect.ExcelApp.ActiveWorkbook;
      List<WorksheetShowInfo> sheetsInfo = new List<WorksheetShowInfo>();
      if (activeWorkbook == null)
        return sheetsInfo;

      foreach (dynamic worksheet in activeWorkbook.Worksheets)
      {
        var worksheetInfo = new WorksheetShowInfo
        {
          Name = worksheet.Name,
          Visible = (int)worksheet.Visible == (int)XlSheetVisibility.xlSheetVisible
        };
        sheetsInfo.Add(worksheetInfo);
      }
      return sheetsInfo;
    }

    public List<ListObjectShowInfo> GetListObjectsInfo()
    {
      var activeWorkbook = Connect.ExcelApp.ActiveWorkbook;
      List<ListObjectShowInfo> listObjectsInfo = new List<ListObjectShowInfo>();
      if (activeWorkbook == null)
        return listObjectsInfo;

      foreach (dynamic worksheet in activeWorkbook.Worksheets)
      {
        ListObjectShowInfo listObjectInfo = new ListObjectShowInfo
        {
          SheetName = worksheet.Name
        };
        Pause();
        foreach (ListObject listObject in worksheet.ListObjects)
        {
          MiniShowInfo miniShowInfo = new MiniShowInfo()
          {
            Name = listObject.Name,
            Address = listObject.Range.Address[ReferenceStyle: XlReferenceStyle.xlA1]
          };
          listObjectInfo.ShowInfos.Add(miniShowInfo);
        }
        listObjectsInfo.Add(listObjectInfo);
      }
      return listObjectsInfo;
    }

    public List<PivotTableShowInfo> GetPivotTablesInfo()
    {
      var activeWorkbook = Connect.ExcelApp.ActiveWorkbook;
      List<PivotTableShowInfo> pivotTablesInfo = new List<PivotTableShowInfo>();
      if (activeWorkbook == null)
        return pivotTablesInfo;

      // A workbook without pivot caches returns an empty list, with no per-sheet entries, unlike
      // the other methods.
      if (activeWorkbook.PivotCaches().Count == 0)
        return pivotTablesInfo;
      foreach (Worksheet worksheet in activeWorkbook.Worksheets)
      {
        PivotTableShowInfo pivotTableInfo = new PivotTableShowInfo { SheetName = worksheet.Name };
        Pause();
        foreach (PivotTable pivotTable in worksheet.PivotTables())
        {
          MiniShowInfo miniShowInfo = new MiniShowInfo()
          {
            Name = pivotTable.Name,
            Address = pivotTable.TableRange2.Address[ReferenceStyle: Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1]
          };
          pivotTableInfo.ShowInfos.Add(miniShowInfo);
        }
        pivotTablesInfo.Add(pivotTableInfo);
      }
      return pivotTablesInfo;
    }

    /// <summary>
    /// Kept for the instance's lifetime, so the pumping rhythm continues across calls and methods.
    /// </summary>
    private ulong count = 0;
    private void Pause()
    {
      // The post-increment tests the old value, so the 1st, 21st, 41st and later calls process
      // pending window messages through DoEvents.
      if (count++ % 20 == 0)
      {
        var afm = new WindowsFormsApplicationBase();
        afm.DoEvents();
      }
    }

    public List<ChartObjectShowInfo> GetChartObjectShowInfos()
    {
      var activeWorkbook = Connect.ExcelApp.ActiveWorkbook;
      List<ChartObjectShowInfo> chartObjectsInfo = new List<ChartObjectShowInfo>();
      if (activeWorkbook == null)
        return chartObjectsInfo;

      foreach (Worksheet worksheet in activeWorkbook.Worksheets)
      {
        ChartObjectShowInfo chartObjectInfo = new ChartObjectShowInfo { SheetName = worksheet.Name };
        Pause();
        foreach (ChartObject chartObject in worksheet.ChartObjects())
        {
          MiniShowInfo miniShowInfo = new MiniShowInfo()
          {
            Name = chartObject.Name,
            Address = GetChartDataAddress(chartObject)
          };
          chartObjectInfo.ShowInfos.Add(miniShowInfo);
        }
        chartObjectsInfo.Add(chartObjectInfo);
      }
      return chartObjectsInfo;
    }

    private string GetChartDataAddress(ChartObject chartObject)
    {
      Chart chart = chartObject.Chart;
      if (chart.SeriesCollection().Count == 0)
        return string.Empty;

      // A series formula has the form =SERIES(name,categories,values,order), so the third
      // comma-separated part is the values range, and the indexer below takes its first cell.
      string formula = chart.SeriesCollection(1).Formula;
      dynamic seriesVal = Connect.ExcelApp.Range[formula.Split(',')[2], Type.Missing][1, Type.Missing];
      // Only the first and last series are read, so the span assumes the series sit in contiguous,
      // ordered ranges. A chart with no series gets an empty address.
      formula = chart.SeriesCollection(chart.SeriesCollection().Count).Formula;
      dynamic dataRange = Connect.ExcelApp.Range[formula.Split(',')[2], Type.Missing];
      // Item with the cell count gives the last cell of the last series' values.
      dynamic lastCell = dataRange.Item[dataRange.Count];
      // This is the rectangle from the first value cell of the first series to the last value cell
      // of the last series.
      Range fullRange = Connect.ExcelApp.Range[seriesVal, lastCell];
      // Steps one row up and one column left of the data so the header row and the label column
      // are included. If the data starts in row 1 or column A, that step is skipped for that
      // direction.
      int rowOffset = fullRange.Row > 1 ? -1 : 0;
      int columnOffset = fullRange.Column > 1 ? -1 : 0;
      // For data in B2:D10, the offset moves to A1 and the resize gives 9+1 rows and 3+1 columns,
      // so the result is A1:D10. External adds the workbook and sheet names.
      return fullRange.Offset[rowOffset, columnOffset].Resize[fullRange.Rows.Count - rowOffset, fullRange.Columns.Count - columnOffset].Address[ReferenceStyle: XlReferenceStyle.xlA1, External: true];
    }
  }
}
