/*
 * Provides a WPF window that takes a directory, a file pattern and merge options, lists the
 * matching files, and lets the user choose and order the workbooks to merge before handing a
 * MergeSheet4Dir model to MergeWorkbookImpl. Window_Loaded calls InitAll, which fills the pattern
 * combo box, attaches handlers, applies all-files mode and restores the last directory from user
 * config; Window_Closing writes that directory back. Almost every option change leads to
 * UpdateWorkbookList, which either rebuilds lstChoiceWorkbooks or only shows a file count. The
 * add, remove, up and down handlers move MergeWorkbookInfo items between the two list boxes.
 * CmdOk_Click builds the model, refuses to merge while a workbook with the same file name is open,
 * and runs the merge between RunExcelApiActionsStart and RunExcelApiActionsEnd.
 */
using LANLAVAN.Language;
using SymeLia.Common.KExtensions;
using SymeLia.Common.Units;
using SymeLia.WpfApp.Common.MergeWorksheet;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MessageBox = LANLAVAN.Melretro.KLocalhost.MessageBoxExt;

namespace SymeLia.WpfApp.FrontEnd.MergeWorksheet
{
    /// <summary>
    /// MergeWorksheet_Path_Field.xaml 的交互逻辑
    /// </summary>
    public partial class MergeWorksheet_Field_Dir : System.Windows.Window
    {

        /// <summary>
        /// One logger for the class; CmdOk_Click uses it to record exceptions from building the
        /// model and from the merge.
        /// </summary>
        private static readonly log4net.ILog s_log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Holds the user-config key for the last used directory, which InitAll reads and
        /// Window_Closing writes.
        /// </summary>
        private class MergeWorkSheetConfig
        {
            public static string MergeWorkSheet_LastDir = "MergeWorkSheet_Field_Path_LastDir";
        }
        /// <summary>
        /// Set by CmdOk_Click from GetCurrentDataModel; it is null when validation rejected the
        /// input.
        /// </summary>
        private MergeSheet4Dir m_model;
        public MergeWorksheet_Field_Dir()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Detaches exactly the handlers that InitControlEvents attaches, so a handler added to one
        /// list should also be added to the other.
        /// </summary>
        ~MergeWorksheet_Field_Dir()
        {
            this.cmdAdd.Click -= new RoutedEventHandler(CmdAdd_Click);
            this.cmdRemove.Click -= new RoutedEventHandler(CmdRemove_Click);
            this.cmdAddAll.Click -= new RoutedEventHandler(CmdAddAll_Click);
            this.cmdRemoveAll.Click -= new RoutedEventHandler(CmdRemoveAll_Click);
            this.cmdUp.Click -= new RoutedEventHandler(CmdUp_Click);
            this.cmdDown.Click -= new RoutedEventHandler(CmdDown_Click);
            this.cmdOk.Click -= new RoutedEventHandler(CmdOk_Click);
            this.cmdCancel.Click -= new RoutedEventHandler(CmdCancel_Click);
            this.btnDir.Click -= new RoutedEventHandler(BtnDir_Click);
            this.cbxExtNames.SelectionChanged -= new SelectionChangedEventHandler(CbxExtNames_SelectionChanged);
            this.chkSubFolder.Checked -= new RoutedEventHandler(ChkSubFolder_Checked);
            this.chkSubFolder.Unchecked -= new RoutedEventHandler(ChkSubFolder_Unchecked);
            this.chkIgnoreHiddenfile.Checked -= new RoutedEventHandler(ChkIgnoreHiddenfile_Checked);
            this.chkIgnoreHiddenfile.Unchecked -= new RoutedEventHandler(ChkIgnoreHiddenfile_Unchecked);
            this.txtDir.LostFocus -= new RoutedEventHandler(TxtDir_LostFocus);
            this.txtDir.KeyDown -= new KeyEventHandler(TxtDir_KeyDown);
            this.lstChoiceWorkbooks.MouseDoubleClick -= new MouseButtonEventHandler(LstChoiceWorkbooks_MouseDoubleClick);
            this.lstMergeWorkbooks.MouseDoubleClick -= new MouseButtonEventHandler(LstMergeWorkbooks_MouseDoubleClick);
            this.allFiles.Checked -= new RoutedEventHandler(AllFiles_Checked);
            this.allFiles.Unchecked -= new RoutedEventHandler(AllFiles_Unchecked);
            this.tool_tip_1.MouseLeftButtonDown -= new MouseButtonEventHandler(Tool_tip_MouseLeftButtonDown);
            this.tool_tip_2.MouseLeftButtonDown -= new MouseButtonEventHandler(Tool_tip_MouseLeftButtonDown);
        }
        /// <summary>
        /// Sets the title first and then runs InitAll, which expects the XAML controls to exist
        /// already.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            SymeLia.WpfApp.Common.KWindowBase.SetTitle(this);
            this.InitAll();
        }
        /// <summary>
        /// Order matters: InitControlsValue selects the first pattern before InitControlEvents
        /// runs, so that selection does not trigger SelectionChanged. The first UpdateWorkbookList
        /// (through AllFiles_Checked) also runs before the saved directory is written into txtDir.
        /// </summary>
        public void InitAll( )
        {
           
            this.InitControlsValue();
            this.InitControlEvents();
            // Called directly with null arguments. It hides pan_mergefiles whatever the checkbox
            // state is and refreshes the list from the current text.
            this.AllFiles_Checked(null, null);
            this.SetToolTip();
            // Sets txtDir only when a non-empty value was saved; otherwise the text from the XAML
            // stays.
            string lastDir= UserConfigHelper.GetValue(MergeWorkSheetConfig.MergeWorkSheet_LastDir);
            if (!string.IsNullOrEmpty(lastDir))
            {
                this.txtDir.Text = lastDir;
            }
        }
        /// <summary>
        /// Each call attaches every handler again, so calling it twice would make each event run
        /// its handler twice.
        /// </summary>
        public void InitControlEvents()
        {
            this.cmdAdd.Click += new RoutedEventHandler(CmdAdd_Click);
            this.cmdRemove.Click += new RoutedEventHandler(CmdRemove_Click);
            this.cmdAddAll.Click += new RoutedEventHandler(CmdAddAll_Click);
            this.cmdRemoveAll.Click += new RoutedEventHandler(CmdRemoveAll_Click);
            this.cmdUp.Click += new RoutedEventHandler(CmdUp_Click);
            this.cmdDown.Click += new RoutedEventHandler(CmdDown_Click);
            this.cmdOk.Click += new RoutedEventHandler(CmdOk_Click); this.cmdCancel.Click += new RoutedEventHandler(CmdCancel_Click);
            this.btnDir.Click += new RoutedEventHandler(BtnDir_Click);
            this.cbxExtNames.SelectionChanged += new SelectionChangedEventHandler(CbxExtNames_SelectionChanged);
            this.chkSubFolder.Checked += new RoutedEventHandler(ChkSubFolder_Checked);
            this.chkSubFolder.Unchecked += new RoutedEventHandler(ChkSubFolder_Unchecked);
            this.chkIgnoreHiddenfile.Checked += new RoutedEventHandler(ChkIgnoreHiddenfile_Checked);
            this.chkIgnoreHiddenfile.Unchecked += new RoutedEventHandler(ChkIgnoreHiddenfile_Unchecked);
            this.txtDir.LostFocus += new RoutedEventHandler(TxtDir_LostFocus);
            this.txtDir.KeyDown += new KeyEventHandler(TxtDir_KeyDown);
            this.lstChoiceWorkbooks.MouseDoubleClick += new MouseButtonEventHandler(LstChoiceWorkbooks_MouseDoubleClick);
            this.lstMergeWorkbooks.MouseDoubleClick += new MouseButtonEventHandler(LstMergeWorkbooks_MouseDoubleClick);
            this.allFiles.Checked += new RoutedEventHandler(AllFiles_Checked);
            this.allFiles.Unchecked += new RoutedEventHandler(AllFiles_Unchecked);
            this.tool_tip_1.MouseLeftButtonDown += new MouseButtonEventHandler(Tool_tip_MouseLeftButtonDown);
            this.tool_tip_2.MouseLeftButtonDown += new MouseButtonEventHandler(Tool_tip_MouseLeftButtonDown);
        }
        private void Tool_tip_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.ShowPopup(sender);
        }
        /// <summary>
        /// Casts sender to Image, so only Image controls can call it. The popup opens at the mouse
        /// position relative to this window and shows that image's tooltip text.
        /// </summary>
        private void ShowPopup(object sender)
        {
            Image current = (Image)sender;
            System.Windows.Point mousePoint = Mouse.GetPosition(this);
            this.MyPopup.HorizontalOffset = mousePoint.X;
            this.MyPopup.VerticalOffset = mousePoint.Y;
            // Needs the image to have a ToolTip; a null ToolTip throws a NullReferenceException on
            // ToString.
            this.tooltip_content.Text = current.ToolTip.ToString();
            this.MyPopup.IsOpen = true;
        }

        /// <summary>
        /// Shows how many items are in the merge list. In all-files mode UpdateWorkbookList then
        /// replaces this text with the number of files found.
        /// </summary>
        private void UpdateMergeFileCount( )
        {
            this.files_count.Text = this.lstMergeWorkbooks.Items.Count.ToString();
        }
        private void TxtDir_KeyDown(object sender, KeyEventArgs e)
        {
            // Return refreshes the list. The key is marked handled so no other handler processes
            // it.
            if (e.Key == System.Windows.Input.Key.Return)
            {
                this.UpdateWorkbookList();
                e.Handled = true;
            }
        }
        private void AllFiles_Unchecked(object sender, RoutedEventArgs e)
        {
            // Shows the manual selection panel and refreshes, so lstChoiceWorkbooks fills with the
            // candidate files.
            this.pan_mergefiles.Visibility = Visibility.Visible;
            this.UpdateWorkbookList();
        }
        private void AllFiles_Checked(object sender, RoutedEventArgs e)
        {
            // Hides the selection panel. In this mode UpdateWorkbookList only counts the files and
            // leaves lstChoiceWorkbooks empty.
            this.pan_mergefiles.Visibility = Visibility.Hidden;
            this.UpdateWorkbookList();
        }
        private void LstMergeWorkbooks_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // A double-click reuses the button logic, which acts on the current selection rather
            // than the clicked item.
            this.CmdRemove_Click(null, null);
        }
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
        private void BtnDir_Click(object sender, RoutedEventArgs e)
        {
            // If the dialog is cancelled, txtDir is unchanged and the list is rebuilt from the
            // existing directory.
            this.InitSelectDir();
            this.UpdateWorkbookList();
        }
        /// <summary>
        /// Rebuilds the candidate list from the directory, pattern, subfolder and hidden-file
        /// settings. It leaves lstMergeWorkbooks alone, so files already picked stay after the
        /// directory changes.
        /// </summary>
        private void UpdateWorkbookList()
        {
            // Runs before the early returns, so the count is updated even when the directory is
            // empty or invalid.
            this.UpdateMergeFileCount();
            string txt = this.txtDir.Text.Trim();
            // Whitespace-only text gets past this check, but Trim turns it into "", and
            // Directory.Exists("") is false, so it still returns below.
            if (string.IsNullOrEmpty(this.txtDir.Text))
            {
                return;
            }
            if (!Directory.Exists(txt))
            {
                return;
            }
            // Cleared only after the directory is known to exist; an invalid path leaves the
            // previous candidates visible.
            this.lstChoiceWorkbooks.Items.Clear();
            // Uses the selected pattern, or the combo box text when nothing is selected.
            string fileType = this.cbxExtNames.SelectedItem != null ? this.cbxExtNames.SelectedItem.ToString() : this.cbxExtNames.Text;
            List<string> fileList = new List<string>();
            // IsChecked.Value throws if a checkbox is in the indeterminate (null) state, so these
            // checkboxes must stay two-state.
            if (this.chkSubFolder.IsChecked.Value)
            {
                // The two calls differ only in SearchOption: AllDirectories includes subfolders,
                // TopDirectoryOnly does not.
                fileList = KIO.GetFilesNoContainsTempOfficeFiles(this.txtDir.Text, fileType, SearchOption.AllDirectories, true);
            }
            else
            {
                fileList = KIO.GetFilesNoContainsTempOfficeFiles(this.txtDir.Text, fileType, SearchOption.TopDirectoryOnly, true);
            }

            List<string> fileList1 = new List<string>();
            // A path is dropped only when chkIgnoreHiddenfile is checked and the file has the
            // Hidden attribute. In every other case the loop copies the path.
            if (this.chkIgnoreHiddenfile.IsChecked.Value || this.chkSpecificCharacter.IsChecked.Value)
            {
                foreach (string item in fileList)
                {
                    FileInfo f = new FileInfo(item);
                    // Bit test on the attribute flags. For example, Hidden|Archive (0x2|0x20 =
                    // 0x22) & Hidden gives 0x2, so that file is skipped.
                    if (this.chkIgnoreHiddenfile.IsChecked.Value == true && (f.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden)
                    {
                        continue;
                    }
                    fileList1.Add(item);
                }
            }
            else
            {
                fileList1 = fileList;
            }
            // All-files mode shows only the number of files that will be merged; the merge later
            // works from the Path and options in the model.
            if (this.allFiles.IsChecked.Value)
            {
                this.files_count.Text = fileList1.Count.ToString();
                //所有文件方式
            }
            else
            {
                foreach (string item in fileList1)
                {
                    // Each path is wrapped in its own MergeWorkbookInfo, which is the object moved
                    // between the two lists.
                    MergeWorkbookInfo model = new MergeWorkbookInfo() { FileName = item };
                    this.lstChoiceWorkbooks.Items.Add(model);
                }
            }
        }
        /// <summary>
        /// Uses the WinForms FolderBrowserDialog. Cancel leaves txtDir unchanged, and any other
        /// result writes the trimmed selected path.
        /// </summary>
        public void InitSelectDir( )
        {
            System.Windows.Forms.FolderBrowserDialog open = new System.Windows.Forms.FolderBrowserDialog();
            open.Description = "请选择要合并的工作簿目录";
            if (open.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
            {
                return;
            }

            this.txtDir.Text = open.SelectedPath.Trim();
        }
        private void CmdCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Validates in steps and returns at the first failure. An exception from
        /// GetCurrentDataModel is logged and shown. A null model means a message was already shown.
        /// In list mode an empty merge list makes it return without any message.
        /// </summary>
        private void CmdOk_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.m_model = this.GetCurrentDataModel();
            }
            catch (Exception ex)
            {
                s_log.Error(ex);
                MessageBox.Show(ex.Message);
                return;
            }
            if (this.m_model == null)
            {
                return;
            }

            // All-files mode accepts an empty merge list because the folder path and options are
            // in the model.
            if (!m_model.IsTheEntireFolder &&  m_model.MergeWorkbookInfos.Count <= 0)
            {
                return;
            }
            // Replaces the status text with the progress bar, which the finally block swaps back.
            this.txt_state.Visibility = Visibility.Hidden;
            this.progressbar.Visibility = Visibility.Visible;
            Exception mergeError = null;
            try
            {
                // Every return inside this try still runs the finally block, so
                // RunExcelApiActionsEnd always pairs with this Start and the status text
                // reads "合并完成！" unless an exception was logged, even after a name clash.
                KApplication.RunExcelApiActionsStart();//提高性能
                List<string> sameNamedWorkbooks = this.HasSameNameWorkbook();
                if (sameNamedWorkbooks.Count > 0)
                {
                    // Warns with the names of the clashing open workbooks and stops before
                    // MergeWorkbookImpl is created.
                    MessageBox.Show(LanguageHelper.GetValue("Opened_Workbook_Please_Close", string.Join("\\n", sameNamedWorkbooks)), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    return;
                }
                MergeWorkbookImpl merge = new MergeWorkbookImpl();

                // Passes the active workbook, the model and the progress bar, with
                // SetBodyContent4PathField as the body-content delegate and the Path_Field sheet
                // type.
                merge.Invoke4Path(SymeLia.Common.Connect.ActiveWorkBook, this.m_model, this.progressbar, null, true, new SetBodyContent4Path( merge.SetBodyContent4PathField), MergeSheetType.Path_Field);

            }
            catch (Exception ex)
            {
                // Exceptions are logged and their message replaces the completion text.
                s_log.Error(ex);
                mergeError = ex;
            }
            finally
            {
                this.progressbar.Visibility = Visibility.Collapsed;
                this.txt_state.Visibility = Visibility.Visible;
                this.txt_state.Text = mergeError == null ? "合并完成！" : mergeError.Message;
                KApplication.RunExcelApiActionsEnd();
            }
        }
        /// <summary>
        /// Collects the Name of each workbook open in KCommFunc.gxlApp whose name equals a file
        /// name in the merge list. The match is exact and case-sensitive (List.Contains). For
        /// example, a listed "D:\data\a.xlsx" clashes with an open "a.xlsx".
        /// </summary>
        private List<string> HasSameNameWorkbook()
        {
            List<string> sameNamedWorkbooks = new List<string>();
            List<string> fileNames = this.GetShortFileNames();
            foreach (_Workbook item in KCommFunc.gxlApp.Workbooks)
            {
                if (fileNames.Contains(item.Name))
                {
                    sameNamedWorkbooks.Add(item.Name);
                }
            }
            return sameNamedWorkbooks;
        }
        private List<string> GetShortFileNames()
        {
            List<string> fileNames = new List<string>();
            foreach (var item in this.lstMergeWorkbooks.Items)
            {
                // Takes the text after the last Path.DirectorySeparatorChar ('\' on Windows) in
                // the item's string form. A string with no separator returns itself.
                string[] fileParts = item.ToString().Split(Path.DirectorySeparatorChar);

                fileNames.Add(fileParts[fileParts.Count() - 1]);
            }

            return fileNames;
        }
        /// <summary>
        /// Copies control state into a new MergeSheet4Dir. It returns null after a message when the
        /// start-rows value is below 1, and throws when the numeric text does not parse.
        /// </summary>
        private MergeSheet4Dir GetCurrentDataModel( )
        {
            MergeSheet4Dir model = new MergeSheet4Dir();
            model.MergeWorkbookOption.OutputResult = this.chkWriteResult.IsChecked.Value;
            model.MergeWorkbookOption.Path = this.txtDir.Text.Trim();
            model.IsTheEntireFolder = this.allFiles.IsChecked.Value;
            model.MergeWorkbookOption.HasSpecificCharacter = this.chkSpecificCharacter.IsChecked.Value;
            model.MergeWorkbookOption.SpecificCharacter = this.txtSpecificCharacter.Text;
            model.MergeWorkbookOption.IsContainChildDir = this.chkSubFolder.IsChecked.Value;
            model.MergeWorkbookOption.IgnoreHideFile = this.chkIgnoreHiddenfile.IsChecked.Value;
            model.MergeWorkbookOption.FileSuffix = this.cbxExtNames.Text;
            // Items are copied in their current display order, which CmdUp_Click and CmdDown_Click
            // change.
            foreach (MergeWorkbookInfo item in lstMergeWorkbooks.Items)
            {
                model.MergeWorkbookInfos.Add(item);
            }

            // Convert.ToInt32 throws on empty or non-numeric text. CmdOk_Click catches that,
            // logs it and shows the message without merging.
            model.MergeWorksheetOption.IgnoreHeadeLine = Convert.ToInt32(this.txtIgnoreStartingRows.Text);
            // For example, "0" gives 0, so the message is shown and null is returned, while "3"
            // passes. IgnoreFooterLine below has no range check, so any integer is passed on.
            if (model.MergeWorksheetOption.IgnoreHeadeLine < 1)
            {
                MessageBox.Show("忽略起始行数不能小于1");
                return null;
            }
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
        /// <summary>
        /// Swaps the selected item with the one after it; the guard does nothing when there is no
        /// selection or the last item is selected.
        /// </summary>
        private void CmdDown_Click(object sender, RoutedEventArgs e)
        {
            if (this.lstMergeWorkbooks.SelectedIndex > -1
                && this.lstMergeWorkbooks.SelectedIndex < this.lstMergeWorkbooks.Items.Count - 1)
            {
                var index = this.lstMergeWorkbooks.SelectedIndex;
                // Saved before its slot is overwritten. For example, with 3 items and index 1
                // selected, slot 1 receives item 2, slot 2 receives the saved item, and the
                // selection moves to 2.
                var pasteValue = this.lstMergeWorkbooks.SelectedItem;
                this.lstMergeWorkbooks.Items[index] = this.lstMergeWorkbooks.Items[index + 1];
                this.lstMergeWorkbooks.Items[index + 1] = pasteValue;

                // Selection is set again after the swap so the moved item stays selected and
                // repeated clicks keep moving it.
                this.lstMergeWorkbooks.SelectedIndex = index + 1;
            }
        }
        /// <summary>
        /// The mirror of CmdDown_Click. Index 0 or no selection (-1) fails the guard, so nothing
        /// moves.
        /// </summary>
        private void CmdUp_Click(object sender, RoutedEventArgs e)
        {
            if (this.lstMergeWorkbooks.SelectedIndex > 0)
            {
                var index = this.lstMergeWorkbooks.SelectedIndex;
                var pasteValue = this.lstMergeWorkbooks.SelectedItem;
                this.lstMergeWorkbooks.Items[index] = this.lstMergeWorkbooks.Items[index - 1];
                this.lstMergeWorkbooks.Items[index - 1] = pasteValue;

                this.lstMergeWorkbooks.SelectedIndex = index - 1;
            }
        }
        /// <summary>
        /// Appends every merge item to the end of the candidate list and then clears the merge
        /// list. Clear comes after the loop because the loop reads those items.
        /// </summary>
        private void CmdRemoveAll_Click(object sender, RoutedEventArgs e)
        {
            if (this.lstMergeWorkbooks.Items.Count <= 0)
            {
                return;
            }
            foreach (var item in this.lstMergeWorkbooks.Items)
            {
                this.lstChoiceWorkbooks.Items.Add(item);
            }
            this.lstMergeWorkbooks.Items.Clear();
            this.UpdateMergeFileCount();
        }
        /// <summary>
        /// The opposite move: all candidates go to the end of the merge list and the candidate list
        /// is cleared.
        /// </summary>
        private void CmdAddAll_Click(object sender, RoutedEventArgs e)
        {
            if (this.lstChoiceWorkbooks.Items.Count <= 0)
            {
                return;
            }
            foreach (var item in this.lstChoiceWorkbooks.Items)
            {
                this.lstMergeWorkbooks.Items.Add(item);
            }
            this.lstChoiceWorkbooks.Items.Clear();
            this.UpdateMergeFileCount();
        }
        /// <summary>
        /// Items that are removed return to the end of the candidate list, not to their earlier
        /// place.
        /// </summary>
        private void CmdRemove_Click(object sender, RoutedEventArgs e)
        {
            List<MergeWorkbookInfo> selectItems = new List<MergeWorkbookInfo>();
            //this.lstMergeWorkbooks.SelectedItems 选择是，即时删除，但是实际没删除，必须放到list 才是实时删除。
            foreach (MergeWorkbookInfo item in this.lstMergeWorkbooks.SelectedItems)
            {
                selectItems.Add(item);
            }
            //必须双重遍历否者报错。
            foreach (MergeWorkbookInfo item in selectItems)
            {
                this.lstMergeWorkbooks.Items.Remove(item);
            }
            foreach (MergeWorkbookInfo item in selectItems)
            {
                this.lstChoiceWorkbooks.Items.Add(item);
            }
            this.UpdateMergeFileCount();
        }
        /// <summary>
        /// Selected candidates are added to the merge list during the first loop, in selection
        /// order. They are removed from the candidate list only afterwards, from a copy, so the
        /// selection collection is not changed while it is being enumerated.
        /// </summary>
        private void CmdAdd_Click(object sender, RoutedEventArgs e)
        {
            List<MergeWorkbookInfo> selectItems = new List<MergeWorkbookInfo>();
            foreach (MergeWorkbookInfo item in this.lstChoiceWorkbooks.SelectedItems)
            {
                selectItems.Add(item);
                this.lstMergeWorkbooks.Items.Add(item);
            }
            foreach (MergeWorkbookInfo item in selectItems)
            {
                this.lstChoiceWorkbooks.Items.Remove(item);
            }
            this.UpdateMergeFileCount();

        }
        public void InitControlsValue()
        {
            //初始化后缀组合框

            this.cbxExtNames.Items.Clear();
            // The first entry, "*.xls*", is the default because SelectedIndex is set to 0 below.
            string[] combExts = new string[] {  "*.xls*", "*.csv", "*.txt", "*.*" };
            foreach (string item in combExts)
            {
                cbxExtNames.Items.Add(item);
            }
            cbxExtNames.SelectedIndex = 0;
        }
        public void SetToolTip()
        {
            // Both images set up here are the ones whose click opens the popup through ShowPopup.
            SymeLia.WpfApp.Common.KWindowBase.SetToolTip(this.tool_tip_1);
            SymeLia.WpfApp.Common.KWindowBase.SetToolTip(this.tool_tip_2);
        }

        private void Hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            SymeLia.WpfApp.Common.KWindowBase.NaviagteHowToUse();
            // Marking the event handled stops the hyperlink's default navigation after the help
            // page is opened.
            e.Handled = true;
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // An empty box is not saved, so the value saved earlier stays for the next session.
            if (!string.IsNullOrEmpty(this.txtDir.Text))
            {
                UserConfigHelper.SetValue(MergeWorkSheetConfig.MergeWorkSheet_LastDir,this.txtDir.Text,true);
            }

        }

        /// <summary>
        /// Replaces the whole box with the pasted string instead of inserting it at the caret, then
        /// refreshes. CancelCommand stops the normal paste so the text is not inserted a second
        /// time.
        /// </summary>
        private void txtDir_Pasting(object sender, DataObjectPastingEventArgs e)
        {
          if (e.DataObject.GetDataPresent(typeof(String)))
          {
                String text = (String)e.DataObject.GetData(typeof(String));
            this.txtDir.Text = text;
            this.UpdateWorkbookList();
            e.CancelCommand();
          }
        }
    }
}
