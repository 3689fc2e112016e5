/*
 * Builds one Excel workbook from text files, with one worksheet per file. The user picks a
 * directory, an extension pattern and subfolder or hidden-file options, and UpdateWorkbookList
 * fills the left list with matching files. Entries are then moved to the right list and put in
 * order. OK copies that right list into a MergeTxtFileModel and writes each file, in list order,
 * into a new sheet through the Excel interop objects. The last directory is saved under a
 * user-config key when the window closes and restored on the next load.
 */
using static SymeLia.Common.Connect;
using SymeLia.Common.KExtensions;
using SymeLia.Common.Units;
using SymeLia.WpfApp.Common;
using SymeLia.WpfApp.Common.MergeWorksheet;
using log4net;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Navigation;

namespace SymeLia.WpfApp.FrontEnd.KTxtFunction
{
	/// <summary>
	/// TxtFile2Workbook.xaml 的交互逻辑
	/// </summary>
	public partial class TxtFile2Workbook : System.Windows.Window,IKWindowBase
	{
		/// <summary>
		/// This snapshot of the merge list is rebuilt on every OK click and is used only by that
		/// merge.
		/// </summary>
		private MergeTxtFileModel m_model;
		private static readonly ILog s_log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public TxtFile2Workbook()
		{
			this.InitializeComponent();
		}
        /// <summary>
        /// The finalizer detaches every handler that InitControlEvents attaches.
        /// </summary>
        ~TxtFile2Workbook()
        {
            this.cmdAdd.Click -= new RoutedEventHandler(this.CmdAdd_Click);
            this.cmdRemove.Click -= new RoutedEventHandler(this.CmdRemove_Click);
            this.cmdAddAll.Click -= new RoutedEventHandler(this.CmdAddAll_Click);
            this.cmdRemoveAll.Click -= new RoutedEventHandler(this.CmdRemoveAll_Click);
            this.cmdUp.Click -= new RoutedEventHandler(this.CmdUp_Click);
            this.cmdDown.Click -= new RoutedEventHandler(this.CmdDown_Click);
            this.cmdOk.Click -= new RoutedEventHandler(this.CmdOk_Click);
            this.cmdCancel.Click -= new RoutedEventHandler(this.CmdCancel_Click);
            this.btnDir.Click -= new RoutedEventHandler(this.BtnDir_Click);
            this.cbxExtNames.SelectionChanged -= new SelectionChangedEventHandler(this.CbxExtNames_SelectionChanged);
            this.chkSubFolder.Checked -= new RoutedEventHandler(this.ChkSubFolder_Checked);
            this.chkSubFolder.Unchecked -= new RoutedEventHandler(this.ChkSubFolder_Unchecked);
            this.chkIgnoreHiddenfile.Checked -= new RoutedEventHandler(this.ChkIgnoreHiddenfile_Checked);
            this.chkIgnoreHiddenfile.Unchecked -= new RoutedEventHandler(this.ChkIgnoreHiddenfile_Unchecked);
            this.txtDir.LostFocus -= new RoutedEventHandler(this.TxtDir_LostFocus);
            this.txtDir.KeyDown -= new KeyEventHandler(this.TxtDir_KeyDown);
            this.lstChoiceWorkbooks.MouseDoubleClick -= new MouseButtonEventHandler(this.LstChoiceWorkbooks_MouseDoubleClick);
            this.lstMergeWorkbooks.MouseDoubleClick -= new MouseButtonEventHandler(this.LstMergeWorkbooks_MouseDoubleClick);
        }
		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			KWindowBase.SetTitle(this);
			InitAll();
		}

		/// <summary>
		/// An empty directory box saves nothing, so the last non-empty directory stays stored.
		/// </summary>
		private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
            if (!string.IsNullOrEmpty(txtDir.Text))
            {
                LANLAVAN.Language.UserConfigHelper.SetValue(TxtFile2WorkbookConfig.MergeWorkSheet_LastDir, this.txtDir.Text, true, true);
            }
		}

		/// <summary>
		/// Controls are filled before handlers are attached, so setting the default extension does
		/// not yet trigger a refresh. Restoring txtDir.Text afterwards also fires no refresh, so
		/// the file list stays empty until the user presses Enter, leaves the box or changes an
		/// option.
		/// </summary>
		public void InitAll()
		{
			InitControlsValue();
			InitControlEvents();

            string sTempPath = LANLAVAN.Language.UserConfigHelper.GetValue(TxtFile2WorkbookConfig.MergeWorkSheet_LastDir);
            if (!string.IsNullOrEmpty(sTempPath))
            {
                txtDir.Text = sTempPath;
            }
		}

		public void InitControlEvents()
		{
            this.cmdAdd.Click += new RoutedEventHandler(this.CmdAdd_Click);
            this.cmdRemove.Click += new RoutedEventHandler(this.CmdRemove_Click);
            this.cmdAddAll.Click += new RoutedEventHandler(this.CmdAddAll_Click);
            this.cmdRemoveAll.Click += new RoutedEventHandler(this.CmdRemoveAll_Click);
            this.cmdUp.Click += new RoutedEventHandler(this.CmdUp_Click);
            this.cmdDown.Click += new RoutedEventHandler(this.CmdDown_Click);
            this.cmdOk.Click += new RoutedEventHandler(this.CmdOk_Click);
            this.cmdCancel.Click += new RoutedEventHandler(this.CmdCancel_Click);
            this.btnDir.Click += new RoutedEventHandler(this.BtnDir_Click);
            this.cbxExtNames.SelectionChanged += new SelectionChangedEventHandler(this.CbxExtNames_SelectionChanged);
            this.chkSubFolder.Checked += new RoutedEventHandler(this.ChkSubFolder_Checked);
            this.chkSubFolder.Unchecked += new RoutedEventHandler(this.ChkSubFolder_Unchecked);
            this.chkIgnoreHiddenfile.Checked += new RoutedEventHandler(this.ChkIgnoreHiddenfile_Checked);
            this.chkIgnoreHiddenfile.Unchecked += new RoutedEventHandler(this.ChkIgnoreHiddenfile_Unchecked);
            this.txtDir.LostFocus += new RoutedEventHandler(this.TxtDir_LostFocus);
            this.txtDir.KeyDown += new KeyEventHandler(this.TxtDir_KeyDown);
            this.lstChoiceWorkbooks.MouseDoubleClick += new MouseButtonEventHandler(this.LstChoiceWorkbooks_MouseDoubleClick);
            this.lstMergeWorkbooks.MouseDoubleClick += new MouseButtonEventHandler(this.LstMergeWorkbooks_MouseDoubleClick);
            
		}

        /// <summary>
        /// Double-clicking delegates to the button handler with null sender and args; that handler
        /// uses neither.
        /// </summary>
        private void LstMergeWorkbooks_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            CmdRemove_Click(null,null);
        }

        private void LstChoiceWorkbooks_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            CmdAdd_Click(null,null);
        }

        /// <summary>
        /// Only Return refreshes the list; marking it handled stops further processing of that key.
        /// </summary>
        private void TxtDir_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                UpdateWorkbookList();
                e.Handled = true;
            }
        }

        private void TxtDir_LostFocus(object sender, RoutedEventArgs e)
        {
            UpdateWorkbookList();
        }

        private void ChkIgnoreHiddenfile_Checked(object sender, RoutedEventArgs e)
        {
            UpdateWorkbookList();
        }

        private void ChkIgnoreHiddenfile_Unchecked(object sender, RoutedEventArgs e)
        {
            UpdateWorkbookList();
        }

        private void ChkSubFolder_Unchecked(object sender, RoutedEventArgs e)
        {
            UpdateWorkbookList();
        }

        /// <summary>
        /// If the dialog is cancelled, the text is unchanged and the list is still refreshed from
        /// the current directory.
        /// </summary>
        private void BtnDir_Click(object sender, RoutedEventArgs e)
        {
            InitSelectDir();
            UpdateWorkbookList();
        }

        private void ChkSubFolder_Checked(object sender, RoutedEventArgs e)
        {
            UpdateWorkbookList();
        }

        private void CbxExtNames_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdateWorkbookList();
        }

        /// <summary>
        /// Rebuilds the left list from the directory in txtDir. It returns early, leaving the list
        /// untouched, when the box is empty or the trimmed path is not an existing directory;
        /// whitespace-only text trims to "" and fails the Exists check.
        /// </summary>
        private void UpdateWorkbookList()
        {
            string strFindDir = txtDir.Text.Trim();
            if (string.IsNullOrEmpty(txtDir.Text))
            {
                return;
            }
            if (!Directory.Exists(strFindDir))
            {
                return;
            }

            // Only the choice list is cleared; entries already in the merge list stay, so the same
            // file can appear in both lists after a refresh.
            lstChoiceWorkbooks.Items.Clear();

            // The selected pattern is used if there is one; otherwise whatever text is in the
            // combo box is used as the search pattern.
            string strExtName = cbxExtNames.SelectedItem != null ? cbxExtNames.SelectedItem.ToString() : cbxExtNames.Text;
            List<string> files;
            // The two calls differ only in SearchOption: AllDirectories when subfolders are
            // included, TopDirectoryOnly otherwise.
            if (chkSubFolder.IsChecked.Value)
            {
                files = KIO.GetFilesNoContainsTempOfficeFiles(txtDir.Text, strExtName, SearchOption.AllDirectories, true);
            }
            else
            {
                files = KIO.GetFilesNoContainsTempOfficeFiles(txtDir.Text, strExtName, SearchOption.TopDirectoryOnly, true);
            }

            List<string> saveFiles = new List<string>();
            foreach (string file in files)
            {
                FileInfo fi = new FileInfo(file);

                // With the option on, a file is kept only if its Hidden bit is clear; for example,
                // Hidden|Archive masked with Hidden gives Hidden, so that file is skipped.
                if (chkIgnoreHiddenfile.IsChecked.Value)
                {
                    if ((fi.Attributes & FileAttributes.Hidden) != FileAttributes.Hidden)
                    {
                        saveFiles.Add(file);
                    }
                    else
                    {
                        continue;
                    }
                }
                else
                {
                    saveFiles.Add(file);
                }
            }

            foreach (string file in saveFiles)
            {
                FileInfo fi = new FileInfo(file);
                // Each entry keeps the file name and its directory separately; Path.Combine
                // rejoins them when merging.
                MergeTxtFileInfo mWorkbookInfo = new MergeTxtFileInfo { Name = fi.Name, Path = fi.DirectoryName };
                lstChoiceWorkbooks.Items.Add(mWorkbookInfo);
            }
        }

        /// <summary>
        /// Uses the Windows Forms folder dialog; on Cancel the directory box is left as it was.
        /// </summary>
        public void InitSelectDir()
		{
            System.Windows.Forms.FolderBrowserDialog dlg = new System.Windows.Forms.FolderBrowserDialog();
            dlg.Description = "请选择要合并的工作簿目录";
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
            {
                return;
            }
            else
            {
                txtDir.Text = dlg.SelectedPath.Trim();
                return;
            }
		}

        private void CmdCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The merge runs in one pass on the UI thread: it hides the status, shows the progress
        /// bar, wraps the Excel calls between RunExcelApiActionsStart and RunExcelApiActionsEnd,
        /// and fills a new workbook. With an empty merge list, the loop does not run and a blank
        /// workbook is still created with the success text.
        /// </summary>
        private void CmdOk_Click(object sender, RoutedEventArgs e)
        {
            m_model = GetCurrentDataModel();

            txt_state.Visibility = Visibility.Hidden;
            progressbar.Visibility = Visibility.Visible;
            string stateText = @"合并完成！";
            try
            {
                KApplication.RunExcelApiActionsStart(XlEnableCancelKey.xlErrorHandler, false, false, false, null);

                Workbook wb = ExcelApp.Workbooks.Add(Type.Missing);
                // The first file reuses the sheet the new workbook already has, and every later
                // file gets a newly added sheet.
                bool first = true;//是否是第一次合并
                foreach (MergeTxtFileInfo excelInfo in m_model.Infos)
                {
                    // The file becomes rows of string fields, then a 2D object array that can be
                    // assigned to a range in one call.
                    List<List<string>> fileLines = MergeWorkbookImpl.OpenCsvFile(Path.Combine(excelInfo.Path,excelInfo.Name));
                    object[,] fileArray =MergeWorkbookImpl.ConvertListTo2DArray(fileLines);
                    Worksheet worksheetCopy;
                    if (first)
                    {
                        worksheetCopy = (Worksheet)wb.ActiveSheet;
                    }
                    else
                    {
                        // Passing the last sheet as After appends the new sheet at the end; the
                        // 1-based index Count then fetches it.
                        wb.Worksheets.Add(Type.Missing, wb.Worksheets[wb.Worksheets.Count], Type.Missing, Type.Missing);
                        worksheetCopy = wb.Worksheets[wb.Worksheets.Count];
                    }
                    first = false;
                    // Number formats are set on the sheet before the values are written into it.
                    MergeWorkbookImpl.SetNumberFormatLocal(fileLines, worksheetCopy);
                    // The target range is sized from the row count and the first row's field
                    // count; for example, 3 lines with 4 fields in the first give A1:D3. If the
                    // row list is empty, fileLines[0] throws, and the catch below shows the
                    // message.
                    worksheetCopy.Range[worksheetCopy.Cells[1, 1], worksheetCopy.Cells[fileLines.Count, fileLines[0].Count]].Value2 = fileArray;
                }
                // Returning from inside try still runs the finally block.
                return;
            }
            catch (Exception ex)
            {
                // The exception is logged, and its message replaces the success text shown in the
                // status.
                s_log.Error(ex);
                stateText = ex.Message;
                return;
            }
            finally
            {
                #pragma warning disable 612,618
                KApplication.RunExcelApiActionsEnd(true, true, true, null);
                #pragma warning restore 612,618

                // The UI state is restored here so the progress bar is hidden after both success
                // and exception; after an exception the status shows its message.
                progressbar.Visibility = Visibility.Collapsed;
                txt_state.Visibility = Visibility.Visible;
                txt_state.Text = stateText;
            }
        }

        /// <summary>
        /// 得到当前数据模型
        /// </summary>
        /// <returns></returns>
        private MergeTxtFileModel GetCurrentDataModel()
        {
            // Items are copied in their on-screen order, which decides the sheet order in the
            // merged workbook.
            MergeTxtFileModel model = new MergeTxtFileModel();
            foreach (MergeTxtFileInfo file  in lstMergeWorkbooks.Items)
            {
                model.Infos.Add(file);
            }
            return model;
        }

        /// <summary>
        /// Only the first selected item moves, and only when it is not already last; for example,
        /// index 1 of 3 swaps with index 2, and the selection follows it.
        /// </summary>
        private void CmdDown_Click(object sender, RoutedEventArgs e)
        {
            int intIndex = lstMergeWorkbooks.SelectedIndex;
            if (lstMergeWorkbooks.SelectedIndex > -1 && lstMergeWorkbooks.SelectedIndex < lstMergeWorkbooks.Items.Count - 1)
            {
                var exchangeValue = lstMergeWorkbooks.SelectedItem;
                lstMergeWorkbooks.Items[intIndex] = lstMergeWorkbooks.Items[intIndex + 1];
                lstMergeWorkbooks.Items[intIndex + 1] = exchangeValue;
                lstMergeWorkbooks.SelectedIndex = intIndex + 1;
            }
        }

        private void CmdUp_Click(object sender, RoutedEventArgs e)
        {
            int intIndex = lstMergeWorkbooks.SelectedIndex;
            // An index of 0 (already first) or -1 (nothing selected) leaves the list unchanged.
            if (lstMergeWorkbooks.SelectedIndex <= 0)
            {
                return;
            }
            var exchangeValue = lstMergeWorkbooks.SelectedItem;
            lstMergeWorkbooks.Items[intIndex] = lstMergeWorkbooks.Items[intIndex - 1];
            lstMergeWorkbooks.Items[intIndex-1] = exchangeValue;
            lstMergeWorkbooks.SelectedIndex = intIndex - 1;
        }

        /// <summary>
        /// Moves every entry back to the choice list, keeping its order, then empties the merge
        /// list.
        /// </summary>
        private void CmdRemoveAll_Click(object sender, RoutedEventArgs e)
        {
            if(lstMergeWorkbooks.Items.Count<=0)
            {
                return;
            }
            foreach (var obj in lstMergeWorkbooks.Items)
            {
                lstChoiceWorkbooks.Items.Add(obj);
            }
            lstMergeWorkbooks.Items.Clear();
        }

        /// <summary>
        /// Moves every entry into the merge list, appended after any entries already there.
        /// </summary>
        private void CmdAddAll_Click(object sender, RoutedEventArgs e)
        {
            if (lstChoiceWorkbooks.Items.Count <= 0)
            {
                return;
            }

            foreach (var obj in lstChoiceWorkbooks.Items)
            {
                lstMergeWorkbooks.Items.Add(obj);
            }
            
            lstChoiceWorkbooks.Items.Clear();
        }

        /// <summary>
        /// The selected items are copied first because removing items from the list while
        /// enumerating SelectedItems would change the collection being enumerated.
        /// </summary>
        private void CmdRemove_Click(object sender, RoutedEventArgs e)
        {
            List<MergeTxtFileInfo> removeValues = new List<MergeTxtFileInfo>();
            foreach (var removeValue in lstMergeWorkbooks.SelectedItems)
            {
                removeValues.Add((MergeTxtFileInfo)removeValue);
            }
            foreach (var removeValue in removeValues)
            {
                lstMergeWorkbooks.Items.Remove(removeValue);
            }
            foreach (var removeValue in removeValues)
            {
                lstChoiceWorkbooks.Items.Add(removeValue);
            }

        }

        /// <summary>
        /// Items are added to the merge list while the choice list's selection is enumerated, and
        /// removed from the choice list only afterwards, once enumeration has finished.
        /// </summary>
        private void CmdAdd_Click(object sender, RoutedEventArgs e)
        {
            List<MergeTxtFileInfo> removeValues = new List<MergeTxtFileInfo>();
            foreach (var add in lstChoiceWorkbooks.SelectedItems)
            {
                removeValues.Add((MergeTxtFileInfo)add);
                lstMergeWorkbooks.Items.Add(add);
            }
            foreach (var removeValue in removeValues)
            {
                lstChoiceWorkbooks.Items.Remove(removeValue);;
            }
        }

        /// <summary>
        /// Index 0 makes "*.csv" the default pattern; this runs before handlers are attached, so no
        /// refresh is triggered here.
        /// </summary>
        public void InitControlsValue()
        {
            cbxExtNames.Items.Clear();
            string[] sAryExtNames = new string[] {"*.csv","*.txt", "*.*"};
            foreach (var file in sAryExtNames)
            {
                cbxExtNames.Items.Add(file);
            }
            cbxExtNames.SelectedIndex = 0;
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

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // Marking the event handled stops the hyperlink's own navigation, so only
            // NaviagteHowToUse runs.
            KWindowBase.NaviagteHowToUse();
            e.Handled = true;
        }

        /// <summary>
        /// A pasted string replaces the whole box rather than being inserted at the caret; the list
        /// is refreshed at once, and cancelling the command stops the default paste from adding the
        /// text again.
        /// </summary>
        private void txtDir_Pasting(object sender, DataObjectPastingEventArgs e)
        {
            if (e.DataObject.GetDataPresent(typeof(String)))
            {
                String text = (String)e.DataObject.GetData(typeof(String));
                this.txtDir.Text = text;
                UpdateWorkbookList();
                e.CancelCommand();
            }
        }
    }

    /// <summary>
    /// Holds the user-config key under which the last directory is saved and read back.
    /// </summary>
    internal class TxtFile2WorkbookConfig
    {
        public TxtFile2WorkbookConfig() { }
        public static string MergeWorkSheet_LastDir = @"TxtFile2Workbook_Position_Path_LastDir";
    }

    /// <summary>
    /// One candidate file. ToString returns only Name, so list boxes show bare file names, and
    /// same-named files from different subfolders look alike.
    /// </summary>
    internal class MergeTxtFileInfo
    {
        /// <summary>
        /// 路径
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 显示名称
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return Name;
        }
    }
    /// <summary>
    /// Infos starts as an empty list, so GetCurrentDataModel can add to it without a null check.
    /// </summary>
    internal class MergeTxtFileModel
    {
        public MergeTxtFileModel()
        {
            Infos = new List<MergeTxtFileInfo>();
        }
        public List<MergeTxtFileInfo> Infos { get; set; }
    }
}
