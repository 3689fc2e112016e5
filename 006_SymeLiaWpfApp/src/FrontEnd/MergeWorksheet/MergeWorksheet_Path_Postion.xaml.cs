/*
 * A WPF window that lets the user pick a folder, lists the files in it that match an extension
 * pattern and the subfolder and hidden-file options, and moves chosen files between a candidate
 * list and a merge list, which can also be reordered. When the user confirms, it builds a merge
 * model from the controls and passes it, with the active workbook, to the merge routine. Handlers
 * are attached in InitAll when the window loads and detached in the finalizer. Nearly every filter
 * control funnels into UpdateWorkbookList. The last used directory is read from user config at
 * load and written back when the window closes.
 */
using SymeLia.Common;
using SymeLia.Common.Units;
using SymeLia.WpfApp.Common;
using SymeLia.WpfApp.Common.MergeWorksheet;
using log4net;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Navigation;
using System.Windows.Shapes;
using LANLAVAN.Language;
using SymeLia.Common.KExtensions;

namespace SymeLia.WpfApp.FrontEnd.MergeWorksheet
{
    /// <summary>
    /// MergeWorksheet_Path_Postion_Dir.xaml 的交互逻辑
    /// </summary>
    public partial class MergeWorksheet_Postion_Dir : System.Windows.Window, IKWindowBase
    {
        /// <summary>
        /// Records exceptions thrown while the model is built or the merge runs, before they are
        /// shown to the user.
        /// </summary>
        private static readonly ILog s_log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Filled by CmdOk_Click from GetCurrentDataModel and read straight afterwards to decide
        /// whether a merge can run.
        /// </summary>
        MergeSheet4Dir m_model;
        private class MergeWorkSheetConfig
        {
            /// <summary>
            /// User-config key under which the directory is stored. InitAll reads it and
            /// Window_Closing writes it.
            /// </summary>
            public static string MergeWorkSheet_LastDir = "MergeWorkSheet_Position_Path_LastDir";
        }
        public MergeWorksheet_Postion_Dir()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Detaches exactly the handlers that InitControlEvents attaches, one for one, so a handler
        /// added there should also be removed here.
        /// </summary>
        ~MergeWorksheet_Postion_Dir()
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
            this.allFiles.Checked -= new RoutedEventHandler(this.AllFiles_Checked);
            this.allFiles.Unchecked -= new RoutedEventHandler(this.AllFiles_Unchecked);
            this.tool_tip_2.MouseLeftButtonDown -= new MouseButtonEventHandler(Tool_tip_MouseLeftButtonDown);


        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            SymeLia.WpfApp.Common.KWindowBase.SetTitle(this);
            InitAll();
        }
        /// <summary>
        /// Order matters: the extension box is filled and given its default selection before events
        /// are wired, so that selection does not trigger a list refresh. AllFiles_Checked is then
        /// called directly, which collapses the merge panel and runs a first refresh. At that point
        /// the directory box is still empty, so the refresh only updates the count.
        /// </summary>
        public void InitAll()
        {
            InitControlsValue();
            InitControlEvents();
            AllFiles_Checked(null, null);
            SetToolTip();
            //获取最后选择目录
            string dir = UserConfigHelper.GetValue(MergeWorkSheetConfig.MergeWorkSheet_LastDir);
            // Only the text is set here, so the candidate list is filled later, when the box loses
            // focus, Enter is pressed or a filter changes.
            if (!string.IsNullOrEmpty(dir))
            {
                txtDir.Text = dir;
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
            this.allFiles.Checked += new RoutedEventHandler(this.AllFiles_Checked);
            this.allFiles.Unchecked += new RoutedEventHandler(this.AllFiles_Unchecked);
            this.tool_tip_2.MouseLeftButtonDown += new MouseButtonEventHandler(Tool_tip_MouseLeftButtonDown);

        }
        private void Tool_tip_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.ShowPopup(sender);
        }
        /// <summary>
        /// The sender must be an Image, or the cast throws. The popup opens at the mouse position
        /// relative to this window and shows that image's tooltip text.
        /// </summary>
        private void ShowPopup(object sender)
        {
            var myImage = (Image)sender;
            var pos = Mouse.GetPosition(this);
            MyPopup.HorizontalOffset = pos.X;
            MyPopup.VerticalOffset = pos.Y;
            this.tooltip_content.Text = myImage.ToolTip.ToString();
            MyPopup.IsOpen = true;
        }
        /// <summary>
        /// 更新文件数量
        /// </summary>
        private void UpdateMergeFileCount()
        {
            // Counts the merge list, not the candidates. In whole-folder mode UpdateWorkbookList
            // overwrites this with the number of matching files in the folder.
            files_count.Text = lstMergeWorkbooks.Items.Count.ToString();
        }
        private void TxtDir_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter refreshes the list. Marking the key handled stops it from being processed any
            // further.
            if (e.Key == Key.Return)
            {
                this.UpdateWorkbookList();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Leaving whole-folder mode shows the panel for picking individual files, and the refresh
        /// then fills the candidate list.
        /// </summary>
        private void AllFiles_Unchecked(object sender, RoutedEventArgs e)
        {
            this.pan_mergefiles.Visibility = Visibility.Visible;
            this.UpdateWorkbookList();
        }

        /// <summary>
        /// In whole-folder mode the file-picking panel is hidden, and the refresh only reports a
        /// count.
        /// </summary>
        private void AllFiles_Checked(object sender, RoutedEventArgs e)
        {
            this.pan_mergefiles.Visibility = Visibility.Collapsed;
            this.UpdateWorkbookList();
        }

        /// <summary>
        /// Reuses the remove button's logic, so every selected merge entry goes back to the
        /// candidates, not only the one that was clicked.
        /// </summary>
        private void LstMergeWorkbooks_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            this.CmdRemove_Click(null, null);
        }

        /// <summary>
        /// Reuses the add button's logic, which moves every selected candidate into the merge list.
        /// </summary>
        private void LstChoiceWorkbooks_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            this.CmdAdd_Click(null, null);
        }

        private void TxtDir_LostFocus(object sender, RoutedEventArgs e)
        {
            this.UpdateWorkbookList();
        }

        private void ChkIgnoreHiddenfile_Unchecked(object sender, RoutedEventArgs e)
        {
            this.UpdateWorkbookList();
        }

        private void ChkIgnoreHiddenfile_Checked(object sender, RoutedEventArgs e)
        {
            this.UpdateWorkbookList();
        }

        private void ChkSubFolder_Unchecked(object sender, RoutedEventArgs e)
        {
            this.UpdateWorkbookList();
        }

        private void ChkSubFolder_Checked(object sender, RoutedEventArgs e)
        {
            this.UpdateWorkbookList();
        }

        private void CbxExtNames_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.UpdateWorkbookList();
        }

        /// <summary>
        /// If the dialog is cancelled, the old text stays and the list is refreshed with it.
        /// </summary>
        private void BtnDir_Click(object sender, RoutedEventArgs e)
        {
            this.InitSelectDir();
            this.UpdateWorkbookList();
        }

        /// <summary>
        /// Rebuilds the candidate list from the folder and the current filters. The merge list is
        /// never touched here, so entries added earlier stay in it. An empty, whitespace-only or
        /// missing directory returns before the candidates are cleared, so the previous candidates
        /// stay visible; only the count is updated.
        /// </summary>
        private void UpdateWorkbookList()
        {
            UpdateMergeFileCount();
            string dir = txtDir.Text.Trim();
            if (string.IsNullOrEmpty(txtDir.Text))
                return;
            if (!System.IO.Directory.Exists(dir))
                return;
            this.lstChoiceWorkbooks.Items.Clear();
            #region 获取逻辑
            // Prefers the selected pattern and falls back to the typed text, so a custom pattern
            // such as "*.xlsx" typed into the box is used as well.
            string exts = cbxExtNames.SelectedItem != null ? cbxExtNames.SelectedItem.ToString() : cbxExtNames.Text;
            List<string> files;
            // A checked subfolder box searches the whole tree under the directory; otherwise only
            // the top level is searched.
            if (chkSubFolder.IsChecked.Value)
                files = KIO.GetFilesNoContainsTempOfficeFiles(txtDir.Text, exts, System.IO.SearchOption.AllDirectories, true);
            else
                files = KIO.GetFilesNoContainsTempOfficeFiles(txtDir.Text, exts, System.IO.SearchOption.TopDirectoryOnly, true);
            List<string> finalFiles = new List<string>();
            // The copy loop runs when either box is checked. Inside it, only hidden files are
            // dropped. The specific-character text does not filter names here and is only passed
            // on through GetCurrentDataModel.
            if (chkIgnoreHiddenfile.IsChecked.Value || chkSpecificCharacter.IsChecked.Value)
            {
                foreach (var f in files)
                {
                    var file = new System.IO.FileInfo(f);
                    // A bitwise test of the attributes. For example, a file with Hidden | Archive
                    // gives Hidden after the mask, so it is skipped.
                    if (chkIgnoreHiddenfile.IsChecked.Value && (file.Attributes & System.IO.FileAttributes.Hidden) == System.IO.FileAttributes.Hidden)
                        continue;

                    finalFiles.Add(f);
                }
            }
            else
                finalFiles = files;

            // In whole-folder mode the candidate list stays empty, because it was cleared above,
            // and the count shows how many files passed the filters.
            if (allFiles.IsChecked.Value)
            {
                files_count.Text = finalFiles.Count.ToString();

                return;
            }
            #endregion
            // Each path is wrapped in a MergeWorkbookInfo. The add, remove and model methods rely
            // on the lists holding only this type.
            foreach (var f in finalFiles)
            {
                var item = new MergeWorkbookInfo { FileName = f };
                lstChoiceWorkbooks.Items.Add(item);
            }
        }


        /// <summary>
        /// A cancelled dialog leaves the directory text unchanged.
        /// </summary>
        public void InitSelectDir()
        {
            var folderDialog = new System.Windows.Forms.FolderBrowserDialog { Description = "请选择要合并的工作簿目录" };

            if (folderDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
            {
                return;
            }
            this.txtDir.Text = folderDialog.SelectedPath.Trim();
        }

        private void CmdCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Builds the model, checks that something can be merged, refuses workbooks whose names are
        /// already open, and runs the merge inside the start and end calls of the Excel API
        /// bracket. The status text reports either completion or the error message.
        /// </summary>
        private void CmdOk_Click(object sender, RoutedEventArgs e)
        {
            //检查数据完整
            try
            {
                // GetCurrentDataModel throws when a row-count box does not hold an integer. The
                // message is logged, shown as a warning, and nothing is merged.
                m_model = this.GetCurrentDataModel();
            }
            catch (Exception ex)
            {
                s_log.Error(ex);
                MessageBoxExt.Show(ex.Message, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return;
            }
            // When single files are chosen, an empty merge list ends the method silently, before
            // the Excel bracket starts.
            if (!m_model.IsTheEntireFolder)
            {
                if (m_model.MergeWorkbookInfos.Count <= 0)
                {
                    return;
                }
            }
            txt_state.Visibility = Visibility.Visible;
            progressbar.Visibility = Visibility.Hidden;
            string stateText = "合并完成！";
            try
            {
                // Paired with RunExcelApiActionsEnd in the finally block, so the end call also
                // runs on the early return for open workbooks and when the merge throws.
                KApplication.RunExcelApiActionsStart();

                //先判断文件是否同名：属于第二个文件问题
                List<string> sameNames = HasSameNameWorkbook();
                // Any file chosen for merging whose short name matches an open workbook stops the
                // merge, and all such names are listed in one warning.
                if (sameNames.Count > 0)
                {
                    MessageBoxExt.Show(LANLAVAN.Language.LanguageHelper.GetValue("Opened_Workbook_Please_Close", string.Join("\\n", sameNames)), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    return;
                }
                MergeWorkbookImpl mergeImpl = new MergeWorkbookImpl();
                // The active workbook, the model and the progress bar go to the merge routine,
                // with SetBodyContent4PathPostion as the content writer and the Path_Position
                // merge type.
                mergeImpl.Invoke4Path(Connect.ActiveWorkBook, m_model, progressbar, null, true, mergeImpl.SetBodyContent4PathPostion, MergeSheetType.Path_Position);
            }
            catch (Exception ex)
            {
                s_log.Error(ex);
                stateText = ex.Message;
            }
            finally
            {
                KApplication.RunExcelApiActionsEnd();

                progressbar.Visibility = Visibility.Hidden;
                txt_state.Visibility = Visibility.Visible;
                // This text is set on every exit from the try. After an error it shows the error
                // message instead of the completed text.
                txt_state.Text = stateText;
            }
        }

        /// <summary>
        /// Lists the short names of the chosen files that match the Name of a workbook open in the
        /// Excel instance. Contains compares case-sensitively.
        /// </summary>
        private List<string> HasSameNameWorkbook()
        {
            List<string> result = new List<string>();
            List<string> selectNames = GetShortFileNames();
            //检查当工作簿是否已经被打开，如已经打开是不能进行替换原有工作簿操作的
            //检查哪些将要被打开的工作簿名字是已经打开过的
            Workbooks openedWbs = KCommFunc.gxlApp.Workbooks;
            foreach (Workbook openwb in openedWbs)
            {
                if (selectNames.Contains(openwb.Name))
                {
                    result.Add(openwb.Name);
                }
            }
            return result;
        }
        /// <summary>
        /// Keeps the text after the last directory separator of each item's string form. For
        /// example, "C:\data\a.xlsx" gives "a.xlsx", and text with no separator is kept whole.
        /// </summary>
        private List<string> GetShortFileNames()
        {
            List<string> result = new List<string>();
            foreach (var item in lstMergeWorkbooks.Items)
            {
                string[] files = item.ToString().Split(System.IO.Path.DirectorySeparatorChar);
                result.Add(files[files.Count() - 1]);
            }
            return result;
        }
        /// <summary>
        /// Copies every option control into a new model. FileSuffix uses the combo box text rather
        /// than the selected item.
        /// </summary>
        private MergeSheet4Dir GetCurrentDataModel()
        {
            var model = new MergeSheet4Dir();
            model.MergeWorkbookOption.OutputResult = this.chkWriteResult.IsChecked.Value;
            model.MergeWorkbookOption.Path = this.txtDir.Text.Trim();
            model.IsTheEntireFolder = this.allFiles.IsChecked.Value;
            model.MergeWorkbookOption.HasSpecificCharacter = chkSpecificCharacter.IsChecked.Value;
            model.MergeWorkbookOption.SpecificCharacter = txtSpecificCharacter.Text;
            model.MergeWorkbookOption.IsContainChildDir = chkSubFolder.IsChecked.Value;
            model.MergeWorkbookOption.IgnoreHideFile = chkIgnoreHiddenfile.IsChecked.Value;
            model.MergeWorkbookOption.FileSuffix = this.cbxExtNames.Text;
            foreach (var item in this.lstMergeWorkbooks.Items)
            {
                // The cast holds because only MergeWorkbookInfo objects are ever put into either
                // list.
                model.MergeWorkbookInfos.Add((MergeWorkbookInfo)item);
            }

            // Empty or non-numeric text makes Convert.ToInt32 throw a FormatException, which
            // CmdOk_Click reports to the user.
            model.MergeWorksheetOption.IgnoreHeadeLine = Convert.ToInt32(this.txtIgnoreStartingRows.Text);
            model.MergeWorksheetOption.IgnoreFooterLine = Convert.ToInt32(this.txtIgnoreEndRows.Text);
            model.MergeWorksheetOption.FormulaConvertValue = this.chkFormulaTransformationValue.IsChecked.Value;
            model.MergeWorksheetOption.IgnoreFormat = this.chkIgnoreFormat.IsChecked.Value;
            model.MergeWorksheetOption.IgnoreRowHeightColumnWidth = this.chkIgnoreRowHeightColumnWidth.IsChecked.Value;
            model.MergeWorksheetOption.IgnoreHandworkHideLine = this.chkIgnoreHiddenRow.IsChecked.Value;
            model.MergeWorksheetOption.IsAddDataSourceColumn = this.chkAddSource.IsChecked.Value;
            model.MergeWorksheetOption.IgnoreHideWorksheet = this.chkIgnoreHiddenSheet.IsChecked.Value;
            model.MergeWorksheetOption.FirstColumnHasBlankCell = this.chkHasBlankLine.IsChecked.Value;
            return model;
        }

        private void CmdDown_Click(object sender, RoutedEventArgs e)
        {
            // Swaps the selected item with the one below it and moves the selection with it. For
            // example, with three items and index 1 selected, items 1 and 2 swap and the selection
            // becomes 2. The last item is never moved.
            if (this.lstMergeWorkbooks.SelectedIndex > -1 && this.lstMergeWorkbooks.SelectedIndex < lstMergeWorkbooks.Items.Count - 1)
            {
                int index = this.lstMergeWorkbooks.SelectedIndex;
                // The selected item is captured first, because overwriting its slot would lose the
                // reference.
                object temp = this.lstMergeWorkbooks.SelectedItem;
                this.lstMergeWorkbooks.Items[index] = lstMergeWorkbooks.Items[index + 1];
                this.lstMergeWorkbooks.Items[index + 1] = temp;
                this.lstMergeWorkbooks.SelectedIndex = index + 1;
            }
        }

        private void CmdUp_Click(object sender, RoutedEventArgs e)
        {
            // Mirrors the move-down logic. The first item, at index 0, cannot move up.
            if (this.lstMergeWorkbooks.SelectedIndex > 0)
            {
                int index = this.lstMergeWorkbooks.SelectedIndex;
                object temp = this.lstMergeWorkbooks.SelectedItem;
                this.lstMergeWorkbooks.Items[index] = this.lstMergeWorkbooks.Items[index - 1];
                this.lstMergeWorkbooks.Items[index - 1] = temp;
                this.lstMergeWorkbooks.SelectedIndex = index - 1;
            }
        }

        /// <summary>
        /// Every item is copied back to the candidates before Clear, because clearing the list
        /// while it is being enumerated would throw.
        /// </summary>
        private void CmdRemoveAll_Click(object sender, RoutedEventArgs e)
        {
            if (this.lstMergeWorkbooks.Items.Count > 0)
            {
                foreach (var item in this.lstMergeWorkbooks.Items)
                {
                    this.lstChoiceWorkbooks.Items.Add(item);
                }
                this.lstMergeWorkbooks.Items.Clear();
                UpdateMergeFileCount();
            }
        }

        /// <summary>
        /// Mirrors the remove-all logic in the other direction: all candidates are appended to the
        /// end of the merge list.
        /// </summary>
        private void CmdAddAll_Click(object sender, RoutedEventArgs e)
        {
            if (this.lstChoiceWorkbooks.Items.Count > 0)
            {
                foreach (var item in this.lstChoiceWorkbooks.Items)
                {
                    this.lstMergeWorkbooks.Items.Add(item);
                }
                this.lstChoiceWorkbooks.Items.Clear();
                UpdateMergeFileCount();
            }
        }

        /// <summary>
        /// The selection is copied first, because removing items changes SelectedItems while it is
        /// being enumerated.
        /// </summary>
        private void CmdRemove_Click(object sender, RoutedEventArgs e)
        {
            System.Collections.Generic.List<MergeWorkbookInfo> deleted_list = new System.Collections.Generic.List<MergeWorkbookInfo>();
            foreach (MergeWorkbookInfo item in this.lstMergeWorkbooks.SelectedItems)
            {
                deleted_list.Add(item);
            }
            foreach (MergeWorkbookInfo item in deleted_list)
            {
                this.lstMergeWorkbooks.Items.Remove(item);
            }
            foreach (MergeWorkbookInfo item in deleted_list)
            {
                this.lstChoiceWorkbooks.Items.Add(item);
            }
            UpdateMergeFileCount();
        }

        /// <summary>
        /// Adding to the merge list inside the loop is allowed because that list is not the one
        /// being enumerated. Removal from the candidates waits until the loop ends.
        /// </summary>
        private void CmdAdd_Click(object sender, RoutedEventArgs e)
        {
            System.Collections.Generic.List<MergeWorkbookInfo> added_list = new System.Collections.Generic.List<MergeWorkbookInfo>();
            foreach (MergeWorkbookInfo item in this.lstChoiceWorkbooks.SelectedItems)
            {
                added_list.Add(item);
                this.lstMergeWorkbooks.Items.Add(item);
            }
            foreach (MergeWorkbookInfo item in added_list)
            {
                this.lstChoiceWorkbooks.Items.Remove(item);
            }
            UpdateMergeFileCount();
        }


        /// <summary>
        /// Fills the extension patterns. Index 0, "*.xls*", becomes the default, and "*.*" accepts
        /// every file.
        /// </summary>
        public void InitControlsValue()
        {
            this.cbxExtNames.Items.Clear();
            string[] values = new string[] { "*.xls*", "*.csv", "*.txt", "*.*" };
            foreach (var item in values)
            {
                this.cbxExtNames.Items.Add(item);
            }
            this.cbxExtNames.SelectedIndex = 0;
        }

        public void InitSelectDir4ExcelType()
        {
        }

        public void InitSelectRange()
        {
        }


        public void SetToolTip()
        {
            KWindowBase.SetToolTip(this.tool_tip_2);
        }

        /// <summary>
        /// Marking the event handled stops the hyperlink from navigating on its own after the help
        /// page is opened.
        /// </summary>
        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            KWindowBase.NaviagteHowToUse();
            e.Handled = true;
        }

        /// <summary>
        /// The text is saved only when it is non-empty, so an empty box keeps the previously stored
        /// directory.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            //记录最后操作的路径
            if (!string.IsNullOrEmpty(txtDir.Text))
                UserConfigHelper.SetValue(MergeWorkSheetConfig.MergeWorkSheet_LastDir, txtDir.Text, true, true);
        }

        /// <summary>
        /// A pasted string replaces the whole box instead of being inserted at the caret. The list
        /// is then refreshed, and CancelCommand stops the default paste so the text is not inserted
        /// a second time.
        /// </summary>
        private void txtDir_Pasting(object sender, DataObjectPastingEventArgs e)
        {
            if (e.DataObject.GetDataPresent(typeof(string)))
            {
                string pasting = (string)e.DataObject.GetData(typeof(string));
                txtDir.Text = pasting;
                UpdateWorkbookList();
                e.CancelCommand();
            }
        }
    }
}
