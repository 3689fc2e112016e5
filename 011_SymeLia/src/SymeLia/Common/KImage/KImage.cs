using System.Drawing;
using System.Drawing.Drawing2D;

namespace SymeLia.Common.KImage
{
    /// <summary>
    /// 图片与单元格尺寸的辅助方法
    /// </summary>
    public static class KImage
    {
        /// <summary>
        /// 单元格最大宽度（像素）：Excel 列宽上限 255 个字符约 1790 像素
        /// </summary>
        public const int CELL_MAX_WIDTH = 1790;

        /// <summary>
        /// 单元格最大高度（像素）：Excel 行高上限 409 磅约 545 像素
        /// </summary>
        public const int CELL_MAX_HEIGHT = 545;

        /// <summary>
        /// 把图片缩放到指定大小，返回新图片（由调用方释放）
        /// </summary>
        public static Bitmap ResizeImage(Bitmap image, int width, int height)
        {
            Bitmap result = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(result))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(image, 0, 0, width, height);
            }
            return result;
        }
    }
}
