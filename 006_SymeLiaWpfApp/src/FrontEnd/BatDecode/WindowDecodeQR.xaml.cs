/*
 * A WPF window that decodes QR codes and writes the results into a chosen output range. The input
 * is either a selected range or a list of image files, picked with radio buttons that uncheck each
 * other. Files are added with a dialog or by drag and drop, and kept in m_fileCollection, which
 * the list box mirrors. On OK, the inputs are checked, then the work goes to DecodeQRImpl, which
 * drives the progress bar through two delegates pointing back at this window.
 */
using kProgressBar = SymeLia.WpfApp.Common.kProgressBar;
using SymeLia.Common;
using SymeLia.Common.Units;
using SymeLia.Common.WPF;
using SymeLia.WpfApp.Common;
using SymeLia.WpfApp.Common.Bardecode;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace SymeLia.WpfApp.FrontEnd.BatDecode
{
    /// <summary>
    /// WindowDecodeQR.xaml 的交互逻辑
    /// </summary>
    public partial class WindowDecodeQR : Window, IKWindowBase
    {
        /// <summary>
        /// Each CustomSelectRegion links a text box, an image and a button from the XAML; they are
        /// created in InitSelectRange, and Btn_Ok_Click reads the chosen ranges from them with
        /// GetSelectRange.
        /// </summary>
        private SymeLia.Common.WPF.CustomSelectRegion m_inputSelectRegion;
        private SymeLia.Common.WPF.CustomSelectRegion m_outputSelectRegion;
        #region 成员变量

        /// <summary>
        /// Step counter for the progress bar; SetProgressBarMaxValue resets it and
        /// UpdateProgressBar advances it.
        /// </summary>
        private int m_currentVal = 0;


        //文件与多区域输入源是一种互斥选项
        List<string> m_fileCollection = null;


        #endregion
        #region 构造函数
        public WindowDecodeQR()
        {
            InitializeComponent();
        }

        /// <summary>
        /// InitAll subscribes the handlers before m_fileCollection exists, so until this method
        /// finishes the list is null; the handlers only use it after user action.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            KWindowBase.SetTitle(this);

            InitAll();
            m_fileCollection = new List<string>();

        }

        #endregion

        #region help
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Unsubscribes the handlers InitControlEvents attached, on the UI thread as the window closes.
            DeleteControlEvents();
        }
        /// <summary>
        /// Marking the event handled stops the hyperlink from navigating to its own target;
        /// KWindowBase does the navigation instead.
        /// </summary>
        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            KWindowBase.NaviagteHowToUse();
            e.Handled = true;
        }

        #endregion


        #region Init
        /// <summary>
        /// The regions are built before the events are wired, so the OK handler always finds both
        /// m_inputSelectRegion and m_outputSelectRegion set.
        /// </summary>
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

        private void DeleteControlEvents()
        {
            radRegion.Checked -= RadRegion_Checked;
            radFiles.Checked -= RadFiles_Checked;

            btnAdd.Click -= BtnAdd_Click;
            btnDeleteSelectFile.Click -= BtnDeleteSelectFile_Click;
            btnDeleteAll.Click -= BtnDeleteAll_Click;

            btn_Ok.Click -= Btn_Ok_Click;
            btn_Cancel.Click -= Btn_Cancel_Click;
        }
        #endregion





        #region 退出按钮
        /// <summary>
        /// Setting both image sources to null drops the window's references to the loaded images
        /// before the forced collection and finalizer wait.
        /// </summary>
        private void Btn_Cancel_Click(object sender, RoutedEventArgs e)
        {
            imgImport_1.Source = null;
            imgImport_2.Source = null;

            GC.Collect();
            GC.WaitForPendingFinalizers();

            Close();

        }
        #endregion


        #region 解码二维码

        private void Btn_Ok_Click(object sender, RoutedEventArgs e)
        {

            // The checks run in order and the first failure shows a message and returns, so
            // nothing is decoded on bad input.
            if (radRegion.IsChecked.Value && m_inputSelectRegion.GetSelectRange() == null)
            {
                MessageBoxExt.Show("需要选中要操作的区域！");
                return;
            }
            else if (radFiles.IsChecked.Value && m_fileCollection.Count == 0)
            {
                MessageBoxExt.Show("要操作的文件不能为空！");
                return;
            }
            else if (m_outputSelectRegion.GetSelectRange() == null)
            {
                MessageBoxExt.Show("输出到区域不能为空！");
                return;
            }

            //输入与输出区域数量校验
            if (radFiles.IsChecked.Value)
            {
                // Here each file needs one output cell. For example, 5 files and a 3-cell output
                // range gives 3 < 5, so the user is asked whether to go on; answering No stops
                // here.
                if (m_outputSelectRegion.GetSelectRange().Cells.Count < m_fileCollection.Count)
                {
                    if (MessageBoxExt.Show("输出区域不足，是否继续？", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                        return;
                }
            }
            else
            {
                // In region mode, input cells are compared with output cells instead of files.
                if (m_outputSelectRegion.GetSelectRange().Cells.Count < m_inputSelectRegion.GetSelectRange().Cells.Count)
                {
                    if (MessageBoxExt.Show("输出区域不足，是否继续？", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                        return;
                }
            }


            kProgressBar.InvokeSetProgressBarMaxValue invokeSetProgressBarMaxValue = new kProgressBar.InvokeSetProgressBarMaxValue(SetProgressBarMaxValue);
            kProgressBar.InvokeUpdateProgressBar invokeUpdateProgressBar = new kProgressBar.InvokeUpdateProgressBar(UpdateProgressBar); ;
            // The input range is passed even in file mode, where it may be null; the radFiles flag
            // tells Invoke which source to use.
            var decodeQRImpl = new DecodeQRImpl();

            //按是否图片集、是否单与多区域解析
            decodeQRImpl.Invoke(m_inputSelectRegion.GetSelectRange(),
                m_fileCollection,
                radFiles.IsChecked.Value,
                m_outputSelectRegion.GetSelectRange(),
                CodeType.Bar_QR_Code,
                invokeSetProgressBarMaxValue,
                invokeUpdateProgressBar
                );


            // UpdateProgressBar stops one below the maximum, so once Invoke returns the bar is
            // filled here.
            progressBar.Value = progressBar.Maximum;
        }

        /// <summary>
        /// Called by DecodeQRImpl before the steps begin, so each run starts from zero.
        /// </summary>
        private void SetProgressBarMaxValue(uint maxVal)
        {
            m_currentVal = 0;
            progressBar.Minimum = 0;
            progressBar.Maximum = maxVal;
        }

        private void UpdateProgressBar()
        {
            // Post-increment shows the value before counting. With a maximum of 3, three calls
            // show 0, 1 and 2, and Btn_Ok_Click then sets 3.
            progressBar.Value = m_currentVal++;
        }

        #endregion

        #region 删除文件图片事件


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
        /// The selected entries are first copied as strings, then each one is removed from
        /// m_fileCollection. The list box itself is left alone until UpdateFilesView rebuilds it.
        /// </summary>
        private void DeleteSelectItems()
        {
            System.Collections.Generic.List<string> selectItems = new List<string>();

            foreach (var item in lstFiles.SelectedItems)
            {
                selectItems.Add(item.ToString());
            }


            foreach (var item in selectItems)
            {
                // Remove takes out only the first matching path, so a file added twice loses one
                // copy for each selected entry.
                m_fileCollection.Remove(item);
            }
        }
        #endregion

        #region 导入文件图片
        private void BtnAdd_Click(object sender, RoutedEventArgs e)
        {
            List<String> filefilterList = new List<String>(){
                "所有文件 (*.*)|*.*",
                "图片文件 (*.png;*.jpg;*.jpeg;*.bmp;*.gif;*.tif;*.tiff;*.webp;*.emf;*.svg)|*.png;*.jpg;*.jpeg;*.bmp;*.gif;*.tif;*.tiff;*.webp;*.emf;*.svg",  //图片优先
                "可移植网络图形 (*.png)|*.png",
                "Windows 增强型图元文件 (*.emf)|*.emf",
                "Windows 图元文件 (*.wmf)|*.wmf",
                "Windows 位图 (*.bmp)|*.bmp",
                "JPGE文件交换格式 (*.jpg;*.jpeg)|*.jpg;*.jpeg",
                "可缩放的向量图形 (*.svg)|*.svg",
                "图形交换格式 (*.gif)|*.gif",//兼容wpf内置图像
                "Tag图像的向量图形 (*.tif;*.tiff)|*.tif;*.tiff",//兼容wpf内置图像
            };

            // The filters are joined with "|" into one dialog filter string. FilterIndex counts
            // from 1, so the first entry, all files, is selected at first.
            OpenFileDialog openFileDialog = new OpenFileDialog()
            {
                Filter = String.Join("|", filefilterList.ToArray())
                ,
                FilterIndex = 1
                ,
                Title = "选择要导入的图片（按Ctrl、Shift可多选）"
                ,
                Multiselect = true
            };

            // ShowDialog returns false when the user cancels, and then nothing is added. The view
            // is still refreshed afterwards.
            if (openFileDialog.ShowDialog().Value)
            {
                foreach (var fileName in openFileDialog.FileNames)
                {
                    // Paths are added without checking for duplicates or file types.
                    m_fileCollection.Add(fileName);

                }
            }

            UpdateFilesView();
        }

        /// <summary>
        /// Rebuilds the list box from m_fileCollection and updates the file count, so the
        /// collection is the only source of truth for which files are listed.
        /// </summary>
        private void UpdateFilesView()
        {
            lstFiles.Items.Clear();
            foreach (var file in m_fileCollection)
            {
                lstFiles.Items.Add(file);
            }
            txt_file_count.Text = string.Format("文件数：{0}", m_fileCollection.Count);
        }

        #endregion

        #region 输入区域选择变更
        /// <summary>
        /// The two radio buttons are kept opposite: checking one unchecks the other, and unchecking
        /// one checks the other.
        /// </summary>
        private void RadFiles_Unchecked(object sender, RoutedEventArgs e)
        {
            radRegion.IsChecked = true;
        }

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

        #endregion

        #region 接口IKWindowBase实现

        /// <summary>
        /// Left empty: this window has nothing to set up for these IKWindowBase members.
        /// </summary>
        public void InitControlsValue()
        {
        }

        public void InitSelectDir4ExcelType()
        {
        }

        /// <summary>
        /// The output region gets two extra arguments, null and false, which the input region does
        /// not get.
        /// </summary>
        public void InitSelectRange()
        {
            m_inputSelectRegion = new CustomSelectRegion(this.txtInputRegion, this.imgImport_1, this.btnImport_1, this);
            m_outputSelectRegion = new CustomSelectRegion(this.txtOutputRegion, this.imgImport_2, this.btnImport_2, this, null, false);
        }

        public void SetToolTip()
        {
        }

        #endregion

        #region 拖动事件
        /// <summary>
        /// The copy effect is offered only for file drops; other data keeps the default effect.
        /// </summary>
        private void listBox_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effects = DragDropEffects.Copy;
                e.Handled = true;
            }
        }

        private void listBox_Drop(object sender, DragEventArgs e)
        {
            // Dropped file data comes as an array of paths. Anything that is not an array ends the
            // handler without changes.
            var filePaths = e.Data.GetData(DataFormats.FileDrop) as Array;
            if (filePaths == null)
                return;

            foreach (var filePath in filePaths)
            {
                // Each dropped path is added as it is, so folders and non-image files reach the
                // list as well.
                m_fileCollection.Add(filePath.ToString());
            }
            UpdateFilesView();

            e.Handled = true;
        }

        #endregion


    }
}
