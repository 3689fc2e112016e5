using System;
using System.Collections.Generic;
using Excel = Microsoft.Office.Interop.Excel;

namespace SymeLia.ProfessionalTab.Group.ExcelTaskPane
{
    /// <summary>
    /// WorkSheet显示信息
    /// </summary>
    public class WorksheetShowInfo
    {
        /// <summary>
        /// WorkSheet名称
        /// </summary>
        public String Name { get; set; }

        /// <summary>
        /// WorkSheet隐藏与否
        /// </summary>
        public Boolean Visible { get; set; }
    }

    /// <summary>
    /// ListObject显示信息
    /// </summary>
    public class ListObjectShowInfo
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public ListObjectShowInfo()
        {
            // The list is created here so callers can add entries straight away; a fresh object
            // never has a null ShowInfos.
            ShowInfos = new List<MiniShowInfo>();
        }

        /// <summary>
        /// Sheet的名称
        /// </summary>
        public String SheetName { get; set; }

        /// <summary>
        /// MiniShowInfo信息列表
        /// </summary>
        public List<MiniShowInfo> ShowInfos { get; set; }
    }

    /// <summary>
    /// PivotTable显示信息
    /// </summary>
    public class PivotTableShowInfo
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public PivotTableShowInfo()
        {
            // Created up front so a new PivotTableShowInfo always has an empty list to add to, not
            // null.
            ShowInfos = new List<MiniShowInfo>();
        }

        /// <summary>
        /// Sheet的名称
        /// </summary>
        public String SheetName { get; set; }

        /// <summary>
        /// MiniShowInfo信息列表
        /// </summary>
        public List<MiniShowInfo> ShowInfos { get; set; }
    }

    /// <summary>
    /// ChartObject显示信息
    /// </summary>
    public class ChartObjectShowInfo
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public ChartObjectShowInfo()
        {
            // Created up front so a new ChartObjectShowInfo always has an empty list to add to,
            // not null.
            ShowInfos = new List<MiniShowInfo>();
        }

        /// <summary>
        /// Sheet的名称
        /// </summary>
        public String SheetName { get; set; }

        /// <summary>
        /// MiniShowInfo信息列表
        /// </summary>
        public List<MiniShowInfo> ShowInfos { get; set; }
    }

    /// <summary>
    /// 简易显示信息（内嵌在 ListObject、PivotTable和ChartObject中）
    /// </summary>
    public class MiniShowInfo
    {
        /// <summary>
        /// 数据透视表 & 图表的名称name
        /// </summary>
        public String Name { get; set; }

        /// <summary>
        /// 区域
        /// </summary>
        public String Address { get; set; }
    }
}
