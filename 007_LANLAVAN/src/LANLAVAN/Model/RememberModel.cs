/*
 * Groups a workbook, a worksheet and a target range so they can be kept together and passed around
 * as one object.
 */
using Microsoft.Office.Interop.Excel;
using System;

namespace LANLAVAN.Model
{
    public class RememberModel
    {
        //工作簿
        public Microsoft.Office.Interop.Excel._Workbook workbook { get; set; }
        //工作表
        public Microsoft.Office.Interop.Excel._Worksheet sheet { get; set; }

        //目标单元格
        public Microsoft.Office.Interop.Excel.Range range { get; set; }

    }
}
