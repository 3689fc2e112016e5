/*
 * Builds a two-dimensional array with a title row on top and one row per item in Results, then
 * writes it into a workbook in a single range assignment. Subclasses give the column titles
 * through GetTitles, and each item gives its row through GetValues.
 */
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;

namespace SymeLia.Common.CommResult2Worksheet
{
    /// <summary>
    /// 所有数组类型返回器的抽象类
    /// </summary>
    public abstract class AbsArrayResult2Worksheeet : IArrayResult2Worksheet
    {
        //引用所有结果集
        public List<IArrayItem2Worksheet> Results = new List<IArrayItem2Worksheet>();

        /// <summary>
        /// 获取列名
        /// </summary>
        public abstract string[] GetTitles();

        //写数据到工作表中
        public object[,] GetArrayObject()
        {
            // The row count is Results.Count + 1 to make room for the title row, and the column
            // count comes from the titles. For example, 3 items and 4 titles give a 4 x 4 array.
            // An empty Results gives the title row alone.
            object[,] myArray = new object[Results.Count + 1, GetTitles().Length];
            int row = 0;
            int col = 0;
            foreach (string s in GetTitles())
            {
                myArray[row, col++] = s;
            }
            row = 1;
            foreach (IArrayItem2Worksheet arrayItemFileFolder in Results)
            {
                int id = 0;
                //array的内容就是一行所有的属性值
                object[] man = arrayItemFileFolder.GetValues();
                for (int i = 0; i < man.Length; i++)
                {
                    // An item that returns more values than there are titles throws
                    // IndexOutOfRangeException. A shorter row leaves its remaining cells null.
                    myArray[row, i] = man[id++];
                }
                row++;
            }
            return myArray;
        }

        //利用C#自带的EXCEL处理类，写入到Excel中
        public Workbook WriteResult2Worksheet(bool autoColumnWidth = true, bool autoRowHeight = false, bool isAddWorkbook = false)
        {
            Workbook workbook;
            if (isAddWorkbook)
            {
                workbook = Connect.ExcelApp.Workbooks.Add(System.Reflection.Missing.Value);
            }
            else
            {
                workbook = Connect.ExcelApp.ActiveWorkbook;
            }
            // Output always goes to the first sheet, starting at A1. isAddWorkbook picks between a
            // new workbook and the active one.
            Worksheet sheet = workbook.Sheets[1];
            object[,] values = GetArrayObject();
            sheet.Range[sheet.Cells[1, 1], sheet.Cells[values.GetLength(0), values.GetLength(1)]].Value = values;

            if (autoColumnWidth) sheet.Columns.EntireColumn.AutoFit();
            if (autoRowHeight) sheet.Rows.EntireRow.AutoFit();
            return workbook;
        }
    }
}
