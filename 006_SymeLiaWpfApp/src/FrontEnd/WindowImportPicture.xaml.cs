/*
 * Lets the user pick picture files and a start cell, then packs the form values into an
 * ImportPictureInfo and runs ImportPictureCoreLogic once. The file list is kept in a field between
 * the file dialog and OK. The three combo boxes are filled on load so that their selected indexes
 * can be cast straight to the matching enums. The window closes only after the import call
 * returns.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using SymeLia.Common.WPF;
using SymeLia.WpfApp.Common;
using SymeLia.WpfApp.Common.ImportPicture;

namespace SymeLia.WpfApp
{
    /// <summary>
    /// 批量导入图片：选中的图片按每行张数、行列间隔排进从起始单元格开始的网格
    /// </summary>
    public partial class WindowImportPicture : Window
    {
        private CustomSelectRegion m_firstCell;

        /// <summary>
        /// Starts empty and is replaced wholesale on each confirmed file dialog, so later picks are
        /// never merged with earlier ones.
        /// </summary>
        private List<string> m_files = new List<string>();

        public WindowImportPicture()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            KWindowBase.SetTitle(this);
            // This constructor overload also fills the box with the current selection address.
            m_firstCell = new CustomSelectRegion(txtFirstCell, imgFirstCell, btnFirstCell, this);

            // 顺序与 PictureSizeType、MarkContentType、MarkPositionType 一致
            foreach (var item in new[] { "原图大小", "单元格大小", "按单元格高度缩放", "按单元格宽度缩放", "自定义大小" }) cbxPicSize.Items.Add(item);
            // Index 1 defaults the picture size to cell size.
            cbxPicSize.SelectedIndex = 1;
            foreach (var item in new[] { "完整路径", "文件名和扩展名", "仅文件名" }) cbxMarkContent.Items.Add(item);
            // Index 2 defaults the mark text to the file name only.
            cbxMarkContent.SelectedIndex = 2;
            foreach (var item in new[] { "上方", "下方", "左侧", "右侧", "当前单元格" }) cbxMarkPosition.Items.Add(item);
            // Index 1 defaults the mark position to below.
            cbxMarkPosition.SelectedIndex = 1;
        }

        private void btnFiles_Click(object sender, RoutedEventArgs e)
        {
            using (var dialog = new System.Windows.Forms.OpenFileDialog())
            {
                dialog.Multiselect = true;
                dialog.Filter = "图片|*.jpg;*.jpeg;*.png;*.bmp;*.gif;*.tif;*.tiff|所有文件|*.*";
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // A cancelled dialog keeps the previous list and label.
                    m_files = new List<string>(dialog.FileNames);
                    lblFiles.Text = string.Format("已选择 {0} 个文件", m_files.Count);
                }
            }
            Activate();
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            var firstCell = m_firstCell.GetSelectRange();
            // Both a non-empty file list and a resolvable start region are required before
            // anything is imported.
            if (m_files.Count == 0 || firstCell == null)
            {
                MessageBoxExt.Show("请选择图片文件和起始单元格！", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }

            // Only the top-left cell of the chosen region is the grid origin; choosing B2:D5
            // starts the pictures at B2. The per-line count is parsed as unsigned, so it must be
            // non-negative integer text.
            var info = new ImportPictureInfo()
            {
                Files = m_files,
                ImportFirstRange = firstCell.Cells[1, 1],
                TypoRule = new TypoRule()
                {
                    PerLinePictureCount = Convert.ToUInt32(txtPerLine.Text),
                    RowInterval = Convert.ToInt32(txtRowInterval.Text),
                    ColumnInterval = Convert.ToInt32(txtColumnInterval.Text)
                },
                PictureOption = new PictureOption()
                {
                    PictureSize = (PictureSizeType)cbxPicSize.SelectedIndex,
                    IsAdjustRowHightColWidth = cbxAdjust.IsChecked.Value,
                    DistanceBroder = Convert.ToInt32(txtDistance.Text),
                    LockAspectRatio = cbxLockRatio.IsChecked.Value,
                    CustomWidth = Convert.ToInt32(txtCustomWidth.Text),
                    CustomHeight = Convert.ToInt32(txtCustomHeight.Text)
                },
                MarkInfo = new MarkInfo()
                {
                    IsWriteMark = cbxMark.IsChecked.Value,
                    MarkContent = (MarkContentType)cbxMarkContent.SelectedIndex,
                    MarkPosition = (MarkPositionType)cbxMarkPosition.SelectedIndex
                }
            };

            // Runs the import with the collected settings before the window closes.
            new ImportPictureCoreLogic().Invoke(info);
            Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
