/*
 * Plain data types for a label-printing job: the source workbook (already open, or given by file
 * path), its worksheet and range address, the template table, the page format, the page layout
 * counts and spacing, and the rules for building a QR code text. The types only hold values and
 * have no methods that read or combine them; the one behaviour is QRCodeOutputRule's constructor
 * creating its list.
 */
using System.Collections.Generic;

namespace SymeLia.ProfessionalTab.Functions.PrintLabel
{
    public enum DataTempletInputType
    {
        NewOpenWorkbook,
        OpenedWorkbook
    }

    public enum FormatType
    {
        OnePageOneLabel,
        OnePageMutliLabel
    }

    public class QRCodeOutputRule : CommonInputOuputRule
    {
        public QRCodeOutputRule()
        {
            // Starting with an empty list lets callers add pairs straight away without a null
            // check. LastString is not set here, so it stays null until assigned.
            PrefixAndColumnNames = new List<PrefixAndColumnName>();
        }

        /// <summary>
        /// 条码生成信息集合
        /// </summary>
        public List<PrefixAndColumnName> PrefixAndColumnNames { get; set; }

        /// <summary>
        /// 末尾拼接字符
        /// </summary>
        public string LastString { get; set; }
    }

    /// <summary>
    /// Prefix and ColumnName are plain strings with no checks, so null or empty values are kept as
    /// given.
    /// </summary>
    public class PrefixAndColumnName
    {
        public string Prefix { get; set; }

        public string ColumnName { get; set; }
    }
    /// <summary>
    /// 数据源窗口
    /// </summary>
    public class DataSourceOpenedWorkbook
    {
        public string OpenedWorkbookName { get; set; }

        public DataSourceWorksheet DataSourceWorksheet { get; set; }
    }
    /// <summary>
    /// 数据源窗口
    /// </summary>
    public class DataSourceNewOpenWorkbook
    {
        public string NewOpenWorkbokFilePath { get; set; }

        public DataSourceWorksheet DataSourceWorksheet { get; set; }
    }
    /// <summary>
    /// 数据源窗口
    /// </summary>
    public class DataSourceWorksheet
    {
        public string WorksheetName { get; set; }

        public string SelectRangeAddress { get; set; }
    }
    /// <summary>
    /// 数据源输入模型
    /// </summary>
    public class InputDataAndTempletTableModel
    {
        public DataSource DataSource { get; set; }

        public OutputDataModel TemplateTable { get; set; }
    }
    /// <summary>
    /// 输出数据块模型
    /// </summary>
    public class OutputDataModel
    {
        public string WorksheetName { get; set; }

        public string SelectRangeAddress
        {
            get;
            set;
        }
    }
    /// <summary>
    /// 输出格式模型
    /// </summary>
    public class OutputFormatModel
    {
        /// <summary>
        /// 输出格式
        /// </summary>
        public FormatType FormatType { get; set; }
    }

    /// <summary>
    /// The four counts and spacings are plain ints with no range checks, so zero or negative values
    /// are stored as given.
    /// </summary>
    public class PrintPageSet
    {
        /// <summary>
        /// 单行标签数量
        /// </summary>
        public int OneLineLabelCount { get; set; }

        /// <summary>
        /// 标签最大数量
        /// </summary>
        public int LabelMax { get; set; }

        /// <summary>
        /// 行间隔
        /// </summary>
        public int DirectionInterval { get; set; }

        /// <summary>
        /// 列间隔
        /// </summary>
        public int AcrossInterval { get; set; }
    }
}
