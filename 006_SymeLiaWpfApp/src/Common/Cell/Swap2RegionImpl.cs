/*
 * Swaps the contents of two Excel ranges of the same shape: either values only, or, depending on
 * the options, column widths, row heights and full cell contents. Invoke stores the model in a
 * field that every private helper reads, so the helpers only work after Invoke has set it. Before
 * changing anything it checks that both ranges exist, have the same size and do not overlap, and
 * that neither worksheet is protected. A failed check shows a message box and returns false. The
 * swap runs between the KApplication start and end calls, with the end call in finally, and any
 * exception is logged and returned as false.
 */
using System.Collections.Generic;
using log4net;
using Microsoft.Office.Interop.Excel;
using SymeLia.Common;
using SymeLia.Common.KExtensions;
using System.Reflection;
using System.Windows.Forms;

namespace SymeLia.WpfApp.Common.Cell
{
    public  class Swap2RegionImpl
    {

        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Set at the start of Invoke and read by every helper for both ranges, the swap type and
        /// the options.
        /// </summary>
        private Swap2RegionModel m_model;

        public bool Invoke(Swap2RegionModel model)
        {
            this.m_model = model;

            if (!CheckRegion())
            {
                return false;
            }

            if (!CheckWorksheetState())
            {
                return false;
            }

            try
            {
                KApplication.RunExcelApiActionsStart();

                if (model.SwapType == SwapType.OnlyText)
                {
                    SwapText();
                }
                else
                {
                    SwapContent();
                }

                return true;

            }
            catch (System.Exception ex)
            {
                Swap2RegionImpl.log.Error(ex);

                return false;
            }
            finally
            {
                KApplication.RunExcelApiActionsEnd();
            }

        }

        private void SwapContent()
        {
            // The temporary workbook keeps a copy of the first range while the second range
            // overwrites it, and it is closed without saving.
            Workbook wb = Connect.ExcelApp.Workbooks.Add();  //add a temp workbook
            
            var wsTemp = (Worksheet)(wb.Sheets[1]);

            // Rows come from the first range and columns from the second; CheckRegion has made
            // them equal, so two 3x2 ranges give the temporary area A1:B3.
            int rows = this.m_model.FirstRange.Rows.Count;
            int cols = this.m_model.SecondRange.Columns.Count;
            


            // Widths and heights are swapped on their own options, whether or not All copies the
            // cells.
            if (this.m_model.SwapOption.ColumnWidth)
            {
                SwapColumnWidth();
            }

            if (this.m_model.SwapOption.RowHeight)
            {
                SwapRowHeight();
            }

            if (this.m_model.SwapOption.All)
            {
                // The order matters: first goes to the temporary sheet, then second onto first,
                // then the temporary copy onto second; copying second onto first before saving it
                // would lose the first range.
                this.m_model.FirstRange.Copy(wsTemp.Cells[1,1]);

                this.m_model.SecondRange.Copy(this.m_model.FirstRange);

                wsTemp.Range[wsTemp.Cells[1, 1], wsTemp.Cells[rows, cols]].Copy(this.m_model.SecondRange);
            }

            

            wb.Close(false);
        }

        private void SwapRowHeight()
        {
			// The first range's heights are saved, then each of its rows takes the height of the
			// matching row of the second range (Rows is 1-based, so j starts at 1), then the saved
			// heights go into the second range by 0-based list index.
			List<double> heights = new List<double>();

            foreach(Microsoft.Office.Interop.Excel.Range range in this.m_model.FirstRange.Rows)
            {
                heights.Add(range.RowHeight);
            }

            int j = 1;

            foreach (Microsoft.Office.Interop.Excel.Range range in this.m_model.FirstRange.Rows)
            {
                range.RowHeight = this.m_model.SecondRange.Rows[j++].RowHeight;
            }

            int i = 0;

            foreach (Microsoft.Office.Interop.Excel.Range range in this.m_model.SecondRange.Rows)
            {
                range.RowHeight = heights[i++];
            }
        }

        private void SwapColumnWidth()
        {

			// The same three steps as SwapRowHeight, applied to column widths.
			List<double> widths = new List<double>();

            foreach (Microsoft.Office.Interop.Excel.Range range in this.m_model.FirstRange.Columns)
            {
                widths.Add(range.ColumnWidth);
            }

            int j = 1;

            foreach (Microsoft.Office.Interop.Excel.Range range in this.m_model.FirstRange.Columns)
            {
                range.ColumnWidth = this.m_model.SecondRange.Columns[j++].ColumnWidth;
            }

            int i = 0;

            foreach (Microsoft.Office.Interop.Excel.Range range in this.m_model.SecondRange.Columns)
            {
                range.ColumnWidth = widths[i++];
            }
        }

        private void SwapText()
        {
            // Value2 of a range holds the values of all its cells, so writing it back replaces any
            // formulas in both ranges with plain values.
            object temp = this.m_model.FirstRange.Value2; 
            this.m_model.FirstRange.Value2 = this.m_model.SecondRange.Value2 ;
            this.m_model.SecondRange.Value2 = temp;
        }

        private bool CheckWorksheetState()
        {
			// A Range's Parent is the worksheet it lies on, so each range is checked on its own
			// sheet.
			var firstRangeParent = (Worksheet)(this.m_model.FirstRange.Parent); 			
			var secondRangeParent = (Worksheet)(this.m_model.SecondRange.Parent);

            if (IsWorksheetProtected(firstRangeParent))
            {
                MessageBoxExt.Show("第1个区域的工作表处于保护模式,无法执行交换操作!");
 				return false;
            }

            if (IsWorksheetProtected(secondRangeParent))
            {
                MessageBoxExt.Show("第2个区域的工作表处于保护模式,无法执行交换操作!");
 				return false;
            }

            return true;
        }

        private static bool IsWorksheetProtected(Worksheet worksheet)
        {
            // Only content protection is checked.
            return worksheet.ProtectContents;
        }

        private bool CheckRegion()
        {
            // ret stays false through every early exit and becomes true only when all checks pass.
            bool ret = false;

            if (this.m_model.FirstRange == null || this.m_model.SecondRange == null)
            {
                MessageBoxExt.Show("选择区域不能为空!");

                return ret;
            }

            if(this.m_model.FirstRange.Rows.Count != this.m_model.SecondRange.Rows.Count
                || this.m_model.FirstRange.Columns.Count != this.m_model.SecondRange.Columns.Count)
            {
                MessageBoxExt.Show("2个区域的行列数必须要完全一样!");

                return ret;
            }

            Microsoft.Office.Interop.Excel.Range range = null;

            try
            {
                // For ranges on the same sheet, Intersect gives null when they share no cell, so
                // any non-null result means they overlap.
                range = Connect.ExcelApp.Intersect(this.m_model.FirstRange, this.m_model.SecondRange);
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                // ranges on different worksheets cannot overlap
                range = null;
            }

            if(range != null)
            {
                MessageBoxExt.Show("2个区域的不能有重叠区域!");

                return ret;
            }

            ret = true;

            return ret;
        }
    }
}
