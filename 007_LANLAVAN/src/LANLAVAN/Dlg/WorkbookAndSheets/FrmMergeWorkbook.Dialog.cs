/*
 * A dialog that lists the spreadsheet files (*.xls*) found in a chosen folder and lets the user
 * pick, order and merge them into one new Excel workbook. Picking a folder, or toggling either
 * checkbox, rebuilds the source list through Load_Files and Show_Files. Those methods fill three
 * dictionaries: display name to full path, bare file name to occurrence count, and the set of
 * names already moved to the merge list. The add, remove and reorder handlers move display names
 * between the two list boxes and keep that set in step. On Load the form subscribes DoMerge to its
 * own Merge event, so OK reaches DoMerge through OnMerge.
 */
namespace LANLAVAN.Dlg.WorkbookAndSheets
{
    using LANLAVAN.CustomControls;
    using LANLAVAN.Language;
    using LANLAVAN.Melretro.KLocalhost;
    using SymeLia.Common;
    using SymeLia.Common.Units;
    using log4net;
    using Microsoft.VisualBasic.ApplicationServices;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;

    public partial class FrmMergeWorkbook : FrmBase
    {
        private static ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// The four list-transfer buttons, collected on Load so Load_Files can enable them together
        /// only when the folder yielded at least one file.
        /// </summary>
        private List<Control> lstControls = new List<Control>();
        /// <summary>
        /// Holds the progress label's text as it was on Load.
        /// </summary>
        private string strCboText;
        /// <summary>
        /// Used as a set: keys are the display names currently in listBox_ToMergeFiles and the
        /// values are always empty strings. FillSource uses it to leave these names out when it
        /// rebuilds the source list.
        /// </summary>
        private Dictionary<string, string> ToMergeFilesDic = new Dictionary<string, string>();
        /// <summary>
        /// Maps every display name shown in either list, including suffixed duplicates, to the
        /// file's full path. Only Load_Files clears it.
        /// </summary>
        private Dictionary<string, string> wbFileNameTofilePath = new Dictionary<string, string>();
        /// <summary>
        /// Counts how many times each bare file name has been seen during the current scan, so
        /// repeated names from subfolders get distinct display names.
        /// </summary>
        private Dictionary<string, int> wbFileNameToIndex = new Dictionary<string, int>();

        private IContainer components = null;
        private Label label1;
        private Label label2;
        private KSelectDir kSelectDir;
        private CheckBox chk_AllSub;
        private ListBox listBox_Source;
        private ListBox listBox_ToMergeFiles;
        private GroupBox mm_GroupBox;
        private GroupBox nm_GroupBox;
        private GroupBox groupBox3;
        private Button btnAdd;
        private Button btnRemoveSelect;
        private Button btnSelectAll;
        private Button btnRemoveAll;
        private Button btnUp;
        private Button btnDown;
        private Label label3;
        private Label label4;
        private Button btnOK;
        private Button btnCancel;
        private CheckBox chk_FileSortByDateModified;
        private RadioButton radioBtn_FileSortByName;
        private RadioButton radioBtn_FileSortByDesc;
        private RadioButton radioBtn_FileSortByAsc;
        private RadioButton radioBtn_MergeByCount;
        private RadioButton radioBtn_MergeByCell;
        private RadioButton radioBtn_MergeByRow;
        private RadioButton radioBtn_MergeByCol;
        private Label lblEndLine;
        private Label lblStart;
        private ProgressBar pbExcelProcess;
        private Label lblProcessPercentage;
        private string defaultFileName;
    

        /// <summary>
        /// Raised by OnMerge. FrmMergeWorkbook_Load subscribes DoMerge, and handlers run
        /// synchronously on the UI thread.
        /// </summary>
        public event DoMergeEventHanlder Merge;
     
        public FrmMergeWorkbook()
        {
            this.InitializeComponent();
            // This is a static setting, so it turns off the cross-thread access check for every
            // control in the process, not just this form.
            Control.CheckForIllegalCrossThreadCalls = false;
        }

        /// <summary>
        /// Read only in FrmMergeWorkbook_Load, so it must be set before the form is shown to reach
        /// the folder picker.
        /// </summary>
        public string DefaultFileName
        {
            get { return this.defaultFileName; }
            set { this.defaultFileName = value; }
        }

        private void FrmMergeWorkbook_Load(object sender, EventArgs e)
        {
            this.lstControls.Add(this.btnAdd);
            this.lstControls.Add(this.btnRemoveSelect);
            this.lstControls.Add(this.btnSelectAll);
            this.lstControls.Add(this.btnRemoveAll);
            this.pbExcelProcess.Minimum = 0;
            this.pbExcelProcess.Maximum = 100;
            this.pbExcelProcess.Value = 0;
            // Stores the label's designer text before any progress updates change it.
            this.strCboText = this.lblProcessPercentage.Text;
            this.kSelectDir.Title = WinFormHelper.GetValue("");
            if (!string.IsNullOrEmpty(this.DefaultFileName))
            {
                this.kSelectDir.InitialFileName = this.DefaultFileName;
            }
            // Runs once per form load, so OK raises DoMerge a single time per click.
            this.Merge += this.DoMerge;
        }

        /// <summary>
        /// Swaps the first selected item with the one below it. With several items selected,
        /// SelectedIndex is the lowest one, so only that item moves. For example, with index 2 of 5
        /// selected, items 2 and 3 trade places and the selection moves to 3.
        /// </summary>
        private void btn_MoveDown_Click(object sender, EventArgs e)
        {
            ((Microsoft.Office.Interop.Excel._Application)g_xlApp).EnableCancelKey = Microsoft.Office.Interop.Excel.XlEnableCancelKey.xlErrorHandler;
            if ((this.listBox_ToMergeFiles != null) && (this.listBox_ToMergeFiles.SelectedIndex > -1))
            {
                // The last item has nothing below it, so the click does nothing there.
                if (this.listBox_ToMergeFiles.SelectedIndex < (this.listBox_ToMergeFiles.Items.Count - 1))
                {
                    int selectedIndex = this.listBox_ToMergeFiles.SelectedIndex;
                    object objValue = this.listBox_ToMergeFiles.Items[selectedIndex];
                    object objBottom = this.listBox_ToMergeFiles.Items[selectedIndex + 1];
                    this.listBox_ToMergeFiles.Items[selectedIndex] = objBottom;
                    this.listBox_ToMergeFiles.Items[selectedIndex + 1] = objValue;
                    this.listBox_ToMergeFiles.SelectedIndex = selectedIndex + 1;
                    this.listBox_ToMergeFiles.SetSelected(this.listBox_ToMergeFiles.SelectedIndex, true);
                    // The list is multi-select, so the old position is deselected explicitly to
                    // make the highlight follow the moved item.
                    this.listBox_ToMergeFiles.SetSelected(selectedIndex, false);
                }
            }
        }

        /// <summary>
        /// Mirror of btn_MoveDown_Click that swaps the lowest selected item with the one above it.
        /// Index 0 is excluded by the check below, so the first item cannot move up.
        /// </summary>
        private void btn_MoveTop_Click(object sender, EventArgs e)
        {
            ((Microsoft.Office.Interop.Excel._Application)g_xlApp).EnableCancelKey = Microsoft.Office.Interop.Excel.XlEnableCancelKey.xlErrorHandler;
            if ((this.listBox_ToMergeFiles != null) && (this.listBox_ToMergeFiles.SelectedIndex > 0))
            {
                int selectedIndex = this.listBox_ToMergeFiles.SelectedIndex;
                object objValue = this.listBox_ToMergeFiles.Items[selectedIndex];
                object objNot = this.listBox_ToMergeFiles.Items[selectedIndex - 1];
                this.listBox_ToMergeFiles.Items[selectedIndex] = objNot;
                this.listBox_ToMergeFiles.Items[selectedIndex - 1] = objValue;
                this.listBox_ToMergeFiles.SelectedIndex = selectedIndex - 1;
                this.listBox_ToMergeFiles.SetSelected(this.listBox_ToMergeFiles.SelectedIndex, true);
                this.listBox_ToMergeFiles.SetSelected(selectedIndex, false);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        /// <summary>
        /// Wired to btnSelectAll. It appends every source item to the merge list, records each name
        /// in ToMergeFilesDic, and then empties the source list.
        /// </summary>
        private void btnMoveAll_Click(object sender, EventArgs e)
        {
            foreach (object obj2 in this.listBox_Source.Items)
            {
                this.listBox_ToMergeFiles.Items.Add(obj2);
                // The key check keeps the set from throwing on a name that is already recorded.
                if (!this.ToMergeFilesDic.ContainsKey(obj2.ToString()))
                {
                    this.ToMergeFilesDic.Add(obj2.ToString(), "");
                }
            }
            this.listBox_Source.Items.Clear();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            OnMerge();
        }

        /// <summary>
        /// Completion callback for an asynchronous BeginInvoke on a Func&lt;bool&gt;. That delegate
        /// must be passed as the state object, because EndInvoke is called on it to finish the call
        /// and rethrow any exception it raised.
        /// </summary>
        public void Callback(IAsyncResult ar)
        {
            if (ar == null)
            {
                throw new ArgumentNullException("ar");
            }
            Func<bool> function = (Func<bool>)ar.AsyncState;
            function.EndInvoke(ar);
        }

        /// <summary>
        /// Calls every Merge handler synchronously. The bool each handler returns is discarded.
        /// </summary>
        public void OnMerge()
        {
            if (this.Merge != null)
            {
                this.Merge();
            }
        }

        /// <summary>
        /// Expects a fraction from 0 to 1 and truncates it to a percentage, so 0.375 gives 37 and
        /// 0.999 gives 99. A value above 1 gives a number over the bar's Maximum of 100, which the
        /// ProgressBar rejects with an exception.
        /// </summary>
        private void changeProcessBarValue(double process)
        {
            pbExcelProcess.Value = (int)(100.0 * process);
        }

        /// <summary>
        /// Validates the input, creates a fresh one-sheet workbook through Excel interop, and hands
        /// it to one of two merge routines according to the selected radio button. It then tidies
        /// the result and reports back. Both early exits show a message and still return true.
        /// </summary>
        private bool DoMerge()
        {
            int i = 0;
            int lastRow = 0;
            int numEachCount = 0;
            int eachCount = 0;
            int iNumEachRow = 0;
            string cellIndex = string.Empty;
            double dblProcess = 0.0;
            bool bRow = false;
            bool isExcuteProcess = false;

            Dictionary<string, int> SHEETNAMES = new Dictionary<string, int>();

            // Checks the folder text box first and the merge list second, so an empty folder path
            // is reported before an empty selection.
            if (string.IsNullOrEmpty(kSelectDir.TextBox.Text))
            {
                MessageBoxExt.Show(Langu64.TipSelectPath, this);
                return true;
            }
            else if (listBox_ToMergeFiles.Items.Count == 0)
            {
                MessageBoxExt.Show(LanguageSupply.NoBookWasSelected, this);
                return true;
            }

            // The threshold comes from user configuration and defaults to 5. Convert.ToInt32
            // throws if the stored value is not numeric. With the default, 6 files show the
            // progress bar and 5 do not.
            int iMergeFilesCountLimitThread = Convert.ToInt32(UserConfigHelper.TryGetValue("MergeFilesCountLimitThread", "5"));
            //如果文件大于配置数量
            if (listBox_ToMergeFiles.Items.Count > iMergeFilesCountLimitThread)
            {
                pbExcelProcess.Visible = true;
                isExcuteProcess = true;

                lblProcessPercentage.Visible = true;
                // Pumping pending window messages lets the newly visible progress controls paint
                // before the long Excel work blocks the UI thread.
                WindowsFormsApplicationBase formsApplicationBase = new WindowsFormsApplicationBase();
                formsApplicationBase.DoEvents();
            }

            Microsoft.Office.Interop.Excel.WorksheetFunction wsFun = g_xlApp.WorksheetFunction;
            // xlWBATWorksheet creates a workbook holding exactly one worksheet. The next step
            // names that sheet after the form's title text.
            Microsoft.Office.Interop.Excel.Workbook wbMerge = ((Microsoft.Office.Interop.Excel._Application)g_xlApp).Workbooks.Add(Microsoft.Office.Interop.Excel.XlWBATemplate.xlWBATWorksheet);
            ((Microsoft.Office.Interop.Excel.Worksheet)wbMerge.Sheets[1]).Name = this.Text;
            // Rows.Count on a worksheet is the sheet's total row capacity, not the number of used
            // rows. It is passed to MergeSheetData as lastRow.
            lastRow = ((Microsoft.Office.Interop.Excel.Worksheet)wbMerge.ActiveSheet).Rows.Count;
            // Seeded with the first sheet's name at 1 before being shared with either merge
            // routine.
            SHEETNAMES.Add(this.Text, 1);
           
            Microsoft.Office.Interop.Excel._Workbook lastDataWb = null;
            // Only radioBtn_MergeByCol is read here. Every other choice, including
            // radioBtn_MergeByRow, goes to MergeSheetData.
            if (radioBtn_MergeByCol.Checked)
            {
                MergeAllSheets(ref i, ref dblProcess, isExcuteProcess, SHEETNAMES, wsFun, wbMerge, ref lastDataWb);
            }
            else
            {
                MergeSheetData(ref i, lastRow, ref numEachCount, ref eachCount, ref iNumEachRow, ref cellIndex, ref dblProcess, ref bRow, isExcuteProcess, SHEETNAMES, wsFun, wbMerge, ref lastDataWb);
            }

            if (wbMerge != null)
            {
                // More than one sheet means the merge added sheets, so the initial named sheet is
                // deleted. Otherwise the new workbook is closed without saving.
                if (wbMerge.Sheets.Count > 1)
                {
                    Microsoft.Office.Interop.Excel.Worksheet firstSheet = wbMerge.Sheets[1] as Microsoft.Office.Interop.Excel.Worksheet;
                    firstSheet.Delete();
                }
                else
                {
                    ((Microsoft.Office.Interop.Excel._Workbook)wbMerge).Close(false, Missing.Value, Missing.Value);
                    MessageBoxExt.Show("", this);
                }
            }

            // The progress controls are hidden only when this call showed them, and the success
            // message follows in both branches above.
            if (isExcuteProcess)
            {
                this.pbExcelProcess.Visible = false;
                this.lblProcessPercentage.Visible = false;
            }
            MessageBoxExt.Show(LanguageSupply.MergeSuccess, this);
            return true;
        }

     
        /// <summary>
        /// Clears both lists and rescans the folder typed or picked in kSelectDir. Any files
        /// already chosen for merging are dropped.
        /// </summary>
        private void kSelectDir_UserControlBtnClicked(object sender, EventArgs e)
        {
            this.listBox_Source.Items.Clear();
            this.listBox_ToMergeFiles.Items.Clear();
            Load_Files(kSelectDir.TextBox.Text);
        }


        /// <summary>
        /// Adds one source-list entry per file the KIO helper returns, skipping files that helper
        /// treats as Office temporary files. A repeated bare name gets a suffix built from its
        /// occurrence count minus one. For example, a second Book1.xlsx found in a subfolder
        /// appears as Book1.xlsx(第1次出现).
        /// </summary>
        private void Show_Files(bool isContainsSub, string fileFullName, string patter)
        {
            ((Microsoft.Office.Interop.Excel._Application)g_xlApp).EnableCancelKey = Microsoft.Office.Interop.Excel.XlEnableCancelKey.xlErrorHandler;

            string currentDir = fileFullName;
            string patterNew = patter;
            // SearchOption has TopDirectoryOnly = 0 and AllDirectories = 1, so this int cast maps
            // the checkbox onto the search depth.
            int isContainsSubFiles = isContainsSub ? 1 : 0;

            // The last argument is the inverse of the date-modified checkbox.
            foreach (string filename in KIO.GetFilesNoContainsTempOfficeFiles(currentDir, patterNew, (SearchOption)isContainsSubFiles, !chk_FileSortByDateModified.Checked))
            {
                FileInfo temp = new FileInfo(filename);
                string fileDir = temp.Name;

                if (!this.wbFileNameToIndex.ContainsKey(fileDir))
                {
                    this.wbFileNameToIndex.Add(fileDir, 1);
                }
                else
                {
                    this.wbFileNameToIndex[fileDir] += 1;
                }

                // Only the first occurrence keeps the bare name, which keeps each key in
                // wbFileNameTofilePath distinct.
                if (this.wbFileNameToIndex[fileDir] == 1)
                {
                    this.listBox_Source.Items.Add(fileDir);
                    this.wbFileNameTofilePath.Add(fileDir, filename);
                }
                else
                {
                    this.listBox_Source.Items.Add(fileDir + "(第" + ((this.wbFileNameToIndex[fileDir]) - 1) + "次出现)");
                    this.wbFileNameTofilePath.Add(fileDir + "(第" + ((this.wbFileNameToIndex[fileDir]) - 1) + "次出现)", filename);
                }
            }
        }

        /// <summary>
        /// Does nothing for an empty path or a folder that does not exist. Otherwise it resets
        /// every list and dictionary before scanning, so stale names and occurrence counts from an
        /// earlier folder cannot carry over.
        /// </summary>
        private void Load_Files(string currentDir)
        {
            string patter;
            bool hasFiles = false;
            if (string.IsNullOrEmpty(currentDir))
            {
                return;
            }
            if (Directory.Exists(currentDir))
            {
                this.listBox_Source.Items.Clear();
                this.listBox_ToMergeFiles.Items.Clear();
                this.wbFileNameTofilePath.Clear();
                this.wbFileNameToIndex.Clear();
                this.ToMergeFilesDic.Clear();
                // The trailing wildcard matches any extension that begins with .xls.
                patter = "*.xls*";
                Show_Files(chk_AllSub.Checked, currentDir, patter);
                if (this.listBox_Source.Items.Count > 0)
                {
                    hasFiles = true;
                }
                // The four transfer buttons are enabled only when the scan found at least one
                // file, and are disabled otherwise.
                foreach (Control control in this.lstControls)
                {
                    control.Enabled = hasFiles;
                }
            }
        }

        /// <summary>
        /// Rescans when subfolder inclusion changes. Because Load_Files clears the merge list,
        /// current choices are lost.
        /// </summary>
        private void chk_AllSub_CheckedChanged(object sender, EventArgs e)
        {
            string currentDir = kSelectDir.TextBox.Text;
            if (!string.IsNullOrEmpty(currentDir))
            {
                Load_Files(currentDir);
            }
        }

        /// <summary>
        /// Rescans so the new order setting takes effect, which also clears the merge list.
        /// </summary>
        private void chk_FileSortByDateModified_CheckedChanged(object sender, EventArgs e)
        {
            string currentDir = kSelectDir.TextBox.Text;
            if (!string.IsNullOrEmpty(currentDir))
            {
                Load_Files(currentDir);
            }
        }

        /// <summary>
        /// Rebuilds the source list as every known display name not currently chosen for merging.
        /// It follows the dictionary's enumeration order, not the order items were removed in.
        /// </summary>
        private void FillSource()
        {
            listBox_Source.Items.Clear();
            foreach (string str in this.wbFileNameTofilePath.Keys)
            {
                if (!this.ToMergeFilesDic.ContainsKey(str))
                {
                    this.listBox_Source.Items.Add(str);
                }
            }
        }

        /// <summary>
        /// Empties the merge list and its name set, disables the reorder buttons, and restores
        /// every scanned file to the source list.
        /// </summary>
        private void btnRemoveAll_Click(object sender, EventArgs e)
        {
            listBox_ToMergeFiles.Items.Clear();
            this.ToMergeFilesDic.Clear();
            btnUp.Enabled = false;
            btnDown.Enabled = false;
            FillSource();
        }

        /// <summary>
        /// Double-click reuses the add handler, which moves all selected items, not only the one
        /// clicked.
        /// </summary>
        private void listBox_Source_DoubleClick(object sender, EventArgs e)
        {
            btnAdd_Click(null, null);
        }

        private void listBox_ToMergeFiles_DoubleClick(object sender, EventArgs e)
        {
            btnRemoveSelect_Click(null, null);
        }

        /// <summary>
        /// Removes every selected item from the merge list and returns those names to the source
        /// list through FillSource.
        /// </summary>
        private void btnRemoveSelect_Click(object sender, EventArgs e)
        {
            if (listBox_ToMergeFiles.Items.Count != 0)
            {
                bool enable = false;
                // Walking backwards keeps RemoveAt from shifting indices that have not been
                // visited yet.
                for (int i = this.listBox_ToMergeFiles.Items.Count - 1; i >= 0; i--)
                {
                    if (this.listBox_ToMergeFiles.GetSelected(i))
                    {
                        enable = true;
                        string source = this.listBox_ToMergeFiles.Items[i].ToString();
                        this.ToMergeFilesDic.Remove(source);
                        this.listBox_ToMergeFiles.Items.RemoveAt(i);
                    }
                }
                // FillSource runs only if something was removed, and the reorder buttons are
                // disabled once the merge list is empty.
                if (enable)
                {
                    this.FillSource();
                    if (this.listBox_ToMergeFiles.Items.Count == 0)
                    {
                        btnUp.Enabled = false;
                        btnDown.Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Works in two passes. The first appends selected items to the merge list in source order
        /// and records each index's selection state. The second removes the recorded items from the
        /// end backwards. For example, with items 1 and 3 of 5 selected, 1 and then 3 are appended,
        /// and 3 is removed before 1, so index 1 still points at the right item.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (this.listBox_Source.Items.Count != 0)
            {
                Dictionary<int, bool> dic = new Dictionary<int, bool>();
                int i;
                for (i = 0; i <= (this.listBox_Source.Items.Count - 1); i++)
                {
                    if (this.listBox_Source.GetSelected(i))
                    {
                        listBox_ToMergeFiles.Items.Add(listBox_Source.Items[i]);
                        if (!this.ToMergeFilesDic.ContainsKey(this.listBox_Source.Items[i].ToString()))
                        {
                            this.ToMergeFilesDic.Add(this.listBox_Source.Items[i].ToString(), "");
                        }
                        dic.Add(i, true);
                    }
                    else
                    {
                        dic.Add(i, false);
                    }
                }
                for (i = this.listBox_Source.Items.Count - 1; i >= 0; i--)
                {
                    if (dic[i])
                    {
                        this.listBox_Source.Items.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// Clears the source list's selection so only one list shows a highlight. It counts
        /// selected items, stopping after the second, and then sets both reorder buttons from
        /// showDelTmpDataSheets.
        /// </summary>
        private void listBox_ToMergeFiles_Click(object sender, EventArgs e)
        {
            this.listBox_Source.SelectedIndex = -1;
            int selectedCount = 0;
            bool showDelTmpDataSheets = true;
            for (int i = 0; i <= (this.listBox_ToMergeFiles.Items.Count - 1); i++)
            {
                if (this.listBox_ToMergeFiles.GetSelected(i))
                {
                    selectedCount++;
                }

                if (selectedCount > 1)
                {
                    showDelTmpDataSheets = true;
                    break;
                }
            }
            btnUp.Enabled = showDelTmpDataSheets;
            btnDown.Enabled = showDelTmpDataSheets;
        }

        /// <summary>
        /// Clears the merge list's selection so only one list shows a highlight.
        /// </summary>
        private void listBox_Source_Click(object sender, EventArgs e)
        {
            listBox_ToMergeFiles.SelectedIndex = -1;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. btnSelectAll is wired to btnMoveAll_Click, btnUp to btn_MoveTop_Click
        /// and btnDown to btn_MoveDown_Click. Radio buttons exclude each other only within their
        /// group box, so radioBtn_FileSortByAsc is grouped with the two MergeBy buttons in
        /// nm_GroupBox. The form title set here is the name DoMerge gives the first sheet of the
        /// new workbook. Both list boxes allow extended multi-selection, and the progress controls
        /// start hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.kSelectDir = new KSelectDir();
            this.chk_AllSub = new CheckBox();
            this.listBox_Source = new ListBox();
            this.listBox_ToMergeFiles = new ListBox();
            this.mm_GroupBox = new GroupBox();
            this.radioBtn_FileSortByName = new RadioButton();
            this.radioBtn_FileSortByDesc = new RadioButton();
            this.nm_GroupBox = new GroupBox();
            this.radioBtn_FileSortByAsc = new RadioButton();
            this.radioBtn_MergeByCount = new RadioButton();
            this.radioBtn_MergeByCell = new RadioButton();
            this.groupBox3 = new GroupBox();
            this.radioBtn_MergeByRow = new RadioButton();
            this.radioBtn_MergeByCol = new RadioButton();
            this.btnAdd = new Button();
            this.btnRemoveSelect = new Button();
            this.btnSelectAll = new Button();
            this.btnRemoveAll = new Button();
            this.btnUp = new Button();
            this.btnDown = new Button();
            this.label3 = new Label();
            this.label4 = new Label();
            this.btnCancel = new Button();
            this.btnOK = new Button();
            this.chk_FileSortByDateModified = new CheckBox();
            this.lblEndLine = new Label();
            this.lblStart = new Label();
            this.pbExcelProcess = new ProgressBar();
            this.lblProcessPercentage = new Label();
            this.mm_GroupBox.SuspendLayout();
            this.nm_GroupBox.SuspendLayout();
            this.groupBox3.SuspendLayout();
            base.SuspendLayout();
            // label1
            this.label1.AutoSize = true;
            this.label1.Location = new Point(27, 27);
            this.label1.Name = "label1";
            this.label1.Size = new Size(341, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "";
            // label2
            this.label2.AutoSize = true;
            this.label2.Location = new Point(27, 58);
            this.label2.Name = "label2";
            this.label2.Size = new Size(83, 12);
            this.label2.TabIndex = 0;
            this.label2.Text = "";
            // kSelectDir
            this.kSelectDir.AllowMultiSelect = false;
            this.kSelectDir.Location = new Point(112, 51);
            this.kSelectDir.Name = "kSelectDir";
            this.kSelectDir.Size = new Size(350, 26);
            this.kSelectDir.TabIndex = 1;
            this.kSelectDir.Title = "";
            this.kSelectDir.UserControlBtnClicked += new KSelectDir.BtnClickHandler(this.kSelectDir_UserControlBtnClicked);
            // chk_AllSub
            this.chk_AllSub.AutoSize = true;
            this.chk_AllSub.Location = new Point(481, 61);
            this.chk_AllSub.Name = "chk_AllSub";
            this.chk_AllSub.Size = new Size(114, 16);
            this.chk_AllSub.TabIndex = 3;
            this.chk_AllSub.Text = "";
            this.chk_AllSub.UseVisualStyleBackColor = true;
            this.chk_AllSub.CheckedChanged += new EventHandler(this.chk_AllSub_CheckedChanged);
            // listBox_Source
            this.listBox_Source.FormattingEnabled = true;
            this.listBox_Source.ItemHeight = 12;
            this.listBox_Source.Location = new Point(27, 98);
            this.listBox_Source.Name = "listBox_Source";
            this.listBox_Source.SelectionMode = SelectionMode.MultiExtended;
            this.listBox_Source.Size = new Size(253, 244);
            this.listBox_Source.TabIndex = 4;
            this.listBox_Source.Click += new EventHandler(this.listBox_Source_Click);
            this.listBox_Source.DoubleClick += new EventHandler(this.listBox_Source_DoubleClick);
            // listBox_ToMergeFiles
            this.listBox_ToMergeFiles.FormattingEnabled = true;
            this.listBox_ToMergeFiles.ItemHeight = 12;
            this.listBox_ToMergeFiles.Location = new Point(357, 98);
            this.listBox_ToMergeFiles.Name = "listBox_ToMergeFiles";
            this.listBox_ToMergeFiles.SelectionMode = SelectionMode.MultiExtended;
            this.listBox_ToMergeFiles.Size = new Size(241, 244);
            this.listBox_ToMergeFiles.TabIndex = 11;
            this.listBox_ToMergeFiles.Click += new EventHandler(this.listBox_ToMergeFiles_Click);
            this.listBox_ToMergeFiles.DoubleClick += new EventHandler(this.listBox_ToMergeFiles_DoubleClick);
            // mm_GroupBox
            this.mm_GroupBox.Controls.Add(this.radioBtn_FileSortByName);
            this.mm_GroupBox.Controls.Add(this.radioBtn_FileSortByDesc);
            this.mm_GroupBox.Location = new Point(27, 374);
            this.mm_GroupBox.Name = "mm_GroupBox";
            this.mm_GroupBox.Size = new Size(116, 95);
            this.mm_GroupBox.TabIndex = 12;
            this.mm_GroupBox.TabStop = false;
            this.mm_GroupBox.Text = "";
            // radioBtn_FileSortByName
            this.radioBtn_FileSortByName.AutoSize = true;
            this.radioBtn_FileSortByName.Location = new Point(23, 64);
            this.radioBtn_FileSortByName.Name = "radioBtn_FileSortByName";
            this.radioBtn_FileSortByName.Size = new Size(65, 16);
            this.radioBtn_FileSortByName.TabIndex = 14;
            this.radioBtn_FileSortByName.Text = "";
            this.radioBtn_FileSortByName.UseVisualStyleBackColor = true;
            // radioBtn_FileSortByDesc
            this.radioBtn_FileSortByDesc.AutoSize = true;
            this.radioBtn_FileSortByDesc.Checked = true;
            this.radioBtn_FileSortByDesc.Location = new Point(23, 28);
            this.radioBtn_FileSortByDesc.Name = "radioBtn_FileSortByDesc";
            this.radioBtn_FileSortByDesc.Size = new Size(65, 16);
            this.radioBtn_FileSortByDesc.TabIndex = 13;
            this.radioBtn_FileSortByDesc.TabStop = true;
            this.radioBtn_FileSortByDesc.Text = "";
            this.radioBtn_FileSortByDesc.UseVisualStyleBackColor = true;
            // nm_GroupBox
            this.nm_GroupBox.Controls.Add(this.radioBtn_FileSortByAsc);
            this.nm_GroupBox.Controls.Add(this.radioBtn_MergeByCount);
            this.nm_GroupBox.Controls.Add(this.radioBtn_MergeByCell);
            this.nm_GroupBox.Location = new Point(175, 374);
            this.nm_GroupBox.Name = "nm_GroupBox";
            this.nm_GroupBox.Size = new Size(160, 95);
            this.nm_GroupBox.TabIndex = 15;
            this.nm_GroupBox.TabStop = false;
            this.nm_GroupBox.Text = "";
            // radioBtn_FileSortByAsc
            this.radioBtn_FileSortByAsc.AutoSize = true;
            this.radioBtn_FileSortByAsc.Location = new Point(23, 70);
            this.radioBtn_FileSortByAsc.Name = "radioBtn_FileSortByAsc";
            this.radioBtn_FileSortByAsc.Size = new Size(125, 16);
            this.radioBtn_FileSortByAsc.TabIndex = 18;
            this.radioBtn_FileSortByAsc.Text = "";
            this.radioBtn_FileSortByAsc.UseVisualStyleBackColor = true;
            // radioBtn_MergeByCount
            this.radioBtn_MergeByCount.AutoSize = true;
            this.radioBtn_MergeByCount.Location = new Point(23, 45);
            this.radioBtn_MergeByCount.Name = "radioBtn_MergeByCount";
            this.radioBtn_MergeByCount.Size = new Size(125, 16);
            this.radioBtn_MergeByCount.TabIndex = 17;
            this.radioBtn_MergeByCount.Text = "";
            this.radioBtn_MergeByCount.UseVisualStyleBackColor = true;
            // radioBtn_MergeByCell
            this.radioBtn_MergeByCell.AutoSize = true;
            this.radioBtn_MergeByCell.Checked = true;
            this.radioBtn_MergeByCell.Location = new Point(23, 20);
            this.radioBtn_MergeByCell.Name = "radioBtn_MergeByCell";
            this.radioBtn_MergeByCell.Size = new Size(65, 16);
            this.radioBtn_MergeByCell.TabIndex = 16;
            this.radioBtn_MergeByCell.TabStop = true;
            this.radioBtn_MergeByCell.Text = "";
            this.radioBtn_MergeByCell.UseVisualStyleBackColor = true;
            // groupBox3
            this.groupBox3.Controls.Add(this.radioBtn_MergeByRow);
            this.groupBox3.Controls.Add(this.radioBtn_MergeByCol);
            this.groupBox3.Location = new Point(369, 374);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(228, 95);
            this.groupBox3.TabIndex = 19;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "";
            // radioBtn_MergeByRow
            this.radioBtn_MergeByRow.AutoSize = true;
            this.radioBtn_MergeByRow.Location = new Point(19, 58);
            this.radioBtn_MergeByRow.Name = "radioBtn_MergeByRow";
            this.radioBtn_MergeByRow.Size = new Size(197, 28);
            this.radioBtn_MergeByRow.TabIndex = 21;
            this.radioBtn_MergeByRow.Text = "";
            this.radioBtn_MergeByRow.UseVisualStyleBackColor = true;
            // radioBtn_MergeByCol
            this.radioBtn_MergeByCol.AutoSize = true;
            this.radioBtn_MergeByCol.Checked = true;
            this.radioBtn_MergeByCol.Location = new Point(19, 28);
            this.radioBtn_MergeByCol.Name = "radioBtn_MergeByCol";
            this.radioBtn_MergeByCol.Size = new Size(179, 16);
            this.radioBtn_MergeByCol.TabIndex = 20;
            this.radioBtn_MergeByCol.TabStop = true;
            this.radioBtn_MergeByCol.Text = "";
            this.radioBtn_MergeByCol.UseVisualStyleBackColor = true;
            // btnAdd
            this.btnAdd.Location = new Point(294, 98);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new Size(48, 26);
            this.btnAdd.TabIndex = 5;
            this.btnAdd.Text = "";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            // btnRemoveSelect
            this.btnRemoveSelect.Location = new Point(294, 141);
            this.btnRemoveSelect.Name = "btnRemoveSelect";
            this.btnRemoveSelect.Size = new Size(48, 26);
            this.btnRemoveSelect.TabIndex = 6;
            this.btnRemoveSelect.Text = "";
            this.btnRemoveSelect.UseVisualStyleBackColor = true;
            this.btnRemoveSelect.Click += new EventHandler(this.btnRemoveSelect_Click);
            // btnSelectAll
            this.btnSelectAll.Location = new Point(294, 184);
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.Size = new Size(48, 26);
            this.btnSelectAll.TabIndex = 7;
            this.btnSelectAll.Text = "";
            this.btnSelectAll.UseVisualStyleBackColor = true;
            this.btnSelectAll.Click += new EventHandler(this.btnMoveAll_Click);
            // btnRemoveAll
            this.btnRemoveAll.Location = new Point(294, 227);
            this.btnRemoveAll.Name = "btnRemoveAll";
            this.btnRemoveAll.Size = new Size(48, 26);
            this.btnRemoveAll.TabIndex = 8;
            this.btnRemoveAll.Text = "";
            this.btnRemoveAll.UseVisualStyleBackColor = true;
            this.btnRemoveAll.Click += new EventHandler(this.btnRemoveAll_Click);
            // btnUp
            this.btnUp.Location = new Point(294, 270);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new Size(48, 26);
            this.btnUp.TabIndex = 9;
            this.btnUp.Text = "";
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new EventHandler(this.btn_MoveTop_Click);
            // btnDown
            this.btnDown.Location = new Point(294, 313);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new Size(48, 26);
            this.btnDown.TabIndex = 10;
            this.btnDown.Text = "";
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new EventHandler(this.btn_MoveDown_Click);
            // label3
            this.label3.AutoSize = true;
            this.label3.Location = new Point(27, 80);
            this.label3.Name = "label3";
            this.label3.Size = new Size(83, 12);
            this.label3.TabIndex = 6;
            this.label3.Text = "";
            // label4
            this.label4.AutoSize = true;
            this.label4.Location = new Point(357, 80);
            this.label4.Name = "label4";
            this.label4.Size = new Size(95, 12);
            this.label4.TabIndex = 6;
            this.label4.Text = "";
            // btnCancel
            this.btnCancel.Location = new Point(466, 501);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 23;
            this.btnCancel.Text = "";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // btnOK
            this.btnOK.Location = new Point(129, 503);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 22;
            this.btnOK.Text = "";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // chk_FileSortByDateModified
            this.chk_FileSortByDateModified.AutoSize = true;
            this.chk_FileSortByDateModified.Checked = true;
            this.chk_FileSortByDateModified.CheckState = CheckState.Checked;
            this.chk_FileSortByDateModified.Location = new Point(481, 39);
            this.chk_FileSortByDateModified.Name = "chk_FileSortByDateModified";
            this.chk_FileSortByDateModified.Size = new Size(114, 16);
            this.chk_FileSortByDateModified.TabIndex = 2;
            this.chk_FileSortByDateModified.Text = "";
            this.chk_FileSortByDateModified.UseVisualStyleBackColor = true;
            this.chk_FileSortByDateModified.CheckedChanged += new EventHandler(this.chk_FileSortByDateModified_CheckedChanged);
            // lblEndLine
            this.lblEndLine.BackColor = SystemColors.ButtonShadow;
            this.lblEndLine.Location = new Point(85, 359);
            this.lblEndLine.Name = "lblEndLine";
            this.lblEndLine.Size = new Size(510, 1);
            this.lblEndLine.TabIndex = 10;
            // lblStart
            this.lblStart.AutoSize = true;
            this.lblStart.Location = new Point(27, 353);
            this.lblStart.Name = "lblStart";
            this.lblStart.Size = new Size(53, 12);
            this.lblStart.TabIndex = 11;
            this.lblStart.Text = "";
            // pbExcelProcess
            this.pbExcelProcess.Location = new Point(29, 475);
            this.pbExcelProcess.Name = "pbExcelProcess";
            this.pbExcelProcess.Size = new Size(566, 18);
            this.pbExcelProcess.TabIndex = 24;
            this.pbExcelProcess.Visible = false;
            // lblProcessPercentage
            this.lblProcessPercentage.AutoSize = true;
            this.lblProcessPercentage.Location = new Point(27, 481);
            this.lblProcessPercentage.Name = "lblProcessPercentage";
            this.lblProcessPercentage.Size = new Size(0, 12);
            this.lblProcessPercentage.TabIndex = 25;
            this.lblProcessPercentage.Visible = false;
            // FrmMergeWorkbook
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(623, 537);
            base.Controls.Add(this.lblProcessPercentage);
            base.Controls.Add(this.pbExcelProcess);
            base.Controls.Add(this.lblStart);
            base.Controls.Add(this.lblEndLine);
            base.Controls.Add(this.btnOK);
            base.Controls.Add(this.btnCancel);
            base.Controls.Add(this.btnDown);
            base.Controls.Add(this.btnUp);
            base.Controls.Add(this.btnRemoveAll);
            base.Controls.Add(this.btnSelectAll);
            base.Controls.Add(this.btnRemoveSelect);
            base.Controls.Add(this.btnAdd);
            base.Controls.Add(this.groupBox3);
            base.Controls.Add(this.nm_GroupBox);
            base.Controls.Add(this.mm_GroupBox);
            base.Controls.Add(this.listBox_ToMergeFiles);
            base.Controls.Add(this.listBox_Source);
            base.Controls.Add(this.chk_FileSortByDateModified);
            base.Controls.Add(this.chk_AllSub);
            base.Controls.Add(this.kSelectDir);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.label4);
            base.Controls.Add(this.label3);
            base.Name = "FrmMergeWorkbook";
            this.Text = "合并工作簿";
            this.Load += new EventHandler(this.FrmMergeWorkbook_Load);
            this.mm_GroupBox.ResumeLayout(false);
            this.mm_GroupBox.PerformLayout();
            this.nm_GroupBox.ResumeLayout(false);
            this.nm_GroupBox.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Parameterless signature that DoMerge matches. OnMerge ignores the bool it returns.
        /// </summary>
        public delegate bool DoMergeEventHanlder();
    }
}
