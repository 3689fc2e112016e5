/*
 * Holds the settings for one picture import: the file paths, the grid layout, the sizing options,
 * the mark options and the first target cell.
 */
using Microsoft.Office.Interop.Excel;
using System.Collections.Generic;

namespace SymeLia.WpfApp.Common.ImportPicture
{
    public class ImportPictureInfo
    {
        public ImportPictureInfo()
        {
            // Starts empty rather than null, so the import loops can enumerate it directly.
            Files = new List<string>();
        }

        public List<string> Files { get; set; }

        public TypoRule TypoRule { get; set; }

        public PictureOption PictureOption { get; set; }

        public MarkInfo MarkInfo { get; set; }

        /// <summary>
        /// Every target cell is an offset from this one.
        /// </summary>
        public Range ImportFirstRange { get; set; }
    }

    public class TypoRule
    {
        public uint PerLinePictureCount { get; set; }
        /// <summary>
        /// Empty rows or columns between pictures; each step moves by the interval plus one.
        /// </summary>
        public int RowInterval { get; set; }
        public int ColumnInterval { get; set; }
    }

    public class MarkInfo
    {
        public bool IsWriteMark { get; set; }
        public MarkContentType MarkContent { get; set; }//标记插入内容
        public MarkPositionType MarkPosition { get; set; }
    }

    public class PictureOption
    {
        public PictureSizeType PictureSize { get; set; }
        public bool IsAdjustRowHightColWidth { get; set; }
        public int DistanceBroder { get; set; }
        public bool LockAspectRatio { get; set; }
        public int CustomHeight { get; set; }
        public int CustomWidth { get; set; }
    }

}
