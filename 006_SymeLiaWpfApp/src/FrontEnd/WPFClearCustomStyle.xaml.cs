/*
 * Strips custom cell styles from one Excel workbook, or from every matching workbook in a folder,
 * working on a copy of each file beside its source. On OK the path is checked, RenameFile makes
 * the copy, and RemoveCustomStyles runs an external helper on that copy through CmdRun. The
 * running Excel instance then reopens the copy in repair mode and saves it back under the same
 * name. Each file moves the progress bar forward up to two steps, so the bar's maximum is twice
 * the file count. A folder run ends by writing a summary workbook and closing the dialog.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;
using SymeLia.Common;
using SymeLia.Common.KExtensions;
using SymeLia.Common.Units;
using log4net;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using SymeLia.WpfApp.Common;
using MessageBox = System.Windows.MessageBox;
using MessageBoxButton = System.Windows.MessageBoxButton;
using MessageBoxResult = System.Windows.MessageBoxResult;
using Window = System.Windows.Window;

namespace SymeLia.WpfApp.FrontEnd {
    /// <summary>
    /// WPFClearCustomStyle.xaml 的交互逻辑
    /// </summary>
    public partial class WPFClearCustomStyle : Window,IKWindowBase {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// The {0} placeholder is filled with the minutes estimate that RemoveCustomStyles computes
        /// from the file size.
        /// </summary>
        private string warning = "需要清理的文件体积较大，需要耗时 {0} 分钟左右，是否继续？\n\n";

        public WPFClearCustomStyle() {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e) {
            KWindowBase.SetTitle(this);
            this.InitAll();
        }

        /// <summary>
        /// Detaches the same handlers that InitControlEvents attaches.
        /// </summary>
        ~WPFClearCustomStyle() {
            this.btnBrowse.Click -= BtnBrowse_Click;
            this.ok.Click -= Ok_Click;
            this.cancel.Click -= Cancel_Click;

            this.rad_selectFile.Checked -= Rad_selectFile_Checked;
            this.rad_selectFile.Unchecked -= Rad_selectFile_Unchecked;
            this.rad_selectDir.Checked -= Rad_selectDir_Checked;
            this.rad_selectDir.Unchecked -= Rad_selectDir_Unchecked;
        }

        /// <summary>
        /// Called from Window_Loaded. The subfolder option starts hidden until the folder radio
        /// button is checked.
        /// </summary>
        public void InitAll() {
            this.InitControlEvents();
            this.containChildDir.Visibility = Visibility.Collapsed;
        }

        public void InitControlEvents() {
            this.btnBrowse.Click += BtnBrowse_Click;
            this.ok.Click += Ok_Click;
            this.cancel.Click += Cancel_Click;

            this.rad_selectFile.Checked += Rad_selectFile_Checked;
            this.rad_selectFile.Unchecked += Rad_selectFile_Unchecked;
            this.rad_selectDir.Checked += Rad_selectDir_Checked;
            this.rad_selectDir.Unchecked += Rad_selectDir_Unchecked;
        }

        /// <summary>
        /// All four radio handlers route here, so visibility depends only on the folder button's
        /// current state. IsChecked.Value assumes the button is never left in the null state.
        /// </summary>
        private void ShowChildControls() {
            if (this.rad_selectDir.IsChecked.Value) {
                this.containChildDir.Visibility = Visibility.Visible;
            } else {
                this.containChildDir.Visibility = Visibility.Collapsed;
            }
        }

        private void Rad_selectDir_Unchecked(object sender, RoutedEventArgs e) {
            this.ShowChildControls();
        }

        private void Rad_selectDir_Checked(object sender, RoutedEventArgs e) {
            this.ShowChildControls();
        }

        private void Rad_selectFile_Unchecked(object sender, RoutedEventArgs e) {
            this.ShowChildControls();
        }

        private void Rad_selectFile_Checked(object sender, RoutedEventArgs e) {
            this.ShowChildControls();
        }

        private void Cancel_Click(object sender, RoutedEventArgs e) {
            this.Close();
        }

        private void Ok_Click(object sender, RoutedEventArgs e) {
            string path = this.txtPath.Text.Trim();

            if (this.rad_selectFile.IsChecked.Value) {
                if (string.IsNullOrEmpty(path)) {
                    MessageBoxExt.Show("要删除的文件不能为空");
                    return;
                }

                if (!File.Exists(path)) {
                    MessageBoxExt.Show("文件不存在！");
                    return;
                }
                // Only the copy is processed, and both result messages report the copy's path.
                string tempPath = RenameFile(path);

                this.progressBar.Value = 0;
                // One file gives at most two increments inside RemoveCustomStyles, so the maximum
                // is 2.
                this.progressBar.Maximum = 2;
                if (RemoveCustomStyles(tempPath, false)) {
                    MessageBoxExt.Show(string.Format("{0} 删除自定义样式成功！", tempPath));
                } else {
                    MessageBoxExt.Show(string.Format("{0} 删除自定义样式失败！", tempPath));
                }
            } else {

                if (string.IsNullOrEmpty(path)) {
                    MessageBoxExt.Show("要删除的文件夹不能为空");
                    return;
                }

                if (!Directory.Exists(path)) {
                    MessageBoxExt.Show("文件夹不存在！");
                    return;
                }

                string[] extensions = { "xlsx", ".xlsm" };
                SearchOption searchOption = SearchOption.TopDirectoryOnly;
                // Recursion is used only when the subfolder box, which is shown only in folder
                // mode, is checked.
                if (this.containChildDir.IsChecked.Value) {
                    searchOption = SearchOption.AllDirectories;
                }
                IEnumerable<string> files = KIO.GetFiles(path, extensions, searchOption);
                // Maps each source path to a pair of the processed copy's path and its success
                // flag, which AddResultWorkbook writes out.
                Dictionary<string, KeyValuePair<string, bool>> result = new Dictionary<string, KeyValuePair<string, bool>>();

                // Example: 3 files give a maximum of 6. A file whose helper step fails returns
                // before the finally block, adds only one step, and leaves the bar short of full.
                this.progressBar.Maximum = files.Count() * 2;
                this.progressBar.Value = 0;
                foreach (var filepath in files) {
                    string tempFilePath = RenameFile(filepath);

                    // Passing true skips the per-file size prompt, so a batch is not interrupted
                    // for each workbook.
                    bool isOk = RemoveCustomStyles(tempFilePath, true);
                    result.Add(filepath, new KeyValuePair<string, bool>(tempFilePath, isOk));
                }

                // The summary is written only after every file is done, and the dialog then
                // closes. File mode keeps the dialog open instead.
                AddResultWorkbook(result);

                this.Close();
            }

        }

        /// <summary>
        /// Creates a new workbook in the running Excel with a header row and one row per processed
        /// file. Any exception is logged, not shown, and the finally block pairs
        /// RunExcelApiActionsEnd with the Start call even on failure.
        /// </summary>
        private static void AddResultWorkbook(Dictionary<string, KeyValuePair<string, bool>> result) {
            try {
                KApplication.RunExcelApiActionsStart(XlEnableCancelKey.xlErrorHandler);
                dynamic sheet = Connect.ExcelApp.Workbooks.Add(Type.Missing).Worksheets[1];
                sheet.Cells[1, 1].Value = "源文件";
                sheet.Cells[1, 2].Value = "清理后的文件";
                sheet.Cells[1, 3].Value = "结果";
                // Data rows start under the header in row 2. The column counter i is reset for
                // each row to fill columns 1 to 3.
                int row = 2;
                foreach (var key in result.Keys) {
                    int i = 1;
                    sheet.Cells[row, i++].Value = key;
                    sheet.Cells[row, i++].Value = result[key].Key;
                    sheet.Cells[row, i++].Value = result[key].Value ? "成功" : "失败";
                    row++;
                }
            } catch (Exception ex) {
                log.Error(ex);
            } finally {
                KApplication.RunExcelApiActionsEnd();
            }
        }

        /// <summary>
        /// Returns false when the user declines the prompt, when the helper writes any output, or
        /// when the Excel step throws.
        /// </summary>
        private bool RemoveCustomStyles(string path, bool isBat) {
            this.progressBar.Value++;

            if (!isBat) {
                FileInfo fileInfo = new FileInfo(path);
                // Length / 1024 / 1024 is integer division on a long, so whole megabytes are taken
                // before multiplying. A 5.9 MB file gives 5, then 2.5 minutes. Files under 1 MB
                // give 0 and get no prompt.
                double dt = (fileInfo.Length / 1024 / 1024) * 0.5;
                if (dt > 0) {
                    if (MessageBoxExt.Show(string.Format(warning, dt), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No) {
                        return false;
                    }
                }
            }

            KApplication.DoEventsAndClearClipboard(false);
            // The helper must finish cleanly before Excel touches the file. Otherwise the step is
            // logged and false is returned without the second progress step.
            if (!this.CmdRun(path)) {
                log.Info("1、删除自定义的样式");
                return false;
            }

            // 修复文件
            XlCalculation xlCalculation = Connect.ExcelApp.Calculation;
            // The calculation mode is captured before the try, so the finally block can restore it
            // after it is switched to manual below.
            try {
                log.Info("2、修复文件");
                KApplication.RunExcelApiActionsStart(XlEnableCancelKey.xlErrorHandler);

                Connect.ExcelApp.Calculation = XlCalculation.xlCalculationManual;

                // The GUID is appended after the extension, for example book_副本.xlsx followed by
                // the GUID. The save therefore goes to a unique sibling that never collides with
                // the open file.
                string temPath = path + Guid.NewGuid().ToString();
                // The second argument turns off link updates. The last asks Excel to open the file
                // in repair mode, so it rebuilds the workbook the helper just modified.
                Workbook workbook = Connect.ExcelApp.Workbooks.Open(path,
                    false,
                    Type.Missing,
                    Type.Missing,
                    Type.Missing,
                    Type.Missing,
                    Type.Missing,
                    Type.Missing,
                    Type.Missing,
                    Type.Missing,
                    Type.Missing,
                    Type.Missing,
                    Type.Missing,
                    Type.Missing,
                    XlCorruptLoad.xlRepairFile);

                workbook.SaveAs(
                    temPath,
                    Type.Missing,
                    Type.Missing,
                    Type.Missing,
                    Type.Missing,
                    Type.Missing,
                    XlSaveAsAccessMode.xlNoChange,
                    Type.Missing,
                    Type.Missing,
                    Type.Missing,
                    Type.Missing,
                    Type.Missing
                );

                workbook.Close();

                // File.Move does not overwrite, so the processed copy is deleted first and the
                // repaired save takes its name. The copy is deletable because RenameFile cleared
                // its read-only flag.
                File.Delete(path);
                File.Move(temPath, path);
                return true;
            } catch (Exception ex) {
                log.Error(ex);
                return false;
            } finally {
                // Runs on success and failure alike: it ends the API block, adds the second
                // progress step and restores the calculation mode.
                KApplication.RunExcelApiActionsEnd();
                KApplication.DoEventsAndClearClipboard(false);
                this.progressBar.Value++;
                Connect.ExcelApp.Calculation = xlCalculation;
            }
        }

        private bool CmdRun(string path) {
            // The 64-bit or 32-bit helper is chosen by the operating system's bitness, not the
            // current process's.
            string toolPath = Path.Combine(ExcelToolsInfo.GetToolPath(), "KWrapper64.exe");
            if (!Environment.Is64BitOperatingSystem) {
                toolPath = Path.Combine(ExcelToolsInfo.GetToolPath(), "KWrapper32.exe");
            }

            // The path is quoted so paths containing spaces reach the helper as one argument.
            string param = string.Format("{0} \"{1}\"", "--delete_customStyle", path);

            #region 创建CMD进程
            ProcessStartInfo psi = new ProcessStartInfo(toolPath, param);
            psi.UseShellExecute = false;
            psi.RedirectStandardInput = false; //接受来自调用程序的输入信息
            psi.RedirectStandardOutput = true; //由调用程序获取输出信息
            psi.CreateNoWindow = true; //不显示程序窗口
            psi.WorkingDirectory = ExcelToolsInfo.GetToolPath();

            Process process = new Process();
            process.StartInfo = psi;
            process.Start();
            // Output is read to its end before waiting, so the helper never blocks on a full pipe.
            var str = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            log.Error(str);
            #endregion

            // Success is judged only by empty standard output; the exit code is not read. Any
            // output counts as failure and is logged at error level above.
            return string.IsNullOrEmpty(str);
        }

        /// <summary>
        /// Copies the source to "&lt;name&gt;_副本&lt;ext&gt;" in the same folder, for example
        /// report.xlsx becomes report_副本.xlsx. If that name exists,
        /// "&lt;name&gt;_&lt;guid&gt;&lt;ext&gt;" is used instead.
        /// </summary>
        private string RenameFile(string path) {
            FileInfo fileInfo = new FileInfo(path);

            string name = fileInfo.Name.Substring(0, fileInfo.Name.Length - fileInfo.Extension.Length);
            string newName = Path.Combine(fileInfo.DirectoryName, string.Format("{0}_副本{1}", name, fileInfo.Extension));
            if (File.Exists(newName)) {
                newName = Path.Combine(fileInfo.DirectoryName, string.Format("{0}_{1}{2}", name, Guid.NewGuid().ToString(), fileInfo.Extension));
            }
            // CopyTo without the overwrite flag throws if the target already exists.
            fileInfo.CopyTo(newName);
            fileInfo = new FileInfo(newName);
            // Clears read-only on the copy so the later File.Delete does not fail on it.
            fileInfo.IsReadOnly = false;
            return newName;
        }

        /// <summary>
        /// Uses Excel's own Office file dialog, which offers a file picker or a folder picker
        /// depending on the mode.
        /// </summary>
        private void BtnBrowse_Click(object sender, RoutedEventArgs e) {
            FileDialog fileDialog;
            if (this.rad_selectFile.IsChecked.Value) {
                fileDialog = Connect.ExcelApp.FileDialog[MsoFileDialogType.msoFileDialogFilePicker];
                fileDialog.AllowMultiSelect = false;
                fileDialog.Filters.Add("*.xlsx", "*.xlsx");
                fileDialog.Filters.Add("*.xlsm", "*.xlsm");
                fileDialog.Title = "打开要删除自定义样式的文件";
            } else {
                fileDialog = Connect.ExcelApp.FileDialog[MsoFileDialogType.msoFileDialogFolderPicker];
                fileDialog.AllowMultiSelect = false;
                fileDialog.Title = "打开要删除自定义样式的文件夹";
            }
            // Show returns -1 when the user confirms. SelectedItems is 1-based, so Item(1) is the
            // single selection.
            if (fileDialog.Show() == -1) {
                this.txtPath.Text = fileDialog.SelectedItems.Item(1);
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
        /// Opens the usage help through KWindowBase. Marking the event handled stops the
        /// hyperlink's default navigation.
        /// </summary>
        private void Hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e) {
            KWindowBase.NaviagteHowToUse();
            e.Handled = true;
        }
    }
}
