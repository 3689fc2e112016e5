/*
 * Carries the high-definition picture export settings as plain settable properties with no
 * defaults or validation, so each value is exactly what the filling window assigns.
 */
namespace SymeLia.WpfApp.Common.HighDefinitionExportPicture
{
    /// <summary>
    /// 高清导出图片的选项（由 BatExportPicture4HighDef 窗口填写）
    /// </summary>
    public class HighDefinitionExportPictureInfo
    {
        /// <summary>导出当前工作表还是整个工作簿</summary>
        public Scope Scope { get; set; }

        /// <summary>只导出图表，还是全部图形</summary>
        public ChartOrShapeType ChartOrShapeType { get; set; }

        /// <summary>保存图片的目录</summary>
        public string OutputPath { get; set; }

        /// <summary>
        /// Image file format of the exported pictures.
        /// </summary>
        public FileType FileType { get; set; }

        /// <summary>分辨率（dpi）</summary>
        public int Resolution { get; set; }

        public ColorSpace ColorSpace { get; set; }
    }
}
