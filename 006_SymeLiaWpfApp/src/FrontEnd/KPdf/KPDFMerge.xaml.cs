/*
 * Implements a WPF dialog that lists the PDF files found in a chosen folder, lets the user move
 * them into an ordered merge list, and writes them as one combined PDF into an output folder.
 * Window_Loaded calls InitAll, which wires every handler and restores the last source folder from
 * user config. Any change of folder, subfolder option or hidden-file option goes through
 * UpdateFileList, which refills the choice list and empties the merge list. CmdOk_Click builds a
 * MergePdfFileModel from the merge list, applies the licence limit and calls
 * KPdf4PdfSharpImpl.MergePDFs. Each MergePdfFileInfo instance moves between the two lists without
 * being copied, and Window_Closing saves the source folder for the next session.
 */
using SymeLia.Common.KExtensions;
using SymeLia.Common.Units;
using SymeLia.WpfApp.Common;
using SymeLia.WpfApp.Common.pdfmodel;
using log4net;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SymeLia.WpfApp.FrontEnd.KPdf
{
    /// <summary>
    /// KPDFMerge.xaml 的交互逻辑
    /// </summary>
    public partial class KPDFMerge : Window, SymeLia.WpfApp.Common.IKWindowBase
    {
        /// <summary>
        /// The logger is keyed to this window's type, so merge errors logged in CmdOk_Click are
        /// attributed to KPDFMerge.
        /// </summary>
        private static readonly log4net.ILog s_log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Holds the model built by the latest OK click; GetCurrentDataModel fills a local of the
        /// same name and this field takes its return value.
        /// </summary>
        MergePdfFileModel m_model = null;
        /// <summary>
        /// The per-merge file cap is used both in the licence message and as the number of files
        /// kept when the permission check returns false.
        /// </summary>
        private int s_community_max_limit = 5;
        #region ~~~~~~~~~~~~~~~~~~~~~ 构造函数、销毁函数
        public KPDFMerge()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Detaches exactly the handlers that InitControlEvents attaches, so a handler added there
        /// needs a matching removal here.
        /// </summary>
        ~KPDFMerge()
        {
            cmdAdd.Click -= CmdAdd_Click;
            cmdRemove.Click -= CmdRemove_Click;
            cmdAddAll.Click -= CmdAddAll_Click;
            cmdRemoveAll.Click -= CmdRemoveAll_Click;
            cmdUp.Click -= CmdUp_Click;
            cmdDown.Click -= CmdDown_Click;
            cmdOk.Click -= CmdOk_Click;
            cmdCancel.Click -= CmdCancel_Click;
            btnDir.Click -= BtnDir_Click;
            btn2Dir.Click -= Btn2Dir_Click;

            chkSubFolder.Checked -= ChkSubFolder_Checked;
            chkSubFolder.Unchecked -= ChkSubFolder_Unchecked;
            chkIgnoreHiddenfile.Checked -= ChkIgnoreHiddenfile_Checked;
            chkIgnoreHiddenfile.Unchecked -= ChkIgnoreHiddenfile_Unchecked;
            txtDir.LostFocus -= TxtDir_LostFocus;
            txtDir.KeyDown -= TxtDir_KeyDown;
            lstChoiceWorkbooks.MouseDoubleClick -= LstChoiceWorkbooks_MouseDoubleClick;
            lstMergeWorkbooks.MouseDoubleClick -= LstMergeWorkbooks_MouseDoubleClick;
        }
        #endregion ~~~~~~~~~~~~~~~~~~~~~ End 构造函数、销毁函数

        #region ~~~~~~~~~~~~~~~~~~~~ 事件处理函数
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            KWindowBase.SetTitle(this);
            // InitAll runs only after the window has loaded, so all named controls exist when
            // handlers are attached and the saved folder is written into txtDir.
            InitAll();
        }

        /// <summary>
        /// Persists the source folder under MergeWorkSheet_LastDir for InitAll to restore next
        /// time; an empty box leaves the previously stored value untouched.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            var txt = txtDir.Text;
            if (string.IsNullOrEmpty(txt) == false)
            {
                LANLAVAN.Language.UserConfigHelper.SetValue(PdfFile2WorkbookConfig.MergeWorkSheet_LastDir, txt, true, true);
            }
        }
        #endregion ~~~~~~~~~~~~~~~~~~~~~ End事件处理函数

        #region ~~~~~~~~~~~~~~ 接口实现
        public void InitAll()
        {
            InitControlsValue();
            InitControlEvents();
            // Reads the same config key that Window_Closing writes, and fills the box only when a
            // folder was saved earlier.
            var txt = LANLAVAN.Language.UserConfigHelper.GetValue(PdfFile2WorkbookConfig.MergeWorkSheet_LastDir);
            if (string.IsNullOrEmpty(txt) == false)
            {
                txtDir.Text = txt;
            }
        }

        public void InitControlsValue()
        {
        }

        /// <summary>
        /// Every subscription here is undone in the finalizer; both lists must be kept in step.
        /// </summary>
        public void InitControlEvents()
        {
            cmdAdd.Click += CmdAdd_Click;
            cmdRemove.Click += CmdRemove_Click;
            cmdAddAll.Click += CmdAddAll_Click;
            cmdRemoveAll.Click += CmdRemoveAll_Click;
            cmdUp.Click += CmdUp_Click;
            cmdDown.Click += CmdDown_Click;
            cmdOk.Click += CmdOk_Click;
            cmdCancel.Click += CmdCancel_Click;
            btnDir.Click += BtnDir_Click;
            btn2Dir.Click += Btn2Dir_Click;

            chkSubFolder.Checked += ChkSubFolder_Checked;
            chkSubFolder.Unchecked += ChkSubFolder_Unchecked;
            chkIgnoreHiddenfile.Checked += ChkIgnoreHiddenfile_Checked;
            chkIgnoreHiddenfile.Unchecked += ChkIgnoreHiddenfile_Unchecked;
            txtDir.LostFocus += TxtDir_LostFocus;
            txtDir.KeyDown += TxtDir_KeyDown;

            lstChoiceWorkbooks.MouseDoubleClick += LstChoiceWorkbooks_MouseDoubleClick;
            lstMergeWorkbooks.MouseDoubleClick += LstMergeWorkbooks_MouseDoubleClick;
        }

        private void Btn2Dir_Click(object sender, RoutedEventArgs e)
        {
            InitSelectDir(txt2Dir, "选择合并后的文件夹路径");
        }

        /// <summary>
        /// Double-click reuses the remove and add handlers with null arguments, which is safe
        /// because those handlers never read sender or e.
        /// </summary>
        private void LstMergeWorkbooks_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            CmdRemove_Click(null, null);
        }

        private void LstChoiceWorkbooks_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            CmdAdd_Click(null, null);
        }

        private void TxtDir_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Return triggers a refresh; marking it handled stops the key from being
            // processed further by the text box.
            if (e.Key == Key.Return)
            {
                UpdateFileList();
                e.Handled = true;
            }
        }

        private void TxtDir_LostFocus(object sender, RoutedEventArgs e)
        {
            UpdateFileList();
        }

        private void ChkIgnoreHiddenfile_Checked(object sender, RoutedEventArgs e)
        {
            UpdateFileList();
        }

        private void ChkIgnoreHiddenfile_Unchecked(object sender, RoutedEventArgs e)
        {
            UpdateFileList();
        }

        private void ChkSubFolder_Unchecked(object sender, RoutedEventArgs e)
        {
            UpdateFileList();
        }

        private void BtnDir_Click(object sender, RoutedEventArgs e)
        {
            InitSelectDir(txtDir, "选择要合并的pdf文件夹");
            // Refreshes even when the dialog was cancelled, so the current folder is simply
            // rescanned.
            UpdateFileList();
        }

        private void ChkSubFolder_Checked(object sender, RoutedEventArgs e)
        {
            UpdateFileList();
        }

        /// <summary>
        /// Rebuilds the choice list from the source folder and clears the merge list, so changing
        /// the folder or either option discards the user's picks and their order.
        /// </summary>
        private void UpdateFileList()
        {
            var txt = txtDir.Text.Trim();
            // The emptiness check uses the raw text while the existence check uses the trimmed
            // text; an invalid or missing folder returns before anything is cleared, leaving both
            // lists as they were.
            if (string.IsNullOrEmpty(txtDir.Text) == true)
            {
                return;
            }
            if (Directory.Exists(txt) == false)
            {
                return;
            }
            lstChoiceWorkbooks.Items.Clear();

            List<string> lst;
            // The subfolder option switches between searching all nested folders and only the top
            // folder for *.pdf.
            if (chkSubFolder.IsChecked.Value == true)
            {
                lst = KIO.GetFilesNoContainsTempOfficeFiles(txtDir.Text, "*.pdf", SearchOption.AllDirectories, true);
            }
            else
            {
                lst = KIO.GetFilesNoContainsTempOfficeFiles(txtDir.Text, "*.pdf", SearchOption.TopDirectoryOnly, true);
            }
            // When the hidden-file option is set, files whose attributes include Hidden are
            // dropped before the list is filled.
            var realLst = new List<string>();
            foreach (var item in lst)
            {
                var fileInfo = new FileInfo(item);
                if (chkIgnoreHiddenfile.IsChecked.Value == true && (fileInfo.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden)
                {
                    continue;
                }
                realLst.Add(item);
            }

            foreach (var path in realLst)
            {
                var fileInfo = new FileInfo(path);

                // Path keeps only the directory and Name only the file name; CmdOk_Click
                // recombines them, and ToString makes the list show just the name.
                var info = new MergePdfFileInfo { Name = fileInfo.Name, Path = fileInfo.DirectoryName };
                lstChoiceWorkbooks.Items.Add(info);
            }
            lstMergeWorkbooks.Items.Clear();

        }

        public void InitSelectDir(TextBox textBox, string title)
        {
            var dialog = new System.Windows.Forms.FolderBrowserDialog();
            dialog.Description = title;
            // Only Cancel is tested, so any other dialog result writes the selected path, trimmed,
            // into the given box.
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
            {
                return;
            }
            textBox.Text = dialog.SelectedPath.Trim();
        }



        private void CmdCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void CmdOk_Click(object sender, RoutedEventArgs e)
        {
            // A null model means no output folder was entered; the user has already been told, so
            // nothing else happens.
            m_model = GetCurrentDataModel();
            if (m_model == null)
            {
                return;
            }

            txt_state.Visibility = Visibility.Hidden;
            progressbar.Visibility = Visibility.Visible;
            string stateText = "合并完成！";
            try
            {
                // Paired with RunExcelApiActionsEnd in the finally block, so the end call runs
                // whether the merge succeeds or throws.
                KApplication.RunExcelApiActionsStart(Microsoft.Office.Interop.Excel.XlEnableCancelKey.xlErrorHandler, false, false, false, null);//必须放在外面，不能放在循环里边，否则特别慢！
                                                    //实际动作
                var allFilepath = new List<string>();
                // Full paths are collected in merge-list order, so the top item becomes the first
                // part of the merged PDF.
                foreach (var info in m_model.Infos)
                {
                    allFilepath.Add(Path.Combine(info.Path, info.Name));
                }

                // When the check returns false, only the first s_community_max_limit paths are
                // kept; for example, 8 listed files with a limit of 5 merge files 1 to 5.
                var add = HasPermissioinOrLimit(allFilepath.Count);
                if (add == false)
                {
                    var newLst = new List<string>();
                    for (int i = 0; i < s_community_max_limit; i++)
                    {
                        newLst.Add(allFilepath[i]);
                    }
                    allFilepath.Clear();
                    allFilepath = newLst;
                }
                KPdf4PdfSharpImpl.MergePDFs(m_model.OutputFile, allFilepath);
                // The window closes only after a successful merge; on an exception it stays open
                // so the status text can be read.
                this.Close();
            }
            catch (Exception ex)
            {
                // Errors are logged and shown in the status text. The dialog stays open, and the
                // progress bar is hidden again by the finally block.
                s_log.Error(ex);
                stateText = ex.Message;
            }
            finally
            {
                // Restores the Excel application state and swaps the progress bar back for the
                // status text, which shows either the success message or the exception message.
                KApplication.RunExcelApiActionsEnd(true, true, true, null);
                progressbar.Visibility = Visibility.Collapsed;
                txt_state.Visibility = Visibility.Visible;
                txt_state.Text = stateText;
            }
        }

        /// <summary>
        /// Formats the limit message, refreshes the licence info and then lets IsLimitUseFunction
        /// decide based on the limit and the requested count; the caller treats false as a signal
        /// to trim the list to the limit.
        /// </summary>
        bool HasPermissioinOrLimit(int currentValue)
        {
            string msg = string.Format("社区版用户可以每次合并{0}个文件，商业版用户不限合并数量。", s_community_max_limit);
            int limitCount = s_community_max_limit;
            var authInfo = SymeLia.Common.Authority.AuthManager.GetAuthInfo();
            authInfo.Update();
            return authInfo.IsLimitUseFunction(limitCount, currentValue, msg);
        }

        /// <summary>
        /// Copies the merge list in its displayed order into a new model, requires an output
        /// folder, and picks an output file name that does not already exist.
        /// </summary>
        private MergePdfFileModel GetCurrentDataModel()
        {
            var m_model = new MergePdfFileModel();
            foreach (var info in lstMergeWorkbooks.Items)
            {
                m_model.Infos.Add((MergePdfFileInfo)info);
            }
            if (string.IsNullOrEmpty(txt2Dir.Text))
            {
                LANLAVAN.Melretro.KLocalhost.MessageBoxExt.Show("输出文件路径不能为空！", null);
                return null;
            }
            m_model.OutputFile = System.IO.Path.Combine(txt2Dir.Text, "合并结果.pdf");
            var index = 0;
            // If 合并结果.pdf and 合并结果_1.pdf both exist, the loop stops at 合并结果_2.pdf, so existing
            // files are never overwritten.
            while (File.Exists(m_model.OutputFile))
            {
                m_model.OutputFile = Path.Combine(txt2Dir.Text, string.Format("合并结果_{0}.pdf", ++index));
            }
            return m_model;
        }



        private void CmdDown_Click(object sender, RoutedEventArgs e)
        {
            // Moves the item down only when something is selected and it is not last; for example,
            // index 1 of 4 swaps with index 2, and the selection follows to 2.
            if (lstMergeWorkbooks.SelectedIndex > -1 && lstMergeWorkbooks.SelectedIndex < lstMergeWorkbooks.Items.Count - 1)
            {
                int index = lstMergeWorkbooks.SelectedIndex;
                object o = lstMergeWorkbooks.SelectedItem;
                lstMergeWorkbooks.Items[index] = lstMergeWorkbooks.Items[index + 1];
                lstMergeWorkbooks.Items[index + 1] = o;
                lstMergeWorkbooks.SelectedIndex = index + 1;
            }
        }

        private void CmdUp_Click(object sender, RoutedEventArgs e)
        {
            // An index of 0 (already at the top) or -1 (nothing selected) leaves the list
            // unchanged.
            if (lstMergeWorkbooks.SelectedIndex <= 0)
            {
                return;
            }

            int index = lstMergeWorkbooks.SelectedIndex;
            object o = lstMergeWorkbooks.SelectedItem;
            lstMergeWorkbooks.Items[index] = lstMergeWorkbooks.Items[index - 1];
            lstMergeWorkbooks.Items[index - 1] = o;
            lstMergeWorkbooks.SelectedIndex = index - 1;
        }

        private void CmdRemoveAll_Click(object sender, RoutedEventArgs e)
        {
            // Returned items are appended to the end of the choice list, so the original folder
            // order is not restored.
            if (lstMergeWorkbooks.Items.Count > 0)
            {
                foreach (var item in lstMergeWorkbooks.Items)
                {
                    lstChoiceWorkbooks.Items.Add(item);
                }
                lstMergeWorkbooks.Items.Clear();
            }
        }

        private void CmdAddAll_Click(object sender, RoutedEventArgs e)
        {
            if (lstChoiceWorkbooks.Items.Count > 0)
            {
                foreach (var item in lstChoiceWorkbooks.Items)
                {
                    // Adding all keeps the choice list's current order in the merge list.
                    lstMergeWorkbooks.Items.Add(item);
                }
                lstChoiceWorkbooks.Items.Clear();
            }
        }

        private void CmdRemove_Click(object sender, RoutedEventArgs e)
        {
            // Selected items are copied first because removing them while enumerating
            // SelectedItems would change the collection during enumeration.
            var temp = new List<MergePdfFileInfo>();
            foreach (MergePdfFileInfo item in lstMergeWorkbooks.SelectedItems)
            {
                temp.Add(item);
            }
            foreach (var item in temp)
            {
                lstMergeWorkbooks.Items.Remove(item);
            }
            foreach (var item in temp)
            {
                lstChoiceWorkbooks.Items.Add(item);
            }
        }

        private void CmdAdd_Click(object sender, RoutedEventArgs e)
        {
            var temp = new List<MergePdfFileInfo>();
            // Adding to the merge list inside the loop is fine because only the choice list's
            // selection is being enumerated; removal from the choice list is deferred to the
            // second loop.
            foreach (MergePdfFileInfo item in lstChoiceWorkbooks.SelectedItems)
            {
                temp.Add(item);
                lstMergeWorkbooks.Items.Add(item);
            }
            foreach (var item in temp)
            {
                lstChoiceWorkbooks.Items.Remove(item);
            }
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
        #endregion

        #region ~~~~~~~~~~~~~~~~~~~~~~~~ 热点按钮
        void Hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            KWindowBase.NaviagteHowToUse();
            // Marking the event handled stops the hyperlink's own navigation, leaving
            // KWindowBase.NaviagteHowToUse in charge of the help target.
            e.Handled = true;
        }

        /// <summary>
        /// A pasted string replaces the whole box content instead of being inserted at the caret,
        /// and the folder is rescanned at once.
        /// </summary>
        private void txtDir_Pasting(object sender, DataObjectPastingEventArgs e)
        {
            if (e.DataObject.GetDataPresent(typeof(string)))
            {
                string str = (string)e.DataObject.GetData(typeof(string));
                txtDir.Text = str;
                UpdateFileList();
                e.CancelCommand();//取消事件，不粘贴文字
            }
        }

        #endregion
    }
    internal class PdfFile2WorkbookConfig
    {
        /// <summary>
        /// This key is both read in InitAll and written in Window_Closing; changing it loses the
        /// remembered folder.
        /// </summary>
        public static string MergeWorkSheet_LastDir = "PdfFile2Workbook_Position_Path_LastDir";
    }

    /// <summary>
    /// One PDF entry as shown in either list; the same instance moves between lists and ends up in
    /// the model's Infos.
    /// </summary>
    internal class MergePdfFileInfo
    {
        public string Path { get; set; }
        public string Name { get; set; }
        public override string ToString()
        {
            return Name;
        }
    }
}
