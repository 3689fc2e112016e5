/*
 * Converts a chosen PDF into images at a chosen resolution by running an external helper program
 * on a background worker. The user picks the PDF and the target folder through dialogs. The
 * resolution box is bound two-way to a slider and filtered to digits as it is typed. Pressing OK
 * checks both paths, parses the resolution, packs the inputs into an ArgInfo and starts the
 * worker, whose DoWork launches the helper and throws if it reports anything. The completion
 * handler then swaps the progress bar for a success or failure message.
 */
using SymeLia.Common;
using SymeLia.Common.KExtensions;
using SymeLia.WpfApp.Common;
using SymeLia.WpfApp.FrontEnd.HighDefinitionExportPicture;
using log4net;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Navigation;

namespace SymeLia.WpfApp.FrontEnd.KPdf {
    /// <summary>
    /// Pdf2Image.xaml 的交互逻辑
    /// </summary>
    public partial class Pdf2Image : Window , IKWindowBase {
        private static readonly ILog s_log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Carries the three inputs from the UI thread to DoWork as the worker's single argument.
        /// </summary>
        private class ArgInfo {
            public int dpi { get; set; }
            public string pdfpath { get; set; }
            public string pdfoutpath { get; set; }
        }

        /// <summary>
        /// One worker is shared across every OK press, so IsBusy guards against overlapping runs
        /// and InitWork avoids stacking handlers.
        /// </summary>
        BackgroundWorker backgroundWorker = new BackgroundWorker();

        public Pdf2Image() {
            InitializeComponent();
        }

        /// <summary>
        /// Fresh delegate instances still detach the handlers, because delegate equality compares
        /// target and method, not instance.
        /// </summary>
        ~Pdf2Image() {
            this.btnPdfFile.Click -= new System.Windows.RoutedEventHandler(BtnPdfFile_Click);
            this.btnPdfDir.Click -= new System.Windows.RoutedEventHandler(BtnPdfDir_Click);
            this.btnOk.Click -= new System.Windows.RoutedEventHandler(BtnOk_Click);
            this.btnCancel.Click -= new System.Windows.RoutedEventHandler(BtnCancel_Click);
            this.txtdpi.TextChanged -= new System.Windows.Controls.TextChangedEventHandler(Txtdpi_TextChanged);
        }

        /// <summary>
        /// InitAll attaches Txtdpi_TextChanged before the binding is set, so the slider's initial
        /// value already passes through that filter when it is pushed into the box.
        /// </summary>
        private void Window_Loaded(object sender , RoutedEventArgs e) {
            KWindowBase.SetTitle(this);
            InitAll();
            // PropertyChanged makes each keystroke update the slider at once, instead of waiting
            // for the box to lose focus.
            Binding b = new Binding("Value") { Source = slider, Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged };
            b.ValidationRules.Add(new SliderRangeRule() { Minimum = slider.Minimum, Maximum = slider.Maximum });
            txtdpi.SetBinding(TextBox.TextProperty, b);
        }

        public void InitAll() {
            InitControlsValue();
            InitControlEvents();
        }

        public void InitControlEvents() {
            this.btnPdfFile.Click += new System.Windows.RoutedEventHandler(BtnPdfFile_Click);
            this.btnPdfDir.Click += new System.Windows.RoutedEventHandler(BtnPdfDir_Click);
            this.btnOk.Click += new System.Windows.RoutedEventHandler(BtnOk_Click);
            this.btnCancel.Click += new System.Windows.RoutedEventHandler(BtnCancel_Click);
            this.txtdpi.TextChanged += new System.Windows.Controls.TextChangedEventHandler(Txtdpi_TextChanged);
        }

        /// <summary>
        /// Strips non-digit characters typed at or after the change offset, then clamps the value:
        /// anything above 1200 is replaced by 300, e.g. typing "2000" yields "300". Values below
        /// 72 are replaced by 300 when OK is pressed.
        /// </summary>
        private void Txtdpi_TextChanged(object sender , TextChangedEventArgs e) {
            TextBox it = sender as TextBox;
            TextChange[] array = new TextChange[e.Changes.Count];
            e.Changes.CopyTo(array , 0);
            // Only the first change is inspected, and its offset marks where the newly typed text
            // begins.
            int offset = array[0].Offset;
            if (array[0].AddedLength > 0) {
                // Keeps an unmodified copy of the text, so the loop tests original characters
                // while the builder shrinks.
                char[] text = new char[it.Text.Length];
                it.Text.CopyTo(0 , text , 0 , text.Length);
                StringBuilder stringBuilder = new StringBuilder(new string(text));
                // Walking backwards means a removal at i only shifts positions above i, so lower
                // indices still line up with the copy. For example, "12a4" with offset 2 drops the
                // 'a' and leaves "124".
                for (int i = stringBuilder.Length - 1; i >= offset; i--) {
                    if (text[i] < '0' || text[i] > '9') {
                        stringBuilder = stringBuilder.Remove(i , 1);
                    }
                }
                // Assigning Text re-enters this handler when the value changes. By then the text
                // is all digits, so the nested pass only re-parses it.
                it.Text = stringBuilder.ToString();
                int num;
                // Empty text, or digits beyond int range such as "99999999999", fail to parse and
                // are left as typed. OK then rejects them.
                if (int.TryParse(it.Text , out num)) {
                    if (num > 1200) {
                        txtdpi.Text = 300.ToString();
                        return;
                    }
                    // Round-tripping through int drops leading zeros, so "0300" becomes "300".
                    txtdpi.Text = num.ToString();
                }
            }
        }

        private void BtnCancel_Click(object sender , RoutedEventArgs e) {
            this.Close();
        }

        /// <summary>
        /// Runs the checks in order (file given, file exists, folder given, folder exists) and
        /// stops at the first failure with a message.
        /// </summary>
        private void BtnOk_Click(object sender , RoutedEventArgs e) {
            if (backgroundWorker.IsBusy) {
                return;
            }
            if (string.IsNullOrEmpty(this.txtPdfFile.Text)) {
                MessageBoxExt.Show("需要转换的PDF文件不能为空！");
                return;
            }
            if (!File.Exists(this.txtPdfFile.Text)) {
                MessageBoxExt.Show("需要转换的PDF文件不存在！");
                return;
            }
            if (string.IsNullOrEmpty(this.txtPdfDir.Text)) {
                MessageBoxExt.Show("图片存放的文件夹不能为空！");
                return;
            }
            if (!Directory.Exists(this.txtPdfDir.Text)) {
                MessageBoxExt.Show("图片存放的文件夹不存在！");
                return;
            }
            this.txt_state.Visibility = Visibility.Hidden;
            this.progressbar.Visibility = Visibility.Visible;
            this.progressbar.IsIndeterminate = true;
            KApplication.DoEventsAndClearClipboard(false);
            // TryParse overwrites this with 0 on failure, so 300 only takes effect through the
            // below-72 branch.
            int dpi = 300;
            if (!int.TryParse(txtdpi.Text , out dpi)) {
                MessageBoxExt.Show("要转换的图片的分辨率必须是整数！");
                // Calling the completion handler directly with null arguments hides the progress
                // bar again. The null check on e there allows this call.
                BackgroundWorker_RunWorkerCompleted(null , null);
                return;
            }
            if (dpi < 72) {
                dpi = 300;
            }

            ArgInfo arginfo = new ArgInfo();
            arginfo.dpi = dpi;
            arginfo.pdfpath = txtPdfFile.Text.Trim();
            arginfo.pdfoutpath = txtPdfDir.Text.Trim();

            InitWork();
            // RunWorkerAsync throws if the worker is still busy, so a second OK during a
            // conversion returns early at the top of this handler.
            backgroundWorker.RunWorkerAsync(arginfo);
        }

        /// <summary>
        /// Called before every run. Removing each handler before adding it keeps exactly one
        /// subscription, however many times OK is pressed.
        /// </summary>
        private void InitWork() {
            backgroundWorker.WorkerReportsProgress = true;
            backgroundWorker.DoWork -= DoWork;
            backgroundWorker.DoWork += DoWork;
            backgroundWorker.ProgressChanged -=
                    BgworkChange;
            backgroundWorker.ProgressChanged +=
                    BgworkChange;
            backgroundWorker.RunWorkerCompleted
                    -= BackgroundWorker_RunWorkerCompleted;
            backgroundWorker.RunWorkerCompleted
                    += BackgroundWorker_RunWorkerCompleted;
        }

        /// <summary>
        /// BackgroundWorker raises this on the UI thread, so controls can be touched directly.
        /// e.Error is set when DoWork rethrows.
        /// </summary>
        private void BackgroundWorker_RunWorkerCompleted(object sender , RunWorkerCompletedEventArgs e) {
            this.progressbar.Visibility = Visibility.Collapsed;
            this.txt_state.Visibility = Visibility.Visible;
            if (e != null && e.Error != null) {
                this.txt_state.Text = "图片生成失败！";
                return;
            }
            this.txt_state.Text = "图片生成完成！";
        }

        private void BgworkChange(object sender , ProgressChangedEventArgs e) {
            progressbar.IsIndeterminate = true;
        }

        /// <summary>
        /// Runs on a worker thread. Exceptions are logged and rethrown, so completion reports
        /// the failure.
        /// </summary>
        private void DoWork(object sender , DoWorkEventArgs e) {
            try {
                ArgInfo arginfo = e.Argument as ArgInfo;
                ConvertPdfToImages(arginfo.pdfpath , arginfo.pdfoutpath , arginfo.dpi);
            } catch (Exception ex) {
                s_log.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// Builds a command line such as --pdf2image "in.pdf" "out" 300. The quotes keep paths
        /// containing spaces as single arguments.
        /// </summary>
        private void ConvertPdfToImages(string pdfFile , string pdfoputDir , int dpi) {
            string toolpath = Path.Combine(ExcelToolsInfo.GetToolPath() , "KWrapper32.exe");
            string arg = string.Format("{0} \"{1}\" \"{2}\" {3}" , "--pdf2image" , pdfFile , pdfoputDir
                , dpi);

            // The output is redirected so the helper's messages can be read. This requires
            // UseShellExecute to be false.
            ProcessStartInfo info = new ProcessStartInfo(toolpath , arg)
            {
                UseShellExecute = false ,
                RedirectStandardInput = false ,
                RedirectStandardOutput = true ,
                CreateNoWindow = true ,
                WorkingDirectory = ExcelToolsInfo.GetToolPath()
            };
            Process p = new Process { StartInfo = info };
            p.Start();
            // Reads all of stdout before waiting; waiting first could block if the helper fills
            // the output pipe. The helper prints nothing on success and prints its error
            // otherwise, still exiting with 0.
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            // Failure is either a non-zero exit or any non-whitespace output. The exception
            // travels through DoWork into e.Error.
            if (p.ExitCode != 0 || output.Trim().Length > 0) {
                throw new InvalidOperationException("KWrapper32.exe exited with code " + p.ExitCode + ": " + output);
            }
        }

        /// <summary>
        /// Only Cancel is treated as no choice, and any other result overwrites the folder box with
        /// the trimmed selection.
        /// </summary>
        private void BtnPdfDir_Click(object sender , RoutedEventArgs e) {
            System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog() { Description = "选择拆分后保存的文件夹" };
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel) {
                return;
            }
            this.txtPdfDir.Text = dialog.SelectedPath.Trim();
        }

        private void BtnPdfFile_Click(object sender , RoutedEventArgs e) {
            List<string> filter = new List<string> { "Pdf格式 (*.pdf)|*.pdf" };
            OpenFileDialog pdffile = new OpenFileDialog() { Filter = string.Join("|" , filter.ToArray()) , FilterIndex = 1 , Title = "选择要转换的pdf文件" , Multiselect = false };
            // ShowDialog returns a nullable bool, and Value is true only when a file was
            // confirmed, so closing the dialog keeps the previous path.
            if (pdffile.ShowDialog().Value) {
                this.txtPdfFile.Text = pdffile.FileName;
            }
        }

        public void InitControlsValue() {

        }

        public void InitSelectDir4ExcelType() {

        }

        public void InitSelectRange() {

        }

        public void SetToolTip() {

        }

        /// <summary>
        /// Marking the event handled stops it from routing further after the usage help is opened.
        /// </summary>
        private void Hyperlink_RequestNavigate(object sender , RequestNavigateEventArgs e) {
            KWindowBase.NaviagteHowToUse();
            e.Handled = true;
        }
    }
}
