using System.ComponentModel;

namespace SymeLia.WpfApp.Common.HighDefinitionExportPicture
{
    /// <summary>
    /// Whether the export covers one worksheet or the whole workbook.
    /// </summary>
    public enum Scope
    {
        /// <summary>
        /// 工作表
        /// </summary>
        Worksheet,

        /// <summary>
        /// 工作簿
        /// </summary>
        Workbook
    }


    /// <summary>
    /// Image formats available for exporting pictures.
    /// </summary>
    public enum FileType
    {
        Tiff,

        Png,

        Emf,
    }



    /// <summary>
    /// Whether the export includes only charts, or charts together with shapes.
    /// </summary>
    public enum ChartOrShapeType
    {
        Charts,
        ChartsAndShapes
    }
    /// <summary>
    /// The Description text is the short unit label shown to users.
    /// </summary>
    public enum Unit
    {
        /// <summary>
        /// 磅
        /// </summary>
        [Description("pt")]
        Point,

        /// <summary>
        /// 英寸
        /// </summary>
        [Description("in")]
        Inch,

        /// <summary>
        /// 毫米
        /// </summary>
        [Description("mm")]
        Millimeter
    }
}
