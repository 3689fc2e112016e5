// Stands in for FreeImage.NET (namespace FreeImageAPI), which no package registry here serves.
// Only the members the add-in calls. The image work is handed on to System.Drawing (GDI+):
// colour depth conversion, the 1-bpp palette, resolution, and saving as PNG or TIFF.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

namespace FreeImageAPI
{
    [Flags]
    public enum FREE_IMAGE_COLOR_DEPTH
    {
        FICD_01_BPP_THRESHOLD = 0x101,
        FICD_08_BPP = 0x8,
        FICD_32_BPP = 0x20,
        FICD_FORCE_GREYSCALE = 0x200,
    }

    public enum FREE_IMAGE_FORMAT
    {
        FIF_PNG = 13,
        FIF_TIFF = 18,
    }

    [Flags]
    public enum FREE_IMAGE_SAVE_FLAGS
    {
        DEFAULT = 0,
        PNG_Z_BEST_COMPRESSION = 0x0009,
        PNG_INTERLACED = 0x0200,
        TIFF_CMYK = 0x0001,
        TIFF_LZW = 0x4000,
        TIFF_CCITTFAX4 = 0x2000,
    }

    public struct RGBQUAD
    {
        public RGBQUAD(Color color)
        {
            Color = color;
        }

        public Color Color { get; private set; }
    }

    /// <summary>调色板（1 位、8 位图片）；改动写回图片</summary>
    public class Palette
    {
        private readonly FreeImageBitmap m_owner;

        internal Palette(FreeImageBitmap owner)
        {
            m_owner = owner;
        }

        public void SetValue(RGBQUAD value, int index)
        {
            ColorPalette palette = m_owner.Bitmap.Palette;
            if (index < palette.Entries.Length)
            {
                palette.Entries[index] = value.Color;
                m_owner.Bitmap.Palette = palette;
            }
        }
    }

    public class FreeImageBitmap : IDisposable
    {
        public FreeImageBitmap(Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        internal Bitmap Bitmap { get; private set; }

        public Palette Palette
        {
            get { return new Palette(this); }
        }

        /// <summary>写入图片说明（TIFF/PNG 的 ImageDescription）</summary>
        public string Comment { get; set; }

        public void ConvertColorDepth(FREE_IMAGE_COLOR_DEPTH depth)
        {
            Bitmap source = Bitmap;
            Bitmap result;
            if (depth == FREE_IMAGE_COLOR_DEPTH.FICD_01_BPP_THRESHOLD)
            {
                // 阈值 128：亮度低于它的像素为黑（调色板 0），其余为白（调色板 1）
                result = new Bitmap(source.Width, source.Height, PixelFormat.Format1bppIndexed);
                BitmapData data = result.LockBits(new Rectangle(0, 0, result.Width, result.Height), ImageLockMode.WriteOnly, PixelFormat.Format1bppIndexed);
                byte[] row = new byte[data.Stride];
                for (int y = 0; y < source.Height; y++)
                {
                    Array.Clear(row, 0, row.Length);
                    for (int x = 0; x < source.Width; x++)
                    {
                        if (Luminance(source.GetPixel(x, y)) >= 128)
                        {
                            row[x >> 3] |= (byte)(0x80 >> (x & 7));
                        }
                    }
                    System.Runtime.InteropServices.Marshal.Copy(row, 0, data.Scan0 + y * data.Stride, row.Length);
                }
                result.UnlockBits(data);
            }
            else
            {
                // Every depth other than the 1-bpp threshold, FICD_08_BPP included, comes out as
                // 32-bit ARGB in this stub, grey only when FICD_FORCE_GREYSCALE is set, unlike
                // FreeImage, which gives an 8-bit image for FICD_08_BPP.
                bool grey = (depth & FREE_IMAGE_COLOR_DEPTH.FICD_FORCE_GREYSCALE) != 0;
                result = new Bitmap(source.Width, source.Height, PixelFormat.Format32bppArgb);
                for (int y = 0; y < source.Height; y++)
                {
                    for (int x = 0; x < source.Width; x++)
                    {
                        Color c = source.GetPixel(x, y);
                        if (grey)
                        {
                            int l = Luminance(c);
                            c = Color.FromArgb(c.A, l, l, l);
                        }
                        result.SetPixel(x, y, c);
                    }
                }
            }
            result.SetResolution(source.HorizontalResolution, source.VerticalResolution);
            source.Dispose();
            Bitmap = result;
        }

        public void SetResolution(int xDpi, int yDpi)
        {
            Bitmap.SetResolution(xDpi, yDpi);
        }

        public void Save(string filename, FREE_IMAGE_FORMAT format, FREE_IMAGE_SAVE_FLAGS flags)
        {
            if (!string.IsNullOrEmpty(Comment))
            {
                // PropertyItem 没有公开的构造函数
                var item = (PropertyItem)FormatterServices.GetUninitializedObject(typeof(PropertyItem));
                item.Id = 0x010E; // ImageDescription
                item.Type = 2;    // ASCII
                item.Value = Encoding.UTF8.GetBytes(Comment + "\0");
                item.Len = item.Value.Length;
                try
                {
                    Bitmap.SetPropertyItem(item);
                }
                catch (Exception)
                {
                    // 有的格式/平台不支持写说明，不影响图片本身
                }
            }

            // The PNG flags, PNG_Z_BEST_COMPRESSION and PNG_INTERLACED, are ignored in this stub,
            // unlike FreeImage, which applies them when it writes the file.
            if (format == FREE_IMAGE_FORMAT.FIF_PNG)
            {
                Bitmap.Save(filename, ImageFormat.Png);
                return;
            }

            ImageCodecInfo tiff = ImageCodecInfo.GetImageEncoders().First(codec => codec.FormatID == ImageFormat.Tiff.Guid);
            // Only TIFF_CCITTFAX4 and TIFF_LZW are read here, and TIFF_CMYK is ignored, unlike
            // FreeImage, which writes CMYK data when that flag is set.
            EncoderValue compression = (flags & FREE_IMAGE_SAVE_FLAGS.TIFF_CCITTFAX4) != 0 ? EncoderValue.CompressionCCITT4
                : (flags & FREE_IMAGE_SAVE_FLAGS.TIFF_LZW) != 0 ? EncoderValue.CompressionLZW : EncoderValue.CompressionNone;
            using (var parameters = new EncoderParameters(1))
            {
                parameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Compression, (long)compression);
                Bitmap.Save(filename, tiff, parameters);
            }
        }

        public void Dispose()
        {
            Bitmap.Dispose();
        }

        private static int Luminance(Color c)
        {
            return (c.R * 299 + c.G * 587 + c.B * 114) / 1000;
        }
    }
}
