/*
 * Lists the kinds of workbook objects the navigation bar can show: worksheets, tables, pivot
 * tables and charts.
 */
using SymeLia.Common;
using Microsoft.Office.Interop.Excel;
using System.Windows.Forms;

namespace SymeLia.ProfessionalTab.Group.ExcelTaskPane
{
    /// <summary>
    ///  导航栏类型
    /// </summary>
    public enum NavBarType
    {
        Worksheet,              // 当前工作簿中的所有工作表
        ListObject,             // 当前工作簿中的所有列表
        PivotTable,             // 当前工作簿中的所有透视表
        ChartObject             // 当前工作簿中的所有图表，Chart称为图表/图表集
    }
}
