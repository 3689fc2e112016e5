/*
 * A WPF dialog for splitting one PDF file into several files saved in a chosen folder. Once the
 * window has loaded it sets its title and attaches the button handlers, and the finalizer detaches
 * them again. Two browse buttons fill the file and folder text boxes. The OK button checks both
 * paths, then passes the raw text of either the per-page box or the custom box to
 * KPdf4PdfSharpImpl.SplitPDF, depending on which radio button is checked. A progress bar replaces
 * the status text while the split runs.
 */
using SymeLia.Common;
using SymeLia.WpfApp.Common;
using SymeLia.WpfApp.Common.pdfmodel;
using log4net;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace SymeLia.WpfApp.FrontEnd.KPdf
{
    /// <summary>
    /// KPdfSplit.xaml 的交互逻辑
    /// </summary>
    public partial class KPdfSplit : Window, Common.IKWindowBase
    {
        /// <summary>
        /// The logger is named after this class, which is found through reflection.
        /// </summary>
        private static readonly ILog s_log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public KPdfSplit()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Detaches the same four Click handlers that InitControlEvents attaches.
        /// </summary>
        ~KPdfSplit()
        {
            btnPdfFile.Click -= BtnPdfFile_Click;
            btnPdfDir.Click -= BtnPdfDir_Click;
            btnOk.Click -= BtnOk_Click;
            btnCancel.Click -= BtnCancel_Click;
        }
        /// <summary>
        /// The buttons only get their Click handlers here, so they do nothing until the window has
        /// loaded.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            KWindowBase.SetTitle(this);
            this.InitAll();
        }

        public void InitAll()
        {
            // Control values are set before the events are attached.
            this.InitControlsValue();
            this.InitControlEvents();
        }
        public void InitControlEvents()
        {
            this.btnPdfFile.Click += BtnPdfFile_Click;
            this.btnPdfDir.Click += BtnPdfDir_Click;
            this.btnOk.Click += BtnOk_Click;
            this.btnCancel.Click += BtnCancel_Click;
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            // These checks look at the untrimmed text, so a path of only spaces gets past them.
            // Trimmed, it becomes "", and File.Exists("") is false, so the "does not exist"
            // message is shown.
            if (string.IsNullOrEmpty(txtPdfFile.Text))
            {
                LANLAVAN.Melretro.KLocalhost.MessageBoxExt.Show("要拆分的pdf文件不能为空！");
                return;
            }
            if (string.IsNullOrEmpty(txtPdfDir.Text))
            {
                LANLAVAN.Melretro.KLocalhost.MessageBoxExt.Show("拆分后保存的文件夹为空！");
                return;
            }
            try
            {
                this.txt_state.Visibility = Visibility.Hidden;
                this.progressbar.Visibility = Visibility.Visible;
                var file = this.txtPdfFile.Text.Trim();
                var dir = this.txtPdfDir.Text.Trim();

                // An early return inside the try still runs the finally block, which hides the
                // progress bar and shows the status text again.
                if (!System.IO.File.Exists(file))
                {
                    LANLAVAN.Melretro.KLocalhost.MessageBoxExt.Show("要拆分的文件不存在！");
                    return;
                }
                if (!System.IO.Directory.Exists(dir))
                {
                    LANLAVAN.Melretro.KLocalhost.MessageBoxExt.Show("拆分后存放的文件夹不存在！");
                    return;
                }

                // If the per-page option is not checked, custom mode is used. The box's text is
                // passed unparsed, and SplitPDF decides how to read it.
                if (this.rad_per_page.IsChecked.Value)
                {
                    KPdf4PdfSharpImpl.SplitPDF(file, dir, SplitPdfType.PerPage, this.txt_per_page.Text);
                }
                else
                {
                    KPdf4PdfSharpImpl.SplitPDF(file, dir, SplitPdfType.CustmoPage, this.txt_custom_page.Text);
                }

                // The dialog closes only when the split returns normally. On an exception the
                // error is logged, shown to the user, and the window stays open.
                this.txt_state.Text = "拆分完成！";
                this.Close();
            }
            catch (Exception ex)
            {
                // The exception is logged and its message is shown to the user.
                s_log.Error(ex);
                this.txt_state.Text = "拆分失败！";
                LANLAVAN.Melretro.KLocalhost.MessageBoxExt.Show("拆分失败：" + ex.Message);
            }
            finally
            {
                this.progressbar.Visibility = Visibility.Hidden;
                this.txt_state.Visibility = Visibility.Visible;
            }
        }
        private void BtnPdfDir_Click(object sender, RoutedEventArgs e)
        {
            // Any result other than Cancel takes SelectedPath.
            var openFileDialog = new System.Windows.Forms.FolderBrowserDialog
            {
                Description = "选择拆分后保存的文件夹"
            };
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
            {
                return;
            }
            this.txtPdfDir.Text = openFileDialog.SelectedPath.Trim();
        }

        private void BtnPdfFile_Click(object sender, RoutedEventArgs e)
        {
            // There is only one filter entry, so the join returns it unchanged. FilterIndex counts
            // from 1, so 1 selects it.
            List<string> list = new List<string>()
            {
                "Pdf格式 (*.pdf)|*.pdf"
            };

            OpenFileDialog openFileDialog = new OpenFileDialog
            {
                Filter = string.Join("|", list.ToArray()),
                FilterIndex = 1,
                Title = "选择要转换的pdf文件",
                Multiselect = false
            };

            // ShowDialog returns a nullable bool, which is true only when the user confirms a
            // file.
            if (openFileDialog.ShowDialog().Value)
            {
                this.txtPdfFile.Text = openFileDialog.FileName;
            }
        }

        /// <summary>
        /// InitAll calls this before attaching events. It has no body, so no control values are
        /// preset.
        /// </summary>
        public void InitControlsValue()
        {

        }
        public void InitSelectDir4ExcelType()
        {

        }
        public void InitSelectRange()
        {

        }
        public void SetToolTip()
        {

        }
        private void Hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            KWindowBase.NaviagteHowToUse();
            // Marking the event handled keeps the hyperlink's own navigation from running after
            // the help page is opened.
            e.Handled = true;
        }
    }
}
