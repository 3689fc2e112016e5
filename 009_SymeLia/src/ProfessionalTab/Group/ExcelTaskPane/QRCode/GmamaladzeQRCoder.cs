/*
 * Turns text into a QR code bitmap with QRCoder, makes a border of the given width transparent,
 * and then either writes the image to a file or gives back a copy scaled to the requested size. It
 * can also read text back from a QR bitmap with ZXing. GenerateQR works out the module size, has
 * QRCoder draw the code, and passes that bitmap to SetTransparentEdges. It disposes both
 * intermediate bitmaps before returning, so only the resized copy outlives the call, and the
 * caller owns it.
 */
using System;
using System.Drawing;
using SymeLia.Common.KImage;
using QRCoder;

namespace SymeLia.ProfessionalTab.Group.ExcelTaskPane.QRCode
{
    /// <summary>
    /// Gmamaladze QR Code 二维码
    /// </summary>
    public class GmamaladzeQRCoder
    {
        /// <summary>
        /// 生成二维码
        /// </summary>
        /// <param name="qrData">二维码数据</param>
        /// <param name="edgeTransparentSize">周边透明区域大小</param>
        /// <param name="size">二维码大小</param>
        /// <param name="backgroundColor">背景颜色</param>
        /// <param name="foregroundColor">前景颜色</param>
        /// <param name="saveFileName">保存的文件名</param>
        /// <param name="correctionLever">二维码的纠正等级</param>
        /// <param name="newBitmap">创建出来的位图对象</param>
        public Boolean GenerateQR(String qrData, int edgeTransparentSize, int size, Color backgroundColor, Color foregroundColor, String saveFileName, int correctionLever, ref Bitmap newBitmap)
        {
            // The pixels per module come from integer division of the requested edge length: a
            // size of 290 gives 10, and a size of 100 gives 3.
            int pixelsPerModule = size / 29;

            // Any size under 29 divides to 0, so the value is raised to 1 to keep every module at
            // least one pixel wide.
            pixelsPerModule = pixelsPerModule > 1 ? pixelsPerModule : 1;

            using (QRCodeGenerator qrGenerator = new QRCodeGenerator())
            {
                // correctionLever is cast straight to ECCLevel, so it must be a value of that
                // enum. The -1 version lets QRCoder pick the version from the data length.
                using (QRCodeData qrCodeData = qrGenerator.CreateQrCode(qrData, (QRCodeGenerator.ECCLevel)(correctionLever), false, false, QRCodeGenerator.EciMode.Default, -1))
                {
                    using (QRCoder.QRCode qrCode = new QRCoder.QRCode(qrCodeData))
                    {
                        // The bitmap's real size depends on the data length and pixelsPerModule,
                        // not on size, so it is resized later when it is returned. QRCoder takes the
                        // dark (module) colour first, then the light one.
                        using (Bitmap initBitmap = qrCode.GetGraphic(pixelsPerModule, foregroundColor, backgroundColor, true))
                        {
                            // SetTransparentEdges returns a new bitmap and leaves initBitmap
                            // unchanged, so each one needs its own using block.
                            using (Bitmap finallyBitmap = this.SetTransparentEdges(initBitmap, edgeTransparentSize))
                            {
                                // When a file name is given, the image is saved at its rendered
                                // size and newBitmap is left as the caller passed it. A resized
                                // copy is made only when there is no file name.
                                if (!String.IsNullOrEmpty(saveFileName))
                                {
                                    // 保存图片
                                    finallyBitmap.Save(saveFileName);
                                }
                                else
                                {
                                    // The resized copy is assigned to the ref parameter before
                                    // finallyBitmap is disposed at the end of its using block.
                                    newBitmap = KImage.ResizeImage(finallyBitmap, size, size);
                                }
                            }
                        }
                    }
                }
            }
            // Every path that does not throw returns true. Failures in QRCoder or in saving reach
            // the caller as exceptions.
            return true;
        }

        /// <summary>
        /// 设置位图绘画，四周透明
        /// </summary>
        /// <param name="bitmap">待设置的位图对象</param>
        /// <param name="borderWidth">设置位图四周的数据宽度</param>
        /// <returns>设置透明之后的位图对象</returns>
        public Bitmap SetTransparentEdges(Bitmap bitmap, int borderWidth = 4)
        {
            // Copies the source into a new bitmap of the same size, then visits every pixel and
            // clears any pixel within borderWidth of an edge. For example, with a 100×100 image
            // and borderWidth 4, columns and rows 0–3 and 96–99 become transparent. A borderWidth
            // of 0 or less clears nothing, and a borderWidth of half the width or more clears the
            // whole image. The caller owns both the input and the returned bitmap.
            int width = bitmap.Width;
            int height = bitmap.Height;

            // The two-argument Bitmap constructor creates a 32-bit ARGB image, which is what
            // allows the cleared pixels to hold Color.Transparent.
            Bitmap newBitmap = new Bitmap(width, height);
            using (Graphics graphics = Graphics.FromImage(newBitmap))
            {
                graphics.DrawImage(bitmap, 0, 0);
            }

            // 遍历图片的每个像素
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    // 如果像素在边缘宽度范围内，将其设置为透明
                    if (x < borderWidth || x >= width - borderWidth || y < borderWidth || y >= height - borderWidth)
                    {
                        // SetPixel is called once for each border pixel. The inner pixels keep the
                        // colours copied by DrawImage above.
                        newBitmap.SetPixel(x, y, Color.Transparent);
                    }
                }
            }
            return newBitmap;
        }

        /// <summary>
        /// 识别二维码
        /// </summary>
        /// <param name="bitmap">待识别的二维码位图</param>
        public String IdentifyQRCode(Bitmap bitmap)
        {
            // Decodes whatever code the reader finds in the bitmap, with UTF-8 given as the
            // character set hint, and returns null when nothing is recognised.
            ZXing.BarcodeReader barcodeReader = new ZXing.BarcodeReader();
            barcodeReader.Options.CharacterSet = "UTF-8";
            ZXing.Result result = barcodeReader.Decode(bitmap);
            if (result == null)
            {
                return null;
            }

            return result.Text;
        }
    }
}
