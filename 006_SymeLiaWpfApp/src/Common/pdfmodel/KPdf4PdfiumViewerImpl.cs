/*
 * Renders each page of a PDF to a PNG named Page_1.png, Page_2.png and so on, creating the output
 * directory when it is missing. RenderPageToBitmap does the drawing, and the caller disposes each
 * bitmap after saving it.
 */
using System.Drawing;

namespace SymeLia.WpfApp.Common.pdfmodel
{
    public class KPdf4PdfiumViewerImpl
    {
        // 将PDF转换为图像
        public static void ConvertPdfToImages(string pdfPath, string outputDirectory, int dpi)
        {
            if (!System.IO.Directory.Exists(outputDirectory))
            {
                System.IO.Directory.CreateDirectory(outputDirectory);
            }

            using (var document = PdfiumViewer.PdfDocument.Load(pdfPath))
            {
                for (int i = 0; i < document.PageCount; i++) {
                    using (Bitmap bitmap = RenderPageToBitmap(document, i, dpi))
                    {
                        string outputPath = System.IO.Path.Combine(outputDirectory, $"Page_{i + 1}.png");
                        bitmap.Save(outputPath, System.Drawing.Imaging.ImageFormat.Png);
                    }
                }
            }
        }

        // 渲染PDF页面为Bitmap
        private static Bitmap RenderPageToBitmap(PdfiumViewer.PdfDocument document, int pageIndex, int dpi)
        {
            SizeF sizeF = document.PageSizes[pageIndex];
            // Page sizes are in points, 72 per inch, so pixels = points × dpi / 72, truncated.
            // Example: a 595-point-wide page at 150 dpi gives 89250 / 72 = 1239.58, so 1239
            // pixels.
            int widthInPixels = (int)(sizeF.Width * dpi / 72);
            int heightInPixels = (int)(sizeF.Height * dpi / 72);

            Bitmap bitmap = new Bitmap(widthInPixels, heightInPixels);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                // The white fill shows through wherever the rendered page image is transparent.
                graphics.Clear(Color.White);

                // Render PDF page to Bitmap using PdfiumViewer
                using (Image pdfImage = document.Render(pageIndex, widthInPixels, heightInPixels, dpi, dpi, true))
                {
                    graphics.DrawImage(pdfImage, 0, 0, widthInPixels, heightInPixels);
                }
            }

            // The caller owns the returned bitmap and must dispose it.
            return bitmap;
        }
    }
}
