// Stands in for PdfiumViewer (PdfiumViewer.PdfDocument), which no package registry here serves.
// Only the members the add-in calls. The rendering is handed on to Docnet.Core (PDFium); pages come
// back as 32-bit BGRA pixels and are returned as a System.Drawing.Bitmap.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using Docnet.Core;
using Docnet.Core.Models;

namespace PdfiumViewer
{
    public class PdfDocument : IDisposable
    {
        private readonly string m_path;

        static PdfDocument()
        {
            PreloadPdfium();
        }

        private PdfDocument(string path)
        {
            m_path = path;
            var sizes = new List<SizeF>();
            // 比例 1.0 时 PDFium 的像素数即页面的磅数（72 dpi）
            using (var reader = DocLib.Instance.GetDocReader(path, new PageDimensions(1.0)))
            {
                for (int i = 0; i < reader.GetPageCount(); i++)
                {
                    using (var page = reader.GetPageReader(i))
                    {
                        sizes.Add(new SizeF(page.GetPageWidth(), page.GetPageHeight()));
                    }
                }
            }
            PageSizes = sizes.AsReadOnly();
        }

        public static PdfDocument Load(string path)
        {
            return new PdfDocument(path);
        }

        /// <summary>页数</summary>
        public int PageCount
        {
            get { return PageSizes.Count; }
        }

        /// <summary>每页的大小（磅）</summary>
        public IList<SizeF> PageSizes { get; private set; }

        /// <summary>
        /// 把一页渲染成 width×height 像素的图片（透明背景）。大小已由 width/height 给出，dpiX/dpiY 不再参与；
        /// forPrinting 只影响 PDFium 的注释绘制，这里不区分。
        /// </summary>
        public Image Render(int page, int width, int height, float dpiX, float dpiY, bool forPrinting)
        {
            double scale = width / (double)PageSizes[page].Width;
            using (var reader = DocLib.Instance.GetDocReader(m_path, new PageDimensions(scale)))
            using (var pageReader = reader.GetPageReader(page))
            {
                int w = pageReader.GetPageWidth();
                int h = pageReader.GetPageHeight();
                byte[] bgra = pageReader.GetImage();
                Bitmap bitmap = new Bitmap(w, h, PixelFormat.Format32bppArgb);
                BitmapData data = bitmap.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
                try
                {
                    for (int y = 0; y < h; y++)
                    {
                        Marshal.Copy(bgra, y * w * 4, data.Scan0 + y * data.Stride, w * 4);
                    }
                }
                finally
                {
                    bitmap.UnlockBits(data);
                }
                return bitmap;
            }
        }

        public void Dispose()
        {
        }

        [DllImport("libdl.so.2")]
        private static extern IntPtr dlopen(string fileName, int flags);

        /// <summary>
        /// Mono looks for libpdfium.so only next to Docnet.Core.dll, which is not the program folder when
        /// assemblies are shadow-copied; loading it once from the program folder lets that lookup find it.
        /// </summary>
        private static void PreloadPdfium()
        {
            if (Environment.OSVersion.Platform != PlatformID.Unix)
            {
                return;
            }
            foreach (string dir in new[] { AppDomain.CurrentDomain.BaseDirectory, System.IO.Path.GetDirectoryName(new Uri(typeof(PdfDocument).Assembly.CodeBase).LocalPath) })
            {
                string file = System.IO.Path.Combine(dir, "libpdfium.so");
                if (System.IO.File.Exists(file) && dlopen(file, 2 /* RTLD_NOW */) != IntPtr.Zero)
                {
                    return;
                }
            }
        }
    }
}
