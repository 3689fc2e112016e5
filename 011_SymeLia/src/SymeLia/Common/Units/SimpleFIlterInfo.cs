/*
 * Holds the settings of a filter query screen: a size, a width, column titles and addresses, and
 * the worksheet being filtered. Because it is a struct, copies share the same lists and worksheet.
 */
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;
using System.Drawing;

namespace SymeLia.Common.Units
{
    public struct SimpleFIlterInfo
    {
        //最匹配的界面大小......
        public Size MCSize;
        public int MaxCompareCbbWidth;
        //查询界面的表头
        public List<string> ColumnTitle;
        //查询界面的地址
        public List<string> ColumnAddress;

        //筛选的表
        public Worksheet Filtersheet;       
    }
}
