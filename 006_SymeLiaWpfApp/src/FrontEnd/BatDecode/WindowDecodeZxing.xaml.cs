/*
 * Runs a dialog that collects an input worksheet region or a list of image files, plus an output
 * region, and hands them to DecodeQRImpl to decode QR codes. Window_Loaded builds the two region
 * selectors, wires the button and radio handlers, and then creates the file list, so the list only
 * exists once the window has loaded. Adding, dropping and deleting files all change
 * m_fileCollection first and then rebuild the list box from it through UpdateFilesView. During
 * decoding, the decoder reports progress back through the two progress-bar callbacks.
 */
using kProgressBar = SymeLia.WpfApp.Common.kProgressBar;
using SymeLia.Common.WPF;
using SymeLia.WpfApp.Common;
using SymeLia.WpfApp.Common.Bardecode;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Navigation;

namespace SymeLia.WpfApp.FrontEnd.BatDecode
{
    public partial class WindowDecodeZxing : Window, IKWindowBase
    {
        /// <summary>
        /// Selector for the source region, used when the region radio button is chosen.
        /// </summary>
        private SymeLia.Common.WPF.CustomSelectRegion m_inputSelectRegion;
        private SymeLia.Common.WPF.CustomSelectRegion m_outputSelectRegion;
        /// <summary>
        /// Counter used by UpdateProgressBar. SetProgressBarMaxValue resets it to 0 at the start of
        /// each run.
        /// </summary>
        private int m_currentVal;
        /// <summary>
        /// Holds the full paths of the selected files and is the only source the list box is
        /// rebuilt from. Duplicates are allowed, because neither adding nor dropping checks for
        /// them.
        /// </summary>
        private List<string> m_fileCollection;
        public WindowDecodeZxing()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            KWindowBase.SetTitle(this);
            InitAll();
            m_fileCollection = new List<string>();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // Removes the same handlers that InitControlEvents attached.
            radRegion.Checked -= RadRegion_Checked;
            radFiles.Checked -= RadFiles_Checked;
            btnAdd.Click -= BtnAdd_Click;
            btnDeleteSelectFile.Click -= BtnDeleteSelectFile_Click;
            btnDeleteAll.Click -= BtnDeleteAll_Click;
            btn_Ok.Click -= Btn_Ok_Click;
            btn_Cancel.Click -= Btn_Cancel_Click;
            Close();
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            KWindowBase.NaviagteHowToUse();
            e.Handled = true;
        }

        public void InitAll()
        {
            InitSelectRange();
            InitControlEvents();
        }
        public void InitControlEvents()
        {

            radRegion.Checked += RadRegion_Checked;
            radFiles.Checked += RadFiles_Checked;
            btnAdd.Click += BtnAdd_Click;
            btnDeleteSelectFile.Click += BtnDeleteSelectFile_Click;
            btnDeleteAll.Click += BtnDeleteAll_Click;
            btn_Ok.Click += Btn_Ok_Click;
            btn_Cancel.Click += Btn_Cancel_Click;
        }

        private void Btn_Cancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Btn_Ok_Click(object sender, RoutedEventArgs e)
        {
            // The checks run in order: region mode needs an input range, file mode needs at least
            // one file, and both modes need an output range.
            if (radRegion.IsChecked.Value && m_inputSelectRegion.GetSelectRange() == null) {
                LANLAVAN.Melretro.KLocalhost.MessageBoxExt.Show("需要选中要操作的区域！");
                return;
            }

            if (radFiles.IsChecked.Value && m_fileCollection.Count == 0) {
                LANLAVAN.Melretro.KLocalhost.MessageBoxExt.Show("要操作的文件不能为空！");
                return;
            }
            if (m_outputSelectRegion.GetSelectRange()==null)
            {
                LANLAVAN.Melretro.KLocalhost.MessageBoxExt.Show("输出到区域不能为空！");
                return;
            }

            //设置进度条回调委托
            kProgressBar.InvokeSetProgressBarMaxValue invokeSetProgressBarMaxValue = SetProgressBarMaxValue;
            //更新进度条委托
            kProgressBar.InvokeUpdateProgressBar invokeUpdateProgressBar = UpdateProgressBar;
           
            // Both the input range and the file list are always passed, and the radFiles flag
            // travels with them. In file mode the input range may be null.
            var impl = new DecodeQRImpl();
            impl.Invoke(
                m_inputSelectRegion.GetSelectRange(),
                m_fileCollection,
                radFiles.IsChecked.Value,
                m_outputSelectRegion.GetSelectRange(),
                CodeType.Bar_QR_Code,
                invokeSetProgressBarMaxValue,
                invokeUpdateProgressBar
                );
            // UpdateProgressBar sets the value before it increments, so the bar stops one step
            // short. With a maximum of 3 and three updates the values are 0, 1, 2, and this line
            // then sets the bar to 3.
            progressBar.Value = progressBar.Maximum;        //防止进度条设置不到最大值

        }

        #region SetProgressBar
        /// <summary>
        /// Called back by the decoder with the total step count. It resets the counter so a second
        /// run starts again from zero.
        /// </summary>
        private void SetProgressBarMaxValue(uint maxVal)
        {
            m_currentVal = 0;
            progressBar.Minimum = 0;
            progressBar.Maximum = maxVal;
        }

        private void UpdateProgressBar()
        {
            // Post-increment: the first call shows 0 and the n-th call shows n-1.
            progressBar.Value = m_currentVal++;
        }
        #endregion
        private void BtnDeleteAll_Click(object sender, RoutedEventArgs e)
        {
            m_fileCollection.Clear();
            UpdateFilesView();
        }
        private void BtnDeleteSelectFile_Click(object sender, RoutedEventArgs e)
        {
            DeleteSelectItems();
            UpdateFilesView();
        }
        /// <summary>
        /// Copies the selected strings before removing them. Remove drops only the first matching
        /// path, so for a path added twice, one copy goes per selected entry.
        /// </summary>
        private void DeleteSelectItems()
        {
            IList<string> temp = new List<string>();
            foreach (var item in lstFiles.SelectedItems)
            {
                temp.Add(item.ToString());
            }
            foreach (var item in temp)
            {
                m_fileCollection.Remove(item);
            }
        }
        private void BtnAdd_Click(object sender, RoutedEventArgs e)
        {
            // Each entry is a "description|pattern" pair. Joining the entries with "|" gives the
            // alternating format that OpenFileDialog.Filter expects.
            IList<string> filter = new List<string>()
            {
                "所有文件 (*.*)|*.*",
                "图片文件 (*.png;*.jpg;*.jpeg;*.bmp;*.gif;*.tif;*.tiff;*.webp;*.emf;*.svg)|*.png;*.jpg;*.jpeg;*.bmp;*.gif;*.tif;*.tiff;*.webp;*.emf;*.svg",
                "可移植网络图形 (*.png)|*.png",
                "Windows 增强型图元文件 (*.emf)|*.emf",
                "Windows 图元文件 (*.wmf)|*.wmf",
                "Windows 位图 (*.bmp)|*.bmp",
                "JPGE文件交换格式 (*.jpg;*.jpeg)|*.jpg;*.jpeg",
                "可缩放的向量图形 (*.svg)|*.svg",
                "图形交换格式 (*.gif)|*.gif",
                "Tag图像的向量图形 (*.tif;*.tiff)|*.tif;*.tiff"
            };
            OpenFileDialog openFileDialog = new OpenFileDialog
            {
                Filter = String.Join("|", filter.ToArray()),
                FilterIndex = 1,
                Title = "选择要导入的图片（按Ctrl、Shift可多选）",
                Multiselect = true
            };
            // ShowDialog returns a nullable bool. Value is true only when the user confirmed a
            // selection.
            bool r = openFileDialog.ShowDialog().Value;
            if (r)
            {
                foreach (var filePath in openFileDialog.FileNames)
                {
                    m_fileCollection.Add(filePath);
                }
            }
            // Runs even when the dialog is cancelled; the list is simply redrawn unchanged.
            UpdateFilesView();
        }
        /// <summary>
        /// Clears the list box and refills it from m_fileCollection, then updates the file count
        /// label.
        /// </summary>
        private void UpdateFilesView()
        {
            lstFiles.Items.Clear();
            foreach (var item in m_fileCollection)
            {
                lstFiles.Items.Add(item);
            }
            txt_file_count.Text = string.Format("文件数：{0}", m_fileCollection.Count);
        }

        private void RadFiles_Unchecked(object sender, RoutedEventArgs e)
        {
            radRegion.IsChecked = true;
        }

        /// <summary>
        /// Keeps the two mode radio buttons mutually exclusive: checking one clears the other.
        /// </summary>
        private void RadFiles_Checked(object sender, RoutedEventArgs e)
        {
            radRegion.IsChecked = false;
        }

        private void RadRegion_Unchecked(object sender, RoutedEventArgs e)
        {
            radFiles.IsChecked = true;
        }

        private void RadRegion_Checked(object sender, RoutedEventArgs e)
        {
            radFiles.IsChecked = false;
        }

        public void InitControlsValue()
        {
        }

        public void InitSelectDir4ExcelType()
        {
        }

        public void InitSelectRange()
        {
            // The input selector gets the extra arguments null and true. The output selector uses
            // the constructor's defaults.
            m_inputSelectRegion = new CustomSelectRegion(txtInputRegion, imgImport_1, btnImport_1, this,null,true);
            m_outputSelectRegion = new CustomSelectRegion(txtOutputRegion, imgImport_2, btnImport_2, this);
        }

        public void SetToolTip()
        {
        }

        private void listBox_DragEnter(object sender, DragEventArgs e)
        {
            // Shows the copy cursor only for file drops. Other data keeps the default effect.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effects = DragDropEffects.Copy;
                e.Handled = true;
            }
        }

        private void listBox_Drop(object sender, DragEventArgs e)
        {
            // Appends every dropped path unchanged, without filtering by extension, and refreshes
            // the view only when something was dropped.
            string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
            if (files != null && files.Length > 0)
            {

                foreach (string file in files)
                {
                    m_fileCollection.Add(file);
                }
                UpdateFilesView();
            }
            e.Handled = true;
        }
    }
}
