/*
 * Draws barcodes and QR codes with ZXing's BarcodeWriter. The image is rotated to the requested
 * direction and then either saved to a file or handed back through the ref bitmap. CreateBarCode
 * cleans up the text, maps the direction, and builds the writer. CreateImage produces the bitmap;
 * when the text is empty or cannot be encoded, it falls back to a blank image, a red message
 * image, or null depending on the Validation mode, using ErrorImage, ErrorString and ErrorNull.
 * Two IdentifyBarCode overloads decode a barcode from a file or from a bitmap.
 */
using System;
using log4net;
using System.Drawing;
using System.Reflection;
using ZXing;
using ZXing.Common;
using ZXing.Rendering;
using System.Windows.Forms;
using System.Drawing.Imaging;
using ZXing.QrCode;

namespace SymeLia.ProfessionalTab.Group.ExcelTaskPane.QRCode
{
    /// <summary>
    /// ZXing类库提供的条形码
    /// </summary>
    public class ZxingBarCode
    {
        /// <summary>
        /// One logger is shared by all the static methods. CreateImage uses it for empty input and
        /// for encoding exceptions.
        /// </summary>
        private static readonly ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// 创建条形码和二维码
        /// </summary>
        /// <param name="code">待创建的字符串</param>
        /// <param name="saveFileName">条形码保存路径</param>
        /// <param name="width">条码宽度</param>
        /// <param name="height">条码高度</param>
        /// <param name="showData">是否显示数据</param>
        /// <param name="fontSize">文字大小，小于等于0则不绘制在图像上</param>
        /// <param name="barcodeFormat">条形码格式</param>
        /// <param name="invalid">校验类型  0-忽略  1-空格  2-红字错误提示</param>
        /// <param name="direction">水平方向 0-0°  90-90°  180-180°  270-270°</param>
        /// <param name="cellAddress">单元格地址</param>
        /// <param name="bitmap">返回位图</param>
        public static Boolean CreateBarCode(string code, String saveFileName, int width, int height, Boolean showData,
            int fontSize, BarcodeFormat barcodeFormat, int invalid, int direction, String cellAddress
            , ref Bitmap bitmap)
        {
            // 替换
            code = code.Replace("（", "(");
            // Full-width parentheses become ASCII ones before encoding, so "A（1）" is encoded as
            // "A(1)". Because Replace is called on code, code must not be null when it reaches
            // here.
            code = code.Replace("）", ")");

            // 旋转方向
            RotateFlipType rotateFlipType = RotateFlipType.RotateNoneFlipNone;
            // Only 0, 90, 180 and 270 are recognised. Any other value, such as 45, leaves the
            // image unrotated.
            switch (direction)
            {
                case 0:
                    rotateFlipType = RotateFlipType.RotateNoneFlipNone;
                    break;

                case 90:
                    rotateFlipType = RotateFlipType.Rotate90FlipNone;
                    break;

                case 180:
                    rotateFlipType = RotateFlipType.Rotate180FlipNone;
                    break;

                case 270:
                    rotateFlipType = RotateFlipType.Rotate270FlipNone;
                    break;
            }

            // The integer is cast straight to Validation. In CreateImage, any value that is
            // neither No nor InvalidBlank falls into the default branch and gets the red message
            // image.
            Validation validation = (Validation)invalid;

            // showData false sets PureBarcode, which tells ZXing to draw the bars without the
            // human-readable text.
            EncodingOptions options = new EncodingOptions()
            {
                Width = width,
                Height = height,

                PureBarcode = showData == false
            };

            // The same writer is used for rendering, so its Options and Format decide the size and
            // symbology of the image.
            BarcodeWriter writer = new BarcodeWriter { Options = options, Format = barcodeFormat };
            // When a file name is given, the image is rendered, rotated, saved and then disposed;
            // the ref bitmap is left untouched.
            if (!String.IsNullOrEmpty(saveFileName))
            {
                using (Bitmap b = ZxingBarCode.CreateImage(fontSize, writer, code, width, height, validation, cellAddress))
                {
                    // CreateImage returns null when encoding fails under Validation.No, and in
                    // that case no file is written.
                    if (b != null)
                    {
                        b.RotateFlip(rotateFlipType);
                        // Rotation comes before saving, so the file holds the turned image. A 90°
                        // or 270° turn swaps width and height.
                        b.Save(saveFileName);
                    }
                }
            }
            else
            {
                // 设置条形码的文字大小
                bitmap = ZxingBarCode.CreateImage(fontSize, writer, code, width, height, validation, cellAddress);
                // The returned bitmap can be null under Validation.No. When it is not null, the
                // caller owns it and must dispose it.
                if (bitmap != null)
                {
                    bitmap.RotateFlip(rotateFlipType);
                }
            }

            // The result is true even when no image was produced, so callers must check the bitmap
            // or the file instead.
            return true;
        }

        /// <summary>
        /// 创建位图并返回
        /// </summary>
        /// <param name="fontSize">位图里面字符串的字体大小，小于等于0则不绘制字符串</param>
        /// <param name="code">待创建的字符串</param>
        /// <param name="width">条码宽度</param>
        /// <param name="height">条码高度</param>
        /// <param name="valid">校验类型  0-忽略  1-空格  2-红字错误提示</param>
        /// <param name="cellAddress">单元格地址</param>
        private static Bitmap CreateImage(int fontSize, BarcodeWriter writer, string code, int width, int height, Validation valid, String cellAddress)
        {
            // 如果字符串为空
            if (String.IsNullOrEmpty(code))
            {
                // Empty input is logged and always yields a blank image of width × height,
                // whatever the Validation mode.
                log.Error("code=null");

                // 返回空色位图
                return ErrorImage(ErrorNull(), width, height);
            }

            // The try block covers both the font change and the encoding, so an exception from
            // either one goes through the Validation switch.
            try
            {
                // 如果字符串大于0
                if (fontSize > 0)
                {
                    ((BitmapRenderer)writer.Renderer).TextFont = new Font("Arial", fontSize, FontStyle.Regular);
                }

                // Write throws when the content does not fit the chosen format, for example
                // letters in a numeric-only symbology. That exception is what leads to the
                // fallbacks below.
                return writer.Write(code);
            }
            catch (Exception e)
            {
                // 日志
                log.Error(e);

                // The Validation mode decides what the caller gets back after a failed encode.
                switch (valid)
                {
                    case Validation.No:
                        {
                            // No image at all; CreateBarCode then skips both saving and rotating.
                            return null;
                        }

                    case Validation.InvalidBlank:
                        {
                            // 错误则空白
                            return ErrorImage(ErrorNull(), width, height);
                        }

                    default:
                    // The default case shares this branch with InvalidTip, so the message names
                    // the cell, for example "B3:单元格内容不符合规范".
                    case Validation.InvalidTip:
                        {
                            // 返回错误提示的位图
                            return ErrorImage(ErrorString(cellAddress), width, height);
                        }
                }
            }
        }

        /// <summary>
        /// 识别条形码
        /// </summary>
        /// <param name="filename">条形码文件路径</param>
        public static String IdentifyBarCode(String filename)
        {
            // Loads the image file into a bitmap and decodes it with default reader options, with
            // no character-set hint. It returns null when no barcode is found.
            BarcodeReader barcodeReader = new BarcodeReader();
            Bitmap bitmap = new Bitmap(filename);
            Result result = barcodeReader.Decode(bitmap);
            if (result == null)
            {
                return null;
            }

            return result.Text;
        }

        /// <summary>
        /// 识别条形码
        /// </summary>
        public static String IdentifyBarCode(Bitmap bitmap)
        {
            // Same decode as the file overload, but on a bitmap the caller supplies and still
            // owns.
            BarcodeReader barcodeReader = new BarcodeReader();
            Result result = barcodeReader.Decode(bitmap);
            if (result == null)
            {
                return null;
            }

            return result.Text;
        }

        /// <summary>
        /// 创建错误提示位图
        /// </summary>
        /// <param name="content">错误提示文本</param>
        /// <param name="width">位图宽度</param>
        /// <param name="height">位图高度</param>
        /// <returns>返回提示位图</returns>
        public static Bitmap ErrorImage(String content, int width, int height)
        {
            // Draws content in red 10-point 宋体 at the top-left corner of a new bitmap of the
            // requested size. The return inside the using blocks disposes the Graphics and the
            // Font but leaves the bitmap for the caller.
            Bitmap newBitmap = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(newBitmap))
            {
                using (Font f = new Font("宋体", 10))
                {
                    // Brushes.Red is a shared system brush, so it is used without being disposed.
                    Brush b = Brushes.Red;
                    g.DrawString(content, f, b, 0, 0);
                    return newBitmap;
                }
            }
        }

        /// <summary>
        /// 错误提示文字
        /// </summary>
        /// <param name="content">单元格地址</param>
        /// <returns>返回错误提示的文字</returns>
        public static String ErrorString(String content)
        {
            // Puts the cell address in front of the fixed message: "C7" becomes "C7:单元格内容不符合规范".
            return String.Format("{0}:单元格内容不符合规范", content);
        }

        /// <summary>
        /// 返回空白错误提示
        /// </summary>
        public static String ErrorNull()
        {
            // ErrorImage draws no text from this value, which leaves a blank image of the
            // requested size.
            return "";
        }
    }
}
