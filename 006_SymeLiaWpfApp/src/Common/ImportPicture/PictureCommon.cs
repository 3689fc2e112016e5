/*
 * Inserts image files into Excel cells and adjusts row heights and column widths to fit them,
 * following the sizing mode, border distance and flags in a shared PictureOption.
 * SetRowHeightColWidth sizes a whole target area from the largest image before insertion, and
 * AddPicture then places one file in one cell, scaling it by mode and widening or heightening that
 * cell when it is too small. Each inserted shape gets a name made from the cell address and file
 * path, so inserting the same file into the same cell again deletes the earlier shape first.
 * AddMark writes the file's path or name into a neighbouring cell as a label.
 */
using SymeLia.Common;
using SymeLia.Common.KImage;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq.Expressions;
using log4net;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using System.Reflection;

namespace SymeLia.WpfApp.Common.ImportPicture
{
    public class PictureCommon
    {
        /// <summary>
        /// Read by every sizing method; the sizing mode, custom dimensions and the
        /// IsAdjustRowHightColWidth flag all come from here.
        /// </summary>
        private PictureOption m_pictureOption;
        private static readonly ILog s_log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Shape name template: cell address, underscore, image path, e.g. "$B$3_C:\pics\a.png";
        /// both ReNamePic and DeleteProbableLastTime must use it so they agree on the name.
        /// </summary>
        private string pic_name_reule = "{0}_{1}";

        public PictureCommon(PictureOption pictureOption)
        {
            m_pictureOption = pictureOption;
        }

        /// <summary>
        /// 设置当前插入图片模式下对与的单元格范围
        /// </summary>
        /// <param name="firstRange">第一个区域范围</param>
        /// <param name="imageFiles">图片完成路径列表, 可以是多张图片</param>
        /// <param name="ranges">插入区域, 可以是区域的集合</param>
        public void SetRowHeightColWidth(Microsoft.Office.Interop.Excel.Range firstRange, List<string> imageFiles, List<Microsoft.Office.Interop.Excel.Range> ranges)
        {
            // CellSize needs no pre-sizing, and any mode not listed falls through with no change;
            // every other branch acts only when IsAdjustRowHightColWidth is set.
            switch (m_pictureOption.PictureSize)
            {
                case PictureSizeType.CellSize:

                    // 无需操作修改行高为列宽
                    break;

                case PictureSizeType.OriginalSize:

                    // 如果是原始大小模式, 则根据图片的最大尺寸适应
                    if (m_pictureOption.IsAdjustRowHightColWidth)
                    {
                        // Width and height are maxima taken separately, so they may come from two
                        // different images.
                        var size = MaxImageSize(imageFiles);
                        DoSetRangeWidthHeight(ranges, size.Width, size.Height);
                    }
                    break;

                case PictureSizeType.CellHighPrioritySize:

                    // 如果是单元格优先的模式, 则行高优先适应
                    if (m_pictureOption.IsAdjustRowHightColWidth)
                    {
                        int cell_height = GetCellHeight(firstRange);
                        var size = MaxImageSize(imageFiles);
                        // Keeps the largest image's aspect ratio at the first cell's height, e.g.
                        // height 40 and largest image 200×100 gives width 40 / 100 × 200 = 80.
                        int width = Convert.ToInt32(cell_height * 1.0 / size.Height * size.Width);
                        DoSetRangeWidthHeight(ranges, width, cell_height);
                    }
                    break;

                case PictureSizeType.CellWidthPrioritySize:

                    // 如果是单元格优先的模式, 则列优先适应
                    if (m_pictureOption.IsAdjustRowHightColWidth)
                    {
                        int cell_width = GetCellWidth(firstRange);
                        var size = MaxImageSize(imageFiles);
                        // Same as above with width fixed: cell width 60 and largest image 200×100
                        // gives height 60 / 200 × 100 = 30.
                        int height = Convert.ToInt32(cell_width * 1.0 / size.Width * size.Height);
                        DoSetRangeWidthHeight(ranges, cell_width, height);
                    }

                    break;

                case PictureSizeType.CustomSize:

                    // 自定义优先的模式, 则自定义优先适应
                    if (m_pictureOption.IsAdjustRowHightColWidth)
                    {
                        var size = MaxImageSize(imageFiles);
                        int width = m_pictureOption.CustomWidth;
                        int height;

                        // 如果选择了锁定纵横比
                        if (m_pictureOption.LockAspectRatio)
                        {
                            // Locked ratio scales CustomHeight away and derives height from
                            // CustomWidth, e.g. width 150 and largest image 300×200 gives 100.
                            height = Convert.ToInt32(width * 1.0 / size.Width * size.Height);
                        }
                        else
                        {
                            height = m_pictureOption.CustomHeight;
                        }

                        DoSetRangeWidthHeight(ranges, width, height);
                    }

                    break;
            }
        }

        /// <summary>
        /// 根据给出的高宽设置相关列或者行的宽高
        /// </summary>
        /// <param name="ranges"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        private void DoSetRangeWidthHeight(List<Microsoft.Office.Interop.Excel.Range> ranges, int width, int height)
        {
            // An empty list cannot be sized, so the error is logged and nothing changes.
            if (ranges.Count == 0)
            {
                s_log.Error("要计算的单元格不应该只有一个！");
                return;
            }

            // 首先获取第一个对象, 高宽要根据第一个对象进行设-定
            Dictionary<int, bool> dict = new Dictionary<int, bool>();
            dict.Add(ranges[0].Row, true);
            // The first range gets both dimensions; the loop below visits it again, finds its row
            // known and sets only its width.
            AdjustCellSize(ranges[0], height, width);

            // 指定后续对象的行宽
            foreach (Microsoft.Office.Interop.Excel.Range cell in ranges)
            {
                // A further cell in a known row sets its column width; the first cell seen on each
                // new row sets that row's height but not its column width.
                if (dict.ContainsKey(cell.Row))
                {
                    AdjustCellSize(cell, -1, width);
                }
                else
                {
                    dict.Add(cell.Row, true);
                    AdjustCellSize(cell, height, -1);
                }
            }
        }

        /// <summary>
        /// 获取一组文件路径的最大宽度和高度
        /// </summary>
        /// <param name="imageFiles"></param>
        /// <returns></returns>
        private Size MaxImageSize(List<string> imageFiles)
        {
            // Starts at 0×0, so an empty list returns 0×0; files that fail to load count as 1×1
            // via GetImageSize.
            var size = new Size();
            foreach (string imageFile in imageFiles)
            {
                var imageSize = GetImageSize(imageFile);

                size.Width = size.Width > imageSize.Width ? size.Width : imageSize.Width;
                size.Height = size.Height > imageSize.Height ? size.Height : imageSize.Height;
            }

            return size;
        }

        /// <summary>
        /// 添加图片
        /// </summary>
        /// <param name="cell">要插入图片的单元格</param>
        /// <param name="imageFile">要插入的图片文件完整路径</param>
        /// <returns></returns>
        public bool AddPicture(Microsoft.Office.Interop.Excel.Range cell, string imageFile)
        {
            // A missing file is reported as failure without touching the sheet.
            if (!File.Exists(imageFile))
            {
                return false;
            }

            // Measures the merge area, so a merged cell is sized as a whole.
            int cell_height = GetCellHeight(cell);
            int cell_width = GetCellWidth(cell);
            var imageSize = GetImageSize(imageFile);
            int height = imageSize.Height;
            int width = imageSize.Width;

            // 获取过来的图片会作为预备添加到文档中作为待确认图片, 要根据设置的图片放置模式进行调整
            switch (m_pictureOption.PictureSize)
            {
                case PictureSizeType.OriginalSize:

                    // 以原图片为准, 只需要根据情况调整行高列宽
                    if (m_pictureOption.IsAdjustRowHightColWidth)
                    {
                        // 根据图片的宽高确定要撑大的行和列
                        // 仅当单元格空间不足时进行调整, 下同
                        if (width > cell_width)
                        {
                            AdjustCellSize(cell, -1, width);
                        }

                        if (height > cell_height)
                        {
                            AdjustCellSize(cell, height, -1);
                        }
                    }

                    break;

                // The picture is stretched to the cell, ignoring its aspect ratio, and the cell is
                // never resized.
                case PictureSizeType.CellSize:

                    // 将图片大小调整到和单元格相同大小
                    height = cell_height;
                    width = cell_width;

                    break;

                case PictureSizeType.CellHighPrioritySize:

                    // 优先考虑适应单元格的高度, 然后换算宽度
                    double percent_height = cell_height * 1.0 / height;
                    height = cell_height;
                    width = Convert.ToInt32(percent_height * width);

                    // 仅当单元格空间不足时进行调整, 下同
                    if (width > cell_width)
                    {
                        AdjustCellSize(cell, -1, width);
                    }

                    break;

                case PictureSizeType.CellWidthPrioritySize:

                    // 优先考虑适应单元格的宽度, 然后换算高度
                    double percent_width = cell_width * 1.0 / width;
                    width = cell_width;
                    height = Convert.ToInt32(percent_width * height);
                    if (height > cell_height)
                    {
                        AdjustCellSize(cell, height, -1);
                    }

                    break;

                case PictureSizeType.CustomSize:

                    // 如果选择了锁定纵横比, 则仅考虑单元格的宽度, 并等感换算高度
                    if (m_pictureOption.LockAspectRatio)
                    {
                        // With the ratio locked, the cell width is used rather than CustomWidth,
                        // exactly as in CellWidthPrioritySize.
                        percent_width = cell_width * 1.0 / width;
                        width = cell_width;
                        height = Convert.ToInt32(percent_width * height);

                        // 仅当单元格高度不足时进行调整
                        if (height > cell_height)
                        {
                            AdjustCellSize(cell, height, -1);
                        }
                    }
                    else
                    {
                        // 如果没有选择锁定纵横比, 则按照自定义大小设置, 无需调整单元格
                        width = m_pictureOption.CustomWidth;
                        height = m_pictureOption.CustomHeight;
                    }

                    break;
            }

            try
            {
                // Clears a shape left by an earlier import of the same file into this cell, so a
                // re-import replaces it rather than stacking a copy.
                DeleteProbableLastTime(cell, imageFile);
                // The picture is embedded rather than linked, inset by DistanceBroder from the
                // cell's left and top, with DistanceBroder subtracted once from each dimension.
                var shape = cell.Parent.Shapes.AddPicture(imageFile, MsoTriState.msoFalse, MsoTriState.msoCTrue,
                    Left: cell.Left + m_pictureOption.DistanceBroder,
                    Top: cell.Top + m_pictureOption.DistanceBroder,
                    Width: width - m_pictureOption.DistanceBroder,
                    Height: height - m_pictureOption.DistanceBroder);

                // Makes the picture move and resize along with the cells underneath it.
                shape.Placement = XlPlacement.xlMoveAndSize;
                // Named after insertion so that a later DeleteProbableLastTime on the same cell
                // and file can find it.
                ReNamePic(shape, cell, imageFile);

                // 重设图片位置
                if (!Connect.IsExcel())
                {
                    // Only when Connect.IsExcel() returns false is Top set again after insertion.
                    shape.Top = cell.Top + m_pictureOption.DistanceBroder;
                }

                return true;
            }
            catch (Exception e)
            {
                // Any COM or file error during insertion is logged and reported as false; a shape
                // deleted above stays deleted.
                s_log.Error(e);
                return false;
            }
        }

        /// <summary>
        /// 重命名图片, 设置图片的名称是为了便于进行清理使用
        /// </summary>
        /// <param name="shape"></param>
        /// <param name="cell"></param>
        private void ReNamePic(dynamic shape, Microsoft.Office.Interop.Excel.Range cell, string imageFile)
        {
            // AddressLocal with xlA1 and default absolute flags yields "$B$3" style, so the name
            // matches the one DeleteProbableLastTime builds.
            shape.Name = string.Format(pic_name_reule, cell.AddressLocal[Type.Missing, Type.Missing, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing], imageFile);
        }

        /// <summary>
        /// 删除可能可能存在的之前导入的图片
        /// </summary>
        /// <param name="cell"></param>
        private void DeleteProbableLastTime(Microsoft.Office.Interop.Excel.Range cell, string imageFile)
        {
            try
            {
                // Looks the shape up by the same template; when no such shape exists the Item
                // lookup throws, and that exception is swallowed on purpose.
                cell.Parent.Shapes.Item[String.Format(pic_name_reule, cell.AddressLocal[Type.Missing, Type.Missing, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing], imageFile)].Delete();
            }
            catch { }
        }

        /// <summary>
        /// 根据输入的值调整单元格的高度和宽度
        /// </summary>
        /// <param name="cell">要操作的单元格</param>
        /// <param name="cell_height">高度, 值为-1则不处理</param>
        /// <param name="cell_width">宽度, 值为-1则不处理</param>
        public void AdjustCellSize(Microsoft.Office.Interop.Excel.Range cell, int cell_height = -1, int cell_width = -1)
        {
            // Does nothing unless the option allows resizing, so every caller's size change is
            // gated by that flag; -1 on either dimension is passed through to the Range extension
            // method.
            if (m_pictureOption.IsAdjustRowHightColWidth)
            {
                cell.AdjustCellSize(cell_height, cell_width, true);
            }
        }

        /// <summary>
        /// 当单元格是合并后的单元格时, Height 和 Width 等属性会失效, 需要根据合并区域计算得到正确的 Height 和 Width
        /// </summary>
        /// <param name="range"></param>
        /// <returns></returns>
        private int GetCellWidth(Microsoft.Office.Interop.Excel.Range range)
        {
            // 在未指定Area时, 返回 Range 的大小, 指定后返回指定范围的大小
            return (int)range.MergeArea.Width;
        }

        /// <summary>
        /// 当单元格是合并后的单元格时, Height 和 Width 等属性会失效, 需要根据合并区域计算得到正确的 Height 和 Width
        /// </summary>
        /// <param name="range"></param>
        /// <returns></returns>
        private int GetCellHeight(Microsoft.Office.Interop.Excel.Range range)
        {
            // 在未指定Area时, 返回 Range 的大小, 指定后返回指定范围的大小
            return (int)range.MergeArea.Height;
        }

        /// <summary>
        /// Returns Image.Size for a readable file; a missing or unreadable file yields 1×1 rather
        /// than throwing, which keeps the ratio arithmetic in callers finite.
        /// </summary>
        private Size GetImageSize(string path)
        {
            if (!File.Exists(path))
            {
                return new Size(1, 1);
            }

            try
            {
                // The using block disposes the image so the file is not left locked.
                using (var img = Image.FromFile(path))
                {
                    return img.Size;
                }
            }
            catch (Exception e)
            {
                s_log.Error(e);
                return new Size(1, 1);
            }
        }

        /// <summary>
        /// 打标处理
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="fullFilePath"></param>
        public bool AddMark(Microsoft.Office.Interop.Excel.Range cell, string fullFilePath, MarkContentType markContentType, MarkPositionType markPositionType)
        {
            // 1、根据打标类型进行单元格定位
            if (markPositionType == MarkPositionType.Up)
            {
                // A Type.Missing column offset counts as zero, so Up and Bottom stay in the same
                // column; any other position value writes into the picture's own cell.
                cell = cell.Offset[-1, Type.Missing];
            }
            else if (markPositionType == MarkPositionType.Bottom)
            {
                cell = cell.Offset[1, Type.Missing];
            }
            else if (markPositionType == MarkPositionType.Left)
            {
                cell = cell.Offset[0, -1];
            }
            else if (markPositionType == MarkPositionType.Right)
            {
                cell = cell.Offset[0, 1];
            }

            // 2、根据打标内容类型进行数据填写
            if (markContentType == MarkContentType.FullPath)
            {
                // Text format stops Excel from reading the written value as a number, date or
                // formula.
                cell.NumberFormatLocal = "@";
                cell.Value = fullFilePath;
            }
            else if (markContentType == MarkContentType.PicNameAndExtName)
            {
                // FileInfo only parses the path here; the file does not have to exist.
                var fi = new FileInfo(fullFilePath);
                cell.NumberFormatLocal = "@";
                cell.Value = fi.Name;
            }
            else if (markContentType == MarkContentType.OnlyPicName)
            {
                var fi = new FileInfo(fullFilePath);
                cell.NumberFormatLocal = "@";
                // Strips only the last extension, e.g. "photo.jpg" gives "photo" and "a.tar.gz"
                // gives "a.tar"; a name without an extension is kept whole.
                cell.Value = fi.Name.Substring(0, fi.Name.Length - fi.Extension.Length);
            }
            // Returns true whether or not a content type matched; an unmatched type writes
            // nothing.
            return true;
        }
    }
}
