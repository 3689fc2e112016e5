/*
 * Lets the user pick Excel workbooks (*.xls*) from a folder, optionally with its subfolders, and
 * build an ordered list of them in lbSelected. refresh4List resets all state and calls fillList to
 * load lbFile. Three dictionaries are shared: _dtFile maps each display name to its full path,
 * _dtHasInserted counts how often each short file name has been seen, and _dtAdd holds the display
 * names currently in lbSelected. Moving items back to lbFile goes through removeSelectedMarks,
 * which rebuilds lbFile from _dtFile minus the keys in _dtAdd, so _dtAdd must be updated before it
 * is called.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using LANLAVAN;
using LANLAVAN.Consts;
using LANLAVAN.CustomControls;
using LANLAVAN.Units;
using Microsoft.Office.Interop.Excel;
using log4net;
using Application = Microsoft.Office.Interop.Excel.Application;
using LANLAVAN.Dlg;
using LANLAVAN.Dlg.Common;
using LANLAVAN.Excel.Sheets;
using Utils = LANLAVAN.Units.Utils;

namespace LANLAVAN.Dlg.WorkbookAndSheets
{
    partial class FrmMergeWorkbook
    {
        /// <summary>
        /// Type initializer that creates the class-wide logger, named after the declaring type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static FrmMergeWorkbook()
        {
            log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        }

        [SuppressMessage("ReSharper", "FunctionComplexityOverflow")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BtnFindFile_Click(object sender, EventArgs e)
        {
            // The lists are emptied even when the path is empty or not a directory; in that case
            // refresh4List returns without refilling them.
            this.lbFile.Items.Clear();
            this.lbSelected.Items.Clear();

            this.refresh4List(this.scbPath.TextBox.Text);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void fillList(bool bIncludeSubFldr, string dirName, string searchPattern)
        {
            // Sets Excel's cancel-key mode to the error-handler setting before scanning; btnUp and
            // btnDown set it the same way.
            this.g_xlApp.EnableCancelKey = XlEnableCancelKey.xlErrorHandler;

            // The subfolder flag chooses the search depth, and the inverted chkOrder state is
            // passed on as the last argument, so any ordering comes from that helper.
            List<string> list = KIO.GetFilesNoContainsTempOfficeFiles(dirName, searchPattern, bIncludeSubFldr ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly, !chkOrder.Checked);

            foreach (var item in list)
            {
                FileInfo fileInfo = new FileInfo(item);
                string shortName = fileInfo.Name;

                // Duplicates are detected by short name only, so files with the same name in
                // different subfolders collide here.
                if (!_dtHasInserted.ContainsKey(shortName))
                {
                    _dtHasInserted.Add(shortName, 1);
                }
                else //重复文件
                {
                    _dtHasInserted[shortName]++;
                }

                int count = _dtHasInserted[shortName];

                // Example: a.xlsx in the root and in a subfolder gives "a.xlsx" first, then
                // "a.xlsx" with the duplicate suffix and the number 1; a third copy gets 2. This
                // keeps every _dtFile key unique while each still maps to its own full path.
                if (count == 1)
                {
                    this.lbFile.Items.Add(shortName);
                    _dtFile.Add(shortName, item);
                }
                else
                {
                    this.lbFile.Items.Add(shortName + "_重复文件_" + (count - 1) + @"(以此类推)");
                    _dtFile.Add(shortName + "_重复文件_" + (count - 1) + @"(以此类推)", item);
                }
            }
        }

        [SuppressMessage("ReSharper", "FunctionComplexityOverflow")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void refresh4List(string dirName)
        {
            bool hasFile = false;

            // An empty path is a no-op; a path that is not an existing directory also leaves
            // lists, dictionaries and control states unchanged.
            if (string.IsNullOrEmpty(dirName))
            {
                return;
            }

            if (Directory.Exists(dirName))
            {
                // All lists and dictionaries are reset together so the duplicate counters restart
                // at zero and no stale path stays in _dtFile.
                this.lbFile.Items.Clear();
                this.lbSelected.Items.Clear();
                _dtFile.Clear();
                this._dtHasInserted.Clear();
                _dtAdd.Clear();

                // The wildcard matches .xls as well as longer extensions such as .xlsx and .xlsm.
                string searchPattern = @"*.xls*";

                fillList(this.chkIncludeSubFolder.Checked, dirName, searchPattern);

                if (lbFile.Items.Count > 0)
                {
                    hasFile = true;
                }

                // Dependent controls are enabled only when at least one workbook was listed, and
                // disabled again after a scan that finds none.
                foreach (Control ctr in componentList)
                {
                    ctr.Enabled = hasFile;
                }
            }

        }

        [SuppressMessage("ReSharper", "FunctionComplexityOverflow")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void scbPath_TextChanged_1(object sender, EventArgs e)
        {
            // Runs on every edit, so partial paths are usually skipped by the Directory.Exists
            // check in refresh4List.
            string dirName = scbPath.TextBox.Text;
            if (string.IsNullOrEmpty(dirName))
            {
                return;
            }
            this.refresh4List(dirName);
        }

        [SuppressMessage("ReSharper", "FunctionComplexityOverflow")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ChbIncludeSubFolder_CheckedChanged(object sender, EventArgs e)
        {
            string dirName = scbPath.TextBox.Text;
            if (string.IsNullOrEmpty(dirName))
            {
                return;
            }

            // Rescanning also clears lbSelected and _dtAdd, so changing the subfolder option
            // discards the current selection.
            this.refresh4List(dirName);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void removeSelectedMarks()
        {
            // lbFile is rebuilt in the order _dtFile's keys enumerate, not in its previous visual
            // order.
            lbFile.Items.Clear();

            foreach (string s in _dtFile.Keys)
            {
                if (!_dtAdd.ContainsKey(s))
                {
                    this.lbFile.Items.Add(s);
                }
            }
        }

        private void LbFile_DoubleClick(object sender, EventArgs e)
        {
            // Moves everything back: with _dtAdd empty, removeSelectedMarks restores every scanned
            // file to lbFile.
            lbSelected.Items.Clear();
            _dtAdd.Clear();
            btnUp.Enabled = false;
            btnDown.Enabled = false;

            removeSelectedMarks();
        }

        [SuppressMessage("ReSharper", "FunctionComplexityOverflow")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnAddSelected_Click(object sender, EventArgs e)
        {
            // Moves every entry in lbFile, whether or not it is selected; the ContainsKey guard
            // keeps Dictionary.Add from throwing on a key already present.
            foreach (var item in lbFile.Items)
            {
                this.lbSelected.Items.Add(item);
                
                if (!_dtAdd.ContainsKey(item.ToString()))
                {
                    _dtAdd.Add(item.ToString(), "");
                }
            }
            lbFile.Items.Clear();
        }

        [SuppressMessage("ReSharper", "FunctionComplexityOverflow")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (lbSelected.Items.Count == 0)
            {
                return;
            }

            bool hasRemoved = false;

            // Walks backwards so RemoveAt does not shift indices still to be visited; with items 1
            // and 3 of 4 selected, 3 is removed before 1.
            for (int i = lbSelected.Items.Count - 1; i >= 0; i--)
            {
                if (lbSelected.GetSelected(i))
                {
                    hasRemoved = true;
                    this._dtAdd.Remove(lbSelected.Items[i].ToString());
                    lbSelected.Items.RemoveAt(i);
                }
            }

            if (hasRemoved)
            {
                // Selected entries return to lbFile because their keys have just left _dtAdd.
                removeSelectedMarks();
                if (lbSelected.Items.Count == 0)
                {
                    btnUp.Enabled = false;
                    btnDown.Enabled = false;
                }
            }
        }

        [SuppressMessage("ReSharper", "FunctionComplexityOverflow")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BtnAddOne_Click(object sender, EventArgs e)
        {
            if (lbFile.Items.Count == 0)
            {
                return;
            }

            // Records a moved flag for every index so the removal pass can run backwards without
            // checking the selection again.
            Dictionary<int, bool> dtMoved = new Dictionary<int, bool>();

            for (int i = 0; i <= lbFile.Items.Count - 1; i++)
            {
                if (lbFile.GetSelected(i))
                {
                    this.lbSelected.Items.Add(lbFile.Items[i]);

                    if (!_dtAdd.ContainsKey(lbFile.Items[i].ToString()))
                    {
                        _dtAdd.Add(lbFile.Items[i].ToString(), "");
                    }
                    dtMoved.Add(i, true);
                }
                else
                {
                    dtMoved.Add(i, false);
                }
            }

            // Removes from the end so earlier indices stay valid; removing during the first pass
            // would skip items.
            for (int i = lbFile.Items.Count - 1; i >= 0; i--)
            {
                if (dtMoved[i])
                {
                    lbFile.Items.RemoveAt(i);
                }
            }
        }

        [SuppressMessage("ReSharper", "FunctionComplexityOverflow")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnUp_Click(object sender, EventArgs e)
        {
            this.g_xlApp.EnableCancelKey = XlEnableCancelKey.xlErrorHandler;

            // SelectedIndex is the lowest selected index, so only that entry moves. Example: with
            // index 2 selected it swaps with index 1 and the selection follows to 1.
            if (this.lbSelected.SelectedIndex > 0)
            {
                int count = this.lbSelected.Items.Count;
                int item = this.lbSelected.SelectedIndex;
                string tempS = lbSelected.Items[item].ToString();
                lbSelected.Items[item] = lbSelected.Items[item - 1];
                lbSelected.Items[item - 1] = tempS;
                lbSelected.SelectedIndex = item - 1;
                // The selection is set on the new position and cleared on the old one so only the
                // moved entry stays highlighted.
                lbSelected.SetSelected(lbSelected.SelectedIndex, true);
                lbSelected.SetSelected(item, false);
            }
        }

        [SuppressMessage("ReSharper", "FunctionComplexityOverflow")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnDown_Click(object sender, EventArgs e)
        {
            this.g_xlApp.EnableCancelKey = XlEnableCancelKey.xlErrorHandler;

            // The guard allows indices 0 through Count-2; the last entry has no successor to swap
            // with.
            if (this.lbSelected.SelectedIndex > -1 && this.lbSelected.SelectedIndex < lbSelected.Items.Count - 1)
            {
                int count = this.lbSelected.Items.Count;
                int item = this.lbSelected.SelectedIndex;
                string tempS = lbSelected.Items[item].ToString();
                lbSelected.Items[item] = lbSelected.Items[item + 1];
                lbSelected.Items[item + 1] = tempS;
                lbSelected.SelectedIndex = item + 1;
                lbSelected.SetSelected(lbSelected.SelectedIndex, true);
                lbSelected.SetSelected(item, false);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LbFile_DoubleClick_1(object sender, EventArgs e)
        {
            // Double-clicking lbFile moves its selected entries to lbSelected.
            BtnAddOne_Click(null, null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LbSelected_DoubleClick(object sender, EventArgs e)
        {
            // Double-clicking lbSelected sends its selected entries back to lbFile.
            btnAdd_Click(null, null);
        }

        [SuppressMessage("ReSharper", "FunctionComplexityOverflow")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LbSelected_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing the other list's selection keeps a single active list;
            // LbFile_SelectedIndexChanged does the same in the other direction.
            lbFile.SelectedIndex = -1;

            int count = 0;
            bool bToEnable = true;

            // Counts the selected entries and leaves the loop as soon as a second one is found.
            for (int i = 0; i <= this.lbSelected.Items.Count - 1; i++)
            {
                if (lbSelected.GetSelected(i))
                {
                    count++;
                    if (count > 1)
                    {
                        bToEnable = true;
                        break;
                    }
                }
            }

            btnUp.Enabled = bToEnable;
            btnDown.Enabled = bToEnable;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LbFile_SelectedIndexChanged(object sender, EventArgs e)
        {
            lbSelected.SelectedIndex = -1;
        }
    }
}
