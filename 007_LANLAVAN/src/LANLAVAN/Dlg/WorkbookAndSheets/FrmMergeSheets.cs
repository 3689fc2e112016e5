/*
 * Lets the user choose worksheets of Excel's active workbook, or workbook files found in a folder,
 * to merge, and can write per-sheet results to a worksheet. Each tab pairs an all-items list box
 * with a selected list box. The chosen sheet names or file paths are also kept as keys of
 * vMergeSheetCollections or vMergeWorkBookCollections, and the remove handlers rebuild the left
 * list from the active workbook or from vMergeWorkBooks, skipping those keys. On form Load,
 * chkVisible_CheckedChanged fills the sheet list when a workbook is open and subscribes DoMerge to
 * Merge. The folder scan in DoMergeSheet runs from the folder control's button and from both
 * file-filter checkboxes, and OK raises Merge.
 */
using LANLAVAN.CustomControls;
using LANLAVAN.Language;
using log4net;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using System.IO;
using LANLAVAN.Lib;

using SymeLia.Common.KExtensions;
using SymeLia.Common.Units;
using System.Linq;

namespace LANLAVAN.Dlg.WorkbookAndSheets
{
    public partial class FrmMergeSheets : FrmBase
    {
        /// <summary>
        /// Raised by OnMerge when OK is clicked; if no handler has been attached, OnMerge does
        /// nothing.
        /// </summary>
        public event DoMergeEventHanlder Merge;

        /// <summary>
        /// Sheet names chosen on the current-workbook tab, used as a set since every value written
        /// is "". It stays null until FrmMergeSheets_Load fills the sheet list, and each reload
        /// replaces it with an empty map.
        /// </summary>
        private Dictionary<string, string> vMergeSheetCollections;
        // Empty, not null, until a folder is scanned, so the remove handlers work before a scan.
        private Dictionary<string, string> vMergeWorkBookCollections = new Dictionary<string, string>();
        /// <summary>
        /// Paths from the last folder scan after filtering; UpdateMergeSheet rebuilds the left
        /// workbook list from it, and OK replaces it with the selected keys.
        /// </summary>
        private string[] vMergeWorkBooks = new string[0];
        private static log4net.ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Decides whether OK closes the form after Merge runs.
        /// </summary>
        private bool vAutoCloseForm = false;

        public FrmMergeSheets()
        {
            InitializeComponent();
            // This is a static setting, so it turns off the cross-thread check for every control
            // in the process, not only this form.
            Control.CheckForIllegalCrossThreadCalls = false;
            SelDir.Title = CommonHelper.GetValue(LocalKeys.SelectSourceFolder);
            // Picking a folder starts a new scan, which clears both workbook lists and any
            // workbooks already chosen.
            SelDir.UserControlBtnClicked += new KSelectDir.BtnClickHandler(SelDirButtonClicked);

        }

        /// <summary>
        /// Wired to the visible-only checkbox's CheckedChanged. It reloads the sheet list only
        /// while the current-workbook tab is shown, so the list matches the new visibility rule.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabControl1.SelectedTab == curWorkbookSheet)
            {
                FrmMergeSheets_Load(null, null);
            }
        }

        /// <summary>
        /// Called directly with null arguments. It lists the active workbook's sheets, or only the
        /// visible ones when chkVisible is checked, and starts a new empty selection map. It does
        /// nothing when no workbook is open or when the other tab is shown.
        /// </summary>
        private void FrmMergeSheets_Load(object sender, EventArgs e)
        {
            _Workbook xlBook = null;
            if (KApplication.HasOpenedWorkbook() && tabControl1.SelectedTab == curWorkbookSheet)
            {
                xlBook = g_xlApp.ActiveWorkbook;
                vMergeSheetCollections = new Dictionary<string, string>();

                // Screen updating is turned off only inside this branch, but it is set back to
                // true below on every path.
                g_xlApp.ScreenUpdating = false;
                xlBook.Activate();

                this.wbCurAllSheetList.Items.Clear();

                if (chkVisible.Checked)
                {
                    foreach (_Worksheet xlWorksheet in xlBook.Worksheets)
                    {
                        if (xlWorksheet.IsVisibleSheet())
                        {
                            this.wbCurAllSheetList.Items.Add(xlWorksheet.Name);
                        }
                    }
                }
                else
                {
                    foreach (_Worksheet xlWorksheet in xlBook.Worksheets)
                    {
                        this.wbCurAllSheetList.Items.Add(xlWorksheet.Name);
                    }
                }
            }

            // Runs even when the branch was skipped, so Excel is never left with screen updating
            // off.
            g_xlApp.ScreenUpdating = true;
        }

        /// <summary>
        /// Wired to chkAll's CheckedChanged, so switching subfolder search on or off rescans the
        /// folder.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            DoMergeSheet();
        }

        /// <summary>
        /// Rebuilds the available-workbook list from the folder in SelDir. It returns with both
        /// lists empty when the path is blank or the folder does not exist, so a bad path clears
        /// any earlier result.
        /// </summary>
        private void DoMergeSheet()
        {
            vMergeWorkBookCollections = new Dictionary<string, string>();
            // A new scan starts both lists again, as it does the selected-workbook map.
            lstAllWorkbooks.Items.Clear();
            lstWBSelectedWorkbooks.Items.Clear();
            if (string.IsNullOrEmpty(SelDir.TextBox.Text))
            {
                return;
            }
            if (!System.IO.Directory.Exists(SelDir.TextBox.Text))
            {
                return;
            }
            List<string> wbFiles;
            if (this.chkAll.Checked)
            {
                // Both calls search for the "*.xls*" pattern; chkAll only switches between
                // searching all subfolders and the top folder alone.
                wbFiles = KIO.GetFilesNoContainsTempOfficeFiles(SelDir.TextBox.Text, "*.xls*", System.IO.SearchOption.AllDirectories, true);
            }
            else
            {
                wbFiles = KIO.GetFilesNoContainsTempOfficeFiles(SelDir.TextBox.Text, "*.xls*", System.IO.SearchOption.TopDirectoryOnly, true);
            }

            // With neither filter checked, the scan result is used as is; otherwise each file must
            // pass both enabled tests.
            if (!this.chkIgnoreHidden.Checked && !this.chKCotainName.Checked)
            {
                vMergeWorkBooks = wbFiles.ToArray();
            }
            else
            {
                List<string> wbs = new List<string>();
                foreach (string item in wbFiles)
                {
                    FileInfo fi = new FileInfo(item);
                    if(this.chkIgnoreHidden.Checked)
                    {
                        // Tests the file's Hidden attribute bit; other attribute bits on the file
                        // do not affect the result.
                        if ((fi.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden)
                        {
                            continue;
                        }
                    }

                    // An empty filter text turns off the name test even while its checkbox is
                    // checked. Contains is case-sensitive and checks the whole entry string, so
                    // "Jan" matches "Report_Jan.xlsx" but not "report_jan.xlsx".
                    if(this.chKCotainName.Checked && !string.IsNullOrEmpty(this.txtCotains.Text))
                    {
                        if (!item.Contains(this.txtCotains.Text))
                        {
                            continue;
                        }    
                    } 
                        
                    wbs.Add(item);
                }
                vMergeWorkBooks = wbs.ToArray();
            }

            // Shows the result label, emptied, after every scan that reaches this point.
            this.lblResult.Text = "";
            this.lblResult.Visible = true;

            foreach (string wbFile in vMergeWorkBooks)
            {
                lstAllWorkbooks.Items.Add(wbFile);
            }
        }

        /// <summary>
        /// Wired to chkIgnoreHidden's CheckedChanged, so changing the hidden-file filter rescans.
        /// </summary>
        private void btnAddWBSheets_Click(object sender, EventArgs e)
        {
            DoMergeSheet();
        }

        /// <summary>
        /// Runs on form Load. It resets and hides the progress bar, lists the sheets when a
        /// workbook is open, keeps the form on top, and attaches DoMerge to Merge so that OK has
        /// work to do.
        /// </summary>
        private void chkVisible_CheckedChanged(object sender, EventArgs e)
        {
            toolStripProgressBar1.Value = 0;
            toolStripProgressBar1.Visible = false;
            if (KApplication.HasOpenedWorkbook())
            {
                FrmMergeSheets_Load(null, null);
            }
            KCommFuncBase.SetFormOnTop(Handle.ToInt32(), true);
            Merge += new DoMergeEventHanlder(DoMerge);
        }

        /// <summary>
        /// Delegate type of the Merge event; handlers take no arguments and return a bool.
        /// </summary>
        public delegate bool DoMergeEventHanlder();

        private void btnSelectOK_Click(object sender, EventArgs e)
        {
            if (vMergeWorkBooks != null)
            {
                // The merge list becomes the keys of the selected-workbook map instead of the
                // whole scan; before any scan both are empty.
                vMergeWorkBooks = vMergeWorkBookCollections.Keys.ToArray();
            }

            // Merge runs before any close, and screen updating is turned back on afterward whether
            // or not the form closes.
            OnMerge();
            if (vAutoCloseForm)
            {
                Close();
            }
            g_xlApp.ScreenUpdating = true;
        }

        public void OnMerge()
        {
            Merge?.Invoke();
        }

        /// <summary>
        /// Returns the last path segment of each selected workbook entry. For example,
        /// "C:\data\a.xlsx" gives "a.xlsx" on Windows, and an entry with no separator is returned
        /// unchanged.
        /// </summary>
        private List<string> GetListFile()
        {
            List<string> resCollection = new List<string>();
            foreach (string item in lstWBSelectedWorkbooks.Items)
            {
                string[] strs = item.Split(System.IO.Path.DirectorySeparatorChar);
                resCollection.Add(strs[strs.Count() - 1]);
            }
            return resCollection;
        }

        /// <summary>
        /// 结果信息
        /// </summary>
        /// <param name="curXLBook"></param>
        /// <param name="mergeWBInfo"></param>
        private void PutMergingInfo(_Worksheet curXLBook, List<WorkbookResultInfo> mergeWBInfo)
        {
            // The parameter is a worksheet despite its name. It is renamed to the localized
            // merge-info title before the table is written.
            curXLBook.Name = WinFormHelper.GetValue(TableKeys.MergeInfo);
            const int colCount = 4;
            // One data row is reserved per worksheet across all workbooks (one per failed workbook),
            // plus one header row. For example, two workbooks with 3 and 2 sheets give 5 rows plus
            // the header, which fills A1:D6.
            int lstCount = mergeWBInfo.Sum(i => i.WorkbookResult ? i.Worksheets.Count : 1);
            //save result to xls
            object[,] arr = new object[lstCount + 1, colCount];
            // Row 0 of the array is the header: workbook, result, worksheet, result.
            arr[0, 0] = WinFormHelper.GetValue(TableKeys.Workbook);
            arr[0, 1] = WinFormHelper.GetValue(TableKeys.Result);
            arr[0, 2] = WinFormHelper.GetValue(TableKeys.Worksheet);
            arr[0, 3] = WinFormHelper.GetValue(TableKeys.Result);
            int j = 1;
            for (int i = 0; i < mergeWBInfo.Count; i++)
            {
                // A failed workbook takes one row, with "not applicable" in both worksheet
                // columns. A workbook that succeeded with no sheets adds no rows, which matches
                // the row count above.
                if (!mergeWBInfo[i].WorkbookResult)
                {
                    arr[j, 0] = CommonHelper.GetValue(LocalKeys.Workbook) + mergeWBInfo[i].WorkbookName + CommonHelper.GetValue(LocalKeys.Fail);
                    arr[j, 1] = mergeWBInfo[i].WorkbookResult;
                    arr[j, 2] = CommonHelper.GetValue(LocalKeys.NotApplicable);
                    arr[j, 3] = CommonHelper.GetValue(LocalKeys.NotApplicable);
                    j++;
                    continue;
                }
                for (int k = 0; k < mergeWBInfo[i].Worksheets.Count; k++)
                {
                    arr[j, 0] = CommonHelper.GetValue(LocalKeys.Workbook) + mergeWBInfo[i].WorkbookName;
                    arr[j, 1] = mergeWBInfo[i].WorkbookResult;
                    arr[j, 2] = mergeWBInfo[i].Worksheets[k].WorksheetName;
                    arr[j, 3] = mergeWBInfo[i].Worksheets[k].WorksheetResult;
                    j++;
                }
            }
            // Excel cells are 1-based while the array is 0-based, so arr[0, *] lands in row 1.
            // With an empty result list only the header goes to A1:D1.
            curXLBook.Range[curXLBook.Cells[1, 1], curXLBook.Cells[lstCount + 1, colCount]].Value2 = arr;
            curXLBook.Cells[lstCount, 4].Select();
        }

        /// <summary>
        /// 状态
        /// </summary>
        /// <param name="r"></param>
        private void setProgressbarValue(double r)
        {
            // r is a fraction: 0.37 shows as 37, and the cast truncates, so 0.999 shows as 99. The
            // bar keeps its default 0 to 100 range, so r must stay between 0 and 1, or setting
            // Value throws.
            toolStripProgressBar1.Value = (int)(r * 100);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void SelDirButtonClicked(object sender, EventArgs e)
        {
            DoMergeSheet();
        }

        /// <summary>
        /// Wired to Click. Unchecking clears both row boxes. Clearing the first box fires
        /// SetContainsChkStatus, which checks the box again if the second box still has text, and
        /// clearing the second box unchecks it.
        /// </summary>
        private void chKTerms_CheckedChanged(object sender, EventArgs e)
        {
            if (!chKTerms.Checked)//checked = false
            {
                txtContainsOperator.Text = "";
                txtContainsKeyWords.Text = "";
                txtContainsOperator.Focus();
            }
        }

        private void txtContainsOperator_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Both row-count boxes pass every key press to the base form's NumberControl_KeyPress.
            base.NumberControl_KeyPress(sender, e);
        }

        private void txtContainsKeyWords_KeyPress(object sender, KeyPressEventArgs e)
        {
            base.NumberControl_KeyPress(sender, e);
        }

        private void txtContainsKeyWords_TextChanged_1(object sender, EventArgs e)
        {
            SetContainsChkStatus();
        }

        private void txtContainsOperator_TextChanged_1(object sender, EventArgs e)
        {
            SetContainsChkStatus();
        }

        /// <summary>
        /// Keeps the checkbox in step with the two boxes: it is checked while either box has text
        /// and unchecked only when both are empty.
        /// </summary>
        private void SetContainsChkStatus()
        {
            if (string.IsNullOrEmpty(txtContainsKeyWords.Text) && string.IsNullOrEmpty(txtContainsOperator.Text))
            {
                this.chKTerms.Checked = false;
            }
            else
            {
                this.chKTerms.Checked = true;
            }
        }

        /// <summary>
        /// mergesheets
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAddMergeSheets_Click(object sender, EventArgs e)
        {
            // Selection is recorded by index in the first pass, because removing items during that
            // pass would shift the indices that GetSelected reads.
            Dictionary<int, bool> dt = new Dictionary<int, bool>();
            if (wbCurAllSheetList.Items.Count > 0)
            {
                for (int i = 0; i <= wbCurAllSheetList.Items.Count - 1; i++)
                {
                    if (wbCurAllSheetList.GetSelected(i))
                    {
                        // The list box gets the item even if its name is already a key; the map
                        // only skips duplicate keys.
                        lstCurWBSelectedSheets.Items.Add(wbCurAllSheetList.Items[i]);
                        if (!vMergeSheetCollections.ContainsKey(wbCurAllSheetList.Items[i].ToString()))
                        {
                            vMergeSheetCollections.Add(wbCurAllSheetList.Items[i].ToString(), "");
                        }
                        dt.Add(i, true);
                    }
                    else
                    {
                        dt.Add(i, false);
                    }
                }
                // Removal runs from the end so earlier indices stay valid. With items 1 and 3 of 5
                // selected, item 3 goes first and item 1 is still at index 1.
                for (int i = wbCurAllSheetList.Items.Count - 1; i >= 0; i--)
                {
                    if (dt[i])
                    {
                        wbCurAllSheetList.Items.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// The move buttons stay enabled with zero or one selected sheet and are disabled as soon
        /// as a second selected item is found; the loop stops at that point.
        /// </summary>
        private void lstCurWBSelectedSheets_SelectedIndexChanged(object sender, EventArgs e)
        {
            int count = 0;
            bool vDisable = true;
            for (int i = 0; i <= lstCurWBSelectedSheets.Items.Count - 1; i++)
            {
                if (lstCurWBSelectedSheets.GetSelected(i))
                {
                    count++;
                    if (count > 1)
                    {
                        vDisable = false;
                        break;
                    }
                }
            }
            btnMoveRowUp.Enabled = vDisable;
            btnMoveRowDown.Enabled = vDisable;
        }

        /// <summary>
        /// Passes the click on to the handler for the "&lt;" button.
        /// </summary>
        private void btnRemoveSelected_Click(object sender, EventArgs e)
        {
            btnMergeSheetRemoveSelected_Click(null, null);
        }

        /// <summary>
        /// remove sheets
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMergeSheetRemoveSelected_Click(object sender, EventArgs e)
        {
            bool vHasRemoved = false;
            int T = lstCurWBSelectedSheets.Items.Count;
            if (T > 0)
            {
                // Goes from the end so RemoveAt does not shift items not yet visited. The key is
                // taken from the item before that item is removed.
                for (int i = T - 1; i >= 0; i--)
                {
                    if (lstCurWBSelectedSheets.GetSelected(i))
                    {
                        vMergeSheetCollections.Remove(lstCurWBSelectedSheets.Items[i].ToString());
                        lstCurWBSelectedSheets.Items.RemoveAt(i);
                        vHasRemoved = true;
                    }
                }

                if (vHasRemoved)
                {
                    // Removed sheets reappear on the left in workbook order, not in their earlier
                    // place, because the list is rebuilt.
                    UpdateMergeSheets();
                    UpdateMergeSheetControls();
                }
            }
        }

        /// <summary>
        /// 合并sheets
        /// </summary>
        private void UpdateMergeSheets()
        {
            // Rebuilds the left sheet list from Excel's active workbook, using the same visibility
            // rule as the load. Names that are keys of the selection map are left out, so the map
            // decides what counts as chosen.
            wbCurAllSheetList.Items.Clear();
            if (chkVisible.Checked)
            {
                foreach (_Worksheet item in g_xlApp.ActiveWorkbook.Worksheets)
                {
                    if (item.IsVisibleSheet() && !vMergeSheetCollections.ContainsKey(item.Name))
                    {
                        wbCurAllSheetList.Items.Add(item.Name);
                    }
                }
            }
            else
            {
                foreach (_Worksheet item in g_xlApp.ActiveWorkbook.Worksheets)
                {
                    if (!vMergeSheetCollections.ContainsKey(item.Name))
                    {
                        _ = wbCurAllSheetList.Items.Add(item.Name);
                    }
                }
            }
        }

        /// <summary>
        /// Sets the folder control's title back to the localized select-source-folder text.
        /// </summary>
        private void btnOutInclude_Click(object sender, EventArgs e)
        {
            SelDir.Title = CommonHelper.GetValue(LocalKeys.SelectSourceFolder);
        }


        /// <summary>
        /// The filter text box is enabled and focused only while its checkbox is checked.
        /// </summary>
        private void chKCotainName_CheckedChanged(object sender, EventArgs e)
        {
            if (chKCotainName.Checked)
            {
                txtCotains.Enabled = true;
                txtCotains.Focus();
                return;
            }
            txtCotains.Enabled = false;
        }

        /// <summary>
        /// Typing a name filter checks its checkbox, so the text takes effect without a separate
        /// click.
        /// </summary>
        private void txtIecludeName_TextChanged(object sender, EventArgs e)
        {
            chKCotainName.Checked = true;
        }

        /// <summary>
        /// Uses the same two-pass pattern as the sheet add: record selected indices first, then
        /// remove from the end.
        /// </summary>
        private void btnWBAddSelected_Click(object sender, EventArgs e)
        {            
            Dictionary<int, bool> dt = new Dictionary<int, bool>();
            if (lstAllWorkbooks.Items.Count > 0)
            {
                for (int i = 0; i <= lstAllWorkbooks.Items.Count - 1; i++)
                {
                    if (lstAllWorkbooks.GetSelected(i))
                    {
                        lstWBSelectedWorkbooks.Items.Add(lstAllWorkbooks.Items[i]);
                        if (!vMergeWorkBookCollections.ContainsKey(lstAllWorkbooks.Items[i].ToString()))
                        {
                            vMergeWorkBookCollections.Add(lstAllWorkbooks.Items[i].ToString(), "");
                        }
                        dt.Add(i, true);
                    }
                    else
                    {
                        dt.Add(i, false);
                    }
                }
                for (int i = lstAllWorkbooks.Items.Count - 1; i >= 0; i--)
                {
                    if (dt[i])
                    {
                        lstAllWorkbooks.Items.RemoveAt(i);
                    }
                }
            }
        }

        private void btnWBRemoveSelected_Click(object sender, EventArgs e)
        {
            int T = lstWBSelectedWorkbooks.Items.Count;
            bool vHasRemoved = false;
            if (T > 0)
            {
                for (int i = T - 1; i >= 0; i--)
                {
                    if (lstWBSelectedWorkbooks.GetSelected(i))
                    {
                        vMergeWorkBookCollections.Remove(lstWBSelectedWorkbooks.Items[i].ToString());
                        lstWBSelectedWorkbooks.Items.RemoveAt(i);
                        vHasRemoved = true;
                    }
                }
                if (vHasRemoved)
                {
                    // Restores the removed paths to the left list in scan order, taken from
                    // vMergeWorkBooks.
                    UpdateMergeSheet();
                }
            }
        }

        /// <summary>
        /// The indexer write and Add both leave the path as a key with value "". The left list is
        /// cleared only after the loop, so the index loop still sees every item.
        /// </summary>
        private void btnWBAddAll_Click(object sender, EventArgs e)
        {
            for (int i = 0; i <= lstAllWorkbooks.Items.Count - 1; i++)
            {
                lstWBSelectedWorkbooks.Items.Add(lstAllWorkbooks.Items[i]);
                string file = lstAllWorkbooks.Items[i].ToString();
                if (vMergeWorkBookCollections.ContainsKey(file))
                {
                    vMergeWorkBookCollections[file] = "";
                }
                else
                {
                    vMergeWorkBookCollections.Add(file, "");
                }
            }
            lstAllWorkbooks.Items.Clear();
        }

        /// <summary>
        /// remvoeall
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnWBRemoveAllSelected_Click(object sender, EventArgs e)
        {
            // The list box and the map are cleared together, and then the left list is rebuilt
            // from the full scan.
            lstWBSelectedWorkbooks.Items.Clear();
            vMergeWorkBookCollections.Clear();
            UpdateMergeSheet();
        }

        /// <summary>
        /// Only disables the move buttons when the selected list is empty; it never enables them.
        /// </summary>
        private void UpdateMergeSheetControls()
        {
            if (lstCurWBSelectedSheets.Items.Count == 0)
            {
                btnMoveRowUp.Enabled = false;
                btnMoveRowDown.Enabled = false;
            }
        }

        /// <summary>
        /// Runs the same handler as the "&gt;" button.
        /// </summary>
        private void lstCurWBSelectedSheets_MouseDoubleClick(object sender, EventArgs e)
        {
            btnAddMergeSheets_Click(null, null);
        }

        private void wbCurAllSheetList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            btnAddMergeSheets_Click(null, null);
        }

        /// <summary>
        /// Double-clicking the selected-sheet list runs the remove handler.
        /// </summary>
        private void lstMergeSheets_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            btnMergeSheetRemoveSelected_Click(null, null);
        }

        /// <summary>
        /// Double-clicking moves the selected workbooks to the right, as the "&gt;" button does.
        /// </summary>
        private void lstAllWorkbooks_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            btnWBAddSelected_Click(null, null);
        }

        /// <summary>
        /// Double-clicking moves the selected workbooks back to the left, as the "&lt;" button
        /// does.
        /// </summary>
        private void lstWBSelectedWorkbooks_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            btnWBRemoveSelected_Click(null, null);
        }

        /// <summary>
        /// Same upsert-then-clear pattern as the add-all button for workbooks, applied to sheet
        /// names.
        /// </summary>
        private void btnMergeSheetFileMoveRightAll_Click(object sender, EventArgs e)
        {
            for (int i = 0; i <= wbCurAllSheetList.Items.Count - 1; i++)
            {
                lstCurWBSelectedSheets.Items.Add(wbCurAllSheetList.Items[i]);
                string sheetName = wbCurAllSheetList.Items[i].ToString();
                if (vMergeSheetCollections.ContainsKey(sheetName))
                {
                    vMergeSheetCollections[sheetName] = "";
                }
                else
                {
                    vMergeSheetCollections.Add(sheetName, "");
                }
            }
            wbCurAllSheetList.Items.Clear();
        }

        private void btnMergeSheetRemoveAll_Click(object sender, EventArgs e)
        {
            lstCurWBSelectedSheets.Items.Clear();
            vMergeSheetCollections.Clear();
            // Rebuilds the left list from the workbook and then disables the move buttons, since
            // the selected list is now empty.
            UpdateMergeSheets();
            UpdateMergeSheetControls();
        }

        /// <summary>
        /// Rebuilds the left workbook list from the last scan, skipping paths that are keys of the
        /// selected-workbook map.
        /// </summary>
        private void UpdateMergeSheet()
        {
            lstAllWorkbooks.Items.Clear();
            foreach (string item in vMergeWorkBooks)
            {
                if (!vMergeWorkBookCollections.ContainsKey(item))
                {
                    lstAllWorkbooks.Items.Add(item);
                }
            }
        }
         
        /// <summary>
        /// Swaps the first selected sheet with the one above it. For [A, B, C] with B selected, the
        /// list becomes [B, A, C] and the selection moves to index 0. Any error is logged instead
        /// of raised.
        /// </summary>
        private void btnRemovedMoveUp_Click(object sender, EventArgs e)
        {
            try
            {
                // Sets Excel's EnableCancelKey to xlErrorHandler before the list is touched.
                g_xlApp.EnableCancelKey = XlEnableCancelKey.xlErrorHandler;
                if (lstCurWBSelectedSheets.SelectedIndex > 0)
                {
                    int selId = lstCurWBSelectedSheets.SelectedIndex;
                    string selItem = lstCurWBSelectedSheets.Items[selId].ToString();
                    lstCurWBSelectedSheets.Items[selId] = lstCurWBSelectedSheets.Items[selId - 1];
                    lstCurWBSelectedSheets.Items[selId - 1] = selItem;
                    lstCurWBSelectedSheets.SelectedIndex = selId - 1;
                    // These two calls leave the moved item selected and its old position
                    // unselected.
                    lstCurWBSelectedSheets.SetSelected(lstCurWBSelectedSheets.SelectedIndex, true);
                    lstCurWBSelectedSheets.SetSelected(selId, false);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        private void btnRemoveSelMoveDown_Click(object sender, EventArgs e)
        {
            g_xlApp.EnableCancelKey = XlEnableCancelKey.xlErrorHandler;
            // Needs a selected index from 0 to Count - 2: with nothing selected or the last item
            // selected, nothing happens.
            if (lstCurWBSelectedSheets.SelectedIndex > -1 && lstCurWBSelectedSheets.SelectedIndex < lstCurWBSelectedSheets.Items.Count - 1)
            {
                int selId = lstCurWBSelectedSheets.SelectedIndex;
                string selItem = lstCurWBSelectedSheets.Items[selId].ToString();
                lstCurWBSelectedSheets.Items[selId] = lstCurWBSelectedSheets.Items[selId + 1];
                lstCurWBSelectedSheets.Items[selId + 1] = selItem;
                lstCurWBSelectedSheets.SelectedIndex = selId + 1;
                lstCurWBSelectedSheets.SetSelected(lstCurWBSelectedSheets.SelectedIndex, true);
                lstCurWBSelectedSheets.SetSelected(selId, false);
            }
        }

        /// <summary>
        /// Workbook version of the move up: it swaps the first selected path with the one above it
        /// and logs any error.
        /// </summary>
        private void btnWBMoveUp_Click(object sender, EventArgs e)
        {
            try
            {
                g_xlApp.EnableCancelKey = XlEnableCancelKey.xlErrorHandler;
                if (lstWBSelectedWorkbooks.SelectedIndex > 0)
                {
                    int selId = lstWBSelectedWorkbooks.SelectedIndex;
                    string selFile = lstWBSelectedWorkbooks.Items[selId].ToString();
                    lstWBSelectedWorkbooks.Items[selId] = lstWBSelectedWorkbooks.Items[selId - 1];
                    lstWBSelectedWorkbooks.Items[selId - 1] = selFile;
                    lstWBSelectedWorkbooks.SelectedIndex = selId - 1;
                    lstWBSelectedWorkbooks.SetSelected(lstWBSelectedWorkbooks.SelectedIndex, true);
                    lstWBSelectedWorkbooks.SetSelected(selId, false);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        private void btnWBMoveDown_Click(object sender, EventArgs e)
        {
            g_xlApp.EnableCancelKey = XlEnableCancelKey.xlErrorHandler;
            // Same bounds as the sheet move down: it only runs when a path is selected and it is
            // not the last one.
            if (lstWBSelectedWorkbooks.SelectedIndex > -1 && lstWBSelectedWorkbooks.SelectedIndex < lstWBSelectedWorkbooks.Items.Count - 1)
            {
                int selId = lstWBSelectedWorkbooks.SelectedIndex;
                string selFile = lstWBSelectedWorkbooks.Items[selId].ToString();
                lstWBSelectedWorkbooks.Items[selId] = lstWBSelectedWorkbooks.Items[selId + 1];
                lstWBSelectedWorkbooks.Items[selId + 1] = selFile;
                lstWBSelectedWorkbooks.SelectedIndex = selId + 1;
                lstWBSelectedWorkbooks.SetSelected(lstWBSelectedWorkbooks.SelectedIndex, true);
                lstWBSelectedWorkbooks.SetSelected(selId, false);
            }
        }
    }
}
