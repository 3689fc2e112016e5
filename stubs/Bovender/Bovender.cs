// Stands in for Bovender (Bovender.Unmanaged), which no package registry here serves.
// Only the members the add-in calls: loading native DLLs, drawing a metafile onto a bitmap
// (handed on to System.Drawing), reading the clipboard's enhanced metafile and copying it to a file
// (Windows user32/gdi32), and unit conversion.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using FreeImageAPI;
using SymeLia.WpfApp.Common.HighDefinitionExportPicture;

namespace Bovender.Unmanaged
{
    /// <summary>按路径加载、卸载本机 DLL（只在 Windows 上，文件存在时）</summary>
    public class DllManager
    {
        private IntPtr m_handle = IntPtr.Zero;

        public void LoadDll(string path)
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT && File.Exists(path))
            {
                m_handle = Pinvoke.LoadLibrary(path);
            }
        }

        public void UnloadDll(string path)
        {
            if (m_handle != IntPtr.Zero)
            {
                Pinvoke.FreeLibrary(m_handle);
                m_handle = IntPtr.Zero;
            }
        }
    }

    /// <summary>把矢量图（图元文件）画到 width×height 像素的位图上</summary>
    public class TiledBitmap : IDisposable
    {
        private readonly int m_width;
        private readonly int m_height;
        private FreeImageBitmap m_bitmap;

        public TiledBitmap(int width, int height)
        {
            m_width = width;
            m_height = height;
        }

        public FreeImageBitmap CreateFreeImageBitmap(Metafile metafile, Transparency transparency)
        {
            var bitmap = new Bitmap(m_width, m_height, PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(transparency == Transparency.TransparentCanvas ? Color.Transparent : Color.White);
                g.DrawImage(metafile, 0, 0, m_width, m_height);
            }
            m_bitmap = new FreeImageBitmap(bitmap);
            return m_bitmap;
        }

        public void Dispose()
        {
            if (m_bitmap != null)
            {
                m_bitmap.Dispose();
                m_bitmap = null;
            }
        }
    }

    /// <summary>占用系统剪贴板，读取其中的增强型图元文件</summary>
    public class WorkingClipboard : IDisposable
    {
        private const uint CF_ENHMETAFILE = 14;
        private readonly bool m_isOpen;

        public WorkingClipboard()
        {
            m_isOpen = Pinvoke.OpenClipboard(IntPtr.Zero);
        }

        public Metafile GetMetafile()
        {
            if (!m_isOpen)
            {
                throw new InvalidOperationException("剪贴板被占用");
            }
            IntPtr handle = Pinvoke.GetClipboardData(CF_ENHMETAFILE);
            if (handle == IntPtr.Zero)
            {
                throw new InvalidOperationException("剪贴板里没有图元文件");
            }
            // 复制一份：剪贴板里的句柄归剪贴板所有
            return new Metafile(Pinvoke.CopyEnhMetaFile(handle, null), true);
        }

        public void Dispose()
        {
            if (m_isOpen)
            {
                Pinvoke.CloseClipboard();
            }
        }
    }

    public static class Pinvoke
    {
        [DllImport("kernel32", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern IntPtr LoadLibrary(string path);

        [DllImport("kernel32", SetLastError = true)]
        public static extern bool FreeLibrary(IntPtr handle);

        [DllImport("user32", SetLastError = true)]
        public static extern bool OpenClipboard(IntPtr owner);

        [DllImport("user32", SetLastError = true)]
        public static extern bool CloseClipboard();

        [DllImport("user32", SetLastError = true)]
        public static extern IntPtr GetClipboardData(uint format);

        /// <summary>复制图元文件；fileName 为 null 时复制到内存，否则写入文件</summary>
        [DllImport("gdi32", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern IntPtr CopyEnhMetaFile(IntPtr handle, string fileName);

        [DllImport("gdi32", SetLastError = true)]
        public static extern bool DeleteEnhMetaFile(IntPtr handle);
    }

    public static class UnitsExtensions
    {
        /// <summary>长度换算：value 从 from 单位换到 to 单位（1 in = 72 pt = 25.4 mm）</summary>
        public static double ConvertTo(this Unit from, double value, Unit to)
        {
            return value * PointsPer(from) / PointsPer(to);
        }

        private static double PointsPer(Unit unit)
        {
            switch (unit)
            {
                case Unit.Inch:
                    return 72;
                case Unit.Millimeter:
                    return 72 / 25.4;
                default:
                    return 1;
            }
        }
    }

    public static class ObjectExtensions
    {
        /// <summary>选中宿主对象（如图表对象）</summary>
        public static void Select(this object item)
        {
            ((dynamic)item).Select();
        }
    }
}
