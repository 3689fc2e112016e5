using Microsoft.Office.Interop.Excel;

namespace SymeLia.Common.KExtensions
{
    /// <summary>
    /// 宿主对象的常用取法
    /// </summary>
    public static class KExcelExtensions
    {
        /// <summary>
        /// 活动工作表；活动表不是工作表（如图表）或没有打开的工作簿时为 null
        /// </summary>
        public static _Worksheet GetActiveSheet(this _Application application)
        {
            return application.ActiveSheet as _Worksheet;
        }

        /// <summary>
        /// 工作表所在的工作簿
        /// </summary>
        public static _Workbook GetWorkbookFromWorksheet(this _Worksheet sheet)
        {
            return (_Workbook)sheet.Parent;
        }
    }
}
