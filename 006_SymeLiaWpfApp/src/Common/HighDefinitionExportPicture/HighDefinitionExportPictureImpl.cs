/*
 * Exports the charts, or all shapes, of the active Excel worksheet or workbook to image files at a
 * chosen resolution. The constructor loads the FreeImage and lcms2 native libraries from the
 * folder matching the process bitness. Invoke counts the items to size the progress bar, then
 * walks the sheets: each item is selected in Excel, the selection is copied to the clipboard and
 * read back as a metafile, and it is either rasterized through FreeImage (TIFF, PNG) or written as
 * EMF. The settings, the progress callbacks, the current output path and the last tiled bitmap
 * live in fields shared by these steps, so the order is constructor, then Invoke, then Quit.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Windows;
using System.Windows.Controls;
using Bovender.Unmanaged;
using LANLAVAN.Language;
using SymeLia.Common;
using log4net;
using FreeImageAPI;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Interop;
using System.Reflection;
using System.Windows.Media;
using Application = Microsoft.Office.Interop.Excel.Application;
using Point = System.Windows.Point;
using Rectangle = Microsoft.Office.Interop.Excel.Rectangle;
using Size = System.Windows.Size;

namespace SymeLia.WpfApp.Common.HighDefinitionExportPicture
{
    /// <summary>
    /// Every export step reads its settings from fields set by the latest Invoke call rather than
    /// from parameters, so one instance runs one export at a time.
    /// </summary>
    public class HighDefinitionExportPictureImpl
    {
        /// <summary>
        /// Failed clipboard copies and failed saves are only logged here, and the export goes on
        /// with the next item.
        /// </summary>
        private static readonly ILog s_log = LogManager
            .GetLogger(System.Reflection.MethodBase.GetCurrentMethod()
                .DeclaringType);
 
        private HighDefinitionExportPictureInfo m_info;
        /// <summary>
        /// These two managers load the libraries in the constructor; Quit unloads them with the
        /// same paths.
        /// </summary>
        DllManager m_freeImage_dllManager;
        DllManager m_lcms2_dllManager;
        private string m_freeimage_dll;
        private string m_lcms2_dll;

        private kProgressBar.InvokeSetProgressBarMaxValue m_InvokeSetProgressBarMaxValue;
        private kProgressBar.InvokeUpdateProgressBar m_InvokeUpdateProgressBar;
        private TiledBitmap m_tiledBitmap;
        /// <summary>
        /// Despite its prefix this is an instance field. ExportSelection sets it before each
        /// Execute, and ExportViaFreeImage and ExportEmf write to it.
        /// </summary>
        private string s_fileName;

        public HighDefinitionExportPictureImpl()
        {
            m_freeImage_dllManager = new DllManager();
            m_lcms2_dllManager = new DllManager();

            string path = ExcelToolsInfo.GetToolPath();
            // The native library must match the process bitness, so a 64-bit Excel takes the files
            // under lib\x64 and a 32-bit one takes those under lib\Win32.
            if (Environment.Is64BitProcess)
            {
                m_freeimage_dll = System.IO.Path.Combine(path, @"lib\x64\FreeImage.dll");
                m_lcms2_dll = System.IO.Path.Combine(path, @"lib\x64\lcms2.dll");
            }
            else
            {
                m_freeimage_dll = System.IO.Path.Combine(path, @"lib\Win32\FreeImage.dll");
                m_lcms2_dll = System.IO.Path.Combine(path, @"lib\Win32\lcms2.dll");
            }

            // Both libraries are loaded once per instance, ahead of any FreeImage call made during
            // Invoke.
            m_freeImage_dllManager.LoadDll(m_freeimage_dll);
            m_lcms2_dllManager.LoadDll(m_lcms2_dll);
        }

        /// <returns>为0：无图表，大于0：图表个数</returns>
        public int Invoke(HighDefinitionExportPictureInfo info, 
            kProgressBar.InvokeSetProgressBarMaxValue invokeSetProgressBarMaxValue,
            kProgressBar.InvokeUpdateProgressBar invokeUpdateProgressBar)
        {
            // These are kept in fields because the chain below (ExportSheet, ExportSelection,
            // Execute and the rest) reads them instead of taking them as parameters.
            m_info = info;
            m_InvokeSetProgressBarMaxValue = invokeSetProgressBarMaxValue;
            m_InvokeUpdateProgressBar= invokeUpdateProgressBar;

            // Worksheet scope handles only the active sheet. Any other scope walks every sheet of
            // the active workbook.
            if (info.Scope == Scope.Worksheet)
            {
                int count = CountInSheet(Connect.ExcelApp.ActiveSheet);
                // The maximum is set from the count taken before exporting, and each exported item
                // later calls the update callback once.
                m_InvokeSetProgressBarMaxValue((uint)count);
                ExportSheet(Connect.ExcelApp.ActiveSheet);
                // The returned value is this precount, not the number that ExportSheet reports.
                return count;
            }
            else
            {
                int count = CountInWorkbook(Connect.ExcelApp.ActiveWorkbook);
                m_InvokeSetProgressBarMaxValue((uint)count);
                ExportWorkbook(Connect.ExcelApp.ActiveWorkbook);
                return count;
            }
        }

        /// <summary>
        /// The libraries are unloaded here and loaded only in the constructor, so this instance
        /// should not export again after Quit.
        /// </summary>
        public void Quit()
        {
            m_freeImage_dllManager.UnloadDll(m_freeimage_dll);
            m_lcms2_dllManager.UnloadDll(m_lcms2_dll);

            if(null!=m_tiledBitmap)
            {
                m_tiledBitmap.Dispose();
            }
        }

        /// <summary>
        /// Any sheet object that is not a Worksheet, such as a chart sheet, is treated as a single
        /// chart.
        /// </summary>
        private bool IsChart(dynamic sheet)
        {
            return !(sheet is Worksheet);
        }

        /// <summary>
        /// 循环遍历工作簿每一工作表
        /// </summary>
        /// <param name="workbook"></param>
        private void ExportWorkbook(Workbook workbook)
        {
            // Selection and copying act on Excel's active window, so the workbook is activated
            // first to make sheet activation and Selection refer to it.
            workbook.Activate();
            var sheets = workbook.Sheets;
            foreach (dynamic sheet in sheets)
            {
                ExportSheet(sheet);           
            }
        }

        private int ExportSheet(dynamic sheet)
        {
            // Only sheets whose Visible value is xlSheetVisible (-1) and that hold at least one
            // item are activated and exported. Hidden sheets and empty ones are skipped without
            // being activated.
            if (sheet.Visible == -1
                && CountInSheet(sheet) > 0)
            {
                // The selection helpers work on ActiveSheet and Selection, so the sheet must be
                // active before its items are selected.
                sheet.Activate();
                return ExportSheetItems(sheet);
            }
            return 0;
        }

        private int ExportSheetItems(dynamic sheet)
        {
            if (IsChart(sheet))
            {
                // A chart sheet is one item. Index 0 makes its file name the bare sheet name,
                // without a numeric suffix.
                SelectCharts();
                ExportSelection(sheet, 0);
                return 1;
            }
            else
            {
                // In Charts mode only chart objects are exported. In the other mode every shape on
                // the sheet is exported, embedded charts included.
                if(m_info.ChartOrShapeType == ChartOrShapeType.Charts)
                {
                    return ExportSheetChartItems(sheet);
                }
                else
                {
                    return ExportSheetAllItems(sheet);
                }
            }
        }

        /// <summary>
        /// Sums the items of every sheet, including hidden sheets that ExportSheet will skip.
        /// </summary>
        private int CountInWorkbook(Workbook workbook)
        {
            int count = 0;
            var sheets = workbook.Sheets;
            foreach (dynamic sheet in sheets)
            {
                count += CountInSheet(sheet);
            }
            return count;
        }

        private int CountInSheet(dynamic sheet)
        {
            return (int)CountInSheetItems(sheet);
        }

        private int CountInSheetItems(dynamic worksheet)
        {
            // The mode decides what counts as an item. An unknown mode throws, so Invoke stops
            // before the progress maximum is set.
            switch (m_info.ChartOrShapeType)
            {
                case ChartOrShapeType.Charts:
                    return (int)CountCharts(worksheet);
                case ChartOrShapeType.ChartsAndShapes:
                    return (int)CountShapes(worksheet);
                default:
                    throw new Exception("error!");
            }
        }

        /// <summary>
        /// A chart sheet counts as 1. A worksheet counts every Shape, and in Excel that includes
        /// the shapes that hold embedded charts.
        /// </summary>
        public int CountShapes(dynamic worksheet)
        {
            if (IsChart(worksheet))
            {
                return 1;
            }
            else
            {
                return worksheet.Shapes.Count;
            }
        }
 
        /// <summary>
        /// A chart sheet counts as 1. A worksheet counts only its embedded chart objects.
        /// </summary>
        public int CountCharts(dynamic worksheet)
        {
            if (IsChart(worksheet))
            {
                return 1;
            }
            else
            {
                return ((Worksheet)worksheet)
                    .ChartObjects(Type.Missing).Count;
            }
        }

        private int ExportSheetAllItems(Worksheet worksheet)
        {
            var shapes = worksheet.Shapes;
            // Shapes is a 1-based COM collection. Select(true) replaces the current selection, so
            // each shape is copied and exported on its own.
            for (int i = 1; i <= shapes.Count; i++)
            {
                shapes.Item(i).Select(true);
                ExportSelection(worksheet, i);
            }
            return shapes.Count;
        }

        private int ExportSheetChartItems(dynamic worksheet)
        {
            ChartObjects chartObjects = worksheet.ChartObjects();
            // Chart objects are also numbered from 1. Each one is selected alone before its
            // export, so file suffixes run _0001, _0002 and so on.
            for (int i = 1; i <= chartObjects.Count; i++)
            {
                var oChartObject = chartObjects.Item(i);
                oChartObject.Select();
                ExportSelection(worksheet, i);
            }
            return chartObjects.Count;
        }

        private void ExportSelection(dynamic sheet, int index)
        {
            // The file name is the sheet name plus an index. For sheet "Sales" and index 3 it is
            // "Sales_0003", joined to the output folder.
            s_fileName = System.IO.Path.Combine(m_info.OutputPath,
                GenerateNext(sheet.Name, index));
            Execute();
            // Progress advances after every item, even when the copy or the save failed and
            // nothing was written.
            m_InvokeUpdateProgressBar();
        }

        private string GenerateNext(string shtName, int index)
        {
            if (index == 0)
            {
                return shtName;
            }
            else
            {
                // "d4" pads the index to four digits, so 12 gives "_0012". Values above 9999
                // simply use more digits.
                return shtName + "_" + index.ToString("d4");
            }
        }

        private void Execute()
        {
            // The bounds come from Excel in points and cover the whole current selection.
            System.Windows.Rect rect = ComputeBounds();

            // Source and target units are both points, so the width and height passed on are in
            // points.
            double widthInPoints = UnitsExtensions.ConvertTo(Unit.Point,
                     rect.Width, Unit.Point);
            double heightInPoints = UnitsExtensions.ConvertTo(Unit.Point,
                rect.Height, Unit.Point);
            // 
            // Export the image with higher resolution
            //
            ExportWithDimensions(widthInPoints, heightInPoints);

            /*
             GuessSourceDanglingBackgroundcolor和EmfToRgbConverter两种方式，都是使用
             自己画布输出，显示图片和背景色，这两种方式也可以动态调控dpi，但我选择了
             FreeImage进行保存输出，FreeImage不会保存背景色，只会保存显示的图片，
             所以就采用最理想的FreeImage。
             */
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="widthInPoints">point</param>
        /// <param name="heightInPoints">point</param>
        private void ExportWithDimensions(double widthInPoints, double heightInPoints)
        {
            // When the copy fails (already logged), this item writes nothing and the method
            // returns early.
            if (!CopyToClipboard())
            {
                return;
            }
            Metafile metafile;
            // The metafile comes from the clipboard wrapper, so all use of it stays inside this
            // using block, before the wrapper is disposed.
            using (WorkingClipboard clipboard = new WorkingClipboard())
            {
                metafile = clipboard.GetMetafile();
                // TIFF and PNG are rasterized at the chosen dpi, while EMF keeps the vector data.
                // Any other type throws NotImplementedException, and that aborts the rest of
                // Invoke.
                switch (m_info.FileType)
                {
                    case FileType.Tiff:
                    case FileType.Png:
                        ExportViaFreeImage(metafile, widthInPoints, heightInPoints);
                        break;
                    case FileType.Emf:
                        ExportEmf(metafile);
                        break;
                    default:
                        throw new NotImplementedException(
                            String.Format("No export implementation for {0}.", m_info.FileType));
                }
            }
        }

        private void ExportViaFreeImage(Metafile metafile, double width, double height)
        {
            // Points are converted to inches and then scaled by the dpi. For example, 360 pt at
            // 300 dpi gives 360 / 72 * 300 = 1500 pixels, rounded to the nearest integer.
            int widthInPixels = (int)(Math.Round(width / 72.0 * m_info.Resolution));
            int heightInPixels = (int)(Math.Round(height / 72.0 * m_info.Resolution));

            // Each FreeImage export disposes and replaces this field, so Quit disposes only the
            // bitmap from the latest export.
            if (null != m_tiledBitmap)
            {
                m_tiledBitmap.Dispose();
            }
            m_tiledBitmap =
                new TiledBitmap(widthInPixels, heightInPixels);

            // The canvas stays transparent only when both the file type and the color space allow
            // it. Otherwise it is filled white.
            var bitmap = m_tiledBitmap
                .CreateFreeImageBitmap(metafile, EffectiveTransparency());

            //
            // 不转换色彩的话，图表无指定背景，也需要用白色填充
            //
            ConvertColor(bitmap);
            // 分辨率（dpi，即点每英寸。）
            int hdpi = m_info.Resolution;
            int vdpi = m_info.Resolution;
            // The stored dpi matches the pixel scaling, so 1500 pixels at 300 dpi print at 5
            // inches, which is the original 360 pt.
            bitmap.SetResolution(hdpi, vdpi);

            // 
            // Set comment attribute
            //
            bitmap.Comment = LanguageHelper.GetToolName();
            // 
            // Save the image!
            try
            {
                // Save errors are logged and not rethrown. The finally block disposes the bitmap
                // whether or not the save worked.
                bitmap.Save(
                    s_fileName,
                    ToFreeImageFormat(),
                    GetSaveFlags());
            }
            catch (Exception ex)
            {
                s_log.Error(ex);
            }
            finally
            {
                bitmap.Dispose();
            }
        }

        /// <summary>
        /// A monochrome TIFF uses CCITT Group 4 compression. A CMYK TIFF adds the CMYK flag to LZW,
        /// and the other TIFF color spaces use plain LZW. The default branch is not reached from
        /// ExportViaFreeImage, which handles only TIFF and PNG.
        /// </summary>
        private FREE_IMAGE_SAVE_FLAGS GetSaveFlags()
        {
            switch (m_info.FileType)
            {
                case FileType.Tiff:
                    switch (m_info.ColorSpace)
                    {
                        case ColorSpace.Monochrome:
                            return FREE_IMAGE_SAVE_FLAGS.TIFF_CCITTFAX4;
                        case ColorSpace.Cmyk:
                            return FREE_IMAGE_SAVE_FLAGS.TIFF_LZW | FREE_IMAGE_SAVE_FLAGS.TIFF_CMYK;
                        case ColorSpace.GrayScale:
                        case ColorSpace.Rgb:
                        default:
                            return FREE_IMAGE_SAVE_FLAGS.TIFF_LZW;
                    }
                case FileType.Png:
                    // PNG is written interlaced at the highest zlib compression, whatever the
                    // color space.
                    return FREE_IMAGE_SAVE_FLAGS.PNG_INTERLACED | FREE_IMAGE_SAVE_FLAGS.PNG_Z_BEST_COMPRESSION;
            }
            return FREE_IMAGE_SAVE_FLAGS.DEFAULT;
        }

        /// <summary>
        /// Converts the file type of the export settings to the corresponding
        /// <see cref="FREE_IMAGE_FORMAT"/>.
        /// </summary>
        public FREE_IMAGE_FORMAT ToFreeImageFormat()
        {
            // Only TIFF and PNG have a FreeImage format here. EMF throws, and EMF is exported
            // through ExportEmf instead.
            switch (m_info.FileType)
            {
                case FileType.Tiff:
                    return FREE_IMAGE_FORMAT.FIF_TIFF;
                case FileType.Png:
                    return FREE_IMAGE_FORMAT.FIF_PNG;
                default:
                    throw new InvalidOperationException(
                        "No FREE_IMAGE_FORMAT match for " + m_info.FileType.ToString());
            }
        }

        private void ConvertColor(FreeImageBitmap freeImageBitmap)
        {
            // The bitmap is converted to the depth chosen by ToFreeImageColorDepth before the
            // palette is set, because only the 1-bit result has the two-entry palette written
            // below.
            freeImageBitmap.ConvertColorDepth(ToFreeImageColorDepth());
            if (m_info.ColorSpace == ColorSpace.Monochrome)
            {
                SetMonochromePalette(freeImageBitmap);
            }
        }

        private void SetMonochromePalette(FreeImageBitmap freeImageBitmap)
        {
            // Palette entry 0 becomes black and entry 1 white, so a thresholded pixel whose bit is
            // 0 is black and one whose bit is 1 is white.
            freeImageBitmap.Palette.SetValue(new FreeImageAPI.RGBQUAD(System.Drawing.Color.Black), 0);
            freeImageBitmap.Palette.SetValue(new FreeImageAPI.RGBQUAD(System.Drawing.Color.White), 1);
        }

        public FREE_IMAGE_COLOR_DEPTH ToFreeImageColorDepth()
        {
            switch (m_info.ColorSpace)
            {
                case ColorSpace.Monochrome:
                    // Monochrome thresholds each pixel down to 1 bit per pixel.
                    return FREE_IMAGE_COLOR_DEPTH.FICD_01_BPP_THRESHOLD;
                case ColorSpace.Rgb:
                    return FREE_IMAGE_COLOR_DEPTH.FICD_32_BPP;
                case ColorSpace.Cmyk:
                    // CMYK gets the same 32-bit depth as RGB. Only the TIFF_CMYK flag in
                    // GetSaveFlags tells the two apart, and PNG receives no such flag.
                    return FREE_IMAGE_COLOR_DEPTH.FICD_32_BPP;
                case ColorSpace.GrayScale:
                    // Greyscale is forced to 8-bit grey even when the source is in color.
                    return FREE_IMAGE_COLOR_DEPTH.FICD_08_BPP
                        | FREE_IMAGE_COLOR_DEPTH.FICD_FORCE_GREYSCALE;
                default:
                    throw new InvalidOperationException(
                        "No FREE_IMAGE_COLOR_DEPTH match for " + m_info.ColorSpace.ToString());
            }
        }

        private Transparency EffectiveTransparency()
        {
            Transparency effectiveTransparency;
            // Both checks must pass. For example, PNG with RGB gets a transparent canvas, while
            // TIFF with CMYK gets a white one.
            if (SupportsTransparency() && SupportsTransparency2())
            {
                effectiveTransparency = Transparency.TransparentCanvas;
            }
            else
            {
                effectiveTransparency = Transparency.WhiteCanvas;
            }
            return effectiveTransparency;
        }
        public bool SupportsTransparency2()
        {
            switch (m_info.ColorSpace)
            {
                case ColorSpace.Rgb:
                    return true;
                case ColorSpace.GrayScale:
                    return true;
                // Monochrome does not support transparency:
                // Some Monochrome images were blank after setting the 
                // monochrome palette - workaround could be to apply black background
                // fill in ConvertColor()
                case ColorSpace.Monochrome:
                    return false;
                // CMYK does not support transparency: Otherwise its background
                // gets black
                case ColorSpace.Cmyk:
                    return false;
                default:
                    throw new InvalidOperationException(
                        "No information on transparency support for " + m_info.ColorSpace.ToString());
            }
        }
        /// <summary>
        /// TIFF and PNG both allow transparency, so in practice the color space decides the result.
        /// Any other file type throws.
        /// </summary>
        public bool SupportsTransparency()
        {
            switch (m_info.FileType)
            {
                case FileType.Tiff:
                    return true;
                case FileType.Png:
                    return true;
                default:
                    throw new InvalidOperationException(
                        "Transparency support unknown for " + m_info.FileType.ToString());
            }
        }

        /// <summary>
        /// Exports an enhanced metafile by copying it from the clipboard to a file.
        /// </summary>
        /// <param name="metafile">Metafile to export.</param>
        private void ExportEmf(Metafile metafile)
        {
            // 保存图片
            Pinvoke.DeleteEnhMetaFile(
                Pinvoke.CopyEnhMetaFile(
                    metafile.GetHenhmetafile(), s_fileName));
        }

        /// <summary>
        /// 将选中对象拷贝到剪贴板
        /// </summary>
        /// <returns></returns>
        public bool CopyToClipboard()
        {
            // A COM error from Copy is logged and turned into false, so the caller skips this item
            // instead of failing the whole export.
            bool isOk = false;
            dynamic selection = Connect.ExcelApp.Selection;
            try
            {
                selection.Copy();
                isOk = true;
            }
            catch (Exception ex)
            {
                s_log.Error(ex);
            }
            return isOk;
        }

        /// <summary>
        /// 选中活动工作表的全部shape，无shape时改为选中图表
        /// </summary>
        private bool SelectShapes()
        {
            var worksheet = Connect.ExcelApp.ActiveSheet as Worksheet;
            if (worksheet!= null && worksheet.Shapes.Count > 0)
            {
                var shapes = worksheet.Shapes;
                dynamic cur = shapes.Item(1);
                cur.Select(true);

                for (int i = 1; i <= shapes.Count; i++)
                {
                    dynamic next = shapes.Item(i);
                    next.Select(false);
                }
                return true;
            }
            return SelectCharts();
        }

        /// <summary>
        /// This method activates the item; it will still be selected when
        /// program control returns to Excel.
        /// </summary>
        private bool SelectCharts()
        {
            // When the active sheet is not a worksheet, it is taken to be a chart sheet and the
            // sheet itself is selected.
            var ws = Connect.ExcelApp.ActiveSheet as Worksheet;
            if (ws == null)
            {
                ((Chart)Connect.ExcelApp.ActiveSheet).Select(true);
                return true;
            }

            // The first chart replaces the selection and the later ones are added with
            // Select(false), so all embedded charts end up in one selection. With no charts the
            // method returns false.
            var chartObjects = ws.ChartObjects(Type.Missing);
            if (chartObjects.Count > 0)
            {
                (chartObjects.Item(1)).Select(true);
                for (int i = 2; i <= chartObjects.Count; i++)
                {
                    (chartObjects.Item(i)).Select(false);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// A single selected object exposes Width, Height, Left and Top directly. A multiple
        /// selection can throw on these properties, and then the catch block builds the enclosing
        /// rectangle.
        /// </summary>
        private Rect ComputeBounds()
        {
            Application excel = Connect.ExcelApp;

            Rect rect = new Rect();
            try
            {
                rect.Width = excel.Selection.Width;
                rect.Height = excel.Selection.Height;
                rect.Location = new Point(excel.Selection.Left, excel.Selection.Top);
            }
            catch
            {
                //
                // 选中多个对象时，逐个计算外接矩形
                //
                dynamic first = excel.Selection[1];
                // The bounds are seeded from the first item, and the loop visits that item again,
                // which changes nothing. For example, items at (10,20) sized 100x50 and (150,5)
                // sized 40x40 give left 10, top 5, right 190 and bottom 70, so a 180x65 rectangle.
                double left = first.Left;
                double right = left + first.Width;
                double top = first.Top;
                double bottom = top + first.Height;

                foreach (dynamic item in excel.Selection)
                {
                    if (item.Left < left)
                    {
                        left = item.Left;
                    }
                    if (item.Top < top)
                    {
                        top = item.Top;
                    }
                    if (item.Left + item.Width > right)
                    {
                        right = item.Left + item.Width;
                    }
                    if (item.Top + item.Height > bottom)
                    {
                        bottom = item.Top + item.Height;
                    }
                }
                rect.Location = new Point(left, top);
                rect.Size = new Size(right - left, bottom - top);
            }
            return rect;
        }
    }
}
