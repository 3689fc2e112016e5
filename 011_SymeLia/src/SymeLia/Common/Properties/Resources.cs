/*
 * Exposes the split_row_col preview images as properties that delegate through Get to
 * KResources.Resources.GetResource, turning a missing file into null.
 */
using System.Drawing;
using System.IO;
using SymeLia.Common.KResources;

namespace SymeLia.Common.Properties
{
    /// <summary>
    /// 对话框预览图：取 KResources.Resources 中的同名图片，图片文件不存在时为 null（不显示预览）。
    /// </summary>
    public static class Resources
    {
        public static Bitmap split_row_col_1
        {
            get { return Get(ResourcePathNameDict.split_row_col_1); }
        }

        public static Bitmap split_row_col_2
        {
            get { return Get(ResourcePathNameDict.split_row_col_2); }
        }

        public static Bitmap split_row_col_3
        {
            get { return Get(ResourcePathNameDict.split_row_col_3); }
        }

        public static Bitmap split_row_col_4
        {
            get { return Get(ResourcePathNameDict.split_row_col_4); }
        }

        private static Bitmap Get(ResourcePathNameDict name)
        {
            try
            {
                return KResources.Resources.GetResource(name);
            }
            catch (FileNotFoundException)
            {
                // Only FileNotFoundException becomes null; other failures, such as an invalid
                // image file, still propagate. Nothing is cached here, so a missing file is
                // checked again on every property read.
                return null;
            }
        }
    }
}
